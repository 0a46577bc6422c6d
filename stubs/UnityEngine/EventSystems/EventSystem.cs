// Stand-in for the Unity engine (UnityEngine.EventSystems): EventSystem; its raycast ignores geometry and lists every active object with a pointer handler, topmost (last in hierarchy order) first.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        static EventSystem cur;

        // Made on demand, kept out of the scene.
        public static EventSystem current
        {
            get
            {
                if (cur == null)
                {
                    cur = new GameObject("EventSystem", true).AddComponent<EventSystem>();
                }
                return cur;
            }
            set => cur = value;
        }

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            List<GameObject> all = SceneGraph.All();
            for (int i = all.Count - 1; i >= 0; i--)
            {
                if (all[i].activeInHierarchy && all[i].comps.Exists(c => c is IEventSystemHandler && (!(c is Behaviour) || ((Behaviour)c).enabled)))
                {
                    raycastResults.Add(new RaycastResult { gameObject = all[i], index = raycastResults.Count });
                }
            }
        }
    }
}
