/*
 * Drives the 3D preview on the hero and pet selection screens. Hero and pet models are spawned
 * from the resource pool when first needed into uiPlayers and uiPets, which share indexes with the
 * role and pet prefab arrays and are chosen by DataManager's curPlayerI and curPetI; later calls
 * only toggle, turn or scale them. Camera moves are DOTween tweens, and pets appear through
 * coroutines that first check that PanelSelectPet is still the current UI. The object survives
 * scene loads, so spawned models stay between visits.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class SelectManager : MonoBehaviour
{
    public static SelectManager self;

    public GameObject bg;
    public Transform cameraTf;//相机初始坐标
    //悬浮
    public GameObject tai;
    public Transform allRole;
    public Transform allPet;
    public GameObject[] role;
    public GameObject[] pet;
    /// <summary>
    /// Entries stay null until ChangeRole spawns the matching hero or Appear the matching pet.
    /// </summary>
    [System.NonSerialized] public UIRole[] uiPlayers;
    [System.NonSerialized] public UIRole[] uiPets;
    [System.NonSerialized] public int nowPage;
    /// <summary>
    /// When true, Appear skips the scale-in tween and PetAppearCoroutine leaves tai hidden.
    /// </summary>
    [System.NonSerialized] public bool isUpdate;
    private bool isPlayCamera;
    private void Awake()
    {
        self = this;
        cameraTf.gameObject.SetActive(false);
        isUpdate = false;
        uiPlayers = new UIRole[role.Length];
        uiPets = new UIRole[pet.Length];
        isPlayCamera = false;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Hides the preview camera and all pets; hero models keep their state, and CloseRole is what
    /// hides them.
    /// </summary>
    public void Close()
    {
        cameraTf.gameObject.SetActive(false);
        ClosePet();
    }

    public void CloseRole()
    {
        for (int i = 0; i < uiPlayers.Length; i++)
        {
            if (uiPlayers[i] != null)
                uiPlayers[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the hero preview: the role group moves to this object's position and the camera to
    /// 0.27 up and 2.26 back over 0.5 s, ChangeRole shows or spawns the current hero, pets and tai
    /// are hidden, and spawned heroes turn to 180 degrees.
    /// </summary>
    public void StartAoteman()
    {
        // True only while the current hero has no model yet, so its come-in plays the first time
        // ChangeRole spawns it.
        if (uiPlayers[DataManager.Instance.curPlayerI] == null)
            isPlayCamera = true;
        cameraTf.gameObject.SetActive(true);
        bg.SetActive(true);
        allRole.DOMove(transform.position, 0.5f);
        cameraTf.transform.DOMove(transform.position + new Vector3(0f, 0.27f, -2.26f), 0.5f);
        ChangeRole(false);
        ClosePet();
        tai.SetActive(false);
        for (int i = 0; i < uiPlayers.Length; i++)
        {
            if (uiPlayers[i] != null)
            {
                uiPlayers[i].myAnimator.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
            }
        }
        // The current entry is non-null here only because ChangeRole above spawns it when missing;
        // moving this check before that call would read a null entry on a first visit.
        if (uiPlayers[DataManager.Instance.curPlayerI].playerStateEnum == UiPlayerState.Stand)
        {
            SetIdle();
        }
    }

    /// <summary>
    /// Expects the current hero to be spawned already, since SetOnlyIdle and the activeSelf check
    /// read its entry with no null check. The hero group shifts 0.77 left and the camera pulls back
    /// to 3.4 before the pet appears.
    /// </summary>
    public void StartPet()
    {
        SoundManager.self.SetPlaySpeakAC(SoundManager.self.ef_Pet[DataManager.Instance.curPetI]);
        ClosePet();
        SetOnlyIdle();
        cameraTf.gameObject.SetActive(true);
        bg.SetActive(true);
        allRole.DOMove(transform.position +new Vector3(-0.77f, 0f, 0f), 0.5f);
        cameraTf.transform.DOMove(transform.position + new Vector3(0f, 0.27f, -3.4f), 0.5f);
        //更新动态
        for (int i = 0; i < uiPlayers.Length; i++)
        {
            if (uiPlayers[i] != null)
            {
                uiPlayers[i].myAnimator.transform.localEulerAngles = new Vector3(0f, 160f, 0f);
            }
        }
        //更新当前人物
        if (!uiPlayers[DataManager.Instance.curPlayerI].gameObject.activeSelf)
            uiPlayers[DataManager.Instance.curPlayerI].gameObject.SetActive(true);
        StartCoroutine(PetAppearCoroutine());
    }

    /// <summary>
    /// WaitForSeconds runs on scaled time, so this 0.4 s delay stretches or halts with
    /// Time.timeScale. If the UI has left PanelSelectPet by then, nothing is shown.
    /// </summary>
    public IEnumerator PetAppearCoroutine()
    {
        tai.SetActive(false);
        yield return new WaitForSeconds(0.4f);
        if (Singleton<Version>.mInstance.curUIType == EnumUIType.PanelSelectPet)
        {
            if (!isUpdate)
            {
                tai.SetActive(true);
            }
            StartCoroutine(Appear());
        }
    }

    /// <summary>
    /// isToUpdate turns every spawned hero to 150 degrees, otherwise back to 180, then moves the
    /// camera.
    /// </summary>
    public void UpdateCamera(Vector3 move, bool isToUpdate)
    {
        if (isToUpdate)
        {
            for (int i = 0; i < uiPlayers.Length; i++)
            {
                if (uiPlayers[i] != null)
                {
                    uiPlayers[i].myAnimator.transform.localEulerAngles = new Vector3(0f, 150f, 0f);
                }
            }
        }
        else
        {
            for (int i = 0; i < uiPlayers.Length; i++)
            {
                if (uiPlayers[i] != null)
                {
                    uiPlayers[i].myAnimator.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
                }
            }
        }
        MoveCamera(move);
    }
    /// <summary>
    /// Reads uiPets 0 to 2 directly, so pet needs at least three entries. isToUpdate turns the pets
    /// to 175 and 160 degrees and hides tai, otherwise to 190 and 180 and shows tai; pets 1 and 2
    /// also get x reset to 0 either way.
    /// </summary>
    public void PetUpdateCamera(Vector3 move, bool isToUpdate)
    {
        if (isToUpdate)
        {
            if (uiPets[0] != null)
            {
                uiPets[0].myAnimator.transform.localEulerAngles = new Vector3(0f, 175f, 0f);
            }
            if (uiPets[1] != null)
            {
                uiPets[1].myAnimator.transform.localEulerAngles = new Vector3(0f, 160f, 0f);
                uiPets[1].myAnimator.transform.SetLocalPositionX(0f);
            }
            if (uiPets[2] != null)
            {
                uiPets[2].myAnimator.transform.localEulerAngles = new Vector3(0f, 160f, 0f);
                uiPets[2].myAnimator.transform.SetLocalPositionX(0f);
            }
            tai.SetActive(false);
        }
        else
        {
            if (uiPets[0] != null)
            {
                uiPets[0].myAnimator.transform.localEulerAngles = new Vector3(0f, 190f, 0f);
            }
            if (uiPets[1] != null)
            {
                uiPets[1].myAnimator.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
                uiPets[1].myAnimator.transform.SetLocalPositionX(0f);
            }
            if (uiPets[2] != null)
            {
                uiPets[2].myAnimator.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
                uiPets[2].myAnimator.transform.SetLocalPositionX(0f);
            }
            tai.SetActive(true);
        }
        MoveCamera(move);
    }

    /// <summary>
    /// 移动摄像机动作
    /// </summary>
    /// <param name="move"></param>
    public void MoveCamera(Vector3 move)
    {
        // DOKill(true) completes any running camera tween first, so the new local move starts from
        // that tween's end point rather than from partway through it.
        cameraTf.transform.DOKill(true);
        cameraTf.transform.DOLocalMove(move, 0.3f);
    }

    /// <summary>
    /// 关闭宠物 
    /// </summary>
    public void ClosePet()
    {
        for (int i = 0; i < uiPets.Length; i++)
        {
            if (uiPets[i] != null)
            {
                uiPets[i].gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// 显示宠物
    /// </summary>
    public void ShowPet()
    {
        if (uiPets[DataManager.Instance.curPetI] != null)
        {
            uiPets[DataManager.Instance.curPetI].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shows only the current hero, spawning it under allRole at the local origin the first time;
    /// other heroes not yet spawned stay null. isUpdataPanel sets the 150-degree turn only on a
    /// newly spawned model. The come-in plays once, after StartAoteman has set isPlayCamera.
    /// </summary>
    public void ChangeRole(bool isUpdataPanel)
    {
        for (int i = 0; i < uiPlayers.Length; i++)
        {
            if (uiPlayers[i] != null)
            {
                if (i == DataManager.Instance.curPlayerI)
                {
                    uiPlayers[i].gameObject.SetActive(true);
                }
                else
                {
                    uiPlayers[i].gameObject.SetActive(false);
                }
            }
            else
            {
                if (i == DataManager.Instance.curPlayerI)
                {
                    uiPlayers[i] = ResourcePool.Instance.Spawn(role[i], Vector3.zero, Quaternion.identity).GetComponent<UIRole>();
                    uiPlayers[i].transform.SetParent(allRole);
                    uiPlayers[i].transform.localPosition = Vector3.zero;
                    uiPlayers[i].gameObject.SetActive(true);
                    if (isUpdataPanel)
                    {
                        uiPlayers[i].myAnimator.transform.localEulerAngles = new Vector3(0f, 150f, 0f);
                    }
                }
            }
        }
        uiPlayers[DataManager.Instance.curPlayerI].SpecialDoWithOuBu(true);
        if (isPlayCamera)
        {
            SetComeIn();
            isPlayCamera = false;
        }
    }

    /// <summary>
    /// Hides the pet that was current before the step and has Appear show the new one, so curPetI
    /// must already hold the new index. Example with 3 pets and curPetI 0: a right step hides
    /// (0+3-1)%3 = 2 and a left step hides (0+1)%3 = 1; adding pet.Length keeps the value before
    /// the modulo from going negative.
    /// </summary>
    public void movePet(bool isRight, bool hasTai)
    {
        if (isRight)
        {
            if (hasTai)
            {
                // Switching tai off and on in one call runs its OnDisable and OnEnable again.
                tai.SetActive(false);
                tai.SetActive(true);
            }
            if (uiPets[(DataManager.Instance.curPetI + pet.Length - 1) % pet.Length] != null)
            {
                uiPets[(DataManager.Instance.curPetI + pet.Length - 1) % pet.Length].gameObject.SetActive(false);
            }
            StartCoroutine(Appear());
        }
        else
        {
            if (hasTai)
            {
                tai.SetActive(false);
                tai.SetActive(true);
            }
            if (uiPets[(DataManager.Instance.curPetI + 1) % pet.Length] != null)
            {
                uiPets[(DataManager.Instance.curPetI + 1) % pet.Length].gameObject.SetActive(false);
            }
            StartCoroutine(Appear());
        }
    }
    //从人物返回宠物时触发
    public void PetClickAni()
    {
        uiPets[DataManager.Instance.curPetI].SetBigPetShow(true, true);
    }
    //从4 返回3
    public void retunPet()
    {
        // Shows the current hero again, resets tai and hides all pets; Appear then shows only the
        // current pet a frame later.
        ChangeRole(false);
        SetOnlyIdle();
        tai.SetActive(false);
        tai.SetActive(true);
        ClosePet();
        StartCoroutine(Appear());
    }
    /// <summary>
    /// Waits one frame, then, if the UI is on the pet screen, spawns the current pet under allPet
    /// when missing and shows it, growing it from 0.001 to full scale over 0.3 s unless isUpdate is
    /// set. Afterwards the objPetQ form is shown and objPetBig hidden.
    /// </summary>
    private IEnumerator Appear()
    {
        yield return null;
        if (Singleton<Version>.mInstance.curUIType == EnumUIType.PanelSelectPet)
        {
            if (uiPets[DataManager.Instance.curPetI] == null)
            {
                uiPets[DataManager.Instance.curPetI] = ResourcePool.Instance.Spawn(pet[DataManager.Instance.curPetI], Vector3.zero, Quaternion.identity).GetComponent<UIRole>();
                uiPets[DataManager.Instance.curPetI].transform.SetParent(allPet);
                uiPets[DataManager.Instance.curPetI].transform.localPosition = Vector3.zero;
            }
            uiPets[DataManager.Instance.curPetI].gameObject.SetActive(true);
            if (!isUpdate)
            {
                uiPets[DataManager.Instance.curPetI].transform.localScale = new Vector3(0.001f, 0.001f, 0.001f);
                uiPets[DataManager.Instance.curPetI].transform.DOScale(new Vector3(1f, 1f, 1f), 0.3f);
            }
        }
        uiPets[DataManager.Instance.curPetI].objPetQ.SetActive(true);
        uiPets[DataManager.Instance.curPetI].objPetBig.SetActive(false);
    }
    /// <summary>
    /// 进仓库
    /// </summary>
    public void SetComeIn()
    {
        uiPlayers[DataManager.Instance.curPlayerI].SetComeIn();
    }

    public void SetIdle()
    {
        uiPlayers[DataManager.Instance.curPlayerI].SetIdle();
    }

    public void SetOnlyIdle()
    {
        uiPlayers[DataManager.Instance.curPlayerI].SetOnlyIdle();
    }
    /// <summary>
    /// 强化后武器更新
    /// </summary>
    public void UpdateWeapon()
    {
        // Only heroes 2 and 3 react: their child 0 is switched off and on so that its enable logic
        // runs again.
        if (uiPlayers[DataManager.Instance.curPlayerI] != null)
        {
            if (DataManager.Instance.curPlayerI == 2 || DataManager.Instance.curPlayerI == 3)
            {
                uiPlayers[DataManager.Instance.curPlayerI].transform.GetChild(0).gameObject.SetActive(false);
                uiPlayers[DataManager.Instance.curPlayerI].transform.GetChild(0).gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// isHide true hides the hero panel's AnimatorHide object and the Top panel; each is changed
    /// only if that UI object exists and has the expected component.
    /// </summary>
    public void AnimatorBtnShow(bool isHide)
    {
        if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelSelectAoteman) != null && Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelSelectAoteman).GetComponent<PanelSelectAoteman>() != null)
        {
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelSelectAoteman).GetComponent<PanelSelectAoteman>().AnimatorHide.gameObject.SetActive(!isHide);
        }
        //返回按钮隐藏
        if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.Top) != null && Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.Top).GetComponent<TopCompent>() != null)
        {
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.Top).GetComponent<TopCompent>().gameObject.SetActive(!isHide);
        }
    }
}
