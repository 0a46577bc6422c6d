/// <summary>
/// Config row of a skill's damage at one level: "ratio,damage" pairs split by ';' and the level cap.
/// </summary>
public class SkillDamdge
{
    public int levelLimit;
    public string damagePointAmount;
}
