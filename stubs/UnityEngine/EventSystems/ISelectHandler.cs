// Stand-in for the Unity engine (UnityEngine.EventSystems): ISelectHandler, a handler of a selection.
namespace UnityEngine.EventSystems
{
    public interface ISelectHandler : IEventSystemHandler
    {
        void OnSelect(BaseEventData eventData);
    }
}
