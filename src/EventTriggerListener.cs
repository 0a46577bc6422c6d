/*
 * Routes Unity EventSystem click and press callbacks on a GameObject to one handler per event
 * type, passing the extra arguments stored with that handler. Get returns the existing listener or
 * adds one, so panels can call it again and again on the same button. SetEventHandle always fills
 * both dictionaries together, and Fire relies on that when it reads handleParams after finding a
 * handle.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

// Pointer handler on a button: calls the handler set for the event with the button, the event data and the extra parameters.
public class EventTriggerListener : MonoBehaviour, IPointerClickHandler, IPointerDownHandler
{
    public delegate void OnTouchEventHandle(GameObject listener, object args, params object[] parameters);

    private readonly Dictionary<EnumTouchEventType, OnTouchEventHandle> handles = new Dictionary<EnumTouchEventType, OnTouchEventHandle>();
    private readonly Dictionary<EnumTouchEventType, object[]> handleParams = new Dictionary<EnumTouchEventType, object[]>();

    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    /// <summary>
    /// A second call for the same type replaces the earlier handler. With no extra arguments,
    /// parameters is an empty array.
    /// </summary>
    public void SetEventHandle(EnumTouchEventType type, OnTouchEventHandle handle, params object[] parameters)
    {
        handles[type] = handle;
        handleParams[type] = parameters;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Fire(EnumTouchEventType.OnClick, eventData);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        Fire(EnumTouchEventType.OnDown, eventData);
    }

    private void Fire(EnumTouchEventType type, PointerEventData eventData)
    {
        OnTouchEventHandle handle;
        if (handles.TryGetValue(type, out handle))
        {
            handle(gameObject, eventData, handleParams[type]);
        }
    }
}
