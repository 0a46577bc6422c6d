using System;
using UnityEngine;

/// <summary>
/// The hit point of an attack: which hit sound it plays.
/// </summary>
[Serializable]
public class AnimaPoint
{
    public int hitACType;
    [NonSerialized]
    public AudioClip hitAC;
}
