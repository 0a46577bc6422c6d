// Stand-in for the Unity engine (UnityEngine): WaitForSecondsRealtime, a coroutine wait on unscaled time.
namespace UnityEngine
{
    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
        }

        public float waitTime { get; set; }
    }
}
