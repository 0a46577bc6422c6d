using System;

/// <summary>
/// An enemy kind a goal asks to kill, and how many of them.
/// </summary>
[Serializable]
public class EnemyGoal
{
    public int enmeyType;
    public int enemyMount;
}
