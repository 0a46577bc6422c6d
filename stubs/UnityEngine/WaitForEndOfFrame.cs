// Stand-in for the Unity engine (UnityEngine): WaitForEndOfFrame; the coroutine resumes on the next frame.
namespace UnityEngine
{
    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }
}
