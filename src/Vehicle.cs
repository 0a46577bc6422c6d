using UnityEngine;

/// <summary>
/// The vehicle of the racing levels.
/// </summary>
public class Vehicle : MonoBehaviour
{
    public static Vehicle Instance;
    public Animator animator;

    void Awake()
    {
        Instance = this;
    }

    public void SetAnimation(VehicleStateType state)
    {
        animator.Play(state.ToString());
    }
}
