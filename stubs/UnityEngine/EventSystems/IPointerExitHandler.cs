// Stand-in for the Unity engine (UnityEngine.EventSystems): IPointerExitHandler, a handler of the pointer leaving.
namespace UnityEngine.EventSystems
{
    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}
