// Stand-in for the SDK's channel settings: plain values (month-gift title and price, carrier channel off).
public class InitSet
{
    public static readonly InitSet instance = new InitSet();

    public string title;
    public float money;
    public bool isCUChannel = false;
}
