// Pointer events that EventTriggerListener passes to its handlers.
public enum EnumTouchEventType
{
    OnClick,
    OnDown
}
