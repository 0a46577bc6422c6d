// Stand-in for the Unity engine (UnityEngine.EventSystems): BaseRaycaster, the base of the raycasters (EventSystem.RaycastAll does their work here).
namespace UnityEngine.EventSystems
{
    public abstract class BaseRaycaster : UIBehaviour
    {
    }
}
