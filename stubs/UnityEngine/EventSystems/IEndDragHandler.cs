// Stand-in for the Unity engine (UnityEngine.EventSystems): IEndDragHandler, a handler of the end of a drag.
namespace UnityEngine.EventSystems
{
    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}
