using System;
using UnityEngine;

/// <summary>
/// Energy, spent to play a level: one point comes back every RecoverSeconds up to MAX_NUM (bought energy
/// may go above it). Kept in PlayerPrefs as the points missing from MAX_NUM, so a new player starts full.
/// </summary>
public class EnargyManager
{
    public static EnargyManager self = new EnargyManager();
    public int MAX_NUM = 20;
    const int RecoverSeconds = 300;
    const string LackKey = "EnargyLack";
    const string TimeKey = "EnargyTime";

    public int CurEnargy
    {
        get
        {
            Recover();
            return MAX_NUM - PlayerPrefs.GetInt(LackKey);
        }
        set
        {
            Recover();
            PlayerPrefs.SetInt(LackKey, MAX_NUM - value);
            UIManager.Instance.ShowTopData();
        }
    }

    static int Now()
    {
        return (int)(DateTime.UtcNow - new DateTime(2000, 1, 1)).TotalSeconds;
    }

    // Adds the points earned since the last one, and shows them on the open top bar; while full, the clock waits at now.
    void Recover()
    {
        int lack = PlayerPrefs.GetInt(LackKey);
        if (lack <= 0)
        {
            PlayerPrefs.SetInt(TimeKey, Now());
            return;
        }
        int recovered = (Now() - PlayerPrefs.GetInt(TimeKey)) / RecoverSeconds;
        if (recovered > 0)
        {
            PlayerPrefs.SetInt(LackKey, Math.Max(0, lack - recovered));
            PlayerPrefs.SetInt(TimeKey, PlayerPrefs.GetInt(TimeKey) + recovered * RecoverSeconds);
            UIManager.Instance.ShowTopData();
        }
    }

    public void AddEnargy(int num)
    {
        CurEnargy += num;
    }

    /// <summary>
    /// Changes energy by num (negative to spend); false, changing nothing, when there is not enough.
    /// </summary>
    public bool updateEnargy(int num)
    {
        if (CurEnargy + num < 0)
            return false;
        CurEnargy += num;
        return true;
    }

    /// <summary>
    /// Time to the next point, "mm:ss"; "00:00" when full.
    /// </summary>
    public string getSubTime()
    {
        if (CurEnargy >= MAX_NUM)
            return "00:00";
        int left = RecoverSeconds - (Now() - PlayerPrefs.GetInt(TimeKey));
        return string.Format("{0:D2}:{1:D2}", left / 60, left % 60);
    }
}
