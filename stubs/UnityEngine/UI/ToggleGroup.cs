// Stand-in for the Unity engine (UnityEngine.UI): ToggleGroup (prefab content beside a panel's toggles): keeps at most one of the toggles naming it on.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ToggleGroup : UIBehaviour
    {
        internal void NotifyToggleOn(Toggle toggle)
        {
            foreach (Toggle t in transform.root.GetComponentsInChildren<Toggle>(true))
            {
                if (t != toggle && t.group == this)
                {
                    t.isOn = false;
                }
            }
        }
    }
}
