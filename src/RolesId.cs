/// <summary>
/// The five heroes, by their index in the save.
/// </summary>
public enum RolesId
{
    Role0,
    Role1,
    Role2,
    Role3,
    Role4
}
