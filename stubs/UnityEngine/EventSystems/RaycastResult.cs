// Stand-in for the Unity engine (UnityEngine.EventSystems): RaycastResult, one object found under the pointer.
namespace UnityEngine.EventSystems
{
    public struct RaycastResult
    {
        public GameObject gameObject;
        public BaseRaycaster module;
        public float distance;
        public int index;
        public Vector2 screenPosition;
    }
}
