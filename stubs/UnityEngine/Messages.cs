// Stand-in for the Unity engine (UnityEngine): finds a script's message methods (Awake, Update, ...) by reflection, as the engine does, and calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> cache = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static MethodInfo Find(Type type, string name)
        {
            Dictionary<string, MethodInfo> d;
            if (!cache.TryGetValue(type, out d))
            {
                cache[type] = d = new Dictionary<string, MethodInfo>();
            }
            MethodInfo m;
            if (d.TryGetValue(name, out m))
            {
                return m;
            }
            Type[] args = name.StartsWith("OnTrigger") ? new[] { typeof(Collider) } : Type.EmptyTypes;
            for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                m = t.GetMethod(name, Flags, null, args, null);
            }
            return d[name] = m;
        }

        // Calls the message if the script has it; an IEnumerator result runs as a coroutine. Exceptions propagate.
        internal static void Send(MonoBehaviour target, string name, params object[] args)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null)
            {
                return;
            }
            object r;
            try
            {
                r = m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception) when (SceneGraph.quiet)
            {
                return;
            }
            if (r is IEnumerator && target.gameObject.activeInHierarchy)
            {
                target.Run((IEnumerator)r);
            }
        }
    }
}
