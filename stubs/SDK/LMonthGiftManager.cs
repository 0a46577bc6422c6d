// Stand-in for the SDK's month-gift subscription: no month gift is offered and none is bought; a buy click only logs.
using UnityEngine;

public static class LMonthGiftManager
{
    public static int MonthGiftPriceUse = 0;
    public static MonthGiftTypeEnum MonthGiftType = MonthGiftTypeEnum.None;

    public static bool GetHasMonthGift()
    {
        return false;
    }

    public static bool GetIsMonthGiftHasBuy()
    {
        return false;
    }

    public static void OnBuyMonthGiftButtonClick()
    {
        Debug.Log("LMonthGiftManager: no month gift offered, nothing bought (unpaid)");
    }
}
