/// <summary>
/// Monthly package panel of the hero screen; no code here says what it holds, so it only closes.
/// </summary>
public class MonthlyPackage : PanelClose
{
}
