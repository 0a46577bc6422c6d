using UnityEngine;

/// <summary>
/// A tutorial step handed to DataManager.SetStartTeach: what the tutorial mask (PanelTip) shows.
/// </summary>
[System.Serializable]
public class TeachStep
{
    public bool isShowLight;
    public Transform lightPos;
    public bool isShowTip;
    public string tip;
    public Vector3 tipPos;
    public bool isHideAuto;
    public float hideTime;
    public bool isTransparent;
}
