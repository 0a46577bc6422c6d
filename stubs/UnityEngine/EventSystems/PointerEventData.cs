// Stand-in for the Unity engine (UnityEngine.EventSystems): PointerEventData, a pointer event as the Host's taps build it.
namespace UnityEngine.EventSystems
{
    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left,
            Right,
            Middle
        }

        public int pointerId, clickCount;
        public bool eligibleForClick;
        public Vector2 position, pressPosition, delta;
        public InputButton button;
        public RaycastResult pointerCurrentRaycast, pointerPressRaycast;
        public GameObject pointerPress, pointerEnter;

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }
    }
}
