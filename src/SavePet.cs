/// <summary>
/// Saved state of one pet: owned, level (0 while not owned) and star stage.
/// </summary>
[System.Serializable]
public class SavePet
{
    public bool isHave;
    public int petLevel;
    public int petStageI;
}
