// Stand-in for the Unity engine (UnityEngine): SphereCollider, a plain Collider.
namespace UnityEngine
{
    public sealed class SphereCollider : Collider
    {
    }
}
