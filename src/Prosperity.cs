using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Star row of the shown hero or pet, one star per stage; a one-tap max lights the new stars one by one.
/// </summary>
public class Prosperity : MonoBehaviour
{
    public GameObject[] stars;
    public GameObject objStarUp;
    public bool isInLevelUp;

    int shownStage;

    public void UpdataProsperity()
    {
        Show(DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].stageI);
    }

    public void UpdataPetProsperity(int petI)
    {
        Show(DataManager.Instance._savePets[petI].petStageI);
    }

    public IEnumerator MaxStar(int beforeStageI, Action end)
    {
        return LightStars(beforeStageI, DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].stageI, end);
    }

    public IEnumerator MaxPetStar(int beforeStageI, Action end)
    {
        return LightStars(beforeStageI, DataManager.Instance._savePets[DataManager.Instance.curPetI].petStageI, end);
    }

    IEnumerator LightStars(int from, int to, Action end)
    {
        Show(from);
        // Unscaled time: the in-game upgrade panels run while the game is paused.
        for (int i = from; i < to && i < stars.Length; i++)
        {
            float t = Time.unscaledTime + 0.3f;
            while (Time.unscaledTime < t)
            {
                yield return null;
            }
            stars[i].SetActive(true);
        }
        shownStage = to;
        if (end != null)
        {
            end();
        }
    }

    void Show(int stage)
    {
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(i < stage);
        }
        // A level-up tap that raised the stage plays the star effect once.
        objStarUp.SetActive(isInLevelUp && stage > shownStage);
        isInLevelUp = false;
        shownStage = stage;
    }
}
