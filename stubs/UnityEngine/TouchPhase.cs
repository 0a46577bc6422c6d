// Stand-in for the Unity engine (UnityEngine): TouchPhase, the stage of a touch.
namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }
}
