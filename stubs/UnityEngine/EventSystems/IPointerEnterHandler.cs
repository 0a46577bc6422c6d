// Stand-in for the Unity engine (UnityEngine.EventSystems): IPointerEnterHandler, a handler of the pointer entering.
namespace UnityEngine.EventSystems
{
    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }
}
