/// <summary>
/// Tutorial steps started through DataManager.SetStartTeach; each panel holds the step of its own hint.
/// </summary>
public enum TeachStep
{
    None,
    StartGameCG,
    StartGameNormal,
    Upgrade0,
    Upgrade1,
    Upgrade,
    SelectStar,
    Next,
    Reward,
    TutorialForward,
    TutorialCross,
}
