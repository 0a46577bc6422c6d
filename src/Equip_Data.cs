/// <summary>
/// Config row of a weapon at one stage and level: its bonuses and the gold for the next level.
/// </summary>
public class Equip_Data
{
    public string name;
    public int level;
    public int levelLimit;
    public int lifeAdd;
    public int atkAdd;
    public int costCoin;
}
