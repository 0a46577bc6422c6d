// Stand-in for the Unity engine (UnityEngine.EventSystems): IUpdateSelectedHandler, a handler of each frame while selected.
namespace UnityEngine.EventSystems
{
    public interface IUpdateSelectedHandler : IEventSystemHandler
    {
        void OnUpdateSelected(BaseEventData eventData);
    }
}
