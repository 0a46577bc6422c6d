/*
 * When enabled, asks CameraManager to move to a point offset by addPos in target's local space,
 * with targetRot and stayTm. The move happens at once, or after delayTm seconds through the shared
 * CoroutineController.
 */
using UnityEngine;

public class SetCameraLook : MonoBehaviour
{
    public Transform target;
    public float delayTm;
    public float stayTm;
    public Vector3 addPos;
    Vector3 targetPos;
    public Vector3 targetRot;
    private void Awake()
    {
        // The point is computed once in Awake, so later movement of target is not followed.
        targetPos = target.TransformPoint(addPos);
    }
    private void OnEnable()
    {
        if (delayTm <= 0)
        {
            if (CameraManager.Instance)
                CameraManager.Instance.MoveToTarget(targetPos, targetRot, stayTm);
        }
        else
        {
            Tool.SetCoroutine(DDOLSingleton<CoroutineController>.mInstance, () => { if (CameraManager.Instance)CameraManager.Instance.MoveToTarget( targetPos, targetRot, stayTm); }, delayTm);
        }
    }

    [System.Diagnostics.Conditional("UNITY_EDITOR")]
    private void Check()
    {
        if(stayTm<=0 && targetRot != Vector3.zero)
            Debug.LogError("stayTm小于0的时候，targetRot要为0，有问题找程序！！！！！！！！");
    }
}
