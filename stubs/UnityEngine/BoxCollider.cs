// Stand-in for the Unity engine (UnityEngine): BoxCollider, a plain Collider.
namespace UnityEngine
{
    public sealed class BoxCollider : Collider
    {
    }
}
