/// <summary>
/// Drop lists of a stage, "id,kind,min,max,chance" entries split by ';': produces once cleared,
/// produces2 before.
/// </summary>
public class StageProduce_Data
{
    public string produces;
    public string produces2;
}
