/// <summary>
/// Saved level of one hero skill.
/// </summary>
[System.Serializable]
public class SaveSkill
{
    public int skillLevel;
}
