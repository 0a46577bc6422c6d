// Stand-in for the advert SDK: shows nothing; a rewarded video reports itself watched to the end, a screen ad only logs.
using System;
using UnityEngine;

public static class LAdvert
{
    public static void ShowRewardedVideo(Action<bool> onClosed)
    {
        Debug.Log("LAdvert: rewarded video (not shown) reported watched");
        onClosed(true);
    }

    public static void ShowScreenAd(int place)
    {
        Debug.Log("LAdvert: screen ad " + place + " (not shown)");
    }
}
