// Stand-in for the Unity engine (UnityEngine.EventSystems): BaseEventData, the data passed to event handlers.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }
}
