// Stand-in for the channel billing SDK's payment facade: the channel takes payments (each answers unpaid, see LSDK.LPayCenter) and no month-gift prompt is needed.
public class LPayment
{
    public static readonly LPayment Instance = new LPayment();

    public bool IsCanPay = true;

    public bool IsNeedShowMonthGiftUI(float money)
    {
        return false;
    }
}
