/*
 * On enable, moves the camera over goTm to targetRot. The goal is either the player's position
 * plus the camera's temp distance, height and width offsets, or the parent role's position plus
 * addv3.
 */
using UnityEngine;

/// <summary>
/// 特殊攻击相机移动脚本
/// </summary>
public class SpecialAttackCameraLook : MonoBehaviour
{
    public Vector3 addv3;
    public float goTm;
    public Vector3 targetRot;
    public bool isMoveToPlayer;//镜头移动的目标点是否是人物，
    Vector3 goalV3;
    RoleBase roleBase;
    private void Awake()
    {
        roleBase = GetComponentInParent<RoleBase>();
    }
    void OnEnable()
    {
        if (isMoveToPlayer)
            goalV3 = Player.Instance.curTransform.position + new Vector3(CameraManager.Instance.tempDistance, CameraManager.Instance.tempHeigh, CameraManager.Instance.tempWidth);
        else
            goalV3 = roleBase.curTransform.position + addv3;
        CameraManager.Instance.MoveToTarget(goalV3, targetRot, -1f, goTm,0f,!isMoveToPlayer);
    }
}
