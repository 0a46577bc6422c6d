// Stand-in for the Unity engine (UnityEngine.EventSystems): ISubmitHandler, a handler of a submit.
namespace UnityEngine.EventSystems
{
    public interface ISubmitHandler : IEventSystemHandler
    {
        void OnSubmit(BaseEventData eventData);
    }
}
