/*
 * Runs the pet-selection screen around a shared current-pet index, DataManager.Instance.curPetI,
 * which previous/next buttons or slide gestures move with wrap-around. After each move,
 * UpdateDisplay rebuilds the buttons, costs, name, level text and page dots, and SwitchPower
 * animates the fighting-power digits toward the new value. Buying, fragment composition and
 * level-ups compare item counts from Payment against the config row cached in petData. They either
 * spend items and call SetSaveData, or open a top-up popup whose confirm callback retries with a
 * decremented counter. OnEnable restores the last selection and pushes a back handler onto
 * UIManager.PanelAction; OnDisable pops it and stores the selection. While
 * SelectManager.self.isUpdate is set, the PanelPetUpdate sub-panel is refreshed alongside this
 * one.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using LSDK;
using UnityEngine.UI;

/// <summary>
/// 选择宠物
/// </summary>
public class PanelSelectPet : MonoBehaviour {
    /// <summary>
    /// Shown only while the current pet is not owned; clicking it composes the pet from fragments.
    /// </summary>
    public UnityEngine.UI.Button pieceCompose;
    /// <summary>
    /// btnLevelUp and btnLevel_Max show while an owned pet is below its level limit, and btnIsMax
    /// shows once it reaches the limit. btnLevelUp2 and btnLevelMax are revealed one after another
    /// by LevelUpCoroutine in upgrade mode.
    /// </summary>
    public UnityEngine.UI.Button btnBuy, btnLevelUp, btnIsMax, btnLevelUp2, btnLevelMax, btnLevel_Max;
    /// <summary>
    /// Gets spSort[0] for pet 0, spSort[1] for pet 1 and spSort[2] for pets 2 to 4.
    /// </summary>
    public UnityEngine.UI.Image imgGrade;
    /// <summary>
    /// One image per pet index; UpdateDisplay hides all of them and then shows the current one.
    /// </summary>
    public UnityEngine.UI.Image[] imgName;
    /// <summary>
    /// Every entry gets the same level string for the current pet.
    /// </summary>
    public UnityEngine.UI.Text[] textLevel;
    /// <summary>
    /// Digit images with index 0 as the ones digit, index 1 as the tens digit, and so on;
    /// UpdatePower uses the first six.
    /// </summary>
    public UnityEngine.UI.Image[] imgFightNum;
    /// <summary>
    /// Indexed by a decimal digit 0 to 9.
    /// </summary>
    public UnityEngine.Sprite[] spriteNum;
    public UnityEngine.UI.Text textTitle;
    /// <summary>
    /// Oriv3MoveCamera is used when leaving upgrade mode, Goalv3MoveCamera when entering it, and
    /// Rolev3MoveCamera when going back to the role-select panel.
    /// </summary>
    public Vector3 Oriv3MoveCamera, Goalv3MoveCamera, Rolev3MoveCamera;
    /// <summary>
    /// Main content root; it is hidden on entering upgrade mode and reactivated by
    /// BackSelfCoroutine on leaving it.
    /// </summary>
    public GameObject self;
    public PanelPetUpdate panelPetUpdate;
    public Sprite[] spSort;
    public Text textRmb, textDiamondBuy;
    /// <summary>
    /// Only one of these two price roots is active at a time: the RMB one for a positive RMB price,
    /// the diamond one for a diamond price or a condition unlock.
    /// </summary>
    public Transform rmbBuyTf, diamondBuyTf;
    /// <summary>
    /// For an RMB price, ygObj and ksObj are toggled as opposites by DataManager.Instance.ShowBtUI;
    /// ksRMBText is the price text under ksObj.
    /// </summary>
    public Transform ygObj;
    public Transform ksObj;
    public Text ksRMBText;

    /// <summary>
    /// Config row for the current pet at its current level, refreshed at the top of UpdateDisplay.
    /// PetLevelUp and PieceCompose read its costs, so UpdateDisplay must have run for the current
    /// selection before they do.
    /// </summary>
    private Pet_Data petData;
    /// <summary>
    /// Recreated on every enable; filled with the fragment item and pet index before a fragment
    /// top-up popup opens.
    /// </summary>
    private TempUse curTempUse;

    /// <summary>
    /// Shown only when the pet has an unlock condition whose required level has not been reached
    /// yet.
    /// </summary>
    public Text unlockConditon;
    public Text textUnlock;

    /// <summary>
    /// Unscaled time of the last accepted previous/next move, used to drop moves that come within
    /// 0.7 seconds of it.
    /// </summary>
    float lastClickTime;

    private int petNum;

    //------ 戰鬥力
    public GameObject power;
    public GameObject[] weapon;
    public GameObject[] holy;
    /// <summary>
    /// Page dots, one per pet. Child 0 is the unselected look and child 1 is the selected look.
    /// </summary>
    public GameObject[] points;
    public GameObject[] points2;
    public SlideEventTrigger slideEventTrigger;

    /// <summary>
    /// powerNum is the target fighting power and powerNumNow is the value currently drawn;
    /// ChangingPower steps the second toward the first.
    /// </summary>
    int powerNum;
    int powerNumNow;
    int powerBefore;

    /// <summary>
    /// Up or down arrow, shown while the power animation runs and hidden 0.3 seconds after it ends.
    /// </summary>
    public GameObject objUpPower, objDownPower;

    public UnityEngine.UI.Text[] textNowFragment;
    public UnityEngine.UI.Text[] textFragmentNum;
    /// <summary>
    /// UpdateDisplay keeps exactly one of these cost icons active for an owned pet below its limit:
    /// fragment, then diamond, then coin, by priority.
    /// </summary>
    public GameObject gObjCoin, gObjFragment, gObjDiamond;
    public UnityEngine.UI.Text textCoin, textFragment, textDiamond, textHaveFragment;
    public UnityEngine.UI.Text textLevelUp;
    void OnEnable() {
        // A fresh holder each time the panel opens, so popup data from a previous visit does not
        // carry over.
        curTempUse = new TempUse();
        // Restores the selection that OnDisable stored.
        DataManager.Instance.curPetI = DataManager.Instance.lastSelectPet;
        // In three-pet-choice mode the loop checks indices from the last one down to 1; if any of
        // them is not owned, the selection jumps to pet 1. Index 0 is never checked. For example,
        // with four pets where pet 3 is not owned, curPetI becomes 1.
        if (DataManager.Instance.isThreePetChoose)
        {
            for (int i = DataManager.Instance._savePets.Length - 1; i > 0; i--)
            {
                if (!DataManager.Instance._savePets[i].isHave)
                {
                    DataManager.Instance.curPetI = 1;
                    break;
                }
            }
        }
        // Runs before Start on the first enable, so curPetI must already be valid here.
        UpdateDisplay();
        // Resets the select-ground camera so each visit starts from the same pose.
        SelectGroundCamera.Instance.myTF.localPosition = Vector3.zero;
        SelectGroundCamera.Instance.myTF.eulerAngles = Vector3.zero;

        // After exactly one chapter is passed, pet 0 is granted at level 1 if it is not owned yet.
        // This runs after the UpdateDisplay call above.
        if (DataManager.Instance.savePassChapterI == 1 && !DataManager.Instance._savePets[0].isHave) {
            DataManager.Instance._savePets[0].isHave = true;
            DataManager.Instance._savePets[0].petLevel = 1;
        }
        // Registers the back action on the UI manager's list. OnDisable removes the last entry, so
        // this pairing relies on panels opening and closing in stack order.
        Singleton<UIManager>.mInstance.PanelAction.Add(() => {
            OnClickBack();
        });

        ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.Path_PetChose);
    }
    void OnDisable() {
        // Removes only when the list is non-empty, so disabling the panel with an empty list does
        // not throw.
        if (Singleton<UIManager>.mInstance.PanelAction.Count>=1) {
            Singleton<UIManager>.mInstance.PanelAction.RemoveAt(Singleton<UIManager>.mInstance.PanelAction.Count - 1);
        }
        // Keeps the current pet so the next OnEnable can restore it.
        DataManager.Instance.lastSelectPet = DataManager.Instance.curPetI;
    }

    void Start() {
        petNum = DataManager.Instance._savePets.Length;
        // A left slide maps to the previous pet, a right slide to the next pet, and a tap to the
        // pet animation.
        slideEventTrigger.setMoveAction(OnClickBefore, OnClickNext, OnClickPoint);
        UpdateDisplay();

        // Computes fresh fighting-power figures; all three power fields are seeded from them so no
        // change animation plays on first show.
        DataManager.Instance.GetPower();
        powerNum = DataManager.fighterPower[DataManager.Instance.curPlayerI];
        powerNumNow = powerNum;
        powerBefore = powerNum;
        UpdatePower();

        //display Pet
        SelectManager.self.StartPet();

        // Same index-to-grade mapping as in OnClickBefore and OnClickNext; indices outside 0 to 4
        // leave the sprite unchanged.
        switch (DataManager.Instance.curPetI) {
        case 0:
            imgGrade.sprite = spSort[0];
            break;
        case 1:
            imgGrade.sprite = spSort[1];
            break;
        case 2:
        case 3:
        case 4:
            imgGrade.sprite = spSort[2];
            break;
        }
    }

    public void OnClickPoint() {
        SelectManager.self.PetClickAni();
    }
    public void OnClickBefore() {
        // Throttles moves: a second click within 0.7 unscaled seconds is ignored and does not
        // reset the timer.
        if (Time.unscaledTime < lastClickTime + 0.7f)
            return;
        lastClickTime = Time.unscaledTime;

        // Puts the old pet's dots back to the unselected look before the index changes.
        points[DataManager.Instance.curPetI].transform.GetChild(0).gameObject.SetActive(true);
        points[DataManager.Instance.curPetI].transform.GetChild(1).gameObject.SetActive(false);

        points2[DataManager.Instance.curPetI].transform.GetChild(0).gameObject.SetActive(true);
        points2[DataManager.Instance.curPetI].transform.GetChild(1).gameObject.SetActive(false);
        
        // Wraps from 0 to the last index of SelectManager.self.pet, while OnClickNext wraps on the
        // length of _savePets.
        if (DataManager.Instance.curPetI > 0) {
            DataManager.Instance.curPetI--;
        } else {
            DataManager.Instance.curPetI = SelectManager.self.pet.Length - 1;
        }
        // When IsApply2 is set, pet 4 is skipped. For example, moving back from 0 wraps to 4 and
        // then lands on 3.
        if (Singleton<Version>.mInstance.IsApply2 && DataManager.Instance.curPetI == 4)
        {
            DataManager.Instance.curPetI--;
        }
        points[DataManager.Instance.curPetI].transform.GetChild(0).gameObject.SetActive(false);
        points[DataManager.Instance.curPetI].transform.GetChild(1).gameObject.SetActive(true);

        points2[DataManager.Instance.curPetI].transform.GetChild(0).gameObject.SetActive(false);
        points2[DataManager.Instance.curPetI].transform.GetChild(1).gameObject.SetActive(true);

        // false means a backward move; the second flag asks for a camera or display move only when
        // not in upgrade mode.
        SelectManager.self.movePet(false, !SelectManager.self.isUpdate);

        switch (DataManager.Instance.curPetI) {
        case 0:
            imgGrade.sprite = spSort[0];
            break;
        case 1:
            imgGrade.sprite = spSort[1];
            break;
        case 2:
        case 3:
        case 4:
            imgGrade.sprite = spSort[2];
            break;
        }
        UpdateDisplay();
        // Plays the voice clip whose index matches the newly selected pet.
        SoundManager.self.SetPlaySpeakAC(SoundManager.self.ef_Pet[DataManager.Instance.curPetI]);
        // Animates from the previous target power to the one computed for the new pet.
        SwitchPower();
        if (SelectManager.self.isUpdate) {
            panelPetUpdate.SwitchPower();
        }
    }
    public void OnClickNext() {
        if (Time.unscaledTime < lastClickTime + 0.7f)
            return;
        lastClickTime = Time.unscaledTime;

        points[DataManager.Instance.curPetI].transform.GetChild(0).gameObject.SetActive(true);
        points[DataManager.Instance.curPetI].transform.GetChild(1).gameObject.SetActive(false);

        points2[DataManager.Instance.curPetI].transform.GetChild(0).gameObject.SetActive(true);
        points2[DataManager.Instance.curPetI].transform.GetChild(1).gameObject.SetActive(false);


        // Wraps from the last saved pet back to 0.
        if (DataManager.Instance.curPetI < DataManager.Instance._savePets.Length - 1) {
            DataManager.Instance.curPetI++;
        } else {
            DataManager.Instance.curPetI = 0;
        }
        // When IsApply2 is set, reaching pet 4 jumps straight to 0. For example, moving forward
        // from 3 gives 4 and then 0.
        if (Singleton<Version>.mInstance.IsApply2 && DataManager.Instance.curPetI == 4)
        {
            DataManager.Instance.curPetI = 0;
        }
        points[DataManager.Instance.curPetI].transform.GetChild(0).gameObject.SetActive(false);
        points[DataManager.Instance.curPetI].transform.GetChild(1).gameObject.SetActive(true);

        points2[DataManager.Instance.curPetI].transform.GetChild(0).gameObject.SetActive(false);
        points2[DataManager.Instance.curPetI].transform.GetChild(1).gameObject.SetActive(true);

        SelectManager.self.movePet(true, !SelectManager.self.isUpdate);

        switch (DataManager.Instance.curPetI) {
        case 0:
            imgGrade.sprite = spSort[0];
            break;
        case 1:
            imgGrade.sprite = spSort[1];
            break;
        case 2:
        case 3:
        case 4:
            imgGrade.sprite = spSort[2];
            break;
        }
        UpdateDisplay();
        SoundManager.self.SetPlaySpeakAC(SoundManager.self.ef_Pet[DataManager.Instance.curPetI]);
        SwitchPower();
        if (SelectManager.self.isUpdate) {
            panelPetUpdate.SwitchPower();
        }
    }
    public void OnClickBack() {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        // In upgrade mode, back first leaves upgrade mode; outside it, back returns to the
        // role-select panel.
        if (SelectManager.self.isUpdate) {
            SelectManager.self.isUpdate = false;
            // When a failure panel exists, this screen closes entirely and the failure panel's
            // scale is set back to 1 instead of returning to the normal pet view.
            if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelFailure)!=null)
            {
                SelectManager.self.Close();
                Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSelectPet);
                Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelFailure).transform.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                panelPetUpdate.gameObject.SetActive(false);
                // The main content reappears only after BackSelfCoroutine's 0.5 second delay,
                // while the camera moves back right away.
                StartCoroutine(BackSelfCoroutine());
                textTitle.text = LanguageManager.instance.GetString("选择宠物");
                SelectManager.self.PetUpdateCamera(Oriv3MoveCamera, false);
                SelectManager.self.retunPet();
                UpdateDisplay();
                SwitchPower();
            }
        } else {
            SelectManager.self.PetUpdateCamera(Rolev3MoveCamera, false);
            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSelectPet);
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSelectAoteman);
        }
    }
    public void OnClickWeapon() {
        Logment.Instance.SetPageLog(false, "宠物界面", "武器按钮", Singleton<UIManager>.mInstance.beforePanelName);
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSelectPet);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelWeapon);
        // Hides the pet platform and stops SelectManager's coroutines before the weapon panel
        // takes over.
        SelectManager.self.tai.SetActive(false);
        SelectManager.self.StopAllCoroutines();
        SelectManager.self.ClosePet();
    }
    public void OnClickStart() {
        SoundManager.self.SetEffectAC(SoundManager.self.N_Start);
        // Pet 0 is always allowed to start, even when it is not owned.
        if (!DataManager.Instance._savePets[DataManager.Instance.curPetI].isHave && DataManager.Instance.curPetI != 0) {
            if (DataManager.Instance.isThreePetChoose)
            {
                // In three-pet-choice mode an unowned pet opens the buy popup instead of starting;
                // its callback refreshes this panel and the weapons after a purchase.
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelIsBuy);
                var panelIsBuy = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelIsBuy).GetComponent<PanelIsBuy>();
                Action updatePanelSelectPet = () =>
                {
                    this.UpdateDisplay();
                    SelectManager.self.UpdateWeapon();
                };
                panelIsBuy.SetBuy(2, DataManager.Instance.curPetI, updatePanelSelectPet, true, PanelType.PanelSelectPet);
            }
            else
            {
                // Outside three-pet-choice mode, an unowned pet is replaced by pet 0 and the start
                // continues.
                DataManager.Instance.curPetI = 0;
                // A missing or destroyed PlayerManager means the data scene is not loaded yet, so
                // LoadData loads it before the chapter page opens.
                if (PlayerManager.Instance)
                    OpenChapterPage();
                else
                    StartCoroutine(LoadData());
            }
        } else {
            if (PlayerManager.Instance)
                OpenChapterPage();
            else
                StartCoroutine(LoadData());
        }
    }
    IEnumerator LoadData() {
        // Opens the loading panel, forces a garbage collection and waits on its StartLoadScene
        // coroutine for the data scene. Only after that does it open the chapter page, then closes
        // the loading panel if it still exists.
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelLoading);
        GC.Collect();
        var LoadCoroutine = StartCoroutine(Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelLoading).GetComponent<PanelLoading>().StartLoadScene("Data"));
        yield return LoadCoroutine;
        OpenChapterPage();
        if(Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelLoading)!=null)
            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelLoading);
    }
    /// <summary>
    /// Hides every weapon and holy object, then shows one: kind 1 is a weapon and kind 2 is a holy
    /// item. Any other kind leaves everything hidden.
    /// </summary>
    public void InitWeaponHoly(int kind, int index) {
        SetAllActive(weapon, false);
        SetAllActive(holy, false);
        switch (kind) {
        case 1:
            DisplayWeapon(index);
            break;
        case 2:
            DisplayHoly(index);
            break;
        }
    }
    private void DisplayWeapon(int index) {
        // Three weapon objects per player. For example, player 2 with index 1 shows weapon[7].
        weapon[DataManager.Instance.curPlayerI * 3 + index].SetActive(true);
    }
    private void DisplayHoly(int index) {
        holy[index].SetActive(true);
    }
    /// <summary>
    /// With isOneTrue set, only obj[index] ends active; with it cleared, every entry except
    /// obj[index] ends active.
    /// </summary>
    void OnlyOne(GameObject[] obj, bool isOneTrue, int index) {
        foreach (var i in obj) {
            i.SetActive(!isOneTrue);
        }
        obj[index].SetActive(isOneTrue);
    }
    void SetAllActive(GameObject[] obj, bool isActive) {
        foreach (var i in obj) {
            i.SetActive(isActive);
        }
    }
    /// <summary>
    /// Shows the first item the current player lacks, in this order: weapon 2, weapon 1, then
    /// hallows 4 down to 0. If nothing is missing, it shows the player's equipped weapon.
    /// </summary>
    private void DisplayWeaponHoly() {
        if (!DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[2].isHave)
        {
            InitWeaponHoly(1, 2);
      }
        else if (!DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[1].isHave)
        {
            InitWeaponHoly(1, 1);
        }
        else if (!DataManager.Instance._saveHallows[4].isHave) {
            InitWeaponHoly(2, 4);
        } else if (!DataManager.Instance._saveHallows[3].isHave) {
            InitWeaponHoly(2, 3);
        } else if (!DataManager.Instance._saveHallows[2].isHave) {
            InitWeaponHoly(2, 2);
        } else if (!DataManager.Instance._saveHallows[1].isHave) {
            InitWeaponHoly(2, 1);
        } else if (!DataManager.Instance._saveHallows[0].isHave) {
            InitWeaponHoly(2, 0);
        } else
        {
            InitWeaponHoly(1, DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI);
        }
    }

    void OpenChapterPage() {
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSelectPet);
        // When hadPassChapter is set and the selected chapter is not the last of a group of five
        // (selectChapterI % 5 != 4), the chapter list opens together with the chapter-goal panel
        // on the current choice.
        if (DataManager.Instance.hadPassChapter) {
            if (DataManager.Instance.selectChapterI % 5 != 4) {
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSelectChapter);
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelChapterGoal);
            }
            else
            {
                // Otherwise the plane is (savePassChapterI + 1) / 5, capped at 5, and the chapter
                // is the next unpassed one, capped at ChapterMaxNum. For example, savePassChapterI
                // 12 gives plane 2 and chapter 13; savePassChapterI 31 gives 32 / 5 = 6, which is
                // capped to plane 5.
                DataManager.Instance.curSelectPlane = (DataManager.Instance.savePassChapterI + 1) / 5 >= 6 ? 5 : (DataManager.Instance.savePassChapterI + 1) / 5;
                DataManager.Instance.selectChapterI = DataManager.Instance.savePassChapterI >= DataManager.Instance.ChapterMaxNum ? DataManager.Instance.ChapterMaxNum : DataManager.Instance.savePassChapterI + 1;
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSelectChapter);
            }
        } else { 
            DataManager.Instance.curSelectPlane = (DataManager.Instance.savePassChapterI + 1) / 5 >= 6 ? 5 : (DataManager.Instance.savePassChapterI + 1) / 5;
            DataManager.Instance.selectChapterI = DataManager.Instance.savePassChapterI >= DataManager.Instance.ChapterMaxNum ? DataManager.Instance.ChapterMaxNum : DataManager.Instance.savePassChapterI + 1;
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSelectChapter);
        }
        // Closes SelectManager only after the chapter panels are open.
        SelectManager.self.Close();
    }
    public void OnClickLevelUp() {
        SoundManager.self.SetEffectAC(SoundManager.self.level);
        // A counter of 1 lets one top-up popup open; its confirm retries with 0, so a still-short
        // retry does not open another popup.
        PetLevelUp(1);
        // Enters upgrade mode only on the first level-up click; later clicks while in upgrade mode
        // just level up again.
        if (!SelectManager.self.isUpdate) {
            SelectManager.self.PetUpdateCamera(Goalv3MoveCamera, true);
            self.SetActive(false);
            textTitle.text = LanguageManager.instance.GetString("宠物升级");
            StartCoroutine(LevelUpCoroutine());
        }
        SelectManager.self.CloseRole();
        Logment.Instance.SetPageLog(false, "宠物界面", "升级按钮", Singleton<UIManager>.mInstance.beforePanelName);
    }
    public void OnClickLevelMax() {
        // Acts only below the level limit from the config row for the current level. The log line
        // at the end runs either way.
        if (DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel < ConfigData.Instance().petConfigData[DataManager.Instance.curPetI][DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel].levelLimit) {
            Payment.Instance.StartBuyItem(ItemIdEnum.YiJianManJi, (LSDK.PayResult payResult, int num, int payType) =>
            {
                if (payResult.code == LSDK.PayResultCode.Success)
                {
                    SoundManager.self.SetEffectAC(SoundManager.self.upgrade);
                    // Sets the level to the limit; the next line then reads the star count from
                    // the row at that new level, because petLevel has already changed.
                    DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel = ConfigData.Instance().petConfigData[DataManager.Instance.curPetI][DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel].levelLimit;
                    DataManager.Instance._savePets[DataManager.Instance.curPetI].petStageI = ConfigData.Instance().petConfigData[DataManager.Instance.curPetI][DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel].stars;
                    DataManager.Instance.SetSaveData();
                    // Recomputes fighting power after the save so it reflects the maxed level; the
                    // display refreshes when the PanelGetNew callback runs.
                    DataManager.Instance.GetPower();
                    //	GetNew
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGetNew);
                    Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init((int)DataManager.PanelGetNewSort.Pet, () =>
                    {
                        UpdateDisplay();
                    });
                }
            }, true);
        }
        Logment.Instance.SetPageLog(false, "宠物界面", "一键满级", Singleton<UIManager>.mInstance.beforePanelName);
    }
    IEnumerator LevelUpCoroutine() {
        // Hides both buttons first so they can appear one after another below.
        btnLevelUp2.gameObject.SetActive(false);
        btnLevelMax.gameObject.SetActive(false);
        panelPetUpdate.gameObject.SetActive(true);
        SelectManager.self.isUpdate = true;
        // Reveals the extra level buttons only for an owned pet that is not at its limit:
        // btnLevelUp2 after 0.1 seconds and btnLevelMax 0.2 seconds later.
        if (DataManager.Instance._savePets[DataManager.Instance.curPetI].isHave && DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel != ConfigData.Instance().petConfigData[DataManager.Instance.curPetI][DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel].levelLimit) {
            yield return new WaitForSeconds(0.1f);
            btnLevelUp2.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.2f);
            btnLevelMax.gameObject.SetActive(true);
        }
    }
    IEnumerator BackSelfCoroutine() {
        // Waits 0.5 seconds before reactivating the main content, then refreshes it.
        yield return new WaitForSeconds(0.5f);
        self.SetActive(true);
        UpdateDisplay();
    }
    public void OnClickPieceCompose() {
        PieceCompose(1);
    }
    /// <summary>
    /// i counts how many top-up popups may still open. The confirm callback decrements it and
    /// retries, so starting from 1 a retry that is still short returns silently.
    /// </summary>
    private void PieceCompose(int i) {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        Action sure = () => {
            i--;
            PieceCompose(i);
        };
        // Compares the owned fragments for this pet against creatCostFragment from petData; the
        // shortfall is what the popup offers to buy.
        if (Payment.Instance.GetItem(DataManager.Instance.GetFragmentId(DataManager.Instance.curPetI)).Count < petData.creatCostFragment) {
            if (i == 0)
                return;
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
            PanelTanChu panelTanChu = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>();
            curTempUse.itemIdEnum = DataManager.Instance.GetFragmentId(DataManager.Instance.curPetI);
            curTempUse.curSelect = DataManager.Instance.curPetI;
            // Popup kind 5 buys fragments. For example, a cost of 30 with 12 owned asks for 18.
            panelTanChu.InitBuy(5, (petData.creatCostFragment - Payment.Instance.GetItem(DataManager.Instance.GetFragmentId(DataManager.Instance.curPetI)).Count), sure,curTempUse);
        } else {
            // Ownership and level 1 are set before the fragments are consumed and the save is
            // written.
            DataManager.Instance._savePets[DataManager.Instance.curPetI].isHave = true;
            DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel = 1;
            Payment.Instance.UseItem(DataManager.Instance.GetFragmentId(DataManager.Instance.curPetI), petData.creatCostFragment,DataManager.Instance.GetPetItemId(DataManager.Instance.curPetI));
            DataManager.Instance.SetSaveData();
            UpdateDisplay();
            SwitchPower();
        }
    }
    public void OnClickBuy() {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        // After a purchase, only the panel that is currently in use is refreshed: the upgrade
        // sub-panel in upgrade mode, otherwise this panel.
        Action sure = () => {
            if (SelectManager.self.isUpdate) {
                this.panelPetUpdate.UpdateDisplay();
                this.panelPetUpdate.SwitchPower();
            } else {
                UpdateDisplay();
                SwitchPower();
            }
        };
        // The condition path applies when the pet has an unlock condition whose required level is
        // at most savePassChapterI + 1, and its cost is unlockDiamondNum.
        if (DataManager.Instance.GetPetConditionUnlock(DataManager.Instance.curPetI) != null &&DataManager.Instance.GetPetConditionUnlock(DataManager.Instance.curPetI).unlockLevel <= DataManager.Instance.savePassChapterI + 1) {
            int cost = DataManager.Instance.GetPetConditionUnlock(DataManager.Instance.curPetI).unlockDiamondNum;
            // Delegate + combines the two into one multicast action, so the unlock runs first and
            // the refresh in sure runs after it, whether called directly or from the top-up popup.
            Action haveDiamond = new Action(() => {
                Payment.Instance.UseItem(ItemIdEnum.ZuanShi, cost, DataManager.Instance.GetPetItemId(DataManager.Instance.curPetI));//这句话要在这里
                DataManager.Instance._savePets[DataManager.Instance.curPetI].isHave = true;
                DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel = 1;
                DataManager.Instance.SetSaveData();

                //	GetNew
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGetNew);
                Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init((int)DataManager.PanelGetNewSort.Pet, null, 1, DataManager.Instance.curPetI);
            }) + sure;
            // Popup kind 3 buys diamonds for the shortfall. For example, a cost of 300 with 120
            // owned asks for 180.
            if (cost > Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count) {
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
                PanelTanChu panelTanChu = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>();
                panelTanChu.InitBuy(3, (cost - Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count), haveDiamond);
            } else {
                haveDiamond();
            }

        } else {
            // Without a reached condition, the pay config decides: a positive RMB price goes
            // through PanelIsBuy, a positive diamond price is spent like the unlock above, and
            // otherwise nothing is bought here.
            LSDK.LPayItem payItem= Payment.Instance.GetPayConfigItem(DataManager.Instance.GetPetItemId(DataManager.Instance.curPetI));
            if (payItem.priceInRMB > 0)
            {
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelIsBuy);
                var panelIsBuy = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelIsBuy).GetComponent<PanelIsBuy>();
                panelIsBuy.SetBuy(2, DataManager.Instance.curPetI, sure,false, PanelType.PanelSelectPet);
            }
            else if (payItem.priceInDiamond > 0)
            {
                int cost = payItem.priceInDiamond;
                Action haveDiamond = new Action(() => {
                    Payment.Instance.UseItem(ItemIdEnum.ZuanShi, cost, DataManager.Instance.GetPetItemId(DataManager.Instance.curPetI));//这句话要在这里
                    DataManager.Instance._savePets[DataManager.Instance.curPetI].isHave = true;
                    DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel = 1;
                    DataManager.Instance.SetSaveData();

                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGetNew);
                    Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init((int)DataManager.PanelGetNewSort.Pet, null, 1, DataManager.Instance.curPetI);
                }) + sure;
                if (cost > Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count)
                {
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
                    PanelTanChu panelTanChu = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>();
                    panelTanChu.InitBuy(3, (cost - Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count), haveDiamond);
                }
                else
                {
                    haveDiamond();
                }
            }
        }
        Logment.Instance.SetPageLog(false, "宠物界面", "购买按钮", Singleton<UIManager>.mInstance.beforePanelName);
    }
    public void OnclickVip() {
        Logment.Instance.SetPageLog(false, "宠物界面", "VIP按钮", Singleton<UIManager>.mInstance.beforePanelName);
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGift);
        Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGift).GetComponent<PanelGift>().Init((int)DataManager.PanelGiftSort.VIP);
    }
    public void OnclickDraw() {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelDraw);
    }
    public void OnClickAchievement() {
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelAchieve);
    }
    public void OnClickSkill() {
        Logment.Instance.SetPageLog(false, "宠物界面", "技能按钮", Singleton<UIManager>.mInstance.beforePanelName);
        SoundManager.self.SetEffectAC(SoundManager.self.exit);

        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSelectPet);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSkill);
        SelectManager.self.nowPage = (int)DataManager.NowPage.Skill;
        SelectManager.self.Close();
    }
    public void OnclickHoly() {
        Logment.Instance.SetPageLog(false, "宠物界面", "神器按钮", Singleton<UIManager>.mInstance.beforePanelName);
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSelectPet);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelHoly);
        SelectManager.self.nowPage = (int)DataManager.NowPage.Skill;
        SelectManager.self.Close();
    }

    //------------------ 戰鬥力變化 ----------------------
    public void SwitchPower() {
        // The old target becomes both the drawn value and the start of the next animation.
        powerNumNow = powerNum;
        powerBefore = powerNum;
        if (DataManager.Instance._savePets[DataManager.Instance.curPetI].isHave) {
            DataManager.Instance.GetPower();
            powerNum = DataManager.fighterPower[DataManager.Instance.curPlayerI];
        } else {
            // For an unowned pet, ownership is switched on only while GetPower runs and then
            // switched back, so the shown power previews owning the pet without keeping it owned.
            DataManager.Instance._savePets[DataManager.Instance.curPetI].isHave = true;
            DataManager.Instance.GetPower();
            powerNum = DataManager.fighterPower[DataManager.Instance.curPlayerI];
            DataManager.Instance._savePets[DataManager.Instance.curPetI].isHave = false;
        }

        // Animates only when the target actually changed.
        if (powerNum != powerNumNow) {
            StartCoroutine(ChangingPower());
        }
    }
    IEnumerator ChangingPower() {
        // Picks the up or down arrow; when the values are equal, both arrows keep their current
        // state.
        if (powerNum > powerNumNow) {
            objUpPower.SetActive(true);
            objDownPower.SetActive(false);
        } else if (powerNum < powerNumNow) {
            objUpPower.SetActive(false);
            objDownPower.SetActive(true);
        }

        // Step per frame spreads the difference over about 0.7 seconds of frames at the current
        // frame time. For example, a gain of 700 at 1/60 second per frame gives 700 / 42 = 16.
        int add = (int)((powerNum - powerNumNow) / (0.7f / Time.deltaTime));

        // if add num is too small, use a minimum step
        if (add <= 2 && add >= -2) {
            if (powerNum - powerNumNow > 0)
                add = 3;
            else
                add = -3;
        }

        // Stops when the drawn value equals the target clamped to 0..999999, the same range
        // UpdatePower enforces on the drawn value, so an out-of-range target still ends the loop.
        while (powerNumNow != Mathf.Clamp(powerNum, 0, 999999)) {
            // A negative product means this step would cross the target, so the last step becomes
            // the exact remainder; the long cast keeps the product from overflowing int. For
            // example, drawn 995, target 1000 and add 16 give 5 × -11 < 0, so add becomes 5.
            if ((long)(powerNum - powerNumNow) * (powerNum - (add + powerNumNow)) < 0) {
                add = powerNum - powerNumNow;
            }
            powerNumNow += add;
            UpdatePower();
            yield return null;
        }
        yield return new WaitForSeconds(0.3f);
        objUpPower.SetActive(false);
        objDownPower.SetActive(false);
    }
    private void UpdatePower() {
        // Clamps the drawn value to the six digits available.
        if (powerNumNow >= 999999) {
            powerNumNow = 999999;
        }
        else if(powerNumNow < 0)
        {
            powerNumNow = 0;
        }
        // Hides all six digits so a shorter number leaves no stale leading digits.
        for (int i = 0; i < 6; i++) {
            imgFightNum[i].gameObject.SetActive(false);
        }
         // Digit count is floor(log10(n)) + 1, and digit i is (n / 10^i) % 10. For example, 4527
         // has 4 digits, with 7 at i = 0 and 5 at i = 2.
         for (int i = 0; i < (int)Mathf.Log10(powerNumNow) + 1; i++) {
            imgFightNum[i].gameObject.SetActive(true);
            imgFightNum[i].overrideSprite = spriteNum[(powerNumNow / (int)Mathf.Pow(10, i)) % 10];
        }
    }

    public void UpdateDisplay() {
        // Caches the config row at the current level before any branch, because the cost labels
        // below and the level-up and compose actions all read it.
        petData = ConfigData.Instance().petConfigData[DataManager.Instance.curPetI][DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel];
        if (DataManager.Instance._savePets[DataManager.Instance.curPetI].isHave) {
            pieceCompose.gameObject.SetActive(false);
            btnBuy.gameObject.SetActive(false);
            unlockConditon.gameObject.SetActive(false);
            // The level-up buttons show only while the level is below levelLimit from that row; at
            // the limit, btnIsMax shows instead.
            if (DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel < ConfigData.Instance().petConfigData[DataManager.Instance.curPetI][DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel].levelLimit) {
                btnLevel_Max.gameObject.SetActive(true);
                btnLevelUp.gameObject.SetActive(true);
                btnIsMax.gameObject.SetActive(false);
                // A fragment cost marks an advance step; otherwise a diamond cost takes priority
                // over a coin cost for the single icon shown.
                if (petData.costFragment > 0) 
                {
                    gObjCoin.SetActive(false);
                    gObjFragment.SetActive(true);
                    gObjDiamond.SetActive(false);
                    textLevelUp.text = LanguageManager.instance.GetString("进 阶");
                    textHaveFragment.text = Payment.Instance.GetItem(DataManager.Instance.GetFragmentId(DataManager.Instance.curPetI)).Count.ToString();
                    textFragment.text = "/" + petData.costFragment;
                }
                else
                {
                    textLevelUp.text = LanguageManager.instance.GetString("升 级");
                    if (petData.costDiamond>0)
                    {
                        gObjCoin.SetActive(false);
                        gObjFragment.SetActive(false);
                        gObjDiamond.SetActive(true);
                        textDiamond.text = petData.costDiamond.ToString();
                    }
                    else
                    {
                        gObjCoin.SetActive(true);
                        gObjFragment.SetActive(false);
                        gObjDiamond.SetActive(false);
                        textCoin.text = petData.costCoin.ToString();
                    }
                }
            } else {
                btnLevel_Max.gameObject.SetActive(false);
                btnLevelUp.gameObject.SetActive(false);
                btnIsMax.gameObject.SetActive(true);
            }
        } else {

            pieceCompose.gameObject.SetActive(true);
            btnBuy.gameObject.SetActive(true);
            btnLevel_Max.gameObject.SetActive(false);
            btnLevelUp.gameObject.SetActive(false);
            btnIsMax.gameObject.SetActive(false);
            // A pet without an unlock condition hides the condition text; one with a condition
            // either shows the level still needed or switches to the diamond unlock price.
            if (DataManager.Instance.GetPetConditionUnlock(DataManager.Instance.curPetI) != null) {
                // The requirement counts the next chapter as reached. For example, with
                // savePassChapterI 9, an unlockLevel of 10 is met and 11 is not.
                if ((DataManager.Instance.GetPetConditionUnlock(DataManager.Instance.curPetI).unlockLevel > DataManager.Instance.savePassChapterI + 1)) {
                    unlockConditon.gameObject.SetActive(true);
                    unlockConditon.text = string.Format(LanguageManager.instance.GetString("通过第{0}关,即可解锁"), DataManager.Instance.GetPetConditionUnlock(DataManager.Instance.curPetI).unlockLevel);
                } else {
                    unlockConditon.gameObject.SetActive(false);
                    ygObj.gameObject.SetActive(true);
                    ksObj.gameObject.SetActive(false);
                    rmbBuyTf.gameObject.SetActive(false);
                    diamondBuyTf.gameObject.SetActive(true);
                    textDiamondBuy.text = string.Format("{0}", DataManager.Instance.GetPetConditionUnlock(DataManager.Instance.curPetI).unlockDiamondNum);
                    textUnlock.text = LanguageManager.instance.GetString("解 锁");
                }
            } else {
                unlockConditon.gameObject.SetActive(false);
            }

            for (int i = 0; i < textFragmentNum.Length; i++)
            {
                textFragmentNum[i].text = string.Format("/{0}", petData.creatCostFragment);
            }
            for (int i = 0; i < textNowFragment.Length; i++)
            {
                textNowFragment[i].text = Payment.Instance.GetItem(DataManager.Instance.GetFragmentId(DataManager.Instance.curPetI)).Count.ToString();
            }
            // This price block runs after the unlock branch, so a positive RMB or diamond price
            // from the pay config replaces the toggles and price text set there.
            var payItem = Payment.Instance.GetPayConfigItem(DataManager.Instance.GetPetItemId(DataManager.Instance.curPetI));
            if (payItem.priceInRMB > 0)
            {
                ygObj.gameObject.SetActive(!DataManager.Instance.ShowBtUI);
                ksObj.gameObject.SetActive(DataManager.Instance.ShowBtUI);
                rmbBuyTf.gameObject.SetActive(true);
                diamondBuyTf.gameObject.SetActive(false);
				textRmb.text = string.Format(LanguageManager.instance.GetString("{0}元"),payItem.priceInRMB);
                ksRMBText.text = string.Format(LanguageManager.instance.GetString("{0}元"), payItem.priceInRMB);
            }
            else if(payItem.priceInDiamond>0)
            {
                ygObj.gameObject.SetActive(true);
                ksObj.gameObject.SetActive(false);
                rmbBuyTf.gameObject.SetActive(false);
                diamondBuyTf.gameObject.SetActive(true);
                textDiamondBuy.text = string.Format("{0}", payItem.priceInDiamond);
            }
            else
            {
                Debug.LogError("需要添加免费或者金币购买宠物相关按钮的价格显示");
            }
            // The label set here replaces the one set in the unlock branch above.
            textUnlock.text = LanguageManager.instance.GetString("购 买");
        }
        // Only the current pet's name image stays active.
        foreach (var i in imgName) {
            i.gameObject.SetActive(false);
        }
        imgName[DataManager.Instance.curPetI].gameObject.SetActive(true);

        foreach (var i in textLevel) {
            i.text = string.Format(LanguageManager.instance.GetString("等级")+":{0}", DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel);
        }

        //-------- point ---------
        points[DataManager.Instance.curPetI].transform.GetChild(1).gameObject.SetActive(true);
        // Uses modulo 4 to clear the selected look on the three dots after the current one. For
        // example, with curPetI 2, dots 3, 0 and 1 are cleared.
        points[(DataManager.Instance.curPetI + 1) % 4].transform.GetChild(1).gameObject.SetActive(false);
        points[(DataManager.Instance.curPetI + 2) % 4].transform.GetChild(1).gameObject.SetActive(false);
        points[(DataManager.Instance.curPetI + 3) % 4].transform.GetChild(1).gameObject.SetActive(false);

        points2[DataManager.Instance.curPetI].transform.GetChild(1).gameObject.SetActive(true);
        points2[(DataManager.Instance.curPetI + 1) % 4].transform.GetChild(1).gameObject.SetActive(false);
        points2[(DataManager.Instance.curPetI + 2) % 4].transform.GetChild(1).gameObject.SetActive(false);
        points2[(DataManager.Instance.curPetI + 3) % 4].transform.GetChild(1).gameObject.SetActive(false);
        // Keeps the upgrade sub-panel in step whenever it is visible.
        if (panelPetUpdate.gameObject.activeInHierarchy)
        {
            panelPetUpdate.UpdateDisplay();
        }
    }
    public void PetLevelUp(int i) {
        // The pet's own item id is passed as the reason tag on every UseItem call in this method.
        ItemIdEnum spendItem = DataManager.Instance.GetPetItemId(DataManager.Instance.curPetI);


        // Confirming a top-up popup retries with a decremented counter; at 0, a retry that is
        // still short does nothing.
        Action sure = () => {
            i--;
            PetLevelUp(i);
        };
        if (DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel < ConfigData.Instance().petConfigData[DataManager.Instance.curPetI][DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel].levelLimit) {
            // Shortages are checked in this order: coin, then diamond, then fragment. Each opens a
            // popup for just the shortfall: kind 2 for coin, 3 for diamond and 5 for fragments.
            if (petData.costCoin > Payment.Instance.GetItem(ItemIdEnum.JinBi).Count) {
                if (i != 0) {
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
                    PanelTanChu panelTanChu = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>();
                    panelTanChu.InitBuy(2, (petData.costCoin - Payment.Instance.GetItem(ItemIdEnum.JinBi).Count), sure);
                }
            } else if (petData.costDiamond > Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count) {
                if (i != 0) {
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
                    PanelTanChu panelTanChu = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>();
                    panelTanChu.InitBuy(3, (petData.costDiamond - Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count), sure);
                }
            }
            else if (petData.costFragment > Payment.Instance.GetItem(DataManager.Instance.GetFragmentId(DataManager.Instance.curPetI)).Count)
            {
                if (i != 0)
                {
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
                    PanelTanChu panelTanChu = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>();
                    curTempUse.itemIdEnum = DataManager.Instance.GetFragmentId(DataManager.Instance.curPetI);
                    curTempUse.curSelect = DataManager.Instance.curPetI;
                    panelTanChu.InitBuy(5, (petData.costFragment - Payment.Instance.GetItem(DataManager.Instance.GetFragmentId(DataManager.Instance.curPetI)).Count), sure,curTempUse);
                }
            }
            else if (petData.costFragment>0)
            {
                DataManager.Instance._savePets[DataManager.Instance.curPetI].petStageI++;
                DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel++;
                Payment.Instance.UseItem(ItemIdEnum.JinBi, petData.costCoin, spendItem);
                Payment.Instance.UseItem(ItemIdEnum.ZuanShi, petData.costDiamond, spendItem);
                Payment.Instance.UseItem(DataManager.Instance.GetFragmentId(DataManager.Instance.curPetI), petData.costFragment, spendItem);
                //GetNew
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGetNew);
                Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init((int)DataManager.PanelGetNewSort.Pet, () => {
                    UpdateDisplay();
                    SwitchPower();
                    if (SelectManager.self.isUpdate) {
                        panelPetUpdate.UpdateDisplay();
                        // Refreshes the sub-panel's power 1.5 seconds later, and only if upgrade
                        // mode is still on by then.
                        Tool.SetCoroutine(this, () =>
                        {
                            if (SelectManager.self.isUpdate)panelPetUpdate.SwitchPower();
                        },1.5f,false);
                    }
                });
            }else
            {
                // Costs come from the row for the level before the increment; UpdateDisplay below
                // then loads the row for the new level.
                Payment.Instance.UseItem(ItemIdEnum.JinBi, petData.costCoin, spendItem);
                Payment.Instance.UseItem(ItemIdEnum.ZuanShi, petData.costDiamond, spendItem);
                Payment.Instance.UseItem(DataManager.Instance.GetFragmentId(DataManager.Instance.curPetI), petData.costFragment, spendItem);
                DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel++;
                UIStart.instance.WaitTips(transform, 0);
                UpdateDisplay();
                SwitchPower();
                if (SelectManager.self.isUpdate)
                {
                    panelPetUpdate.UpdateDisplay();
                    Tool.SetCoroutine(this, () =>
                    {
                        if (SelectManager.self.isUpdate) panelPetUpdate.SwitchPower();
                    }, 1.5f, false);
                }
            }
            // Runs for every attempt below the limit, including ones that only opened a top-up
            // popup.
            DataManager.Instance.SetSaveData();
        }
    }

    public void onClickAppoint()
    {
        // Stops once today's count reaches the configured limit and shows a tip instead of playing
        // the video.
        if (DataManager.Instance.curAppointPanelShowCnt >= DataManager.Instance.appointVideoCntConfig)
        {
            DataManager.Instance.panelShowTips.ShowWordTips(LanguageManager.instance.GetString("DayCntNotEnough"));
            return;
        }
        DataManager.Instance.OnVideoGiftPackgeClick(-2, this.transform, DataManager.Instance.AppointVideoGetAward);
    }
}
