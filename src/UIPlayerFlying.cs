/*
 * Animator state behaviour that, when its state exits, puts the selection ground camera back at
 * its local origin; entering and updating the state do nothing.
 */
using UnityEngine;

/// <summary>
/// UI界面 飞行
/// </summary>
public class UIPlayerFlying : StateMachineBehaviour
{
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The write is skipped when the camera already sits at zero.
        if (SelectGroundCamera.Instance.myTF.localPosition != Vector3.zero)
        {
            SelectGroundCamera.Instance.myTF.localPosition = Vector3.zero;
        }
    }

}
