// Stand-in for the Unity engine (UnityEngine.EventSystems): IPointerClickHandler, a handler of a click.
namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
