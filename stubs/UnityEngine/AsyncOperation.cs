// Stand-in for the Unity engine (UnityEngine): AsyncOperation, a scene load that the Host finishes on a later frame.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal bool done;
        internal float prog;

        public bool isDone => done;
        public float progress => prog;
    }
}
