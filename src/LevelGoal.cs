using System;

/// <summary>
/// One goal of a level (the win goal, or one of its three star goals), with the amount it asks for.
/// </summary>
[Serializable]
public class LevelGoal
{
    public ChapterGoalType chapterGoalType;
    public EnemyGoal[] enemyGoal = new EnemyGoal[0];
    public int waveMutiple = 3;
    public float hpSurplus = 0.5f;
    public int reviveCount = 1;
    public float limitTm = 120;
    public int comboCount = 30;
    public int enemyKillCnt = 20;
}
