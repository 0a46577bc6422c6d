// Stand-in for the Unity engine (UnityEngine.EventSystems): PointerEventData, a pointer event as the Host's taps build it.
namespace UnityEngine.EventSystems
{
    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public RaycastResult pointerCurrentRaycast;

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }
    }
}
