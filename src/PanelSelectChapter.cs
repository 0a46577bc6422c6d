/*
 * Runs a chapter-selection carousel of six planets arranged in a ring, where `firstIndex` is the
 * planet in the front slot. Every other planet sits in slot k as `(firstIndex + k) % 6` and takes
 * that slot's offset, scale, sibling order and depth. Clicking a planet rotates the ring one to
 * three steps through `WillSwitchStar`, which tweens each step with `SwitchingStar`.
 * `SwitchedStar` then restores the name plate and effects once the rotation ends. `changeTime`
 * blocks new rotations until the current one has run. Clicking the front planet opens the chapter
 * only when it is below `unLockNum`.
 */
using DG.Tweening;
using LSDK;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelSelectChapter : MonoBehaviour
{
    /// <summary>
    /// Indexed by chapter, so `tfChapter[i]` and `tfCapterLayer[i]` belong to planet i.
    /// </summary>
    public RectTransform[] tfChapter;
    public RectTransform[] tfCapterLayer;
    public GameObject[] goChapterLock;
    public GameObject[] goLockUI;
    public SlideEventTrigger slider;

    public GameObject goChapterName;
    public Image imgChapterName;
    public Sprite[] spChapterName;
    public Image imgTextChapterName;

    public GameObject tips;
    public Text textTips;

    public GameObject[] effect;
    public GameObject[] gObjeHideUI;
    public GameObject[] gObjEffectFour;
    public Vector3[] OriPositionV3;

    /// <summary>
    /// Index of the planet shown in the front slot, kept in 0..5.
    /// </summary>
    private int firstIndex;
    /// <summary>
    /// Count of unlocked chapters; planet i is playable only when i &lt; unLockNum.
    /// </summary>
    private int unLockNum;
    private bool hadClick;
    /// <summary>
    /// Seconds left in the current rotation; while it is above zero, clicks on non-front planets
    /// are ignored.
    /// </summary>
    private float changeTime;
    /// <summary>
    /// Slot layout: entry k is where the planet k steps past the front goes, after dividing by 27
    /// and adding 500 to y.
    /// </summary>
    Vector3[] position = {
          new Vector3(-52.4f,-19.95f,0),
          new Vector3(233  ,-20.45f,0),
          new Vector3(396.7f,4.9f,0)  ,
          new Vector3(126.9f,54.5f,0) ,
          new Vector3(-251.6f,38.1f,0),
          new Vector3(-329.1f,-13.2f,0)
      };

    /// <summary>
    /// Scale per slot; the front slot (1.2) is largest and the far slots are smallest.
    /// </summary>
    float[] size = { 1.2f, .9f, .4f, .36f, .28f, .5f };

    void Awake()
    {
        firstIndex = 0;
        hadClick = false;
        // Hands the slider the back-step, forward-step and empty click handlers.
        slider.setMoveAction(OnClickBefore, OnClickNext, OnClickClick);
    }

    void OnEnable()
    {
        // Integer division gives one more chapter per five passed levels, e.g. savePassChapterI =
        // 9 gives 10 / 5 + 1 = 3, and -1 gives 1.
        unLockNum = (DataManager.Instance.savePassChapterI + 1) / 5 + 1; //解锁类型数量
        if (Singleton<Version>.mInstance.IsApply && unLockNum > 3)
        {
            unLockNum = 3;
        }
        // A saved planet of 0 keeps the scene's stacking; any other saved planet is restored to
        // the front right away.
        if (DataManager.Instance.curSelectPlane != 0)
        {
            firstIndex = DataManager.Instance.curSelectPlane;
            // Front gets the highest sibling index so it draws on top; the two far slots get the
            // lowest.
            tfCapterLayer[firstIndex].SetSiblingIndex(4);
            tfCapterLayer[(firstIndex + 1) % 6].SetSiblingIndex(3);
            tfCapterLayer[(firstIndex + 2) % 6].SetSiblingIndex(2);
            tfCapterLayer[(firstIndex + 3) % 6].SetSiblingIndex(1);
            tfCapterLayer[(firstIndex + 4) % 6].SetSiblingIndex(1);
            tfCapterLayer[(firstIndex + 5) % 6].SetSiblingIndex(3);

            Tool.SetPositionZ(tfChapter[firstIndex], -10);
            Tool.SetPositionZ(tfChapter[(firstIndex + 1) % 6], -8);
            Tool.SetPositionZ(tfChapter[(firstIndex + 2) % 6], -6);
            Tool.SetPositionZ(tfChapter[(firstIndex + 3) % 6], -4);
            Tool.SetPositionZ(tfChapter[(firstIndex + 4) % 6], -4);
            Tool.SetPositionZ(tfChapter[(firstIndex + 5) % 6], -8);

            for (int i = 0; i < 6; i++)
            {
                // Worked example for slot 0: (-52.4, -19.95, 0) / 27 + (0, 500, 0) ≈ (-1.94,
                // 499.26, 0).
                tfChapter[(firstIndex + i) % 6].position = position[i] / 27 + new Vector3(0, 500, 0);
                tfChapter[(firstIndex + i) % 6].DOScale(size[i], .001f);
            }

            imgTextChapterName.sprite = spChapterName[firstIndex];
            // Grey marks a front chapter that is not unlocked, i.e. firstIndex >= unLockNum.
            if (unLockNum < firstIndex + 1)
                imgChapterName.color = Color.grey;
            else
                imgChapterName.color = Color.white;
        }
        OnlyStatus(gObjEffectFour, firstIndex, true);

        // OnDisable pops the last entry of this list, so the pairing holds only if this action is
        // still last.
        Singleton<UIManager>.mInstance.PanelAction.Add(()=> { OnClickBack(); });
        DataManager.Instance.OpenScreenAdvertisement(4);
    }

    void OnDisable()
    {
        if(Singleton<UIManager>.mInstance.PanelAction.Count >= 1)
        {
            Singleton<UIManager>.mInstance.PanelAction.RemoveAt(Singleton<UIManager>.mInstance.PanelAction.Count - 1);
        }
    }

    // Use this for initialization
    void Start()
    {
        DataManager.Instance.GetPower();
        // Start runs after the first OnEnable and lays out the ring again from the current
        // firstIndex with an instant scale.
        for (int i = 0; i < 6; i++)
        {
            tfChapter[(firstIndex + i) % 6].position = position[i] / 27 + new Vector3(0, 500, 0);
            tfChapter[(firstIndex + i) % 6].DOScale(size[i], 0);
        }
        OnlyStatus(effect, firstIndex, true);
        UpdateLock(firstIndex);
    }

    // Update is called once per frame
    void Update()
    {
        // Counts the rotation lock down frame by frame; it stops once at or below zero.
        if (changeTime > 0)
        {
            changeTime -= Time.deltaTime;
        }
    }

    void OnClickClick()
    {
    }

    public void OnClickBefore()
    {
        // +5 mod 6 steps back one slot, e.g. firstIndex 0 gives planet 5.
        OnClickStar((firstIndex + 5) % 6);
    }

    public void OnClickNext()
    {
        OnClickStar((firstIndex + 1) % 6);
    }

    public void OnClickBack()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSelectChapter);
        // With fewer than one passed level, back leads to PanelSelectAoteman; otherwise it opens
        // PanelSelectPet unless Version.Jump(2) returns true.
        if (DataManager.Instance.savePassChapterI < 1)
        {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSelectAoteman);
        }
        else if (!Singleton<Version>.mInstance.Jump(2))
        {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSelectPet);
        }
    }

    public void OnClickBossChallenge()
    {
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelBossChallenge);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSelectChapter);
    }

    public void OnClickParadiseLost()
    {
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelParadiseLost);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSelectChapter);
    }

    public void OnClickVip()
    {
        Logment.Instance.SetPageLog(false, "选关界面", "VIP按钮", Singleton<UIManager>.mInstance.beforePanelName);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGift);
        Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGift).GetComponent<PanelGift>().Init((int)DataManager.PanelGiftSort.VIP);
    }

    public void OnClickDraw()
    {
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelDraw);
    }

    public void OnClickAchievement()
    {
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelAchieve);
    }

    /// <summary>
    /// Locks input for 0.5 s per step of ring distance, matching the 0.5 s each step takes in
    /// WillSwitchStar. Example: with firstIndex 0, clicking 4 sets changeTime 1.0 and rotates back
    /// two steps. Clicking the front planet skips the lock.
    /// </summary>
    public void OnClickStar(int i)
    {
        if (DataManager.Instance.savePassChapterI < 0)
        {
            DataManager.Instance.SetEndTeach();
        }
        if (i == (firstIndex + 1) % 6 || (firstIndex + 5) % 6 == i)
        {
            if (changeTime > 0)//上一次切换还没结束
                return;
            changeTime = 0.5f;
        }
        else if (i == (firstIndex + 2) % 6 || i == (firstIndex + 4) % 6)
        {
            if (changeTime > 0)
                return;
            changeTime = 1.0f;
        }
        else if (i == (firstIndex + 3) % 6)
        {
            if (changeTime > 0)
                return;
            changeTime = 1.5f;
        }
        // Effects are cleared and locks refreshed before branching, even when the front planet is
        // clicked.
        AllStatus(effect, false);
        UpdateLock(i);
        if (firstIndex == i)//当前星球
        {
            OnClickStart(i);
        }
        else if (i == (firstIndex + 1) % 6)
        {
            StartCoroutine(WillSwitchStar(1, true));
        }
        else if (i == (firstIndex + 2) % 6)
        {
            StartCoroutine(WillSwitchStar(2, true));
        }
        else if (i == (firstIndex + 3) % 6)
        {
            StartCoroutine(WillSwitchStar(3, true));
        }
        else if (i == (firstIndex + 4) % 6)
        {
            StartCoroutine(WillSwitchStar(2, false));
        }
        else if (i == (firstIndex + 5) % 6)
        {
            StartCoroutine(WillSwitchStar(1, false));
        }
    }

    public void OnClickStart(int i)
    {
        // With IsApply, chapters 3 and up show the tip; otherwise any chapter at or past unLockNum
        // does.
        if (i >= 3 && Singleton<Version>.mInstance.IsApply)
        {
            StartCoroutine(DisPlayLockTips(i));
        }
        if (!Singleton<Version>.mInstance.IsApply && unLockNum <= i)
        {
            StartCoroutine(DisPlayLockTips(i));
        }
        // The start sound plays even for a locked chapter; the return below only stops the
        // transition.
        SoundManager.self.SetEffectAC(SoundManager.self.N_Start);
        if (unLockNum <= i)
            return;

        // The chosen chapter is stored before switching to the goal panel.
        DataManager.Instance.selectPlanetI = i;
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSelectChapter);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelChapterGoal);
    }
    
    /// <summary>
    /// Shows the localized lock message for half a second.
    /// </summary>
    IEnumerator DisPlayLockTips(int i)
    {
        textTips.text = LanguageManager.instance.GetString("尚未解锁");
        tips.SetActive(true);
        yield return new WaitForSeconds(.5f);
        tips.SetActive(false);
    }

    /// <summary>
    /// Each step moves firstIndex by one (+1 forward, +5 back), saves it as curSelectPlane and
    /// tweens for 0.5 s. SwitchedStar is started first so it can run in parallel with the steps.
    /// </summary>
    IEnumerator WillSwitchStar(int times, bool isNext)
    {
        // Hides the front effects for the whole rotation; SwitchedStar turns the new front one
        // back on.
        AllStatus(gObjEffectFour, false);
        StartCoroutine(SwitchedStar(times));
        for (int i = 0; i < times; i++)
        {
            if (isNext)
            {
                firstIndex = (firstIndex + 1) % 6;
                DataManager.Instance.curSelectPlane = firstIndex;
                SwitchingStar();
            }
            else
            {
                firstIndex = (firstIndex + 5) % 6;
                DataManager.Instance.curSelectPlane = firstIndex;
                SwitchingStar();
            }
            yield return new WaitForSeconds(.5f);
        }
    }

    void SwitchingStar()
    {
        tfCapterLayer[firstIndex].SetSiblingIndex(4);
        tfCapterLayer[(firstIndex + 1) % 6].SetSiblingIndex(3);
        tfCapterLayer[(firstIndex + 2) % 6].SetSiblingIndex(2);
        tfCapterLayer[(firstIndex + 3) % 6].SetSiblingIndex(1);
        tfCapterLayer[(firstIndex + 4) % 6].SetSiblingIndex(1);
        tfCapterLayer[(firstIndex + 5) % 6].SetSiblingIndex(3);

        Tool.SetPositionZ(tfChapter[firstIndex], -10);
        Tool.SetPositionZ(tfChapter[(firstIndex + 1) % 6], -8);
        Tool.SetPositionZ(tfChapter[(firstIndex + 2) % 6], -6);
        Tool.SetPositionZ(tfChapter[(firstIndex + 3) % 6], -4);
        Tool.SetPositionZ(tfChapter[(firstIndex + 4) % 6], -4);
        Tool.SetPositionZ(tfChapter[(firstIndex + 5) % 6], -8);

        for (int i = 0; i < 6; i++)
        {
            // The target keeps each planet's freshly set depth scaled by 1/27 alongside the slot
            // offset.
            tfChapter[(firstIndex + i) % 6].DOMove(position[i] / 27 + new Vector3(0, 500, 0) + new Vector3(0, 0, tfChapter[(firstIndex + i) % 6].position.z / 27), .5f).SetEase(Ease.Linear);
            tfChapter[(firstIndex + i) % 6].DOScale(size[i], .5f).SetEase(Ease.Linear);
        }
        // The name plate stays hidden until SwitchedStar shows it for the new front planet.
        goChapterName.SetActive(false);
    }

    IEnumerator SwitchedStar(int times)
    {
        // Fires just before the last step ends, e.g. 3 steps wait 1.45 s.
        yield return new WaitForSeconds(times * 0.5f - 0.05f);
        imgTextChapterName.sprite = spChapterName[firstIndex];
        if (unLockNum < firstIndex + 1)
            imgChapterName.color = Color.grey;
        else
            imgChapterName.color = Color.white;
        goChapterName.SetActive(true);
        OnlyStatus(effect, firstIndex, true);
        OnlyStatus(gObjEffectFour, firstIndex, true);
        hadClick = false;
    }

    /// <summary>
    /// Hides all five lock markers and UI, then shows markers from unLockNum - 1 to 4. For example,
    /// unLockNum 3 shows markers 2, 3 and 4, and unLockNum 6 or more shows none.
    /// </summary>
    void UpdateLock(int k)
    {
        for (int i = 0; i < 5; i++)
        {
            goChapterLock[i].SetActive(false);
            goLockUI[i].SetActive(false);
        }
        for (int i = unLockNum - 1; i < 5; i++)
        {
            goChapterLock[i].SetActive(true);
        }
    }

    void AllStatus(GameObject[] obj, bool status)
    {
        foreach (var item in obj)
        {
            item.SetActive(status);
        }
    }

    /// <summary>
    /// Sets every object to the opposite state, then only obj[index] to status.
    /// </summary>
    void OnlyStatus(GameObject[] obj, int index, bool status)
    {
        foreach (var item in obj) { item.SetActive(!status); }
        obj[index].SetActive(status);
    }
}

/// <summary>
/// Pairs an item id with a selection index.
/// </summary>
public class TempUse
{
    public ItemIdEnum itemIdEnum;
    public int curSelect;
}
