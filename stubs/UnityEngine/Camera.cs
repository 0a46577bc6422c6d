// Stand-in for the Unity engine (UnityEngine): Camera, rendering nothing.
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
    }
}
