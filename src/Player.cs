using System;
using UnityEngine;

/// <summary>
/// The role under control in battle (a hero, or a pet swapped in): attacks with queued combos, turns, climbs.
/// </summary>
public class Player : RoleBase
{
    public static Player Instance;
    public Animator animator;
    public int petType;
    public bool isLookRight = true;
    public bool isSwordShow = true;
    [NonSerialized]
    public PlayerStateType stateType;
    [NonSerialized]
    public bool willAttack;
    [NonSerialized]
    public bool isGravity = true;
    [NonSerialized]
    public Enemy catchEnemy;
    [NonSerialized]
    public SpecialType curSpecialType;
    [NonSerialized]
    public SpecialAttack curSpecialAttack;
    [NonSerialized]
    public bool isOnMovePlane;
    [NonSerialized]
    public Transform movePlaneTF;
    [NonSerialized]
    public Transform curGroundBoard;
    bool isCanMove = true;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        // At the end of an attack, jump or skill the queued attack follows, else the role goes back to idle on the ground.
        animaInfo = animator.GetCurrentAnimatorStateInfo(0);
        if (!animaInfo.IsName("Idle") && animaInfo.normalizedTime >= 1)
        {
            isGround = true;
            animator.Play(willAttack ? "Attack" : "Idle", 0, 0f);
            willAttack = false;
        }
    }

    public void QuickClick()
    {
        willAttack = true;
    }

    /// <summary>
    /// Starts an attack, or queues the next one while an attack plays.
    /// </summary>
    public void SetAttack()
    {
        if (!isCanMove)
            return;
        if (animator.GetCurrentAnimatorStateInfo(0).IsName("Attack"))
        {
            willAttack = true;
        }
        else
        {
            animator.Play("Attack");
            willAttack = false;
        }
    }

    public void SetJump()
    {
        if (isGround)
        {
            isGround = false;
            animator.Play("Jump", 0, 0f);
        }
    }

    public void SetSkill(int i)
    {
        animator.Play("Skill" + i, 0, 0f);
    }

    public void SetBuff(int i)
    {
        animator.Play("Buff" + i, 0, 0f);
    }

    public void SetSky()
    {
        animator.Play("Sky", 0, 0f);
    }

    public void SetFatalSkill()
    {
        animator.Play("FatalSkill");
    }

    public void SetMove(bool isCanMove)
    {
        this.isCanMove = isCanMove;
    }

    public void SetShowSword(bool isShow)
    {
        isSwordShow = isShow;
    }

    public void ChangeRotation(bool isRight)
    {
        isLookRight = isRight;
        curTransform.eulerAngles = new Vector3(0, isRight ? 0 : 180, 0);
    }

    public void ClimbTheWall(Vector3 speed)
    {
        isGravity = false;
        curTransform.position += speed * Time.deltaTime;
    }

    /// <summary>
    /// A jump attack is possible while the role is in the air.
    /// </summary>
    public bool IsCanJumpAttack()
    {
        return !isGround;
    }

    /// <summary>
    /// The role can hand over to the other one unless it is dead or held by an enemy.
    /// </summary>
    public bool isCanChangePlayer()
    {
        return HP > 0 && stateType == PlayerStateType.Idle;
    }

    public void InitSpecialAttack()
    {
        curSpecialType = SpecialType.None;
        curSpecialAttack = null;
    }

    /// <summary>
    /// Ends the slow motion of a skill.
    /// </summary>
    public void HideTimeReduce()
    {
        Time.timeScale = 1f;
    }

    /// <summary>
    /// The role's effects are its children, so they hide and show with it.
    /// </summary>
    public void ChangeAllEffect()
    {
    }
}
