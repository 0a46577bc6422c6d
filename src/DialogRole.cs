/// <summary>
/// The speaker of a story dialog line.
/// </summary>
public enum DialogRole
{
    DiJia,
    SaiLuo,
    Aikesi,
    BeiLiYa
}
