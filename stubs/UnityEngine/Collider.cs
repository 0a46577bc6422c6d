// Stand-in for the Unity engine (UnityEngine): Collider, without physics; the Host reports triggers (Host.Trigger).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }
}
