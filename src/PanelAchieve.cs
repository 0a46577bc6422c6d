/// <summary>
/// Achievements panel of the hero, pet and chapter screens; no code here says what it holds, so it only closes.
/// </summary>
public class PanelAchieve : PanelClose
{
}
