// Stand-in for the Unity engine (UnityEngine): WaitForFixedUpdate; the coroutine resumes on the next frame.
namespace UnityEngine
{
    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }
}
