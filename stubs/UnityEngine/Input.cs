// Stand-in for the Unity engine (UnityEngine): Input, holding the keys, pointer and touch that the Host set for the current frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static Touch[] touches = new Touch[0];

        public static Vector3 mousePosition { get; internal set; }
        public static int touchCount => touches.Length;

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        public static Touch GetTouch(int index) => touches[index];

        internal static void Begin(KeyCode[] down, Vector3? pointer)
        {
            keys.UnionWith(down ?? new KeyCode[0]);
            if (pointer.HasValue)
            {
                mousePosition = pointer.Value;
                touches = new[] { new Touch { position = pointer.Value } };
            }
        }

        internal static void Clear()
        {
            keys.Clear();
            touches = new Touch[0];
        }
    }
}
