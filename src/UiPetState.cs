/// <summary>
/// The animation state of a pet model on the select stage.
/// </summary>
public enum UiPetState
{
    Idle
}
