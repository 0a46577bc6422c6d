/*
 * On enable, builds a climb velocity from the first active parent RoleBase's forward direction and
 * CurMoveClimbSpeed. It zeroes the world z component when isUp and the y component otherwise, then
 * passes the result to the player on every physics step.
 */
using UnityEngine;

public class ClimbWall : MonoBehaviour
{
    public Vector3 moveSpeed;
    public bool isUp;
    RoleBase roleBase;
    private void Awake()
    {
        RoleBase[] roles = GetComponentsInParent<RoleBase>();
        for (int i = 0; i < roles.Length; i++)
        {
            if (roles[i].isActiveAndEnabled)
            {
                roleBase = roles[i];
                break;//获取到父物体中挂载RoleBase脚本的物体，跳出循环
            }
        }
    }
    private void OnEnable()
    {
        moveSpeed = roleBase.curTransform.forward * roleBase.CurMoveClimbSpeed.z + Vector3.up * roleBase.CurMoveClimbSpeed.y;
        if (isUp)
            moveSpeed.z = 0f;
        else
            moveSpeed.y = 0f;
    }
    private void FixedUpdate()
    {
        Player.Instance.ClimbTheWall(moveSpeed);
    }
    private void OnDisable()
    {
    }
}
