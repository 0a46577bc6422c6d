/// <summary>
/// Where the game is: on the choosing screens, in a running level, or after a lost level.
/// </summary>
public enum GameState
{
    ChooseRole,
    GameRun,
    Failed,
}
