// Stand-in for the Unity engine (UnityEngine): AnimatorStateInfo, the state an Animator stand-in is in and how far it has played.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state, float length, float normalizedTime)
        {
            this.state = state;
            this.length = length;
            this.normalizedTime = normalizedTime;
        }

        public float length { get; }
        public float normalizedTime { get; }

        public bool IsName(string name) => state != null && (name == state || name == "Base Layer." + state);
    }
}
