// Stand-in for the Unity engine (UnityEngine.UI): ScrollRect, a scroll view that scrolls nothing.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class ScrollRect : UIBehaviour
    {
    }
}
