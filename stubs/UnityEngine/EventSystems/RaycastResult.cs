// Stand-in for the Unity engine (UnityEngine.EventSystems): RaycastResult, one object found under the pointer.
namespace UnityEngine.EventSystems
{
    public struct RaycastResult
    {
        public GameObject gameObject;
    }
}
