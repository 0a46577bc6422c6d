/// <summary>
/// Battle hint that a TriggerTeach zone asks GamePanel to show: one per battle button.
/// </summary>
public enum TriggerTeachEnum
{
    Jump,
    Skill,
    KO,
    SwitchRole,
}
