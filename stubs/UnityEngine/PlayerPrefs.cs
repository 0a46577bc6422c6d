// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, kept in memory for the process.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        /// <summary>
        /// Nothing here reaches disk, so values last only for the process, while Unity keeps them
        /// between runs.
        /// </summary>
        static readonly Dictionary<string, object> store = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue)
        {
            object v;
            return store.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }

        public static int GetInt(string key) => Get(key, 0);

        public static void SetInt(string key, int value) => store[key] = value;

        public static string GetString(string key) => Get(key, "");

        public static void SetString(string key, string value) => store[key] = value;

        public static void DeleteAll() => store.Clear();
    }
}
