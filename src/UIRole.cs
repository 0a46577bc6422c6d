/*
 * Drives a hero or pet model in the selection UI. Callers choose a state through SetAnimParam or
 * its wrappers; each frame Update reads layer 0's current state, toggles wing, flying and sword
 * objects to match, eases the ground camera during FlyUp and FlyDown, and plays a voice line once
 * per state change. ComeIn can hand the view to the role's own camera and set GameManager's
 * AnimaPlayStopBtn flag, which Update and OnDisable clear while restoring the selection camera. A
 * pet instead swaps from its small to its big model changeBigTm seconds after being enabled.
 */
using System.Collections;
using UnityEngine;
using Spine.Unity;
using DG.Tweening;

/// <summary>
/// ui界面英雄宠物
/// </summary>
public class UIRole : MonoBehaviour
{
    /// <summary>
    /// Set in Start by every UIRole, so it refers to the last one started.
    /// </summary>
    public static UIRole Instance;

    public bool isPlayer = false;
    [VisibilityWithBool("isPlayer", true)]
    public RolesId roleType;
    /// <summary>
    /// When set, ComeIn views the role through selfCameraTf for CameraCotinueTm seconds.
    /// </summary>
    public bool isHaveSelfCamera;
    [VisibilityWithBool("isHaveSelfCamera", true)]
    public Transform selfCameraTf;
    [VisibilityWithBool("isHaveSelfCamera", true)]
    public float CameraCotinueTm;
    public bool isHaveComeEffect;
    /// <summary>
    /// Shown on ComeIn and hidden when the camera is handed back; SetShowComeEffect does not skip
    /// empty entries, so each must be assigned.
    /// </summary>
    public Transform[] comeEffectTfs;
    public Transform roleTF;
    public Animator myAnimator;

    public Transform[] WingEffectTf;
    public Transform[] FlyingEffectTf;

    /// <summary>
    /// Seconds ShowSpecialAni waits before playing the configured state.
    /// </summary>
    public float SpecialAniDelay = 0;

    [VisibilityWithBool("isPlayer", true)]
    public UiPlayerState playerStateEnum;
    [VisibilityWithBool("isPlayer", false)]
    public UiPetState petStateEnum;

    /// <summary>
    /// ComeIn shows HandSword and hides BlackSword, later states swap them back, and OnDisable
    /// hides both when this is set.
    /// </summary>
    public bool isHaveSword = false;
    [VisibilityWithBool("isHaveSword", true)]
    public Transform BlackSword, HandSword;

    public bool isSetCameraPos;
    [VisibilityWithBool("isSetCameraPos", true)]
    public Vector3 cameraGoalPos;

    /// <summary>
    /// Refreshed in SetCheckAnimState each frame and read afterwards by IsChangeAnim.
    /// </summary>
    public AnimatorStateInfo curAnimatorStateInfo;//检测当前的动作

    private int roleI = 0;
    private float CameraStartTm;

    private System.Action appearAction;
    private System.Action disappearAction;

    void Start()
    {
        Instance = this;
    }

    /// <summary>
    /// Small and big pet models; SetBigPetShow keeps one of them active.
    /// </summary>
    [VisibilityWithBool("isPlayer", false)]
    public GameObject objPetQ, objPetBig;
    [VisibilityWithBool("isPlayer", false)]
    public float changeBigTm = 2;
    [VisibilityWithBool("isPlayer", false)]
    public Transform ChangeEffect;
    /// <summary>
    /// Blocks SetBigPetShow in both directions.
    /// </summary>
    [VisibilityWithBool("isPlayer", false)]
    public bool isNotChangeBig;
    /// <summary>
    /// changeTm is when the pet first grows; isFirstChange limits that to once per enable.
    /// </summary>
    private float changeTm;
    private bool isFirstChange;
    void OnEnable()
    {
        // Example: enabled at Time.time 5 with changeBigTm 2, the pet grows on the first frame at
        // or after 7.
        changeTm = Time.time + changeBigTm;
        isFirstChange = false;
        // Cleared so IsChangeAnim treats the current state as new and plays its voice line again
        // after re-enabling.
        beforeAnim = string.Empty;
    }

    void Update()
    {
        // SetCheckAnimState must run first because it refreshes the state info IsChangeAnim reads.
        SetCheckAnimState();
        IsChangeAnim();
    }

    public void setRoleI(int roleI)
    {
        this.roleI = roleI;
    }

    /// <summary>
    /// end_action runs right after the delayed state change is requested, not when the animation
    /// ends.
    /// </summary>
    public void showRoleAppear(System.Action end_action)
    {
        this.appearAction = end_action;
        StartCoroutine(ShowSpecialAni());
    }

    public void showRoleDisAppear(System.Action end_action)
    {
        this.disappearAction = end_action;
    }

    public void showRoleStand()
    {
    }

    IEnumerator ShowSpecialAni()
    {
        yield return new WaitForSeconds(SpecialAniDelay);
        SetShowSpecialAni();
        if (appearAction != null)
        {
            appearAction();
        }
    }

    /// <summary>
    /// Heroes replay playerStateEnum; pets go to the pet overload, which only records the state.
    /// </summary>
    public void SetShowSpecialAni()
    {
        if (isPlayer)
        {
            SetAnimParam(playerStateEnum);
        }
        else
        {
            SetAnimParam(petStateEnum);
        }
    }

    /// <summary>
    /// Most states play by name; Skill only sets the SkillI integer to 0. With no animator nothing
    /// happens and playerStateEnum is left unchanged.
    /// </summary>
    public void SetAnimParam(UiPlayerState stateEnum)
    {
        if(myAnimator != null)
        {
            switch (stateEnum)
            {
                case UiPlayerState.Attack:
                    myAnimator.Play("Attack");
                    break;
                case UiPlayerState.ShowTime:
                    myAnimator.Play("ShowTime");
                    break;
                case UiPlayerState.Skill:
                    myAnimator.SetInteger("SkillI", 0);
                    break;
                case UiPlayerState.Idle:
                    myAnimator.Play("Idle");
                    break;
                case UiPlayerState.ComeIn:
                    myAnimator.Play("ComeIn");
                    // Records the start time, raises the flag, swaps to the role's own camera and
                    // shows the animator buttons; SetCheckAnimState undoes this later.
                    if (isHaveSelfCamera)
                    {
                        CameraStartTm = Time.time;//处理进场镜头时间
                        GameManager.Instance.AnimaPlayStopBtn = true;
                        selfCameraTf.gameObject.SetActive(true);//玩家自己的镜头
                        SelectManager.self.cameraTf.gameObject.SetActive(false);//UICamera失效
                        SelectManager.self.AnimatorBtnShow(true);
                    }
                    SetShowComeEffect(true);
                    if (BlackSword != null && HandSword != null)
                    {
                        BlackSword.gameObject.SetActive(false);
                        HandSword.gameObject.SetActive(true);
                    }
                    break;
                case UiPlayerState.OnlyIdle:
                    myAnimator.Play("OnlyIdle");
                    break;
                case UiPlayerState.FlyUp:
                    myAnimator.Play("FlyUp");
                    break;
                case UiPlayerState.ShowWing:
                    myAnimator.Play("ShowWing");
                    break;
            }
            // Recorded so SetIdle can skip replaying Idle when already there.
            playerStateEnum = stateEnum;
        }
    }
    /// <summary>
    /// No pet animation is played here; the switch has only a default case and the state is just
    /// recorded.
    /// </summary>
    void SetAnimParam(UiPetState stateEnum)
    {
        switch (stateEnum)
        {
            default://创建
                break;
        }
        petStateEnum = stateEnum;
    }

    void SetCheckAnimState()
    {
        if (myAnimator != null)
        {
            // Only layer 0 is inspected.
            curAnimatorStateInfo = myAnimator.GetCurrentAnimatorStateInfo(0);
            if (isPlayer)
            {
                if (isHaveSelfCamera)
                {
                    if (GameManager.Instance.AnimaPlayStopBtn)
                    {
                        // Example: ComeIn at 12.0 with CameraCotinueTm 3 hands back on the first
                        // frame at or after 15.0, or sooner if the selection panel is closed.
                        if (Time.time - CameraStartTm >= CameraCotinueTm || UIManager.mInstance.GetUIObject(EnumUIType.PanelSelectAoteman) == null)//处理进场镜头时间
                        {
                            GameManager.Instance.AnimaPlayStopBtn = false;
                            selfCameraTf.gameObject.SetActive(false);//玩家自己的镜头
                            SelectManager.self.cameraTf.gameObject.SetActive(true);
                            SetShowComeEffect(false);
                            SelectManager.self.AnimatorBtnShow(false);
                        }
                    }
                }
                else if (GameManager.Instance.AnimaPlayStopBtn)
                {
                    GameManager.Instance.AnimaPlayStopBtn = false;
                    SelectManager.self.cameraTf.gameObject.SetActive(true);
                    SetShowComeEffect(false);
                    SelectManager.self.AnimatorBtnShow(false);
                }

                // Effects follow the state name and are toggled only on a change, using
                // isWingEffectShow and isFlyingEffectShow as caches.
                if (WingEffectTf.Length > 0)
                {
                    if (curAnimatorStateInfo.IsName("ShowWing"))
                    {
                        if (!isWingEffectShow)
                            ShowWingEffect(true);
                    }
                    else
                    {
                        if (isWingEffectShow)
                            ShowWingEffect(false);
                    }
                }
                if (FlyingEffectTf.Length > 0)
                {
                    if (curAnimatorStateInfo.IsName("Flying"))
                    {
                        if (!isFlyingEffectShow)
                            ShowFlyingEffect(true);
                    }
                    else
                    {
                        if (isFlyingEffectShow)
                            ShowFlyingEffect(false);
                    }
                }
                // FlyUp eases the camera toward the goal pose and FlyDown toward the original
                // pose; once FlyDown completes its first pass, position and rotation snap to zero
                // instead.
                if (isCameraMoveWithSelf)
                {
                    if (curAnimatorStateInfo.IsName("FlyUp"))
                    {
                        SetCameraMoveWithSelf(true, curAnimatorStateInfo.length);
                    }
                    else if (curAnimatorStateInfo.IsName("FlyDown"))
                    {
                        SetCameraMoveWithSelf(false, curAnimatorStateInfo.length);
                        if (curAnimatorStateInfo.normalizedTime >= 1)
                        {
                            SelectGroundCamera.Instance.myTF.localPosition = Vector3.zero;
                            SelectGroundCamera.Instance.myTF.eulerAngles = Vector3.zero;
                        }
                    }
                }
                // The activeSelf check makes the swap back happen once after leaving ComeIn.
                if (!curAnimatorStateInfo.IsName("ComeIn"))
                {
                    if (BlackSword != null && HandSword != null && !BlackSword.gameObject.activeSelf)
                    {
                        BlackSword.gameObject.SetActive(true);
                        HandSword.gameObject.SetActive(false);
                    }
                }
            }
        }
        //宠物进场
        if (!isPlayer && !isFirstChange)
        {
            // The growth uses the change effect and happens once per enable.
            if (Time.time >= changeTm)
            {
                isFirstChange = true;
                SetBigPetShow(true, true);
            }
        }
    }
    void ShowWingEffect(bool isShow)
    {
        for (int i = 0; i < WingEffectTf.Length; i++)
        {
            if (WingEffectTf[i] != null)
            {
                WingEffectTf[i].gameObject.SetActive(isShow);
            }
        }
        isWingEffectShow = isShow;
    }

    void ShowFlyingEffect(bool isShow)
    {
        for (int i = 0; i < FlyingEffectTf.Length; i++)
        {
            if (FlyingEffectTf[i] != null)
            {
                FlyingEffectTf[i].gameObject.SetActive(isShow);
            }
        }
        isFlyingEffectShow = isShow;
    }
    public void SetOnlyIdle()
    {
        SetAnimParam(UiPlayerState.OnlyIdle);
    }
    public void SetIdle()
    {
        if (playerStateEnum != UiPlayerState.Idle)
        {
            SetAnimParam(UiPlayerState.Idle);
        }
    }
    public void SetComeIn()
    {
        SetAnimParam(UiPlayerState.ComeIn);
        SoundManager.self.SetPlaySpeakAC(SoundManager.self.ef_Aoteman[DataManager.Instance.curPlayerI]);
    }
    void SetShowComeEffect(bool isShow)
    {
        if (comeEffectTfs.Length > 0)
        {
            for (int i = 0; i < comeEffectTfs.Length; i++)
            {
                comeEffectTfs[i].gameObject.SetActive(isShow);
            }
        }
    }
    private bool isWingEffectShow;
    private bool isFlyingEffectShow;
    /// <summary>
    /// Name of the last state IsChangeAnim handled; it stops the same voice line repeating while
    /// that state lasts.
    /// </summary>
    private string beforeAnim;
    /// <summary>
    /// Undoes what the role may still hold: resets the ground camera for heroes, hides wing
    /// effects, hands back the ComeIn camera if the flag is raised, returns pets to the small model
    /// without effect, and hides swords when isHaveSword is set, which needs both swords assigned.
    /// </summary>
    void OnDisable()
    {
        if (isPlayer)
        {
            SelectGroundCamera.Instance.myTF.localPosition = Vector3.zero;
            SelectGroundCamera.Instance.myTF.eulerAngles = Vector3.zero;
        }
        ShowWingEffect(false);
        if (GameManager.Instance.AnimaPlayStopBtn)
        {
            if (isHaveSelfCamera)
            {
                selfCameraTf.gameObject.SetActive(false);//玩家自己的镜头
            }
            GameManager.Instance.AnimaPlayStopBtn = false;
            SelectManager.self.cameraTf.gameObject.SetActive(true);
            SetShowComeEffect(false);
            SelectManager.self.AnimatorBtnShow(false);
        }
        if (!isPlayer)
        {
            SetBigPetShow(false, false);
        }
        // Turning the effect source's GameObject off stops whatever it is playing, then it is
        // turned back on for later sounds.
        if (!isPlayer && SoundManager.self.effectAS)
        {
            SoundManager.self.effectAS.gameObject.SetActive(false);
            SoundManager.self.effectAS.gameObject.SetActive(true);
        }
        if (isHaveSword)
        {
            BlackSword.gameObject.SetActive(false);
            HandSword.gameObject.SetActive(false);
        }
    }
    public void SetBigPetShow(bool isShow, bool isHaveEffect)
    {
        // Reads as (isShow and big already active) or isNotChangeBig: showing an already-active
        // big model returns early, and isNotChangeBig blocks every swap.
        if (isShow && objPetBig.gameObject.activeSelf || isNotChangeBig)
        {
            return;
        }
        if (isShow)
        {
            objPetQ.SetActive(false);
            objPetBig.SetActive(true);
        }
        else
        {
            objPetQ.SetActive(true);
            objPetBig.SetActive(false);
        }
        // The effect is only switched on here, never off.
        if (isHaveEffect && ChangeEffect != null)
        {
            ChangeEffect.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Enables camera easing during FlyUp and FlyDown and the pose snap in SpecialDoWithOuBu.
    /// </summary>
    public bool isCameraMoveWithSelf;
    [VisibilityWithBool("isCameraMoveWithSelf", true)]
    public Vector3 Oriv3;
    [VisibilityWithBool("isCameraMoveWithSelf", true)]
    public Vector3 Goalv3;
    [VisibilityWithBool("isCameraMoveWithSelf", true)]
    public float moveSpeed;
    [VisibilityWithBool("isCameraMoveWithSelf", true)]
    public Vector3 OriRotate;
    [VisibilityWithBool("isCameraMoveWithSelf", true)]
    public Vector3 GoalvRotate;
    /// <summary>
    /// tm is accepted but not used; the ease step is moveSpeed times the frame time, from the
    /// current position and rotation.
    /// </summary>
    private void SetCameraMoveWithSelf(bool isUp, float tm)
    {
        if (isUp)
        {
            // Example: moveSpeed 2 at a 0.02 s frame gives t = 0.04, covering 4% of the remaining
            // gap each frame; position is local but rotation is world.
            SelectGroundCamera.Instance.myTF.localPosition = Vector3.Lerp(SelectGroundCamera.Instance.myTF.localPosition, Goalv3, moveSpeed * Time.deltaTime);
            SelectGroundCamera.Instance.myTF.rotation = Quaternion.Lerp(SelectGroundCamera.Instance.myTF.rotation, Quaternion.Euler(GoalvRotate), moveSpeed * Time.deltaTime);
        }
        else
        {
            SelectGroundCamera.Instance.myTF.localPosition = Vector3.Lerp(SelectGroundCamera.Instance.myTF.localPosition, Oriv3, moveSpeed * Time.deltaTime);
            SelectGroundCamera.Instance.myTF.rotation = Quaternion.Lerp(SelectGroundCamera.Instance.myTF.rotation, Quaternion.Euler(OriRotate), moveSpeed * Time.deltaTime);
        }
    }
    /// <summary>
    /// Plays a voice line once when the state changes, keyed by curPlayerI. ComeIn is recorded
    /// silently since SetComeIn plays its own line, and a state not listed leaves beforeAnim
    /// unchanged.
    /// </summary>
    private void IsChangeAnim()
    {
        if (!isPlayer)
            return;
        if (curAnimatorStateInfo.IsName(beforeAnim))
            return;
        if (curAnimatorStateInfo.IsName("Idle"))
        {
            SoundManager.self.SetPlaySpeakAC(SoundManager.self.ef_AtmIdle[DataManager.Instance.curPlayerI]);
            beforeAnim = "Idle";
        }
        else if (curAnimatorStateInfo.IsName("ShowTime"))
        {
            SoundManager.self.SetPlaySpeakAC(SoundManager.self.ef_AtmShowTime[DataManager.Instance.curPlayerI]);
            beforeAnim = "ShowTime";
        }
        else if (curAnimatorStateInfo.IsName("Attack"))
        {
            if (!(beforeAnim == "ComeIn" && DataManager.Instance.curPlayerI == 2))//夜魔特殊过渡
            {
                SoundManager.self.SetPlaySpeakAC(SoundManager.self.ef_AtmAttack[DataManager.Instance.curPlayerI]);
            }
            beforeAnim = "Attack";
        }
        else if (curAnimatorStateInfo.IsName("ComeIn"))
        {
            beforeAnim = "ComeIn";
        }
        else if (curAnimatorStateInfo.IsName("ShowWing"))
        {
            SoundManager.self.SetPlaySpeakAC(SoundManager.self.ef_AtmshowWing);
            beforeAnim = "ShowWing";
        }
        else if (curAnimatorStateInfo.IsName("FlyUp"))
        {
            SoundManager.self.SetPlaySpeakAC(SoundManager.self.ef_Fly[0]);
            beforeAnim = "FlyUp";
        }
        else if (curAnimatorStateInfo.IsName("Flying"))
        {
            SoundManager.self.SetPlaySpeakAC(SoundManager.self.ef_Fly[1]);
            beforeAnim = "Flying";
        }
        else if (curAnimatorStateInfo.IsName("FlyDown"))
        {
            SoundManager.self.SetPlaySpeakAC(SoundManager.self.ef_Fly[2]);
            beforeAnim = "FlyDown";
        }
    }

    public void SpecialDoWithOuBu(bool isShow)
    {
        // Acts only when curPlayerI is 3, the selection panel is open and isCameraMoveWithSelf is
        // set; true snaps to the goal pose, false to zero.
        if (DataManager.Instance.curPlayerI == 3 && UIManager.mInstance.GetUIObject(EnumUIType.PanelSelectAoteman) != null)
        {
            if (isCameraMoveWithSelf)
            {
                if (isShow)//界面选择
                {
                    SelectGroundCamera.Instance.myTF.localPosition = Goalv3;
                    SelectGroundCamera.Instance.myTF.eulerAngles = GoalvRotate;
                }
                else
                {
                    SelectGroundCamera.Instance.myTF.localPosition = Vector3.zero;
                    SelectGroundCamera.Instance.myTF.eulerAngles = Vector3.zero;
                }
            }

        }
    }
}
