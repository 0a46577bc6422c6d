/// <summary>
/// Config row of a hero skill at one level: its name and the cost of the next level.
/// </summary>
public class SkillLevelUp_Data
{
    public string name;
    public int costCoin;
    public int costDiamond;
    public int costStarDust;
}
