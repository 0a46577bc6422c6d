/*
 * Serializable per-level settings: chapter data, goals, optional camera values, fight music and a
 * strength multiplier, with each optional block tied to a bool flag named in its attribute.
 */
using UnityEngine;

[System.Serializable]
public class LevelInfor
{
    public ChapterType chapterType;
    public LevelGoal[] levelGoals;
    public int ChapterLevel;
    public string chapterName;
    public bool bePlayerOnPet;
    public bool IsRacingMode;

    public bool isHaveCameraProperty;
    /// <summary>
    /// The attribute pairs this field with the isHaveCameraProperty flag and the value true.
    /// </summary>
    [VisibilityWithBool ("isHaveCameraProperty", true)]
    public CameraProperty cameraProperty;
    public AudioClip level_bgfight;
    public bool isStrongPlayer;
    [VisibilityWithBool ("isStrongPlayer", true)]
    public float strongMultiple;
    public int RecommendPower;
}

[System.Serializable]
public class CameraProperty
{
    public float distance;
    public float height;
    public float width;
    public float speed;
    public float timeScale;
    public float waitTm;
}
