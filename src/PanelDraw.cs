/// <summary>
/// Draw panel of the hero, pet and chapter screens; no code here says what it holds, so it only closes.
/// </summary>
public class PanelDraw : PanelClose
{
}
