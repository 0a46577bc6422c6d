/// <summary>
/// Saved state of one hero: owned, level, star stage, equipped weapon, weapons and skills, and
/// whether its free trial was used.
/// </summary>
[System.Serializable]
public class SavePlayer
{
    public bool isHave;
    public bool isUse;
    public int level;
    public int stageI;
    public int weaponI;
    public SaveWeapon[] saveWeapons;
    public SaveSkill[] saveSkills;
}
