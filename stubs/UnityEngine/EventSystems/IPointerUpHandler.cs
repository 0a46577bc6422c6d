// Stand-in for the Unity engine (UnityEngine.EventSystems): IPointerUpHandler, a handler of a release.
namespace UnityEngine.EventSystems
{
    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
