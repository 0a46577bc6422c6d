// Stand-in for the Unity engine (UnityEngine): Rigidbody, holding its settings; no physics runs.
namespace UnityEngine
{
    public sealed class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic, useGravity = true;

        public void AddForce(Vector3 force)
        {
        }
    }
}
