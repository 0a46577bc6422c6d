using UnityEngine;

public class UpdateRole : MonoBehaviour
{
    public Animator myAnimator;

    /// <summary>
    /// stateName must name a state on the animator's layers; Play switches at once without a transition.
    /// </summary>
    public void SetAnima(string stateName)
    {
        myAnimator.Play(stateName);
    }
}
