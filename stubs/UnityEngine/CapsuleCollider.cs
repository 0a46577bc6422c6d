// Stand-in for the Unity engine (UnityEngine): CapsuleCollider, a plain Collider.
namespace UnityEngine
{
    public sealed class CapsuleCollider : Collider
    {
    }
}
