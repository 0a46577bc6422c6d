// Stand-in for the Unity engine (UnityEngine.UI): Button; it has no onClick event (the game wires its buttons through EventTriggerListener), so a click does nothing here.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Button : Selectable, IPointerClickHandler
    {
        public void OnPointerClick(PointerEventData eventData)
        {
        }
    }
}
