// Stand-in for the SDK's month-gift kinds: plain values; the stand-in offers None.
public enum MonthGiftTypeEnum
{
    None,
    Continued
}
