// Stand-in for the Unity engine (UnityEngine.UI): Graphic, the base of drawn UI elements (nothing is drawn); keeps its colour.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }
}
