/// <summary>
/// A price or reward set in the inspector: which item and how many.
/// </summary>
[System.Serializable]
public class CostItemNum
{
    public ItemIdEnum itemType;
    public int num;
}
