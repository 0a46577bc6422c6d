// Stand-in for the Unity engine (UnityEngine.EventSystems): IDragHandler, a handler of a drag.
namespace UnityEngine.EventSystems
{
    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }
}
