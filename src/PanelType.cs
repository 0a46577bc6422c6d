/// <summary>
/// Panel that opened PanelIsBuy.
/// </summary>
public enum PanelType
{
    PanelChapterGoal,
    PanelSelectAoteman,
    PanelSelectPet,
    PanelSkill,
    PanelWeapon,
}
