using System;
using UnityEngine;

/// <summary>
/// A special attack (such as a bind) and the object that performs it.
/// </summary>
[Serializable]
public class SpecialAttack
{
    public GameObject specialObj;
}
