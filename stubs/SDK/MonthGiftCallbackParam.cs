// Stand-in for the SDK's month-gift prompt data: holds the title and logs the player's answer instead of billing it.
using UnityEngine;

public class MonthGiftCallbackParam
{
    public string title;

    public void OnPlayerCallback(bool isBuy)
    {
        Debug.Log("MonthGiftCallbackParam: " + title + " answered " + isBuy + ", nothing bought (unpaid)");
    }
}
