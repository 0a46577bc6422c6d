using UnityEngine;

/// <summary>
/// The swallowing monster of a bind attack.
/// </summary>
public class Gijiela : MonoBehaviour
{
    /// <summary>
    /// Lets the swallowed role go.
    /// </summary>
    public void EndSwallow()
    {
        Player.Instance.stateType = PlayerStateType.Idle;
    }
}
