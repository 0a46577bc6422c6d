// Stand-in for the Unity engine (UnityEngine.UI): Toggle, a check box whose click flips isOn; turning it on turns the other toggles of its group off.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Toggle : Selectable, IPointerClickHandler
    {
        public ToggleGroup group;
        bool on;

        public bool isOn
        {
            get => on;
            set
            {
                on = value;
                if (value && group != null)
                {
                    group.NotifyToggleOn(this);
                }
            }
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            isOn = !isOn;
        }
    }
}
