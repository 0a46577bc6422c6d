/// <summary>
/// The lasting effect a hit leaves on a creature.
/// </summary>
public enum HurtType
{
    None
}
