// Stand-in for the Unity engine (UnityEngine.EventSystems): IPointerDownHandler, a handler of a press.
namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
