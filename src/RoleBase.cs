using System;
using UnityEngine;

/// <summary>
/// Base of every role in battle (hero, pet, enemy): its transform, animation state, climb speed and HP.
/// </summary>
public class RoleBase : MonoBehaviour
{
    public Transform curTransform { get { return transform; } }
    [NonSerialized]
    public AnimatorStateInfo animaInfo;
    public Vector3 CurMoveClimbSpeed = new Vector3(0, 2, 3);
    public float maxHP = 100;
    [NonSerialized]
    public float HP = 100;
    [NonSerialized]
    public bool isGround = true;

    /// <summary>
    /// Heals by a share of the maximum HP (0 to 1), never above it.
    /// </summary>
    public void AddHp(float percent)
    {
        HP = Math.Min(maxHP, HP + maxHP * percent);
    }

    /// <summary>
    /// Hands an object (an attack collider) to the role: it moves with the role from now on.
    /// </summary>
    public void SetObjInRole(GameObject obj)
    {
        obj.transform.SetParent(curTransform);
    }
}
