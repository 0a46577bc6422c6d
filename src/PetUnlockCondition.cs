/// <summary>
/// A pet that unlocks for diamonds once the player has passed the given level.
/// </summary>
public class PetUnlockCondition
{
    public int unlockLevel;
    public int unlockDiamondNum;
}
