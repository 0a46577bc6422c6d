using System;
using UnityEngine;

/// <summary>
/// An enemy of the level: listed in LevelManger.LevelEnemys while enabled, chases its target, can be grabbed.
/// </summary>
public class Enemy : RoleBase
{
    public int Priority;
    [NonSerialized]
    public RoleBase target;
    [NonSerialized]
    public bool isBlock;
    bool isBeCatch;
    // The level it is listed in: leaving it must not make a new LevelManger while the scene closes.
    LevelManger level;

    void OnEnable()
    {
        level = LevelManger.Instance;
        level.LevelEnemys.Add(this);
    }

    void OnDisable()
    {
        level.LevelEnemys.Remove(this);
    }

    public bool GetIsCanBeGrab()
    {
        return !isBeCatch;
    }

    /// <summary>
    /// Sticks the enemy to a transform (the grabbing hero) or frees it; isCatch marks it as held.
    /// </summary>
    public void SetAdsorption(bool isAdsorb, Transform adsorbTF, bool isCatch)
    {
        curTransform.SetParent(isAdsorb ? adsorbTF : null);
        isBeCatch = isCatch;
    }
}
