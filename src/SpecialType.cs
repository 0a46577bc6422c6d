/// <summary>
/// The special attack a role is caught in, if any.
/// </summary>
public enum SpecialType
{
    None,
    Bind
}
