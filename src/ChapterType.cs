/// <summary>
/// The kind of a level: an ordinary one or the boss level that ends a planet.
/// </summary>
public enum ChapterType
{
    Normal,
    Boss
}
