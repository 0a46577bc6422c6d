/// <summary>
/// Config row of a hero at one level: name, level cap, star stage at this level and the cost of the
/// next level (crystal rows are the star advances).
/// </summary>
public class Hero_Data
{
    public string name;
    public int levelLimit;
    public int stars;
    public int costCoin;
    public int costCrystal;
    public int costDaimond;
}
