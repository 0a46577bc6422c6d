using UnityEngine;

public class UpdateRole : MonoBehaviour
{
    public Animator myAnimator;

    /// <summary>
    /// s must name a state on the animator's layers; Play switches at once without a transition.
    /// </summary>
    public void SetAnima(string s)
    {
        myAnimator.Play(s);
    }
}
