// Stand-in for the Unity engine (UnityEngine): blank placeholder prefabs for Resources.Load, since the game's prefabs are not part of the project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    internal static class Placeholder
    {
        const int Elements = 15, Depth = 3;
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Type> scripts = new Dictionary<string, Type>();

        static readonly Dictionary<string, List<Type>> companions = new Dictionary<string, List<Type>>();
        static readonly HashSet<string> hidden = new HashSet<string>();
        static readonly HashSet<string> nested = new HashSet<string>();
        static readonly Dictionary<string, string> shared = new Dictionary<string, string>();

        internal static void Clear() => prefabs.Clear();

        // A part that the prefab of the path's first segment keeps hidden (kept across Host.Reset).
        internal static void Hide(string path)
        {
            if (hidden.Add(path))
            {
                Forget(path);
            }
        }

        // A part that sits under another part of its prefab ("Prefab/group/part") (kept across Host.Reset).
        internal static void Nest(string path)
        {
            if (nested.Add(path))
            {
                Forget(path);
            }
        }

        // A field ("Prefab[/part]/field") that holds the prefab's part of that name instead of a blank of its own (kept across Host.Reset).
        internal static void Share(string field, string part)
        {
            shared[field] = part;
            Forget(field);
        }

        // Scripts that the prefab of that name carries beside its own (kept across Host.Reset).
        internal static void AddCompanion(string name, Type type)
        {
            List<Type> list;
            if (!companions.TryGetValue(name, out list))
            {
                companions[name] = list = new List<Type>();
            }
            if (list.Contains(type))
            {
                return;
            }
            list.Add(type);
            Forget(name);
        }

        // Drops the built copies of the prefab that the path starts with, so that the next load builds it anew.
        static void Forget(string path)
        {
            foreach (KeyValuePair<string, GameObject> p in new List<KeyValuePair<string, GameObject>>(prefabs))
            {
                if (p.Value.name == path.Split('/')[0])
                {
                    prefabs.Remove(p.Key);
                }
            }
        }

        // A prefab named after the path's last segment, carrying the script of that name (and its companions) with their fields filled.
        internal static GameObject Prefab(string path, string name)
        {
            GameObject g;
            if (prefabs.TryGetValue(path, out g) && g != null)
            {
                return g;
            }
            var types = new List<Type>();
            Type t = Script(name);
            if (t != null)
            {
                types.Add(t);
            }
            List<Type> more;
            if (companions.TryGetValue(name, out more))
            {
                types.AddRange(more);
            }
            g = new GameObject(name, true);
            if (types.Exists(x => Ui(x, true)))
            {
                g.AddComponent<RectTransform>();
            }
            foreach (Type x in types)
            {
                Fill(g.AddComponent(x), g, 1);
            }
            foreach (KeyValuePair<string, List<Type>> c in companions)
            {
                GameObject part = c.Key.StartsWith(name + "/") ? Part(g.tf, c.Key.Substring(name.Length + 1)) : null;
                foreach (Type x in part == null ? new List<Type>() : c.Value)
                {
                    Component k = part.AddComponent(x);
                    if (Game(x))
                    {
                        Fill(k, part, 2);
                    }
                }
            }
            // A part is looked for beside its group first, since a view inside a screen may have fields of the screen's names.
            foreach (string n in nested)
            {
                int cut = n.LastIndexOf('/');
                GameObject group = n.StartsWith(name + "/") && cut > name.Length ? Part(g.tf, n.Substring(name.Length + 1, cut - name.Length - 1)) : null;
                GameObject part = group == null ? null : Existing(n.Substring(cut + 1), group.tf.parentT.go) ?? Part(g.tf, n.Substring(cut + 1));
                if (part != null)
                {
                    part.tf.Attach(group.tf);
                }
            }
            foreach (string h in hidden)
            {
                GameObject part = h.StartsWith(name + "/") ? Part(g.tf, h.Substring(name.Length + 1)) : null;
                if (part != null)
                {
                    part.SetActive(false);
                }
            }
            return prefabs[path] = g;
        }

        // A part by name, a child before a deeper one; "part/child" also makes that child under the part when the prefab has none (in the order listed).
        static GameObject Part(Transform t, string path)
        {
            int cut = path.LastIndexOf('/');
            GameObject parent = cut < 0 ? null : Part(t, path.Substring(0, cut));
            if (cut < 0 || parent == null)
            {
                return cut < 0 ? Existing(path, t.go) ?? Descendant(t, path) : null;
            }
            string name = path.Substring(cut + 1);
            return Existing(name, parent) ?? Child(name, parent, false);
        }

        static GameObject Descendant(Transform t, string name)
        {
            foreach (Transform k in t.kids)
            {
                GameObject found = k.go.name == name ? k.go : Descendant(k, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        static Type Script(string name)
        {
            Type t;
            if (scripts.TryGetValue(name, out t))
            {
                return t;
            }
            t = Search(name);
            if (t == null)
            {
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    foreach (AssemblyName r in Serial.IsSystem(a) ? new AssemblyName[0] : a.GetReferencedAssemblies())
                    {
                        try
                        {
                            Assembly.Load(r);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                t = Search(name);
            }
            return scripts[name] = t;
        }

        static Type Search(string name)
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (Serial.IsSystem(a))
                {
                    continue;
                }
                Type[] all;
                try
                {
                    all = a.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    all = e.Types;
                }
                foreach (Type x in all)
                {
                    if (x != null && x.Name == name && !x.IsAbstract && typeof(MonoBehaviour).IsAssignableFrom(x))
                    {
                        return x;
                    }
                }
            }
            return null;
        }

        static bool Ui(Type t, bool deep)
        {
            if (typeof(UIBehaviour).IsAssignableFrom(t) || typeof(RectTransform).IsAssignableFrom(t) || t == typeof(Canvas) || t == typeof(CanvasGroup))
            {
                return true;
            }
            if (deep && typeof(MonoBehaviour).IsAssignableFrom(t))
            {
                foreach (FieldInfo f in Serial.Fields(t))
                {
                    if (Ui(Serial.Element(f.FieldType) ?? f.FieldType, false))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        // Fills a script's (or plain object's) fields on host; a shared field ("Prefab/part/field") gets the prefab's part of that name.
        static void Fill(object target, GameObject host, int depth)
        {
            GameObject top = host;
            string path = "";
            for (Transform x = host.tf; x != null; x = x.parentT)
            {
                path = x.go.name + "/" + path;
                top = x.go;
            }
            foreach (FieldInfo f in Serial.Fields(target.GetType()))
            {
                if (f.DeclaringType.Assembly == Serial.Engine)
                {
                    continue;
                }
                string part;
                if (shared.TryGetValue(path + f.Name, out part))
                {
                    f.SetValue(target, Blank(f.FieldType, part, top, depth));
                    continue;
                }
                Type ft = f.FieldType, e = Serial.Element(ft);
                Component near = e == null && ft.Assembly != Serial.Engine ? Near(ft, host, target) : null;
                if (near != null)
                {
                    f.SetValue(target, near);
                    continue;
                }
                if (e == null)
                {
                    if (Fillable(ft))
                    {
                        f.SetValue(target, Blank(ft, f.Name, host, depth));
                    }
                    else if (ft == typeof(string) && f.GetValue(target) == null)
                    {
                        f.SetValue(target, "");
                    }
                    continue;
                }
                if (!Fillable(e))
                {
                    // As the engine's serializer: a serialized array or list of plain values is never null; an array of texts gets blank texts.
                    if (f.GetValue(target) == null)
                    {
                        f.SetValue(target, ft == typeof(string[]) ? Array.ConvertAll(new string[Elements], x => "") : ft.IsArray ? Array.CreateInstance(e, 0) : Activator.CreateInstance(ft));
                    }
                    continue;
                }
                IList list = ft.IsArray ? Array.CreateInstance(e, Elements) : (IList)Activator.CreateInstance(ft);
                for (int i = 0; i < Elements; i++)
                {
                    object b = Blank(e, f.Name + "_" + i, host, depth);
                    if (ft.IsArray)
                    {
                        list[i] = b;
                    }
                    else
                    {
                        list.Add(b);
                    }
                }
                f.SetValue(target, list);
            }
        }

        static bool Fillable(Type t) => typeof(Object).IsAssignableFrom(t) ? !t.IsAbstract : Serial.IsPlain(t);

        static object Blank(Type t, string name, GameObject host, int depth)
        {
            GameObject c = Existing(name, host);
            if (t == typeof(GameObject))
            {
                return c ?? Child(name, host, false);
            }
            if (typeof(Component).IsAssignableFrom(t))
            {
                Component comp = c == null ? null : c.GetComponent(t);
                if (comp != null || Game(t) && depth >= Depth)
                {
                    return comp;
                }
                c = c ?? Child(name, host, Ui(t, true));
                comp = c.AddComponent(t);
                if (Game(t))
                {
                    Fill(comp, c, depth + 1);
                }
                return comp;
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                var o = (Object)Activator.CreateInstance(t, true);
                o.name = name;
                return o;
            }
            object p = Serial.New(t);
            if (depth < Depth)
            {
                Fill(p, host, depth + 1);
            }
            return p;
        }

        static bool Game(Type t) => typeof(MonoBehaviour).IsAssignableFrom(t) && t.Assembly != Serial.Engine;

        // A game script of that type on the host or an ancestor (a back reference, as to the panel that holds the field).
        static Component Near(Type t, GameObject host, object target)
        {
            for (Transform x = host.tf; x != null; x = x.parentT)
            {
                Component c = x.go.comps.Find(k => t.IsInstanceOfType(k) && !ReferenceEquals(k, target));
                if (c is MonoBehaviour)
                {
                    return c;
                }
            }
            return null;
        }

        // A child of that name already made for another field (a companion shares its panel's objects).
        static GameObject Existing(string name, GameObject host)
        {
            Transform k = host.tf.kids.Find(x => x.go.name == name);
            return k == null ? null : k.go;
        }

        static GameObject Child(string name, GameObject host, bool ui)
        {
            var g = new GameObject(name, true);
            if (ui || host.tf is RectTransform)
            {
                g.AddComponent<RectTransform>();
            }
            g.tf.Attach(host.tf);
            return g;
        }
    }
}
