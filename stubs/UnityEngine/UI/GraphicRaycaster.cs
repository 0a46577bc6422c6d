// Stand-in for the Unity engine (UnityEngine.UI): GraphicRaycaster, a canvas raycaster (EventSystem.RaycastAll does the work).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class GraphicRaycaster : BaseRaycaster
    {
    }
}
