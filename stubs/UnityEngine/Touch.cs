// Stand-in for the Unity engine (UnityEngine): Touch, one finger on the screen as the Host reports it.
namespace UnityEngine
{
    public struct Touch
    {
        public Vector2 position;
    }
}
