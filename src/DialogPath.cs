/// <summary>
/// When a story dialog plays: at the start or at the end of a level.
/// </summary>
public enum DialogPath
{
    Path_ChapterStart,
    Path_ChapterEnd
}
