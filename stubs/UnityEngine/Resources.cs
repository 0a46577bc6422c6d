// Stand-in for the Unity engine (UnityEngine): Resources.Load, reading data files from the output's Resources folder and giving blank placeholder prefabs and assets for the rest.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path) => Find(path, typeof(Object));

        public static T Load<T>(string path) where T : Object => (T)Find(path, typeof(T));

        static Object Find(string path, Type type)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (type.IsAssignableFrom(typeof(TextAsset)))
            {
                foreach (string ext in new[] { ".json", ".txt", ".bytes" })
                {
                    string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                    if (File.Exists(file))
                    {
                        return new TextAsset(File.ReadAllText(file)) { name = name };
                    }
                }
                if (type == typeof(TextAsset))
                {
                    return null;
                }
            }
            if (type.IsAssignableFrom(typeof(GameObject)))
            {
                // A path with no file still gives a blank placeholder prefab here, while Unity's
                // Resources.Load returns null when nothing is at the path.
                return Placeholder.Prefab(path, name);
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                return Placeholder.Prefab(path, name).GetComponent(type);
            }
            if (type.IsAbstract)
            {
                return null;
            }
            Object a;
            string key = type.FullName + ":" + path;
            if (!assets.TryGetValue(key, out a) || a == null)
            {
                // Any other type with no file gets a cached blank instance here, not Unity's null.
                assets[key] = a = (Object)Activator.CreateInstance(type, true);
                a.name = name;
            }
            return a;
        }

        internal static void Clear()
        {
            assets.Clear();
            Placeholder.Clear();
        }
    }
}
