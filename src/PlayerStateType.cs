/// <summary>
/// The state of the role under control: free, or held by an enemy's bite or bind.
/// </summary>
public enum PlayerStateType
{
    Idle,
    BeBitten,
    Bind
}
