// Stand-in for the Unity engine (UnityEngine): Application; a scene load finishes on a later frame and then destroys every root not kept across loads; the host builds the new scene's objects (Host.BuildScene).
namespace UnityEngine
{
    public static class Application
    {
        static AsyncOperation loading;
        static string loadingName;
        static int loadingFrame;
        static bool loadingNow;

        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.Android;
        public static bool isPlaying => true;
        public static string loadedLevelName { get; private set; } = "";

        public static AsyncOperation LoadLevelAsync(string levelName) => Load(levelName, false);

        public static void LoadLevel(string name) => Load(name, true);

        public static void Quit() => Host.QuitRequested = true;

        static AsyncOperation Load(string name, bool now)
        {
            loading = new AsyncOperation();
            loadingName = name;
            loadingFrame = Time.frameCount;
            loadingNow = now;
            return loading;
        }

        // Called by the Host each frame: progress 0, then 0.9, then done.
        internal static void Tick()
        {
            if (loading == null || Time.frameCount <= loadingFrame)
            {
                return;
            }
            if (!loadingNow && loading.prog < 0.9f)
            {
                loading.prog = 0.9f;
                return;
            }
            foreach (GameObject g in SceneGraph.roots.ToArray())
            {
                if (!g.ddol)
                {
                    SceneGraph.DestroyNow(g);
                }
            }
            loadedLevelName = loadingName;
            Host.BuildScene?.Invoke(loadingName);
            loading.prog = 1f;
            loading.done = true;
            loading = null;
        }

        internal static void Reset()
        {
            loading = null;
            platform = RuntimePlatform.Android;
            loadedLevelName = "";
        }
    }
}
