/// <summary>
/// What Payment.GetItem answers: how many of an item the wallet holds.
/// </summary>
public class PayItemCount
{
    public int Count;
}
