/// <summary>
/// The animation state of a hero model on the select stage; Stand is the state of a model just spawned.
/// </summary>
public enum UiPlayerState
{
    Stand,
    OnlyIdle,
    Idle,
    ShowTime,
    FlyUp,
    ShowWing,
    Attack,
    Skill,
    ComeIn
}
