/// <summary>
/// Screen that offers a gift box: the hero screen or the pet screen.
/// </summary>
public enum GiftBoxPathEnum
{
    Path_RoleChose,
    Path_PetChose,
}
