// Stand-in for the Unity engine (UnityEngine.EventSystems): EventSystem; its raycast lists every active object with a pointer handler, those nearest the pointer first (placeholders have no size), the topmost (last in hierarchy order) first among equals.
using System.Collections.Generic;
using System.Linq;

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
            Vector2 p = eventData.position;
            foreach (GameObject g in SceneGraph.All().Where(g => g.activeInHierarchy && g.comps.Exists(c => c is IEventSystemHandler && (!(c is Behaviour) || ((Behaviour)c).enabled)))
                .Reverse().OrderBy(g => Mathf.Abs(g.transform.position.x - p.x) + Mathf.Abs(g.transform.position.y - p.y)))
            {
                raycastResults.Add(new RaycastResult { gameObject = g });
            }
        }
    }
}
