/// <summary>
/// One granted item and its count, as listed in a reward popup.
/// </summary>
public class itemGet
{
    public ItemIdEnum itemEnum;
    public int cnt;
}
