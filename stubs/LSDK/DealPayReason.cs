// Stand-in for the LSDK billing SDK's purchase reasons: the plain enum values, with no billing behind them.
namespace LSDK
{
    public enum DealPayReason
    {
        Gift,
        BuyItem,
        Purchase,
        Buy
    }
}
