// Stand-in for the Unity engine (UnityEngine.EventSystems): IBeginDragHandler, a handler of the start of a drag.
namespace UnityEngine.EventSystems
{
    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }
}
