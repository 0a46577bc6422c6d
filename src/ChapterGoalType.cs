/// <summary>
/// The kinds of goal a level or a star of it asks for.
/// </summary>
public enum ChapterGoalType
{
    BossMutiple,
    EnemyMutiple,
    EnemyWaveMutiple,
    HpHave,
    NoDead,
    Revive,
    TimeLimit,
    Combo,
    Rechive,
    EnemyKillCnt
}
