// Stand-in for the Unity engine (UnityEngine): StaticBatchingUtility; with nothing drawn there is nothing to batch.
namespace UnityEngine
{
    public static class StaticBatchingUtility
    {
        public static void Combine(GameObject staticBatchRoot)
        {
        }
    }
}
