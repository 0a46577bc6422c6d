// Stand-in for the Unity engine (UnityEngine): the serialization rules (which fields a prefab keeps) used by Instantiate and the placeholder prefabs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Serial
    {
        static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
        internal static readonly Assembly Engine = typeof(Object).Assembly;

        internal static bool IsSystem(Assembly a)
        {
            string n = a.GetName().Name;
            return n.StartsWith("System") || n.StartsWith("Microsoft") || n == "mscorlib" || n == "netstandard";
        }

        // Serialized fields: the engine's own state, and a script's public fields of serializable types.
        internal static FieldInfo[] Fields(Type type)
        {
            FieldInfo[] r;
            if (fields.TryGetValue(type, out r))
            {
                return r;
            }
            var list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // A private field marked [SerializeField] on a script is never kept here,
                    // unlike Unity, which serializes it.
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (t.Assembly == Engine
                        || f.IsPublic && Serializable(f.FieldType)))
                    {
                        list.Add(f);
                    }
                }
            }
            return fields[type] = list.ToArray();
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            Type e = Element(t);
            if (e != null)
            {
                return Element(e) == null && Serializable(e);
            }
            return t.IsValueType && t.Assembly == Engine || IsPlain(t);
        }

        // A [Serializable] class or struct of the game's own code.
        internal static bool IsPlain(Type t) => !t.IsAbstract && !t.IsGenericType && !t.IsPrimitive && !t.IsEnum
            && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false) && !IsSystem(t.Assembly);

        // The element type of an array or List<T>, else null.
        internal static Type Element(Type t)
        {
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 ? t.GetElementType() : null;
            }
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
        }

        internal static object New(Type t)
        {
            bool ctor = t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
            return ctor ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
        }

        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in Fields(from.GetType()))
            {
                f.SetValue(to, Copy(f.GetValue(from), map, depth));
            }
        }

        // References into the copied hierarchy are pointed at the copies; lists and plain classes are copied.
        static object Copy(object v, Dictionary<Object, Object> map, int depth)
        {
            // A null plain-class field stays null in the copy here, while Unity's serializer,
            // having no null for such classes, gives the copy a new default instance.
            if (v == null)
            {
                return null;
            }
            var o = v as Object;
            if ((object)o != null)
            {
                Object m;
                return map.TryGetValue(o, out m) ? m : o;
            }
            Type t = v.GetType(), e = Element(t);
            if (e != null)
            {
                var src = (IList)v;
                IList n = t.IsArray ? Array.CreateInstance(e, src.Count) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < src.Count; i++)
                {
                    object c = Copy(src[i], map, depth);
                    if (t.IsArray)
                    {
                        n[i] = c;
                    }
                    else
                    {
                        n.Add(c);
                    }
                }
                return n;
            }
            // Plain classes are copied only below a depth of 7 here and shared beyond it, whereas
            // Unity's serialization depth limit is 10.
            if (IsPlain(t) && depth < 7)
            {
                object n = New(t);
                CopyFields(v, n, map, depth + 1);
                return n;
            }
            return v;
        }
    }
}
