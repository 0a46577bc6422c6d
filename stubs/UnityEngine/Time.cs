// Stand-in for the Unity engine (UnityEngine): Time, advanced by the Host loop a fixed step per frame (scaled and unscaled).
namespace UnityEngine
{
    public static class Time
    {
        internal static double now, unow;
        static float scale = 1f;

        public static float time => (float)now;
        public static float unscaledTime => (float)unow;
        public static float realtimeSinceStartup => (float)unow;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get => scale; set => scale = value; }

        internal static void Advance(float step)
        {
            unscaledDeltaTime = step;
            deltaTime = step * scale;
            unow += step;
            now += deltaTime;
        }

        internal static void Reset()
        {
            now = unow = 0;
            scale = 1f;
            deltaTime = unscaledDeltaTime = 0f;
            frameCount = 0;
        }
    }
}
