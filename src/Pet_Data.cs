/// <summary>
/// Config row of a pet at one level: name, level cap, star stage, the cost of the next level
/// (fragment rows are the star advances) and the fragments that make the pet.
/// </summary>
public class Pet_Data
{
    public string name;
    public int levelLimit;
    public int stars;
    public int costCoin;
    public int costDiamond;
    public int costFragment;
    public int creatCostFragment;
}
