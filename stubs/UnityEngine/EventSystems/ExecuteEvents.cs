// Stand-in for the Unity engine (UnityEngine.EventSystems): ExecuteEvents, delivering an event to the handlers on a GameObject (or its nearest ancestor that has one).
namespace UnityEngine.EventSystems
{
    public static class ExecuteEvents
    {
        public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

        public static EventFunction<IPointerClickHandler> pointerClickHandler { get; } = (h, d) => h.OnPointerClick((PointerEventData)d);
        public static EventFunction<IPointerDownHandler> pointerDownHandler { get; } = (h, d) => h.OnPointerDown((PointerEventData)d);

        // A handler counts when it is not a Behaviour, or an active and enabled one.
        static bool Valid<T>(Component c) => c is T && (!(c is Behaviour) || ((Behaviour)c).isActiveAndEnabled);

        public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
        {
            if (target == null)
            {
                return false;
            }
            bool any = false;
            foreach (Component c in target.comps.ToArray())
            {
                if (Valid<T>(c))
                {
                    functor((T)(object)c, eventData);
                    any = true;
                }
            }
            return any;
        }

        public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler
        {
            for (Transform t = root == null ? null : root.transform; t != null; t = t.parentT)
            {
                if (Execute(t.go, eventData, callbackFunction))
                {
                    return t.go;
                }
            }
            return null;
        }
    }
}
