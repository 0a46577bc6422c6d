/// <summary>
/// Saved state of one weapon of a hero: owned, its stage (1 to 3) and its level in that stage.
/// </summary>
[System.Serializable]
public class SaveWeapon
{
    public bool isHave;
    public int weaponStageI;
    public int weaponLevel;
}
