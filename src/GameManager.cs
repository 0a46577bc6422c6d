using System;
using UnityEngine;

/// <summary>
/// The first scene's start: opens the loading screen, then the main menu. Holds the game state,
/// the hero-screen animation lock and the seven-day login progress (kept in PlayerPrefs).
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    public GameState gamestate;
    public bool AnimaPlayStopBtn;

    // Days claimed (0 to 7), the day of the year of the last claim, and the day that can be
    // claimed now (claimed + 1 on a new day, else the claimed count).
    public int saveGetLoginRewardNum;
    public int saveGetLoginRewardDay;
    public int curRewardDayNum;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
        saveGetLoginRewardNum = PlayerPrefs.GetInt("saveGetLoginRewardNum");
        saveGetLoginRewardDay = PlayerPrefs.GetInt("saveGetLoginRewardDay");
        curRewardDayNum = saveGetLoginRewardNum;
        if (saveGetLoginRewardNum < 7 && saveGetLoginRewardDay != DateTime.Now.DayOfYear)
        {
            curRewardDayNum++;
        }
    }

    void Start()
    {
        UIManager.Instance.OpenUI(EnumUIType.PanelLoading);
        UIManager.Instance.OpenUI(EnumUIType.PanelMain);
    }

    public void saveSevenLoginData()
    {
        PlayerPrefs.SetInt("saveGetLoginRewardNum", saveGetLoginRewardNum);
        PlayerPrefs.SetInt("saveGetLoginRewardDay", saveGetLoginRewardDay);
    }
}
