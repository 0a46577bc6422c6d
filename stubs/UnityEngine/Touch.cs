// Stand-in for the Unity engine (UnityEngine): Touch, one finger on the screen as the Host reports it.
namespace UnityEngine
{
    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
        public int tapCount;
    }
}
