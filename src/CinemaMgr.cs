using UnityEngine;

/// <summary>
/// A level's cinema (the opening CG): the one playing registers with LevelManger; skipping it ends the CG.
/// </summary>
public class CinemaMgr : MonoBehaviour
{
    void OnEnable()
    {
        LevelManger.Instance.cinemaMgrPlaying = this;
    }

    /// <summary>
    /// Stops the CG and lets the open skip panel go on to hero selection.
    /// </summary>
    public void QuitCG()
    {
        gameObject.SetActive(false);
        GameObject passCG = UIManager.Instance.GetUIObject(EnumUIType.PanelPassCG);
        if (passCG)
        {
            passCG.GetComponent<PanelPassCG>().PassCG();
        }
    }
}
