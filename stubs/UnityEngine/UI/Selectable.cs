// Stand-in for the Unity engine (UnityEngine.UI): Selectable, the base of interactive UI controls.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
    }
}
