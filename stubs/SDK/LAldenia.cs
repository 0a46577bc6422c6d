// Stand-in for the platform SDK: a user id made once and kept in PlayerPrefs; no internet, no mail, no activity page; service, mail and ad pages only log.
using System;
using UnityEngine;

public class LAldenia
{
    public static readonly LAldenia Instance = new LAldenia();

    public string UID;
    public bool IsHaveInternet = false;

    private LAldenia()
    {
        if (PlayerPrefs.GetInt("LAldeniaUID") == 0)
        {
            PlayerPrefs.SetInt("LAldeniaUID", UnityEngine.Random.Range(10000000, 100000000));
        }
        UID = PlayerPrefs.GetInt("LAldeniaUID").ToString();
    }

    public void SetMailCountListener(Action<int> listener)
    {
        listener(0);
    }

    public bool ShowActivityPage(bool isAuto)
    {
        return false;
    }

    public void ShowMailDialog(string kind)
    {
        Debug.Log("LAldenia: no mail (" + kind + ")");
    }

    public void OpenKefu()
    {
        Debug.Log("LAldenia: customer service is not available here");
    }

    public void GetAdPage()
    {
        Debug.Log("LAldenia: no ad page");
    }
}
