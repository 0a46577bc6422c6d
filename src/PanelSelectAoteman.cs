/*
 * Drives a role-selection screen over five roles (indices 0–4) in a Unity UI. It browses roles,
 * buys or upgrades them, and animates the displayed combat power. DataManager.Instance.curPlayerI
 * is the shared selection that every handler reads or changes. After each change a handler calls
 * UpdateDisplay, which rebuilds the buy, upgrade or max panels, the indicators, the weapon preview
 * and the power counter that Update then animates frame by frame. Start restores the role saved by
 * OnDisable, so a reopened screen shows the last role viewed. An upgrade mode, tracked by isUpdate
 * and entered through OnClickLevelUp, moves the camera, shows PanelAotemanUpdate and changes how
 * back, role switching and idle animations behave.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using LSDK;

public class PanelSelectAoteman : MonoBehaviour
{
    public GameObject power;
    /// <summary>
    /// One indicator object per role index; UpdateDisplay activates only the entry whose index
    /// equals curPlayerI, and LevelUpCoroutine hides the first three entries of points2 when
    /// Version.IsApply is set.
    /// </summary>
    public GameObject[] points;
	public GameObject[] points2;
    public SlideEventTrigger slideEventTrigger;
    public Transform buyContent;
    public Transform upGradeContent;
    public Transform maxContent;
    public Button btnLevelUp2;
    public Button btnLevelMax;
    public Image imgGrade;
    public Image[] imgName;
    public Text[] textLevel;
    public Image[] imgFightNum;
    public Sprite[] spriteNum;

    public Text textTitle;

    /// <summary>
    /// Camera positions handed to SelectManager.UpdateCamera: the goal position when entering
    /// upgrade mode, the original one when OnClickBack leaves it.
    /// </summary>
    public Vector3 Oriv3MoveCamera, Goalv3MoveCamera;
    public GameObject self;
    public Transform AnimatorShow;
    public Transform AnimatorHide;

    public PanelAotemanUpdate panelAotemanUpdate;

	public Sprite[] spSort;
    public Text[] textRelationName;
    public Text[] textRelationContent;
    public string[] stringRelationName;
    public string[] stringRelationContent;

    public GameObject[] obj_RMBBuy;
    public Text[] textRMBBuy;
    public GameObject[] obj_DiamondBuy;
    public Text[] textDiamondBuy;

    /// <summary>
    /// True while upgrade mode is open; it makes back close only the upgrade view, forwards role
    /// switching to panelAotemanUpdate, keeps the role in OnlyIdle and blocks OnClickPoint.
    /// </summary>
    bool isUpdate;

    /// <summary>
    /// Target power value for the animated counter; powerNumNow is the value currently drawn and
    /// powerBefore the value the animation started from, which sets its speed.
    /// </summary>
    int powerNum;
    /// <summary>
    /// Set by UpdateDisplay and cleared by Update once the drawn power reaches the target.
    /// </summary>
    bool isDisplayGrade;
    int powerNumNow;
    int powerBefore;
    public GameObject objUpPower;
    public GameObject objDownPower;
	public Transform selectRoleTip;
    public RawImage monthBtn;
    public Texture monthSpriteForCM;
    public Texture[] monthSpritesForCU;
    /// <summary>
    /// Seconds the current role has spent in its Idle animator state; when it reaches autoMaxTime,
    /// Update plays a random action through OnClickPoint.
    /// </summary>
    float autoTime;
    public float autoMaxTime;

    /// <summary>
    /// Pushes a back handler onto the UI manager's PanelAction list; OnDisable removes the last
    /// entry, so the pair stays balanced only if nothing else is left on top of it while this panel
    /// is open.
    /// </summary>
    void OnEnable()
    {
        AnimatorHide.gameObject.SetActive(true);
        Singleton<UIManager>.mInstance.PanelAction.Add(delegate() { OnClickBack(); });
        monthBtn.gameObject.SetActive(LMonthGiftManager.GetHasMonthGift());

        // For the Continued gift type, MonthGiftPriceUse is used as an index into
        // monthSpritesForCU and must be within that array.
        if (LMonthGiftManager.MonthGiftType == MonthGiftTypeEnum.Continued)
        {
            monthBtn.texture = monthSpritesForCU[LMonthGiftManager.MonthGiftPriceUse];
        }
        else
            monthBtn.texture = monthSpriteForCM;
    }

    void OnDisable()
    {
        if (Singleton<UIManager>.mInstance.PanelAction.Count >= 1)
        {
            Singleton<UIManager>.mInstance.PanelAction.RemoveAt(Singleton<UIManager>.mInstance.PanelAction.Count - 1);
        }
        // Stores the selection so that Start on the next opening restores this role.
        DataManager.Instance.lastSelectRole = DataManager.Instance.curPlayerI;
    }

    void Start()
    {
        isUpdate = false;
        DataManager.Instance.GetPower();
        slideEventTrigger.setMoveAction(OnClickBefore, OnClickNext, OnClickPoint);
        powerNum = 0;
        DataManager.Instance.curPlayerI = DataManager.Instance.lastSelectRole;

        // In two-role mode, once the level-up teaching is done or the current role is level 3 or
        // higher, the first unowned role among 3, 4 and 2 is chosen, in that order. Example: role
        // 3 owned and role 4 not gives curPlayerI 4; all three owned leaves the restored role.
        if (DataManager.Instance.isTwoRoleChoose)
        {
            if (DataManager.Instance.isTeachLevelUp || DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level >= 3)
            {
                if (!DataManager.Instance._savePlayers[3].isHave)
                    DataManager.Instance.curPlayerI = 3;
                else if (!DataManager.Instance._savePlayers[4].isHave)
                    DataManager.Instance.curPlayerI = 4;
                else if (!DataManager.Instance._savePlayers[2].isHave)
                    DataManager.Instance.curPlayerI = 2;
            }
        }

        SelectManager.self.StartAoteman();

        // powerNum was just set to 0, so this first refresh makes the counter run up from zero to
        // the role's power.
        UpdateDisplay();
		// The role tip stays visible only once savePassChapterI is at least 1.
		if (DataManager.Instance.savePassChapterI < 1)
			selectRoleTip.gameObject.SetActive (false);

        DataManager.Instance.OpenScreenAdvertisement(3);
    }

    void Update()
    {
		// Moves the drawn power toward its target a step per frame; the step is the whole change
		// times deltaTime, so any change takes about one second.
		if (isDisplayGrade)
        {

            // Both sides are clamped because UpdatePower caps powerNumNow at 999999; a target
            // above the cap would otherwise never compare equal and the counter would never stop.
            if (Mathf.Clamp(powerNumNow, 0, 999999) == Mathf.Clamp(powerNum, 0, 999999))
            {
                UpdatePower();
                isDisplayGrade = false;
                objUpPower.SetActive(false);
                objDownPower.SetActive(false);
            }
            else
            {
                UpdatePower();
                // Example: powerBefore 1000, powerNum 2500, deltaTime 0.016 gives (int)24.0 = 24,
                // which the next step rounds to 20.
                int add = (int)((powerNum - powerBefore) * Time.deltaTime);
                // Steps with more than one digit are rounded toward zero to a multiple of ten, so the low
                // digits stay steady while the counter runs.
                if (add * 0.1 > 1 || add * 0.1 < -1)
                {
                    add = (add / 10) * 10;
                }
                // Very small changes or frame times give a step of 0, so a step of one unit in the
                // change's direction keeps the counter moving.
                if (add == 0)
                {
                    add = (powerNum - powerBefore) > 0 ? 1 : -1;
                }
                // The product is negative only when this step would carry powerNumNow past the
                // target, so the step is cut to the remaining distance; the long cast keeps the
                // multiplication from overflowing int.
                if ((long)(powerNum - powerNumNow) * (powerNum - (add + powerNumNow)) < 0)
                {
                    add = powerNum - powerNumNow;
                }
                powerNumNow += add;
            }


        }

        // The idle timer advances only while the role is in its Idle state and resets after
        // firing; in other states it holds its value.
        if (SelectManager.self.uiPlayers[DataManager.Instance.curPlayerI].curAnimatorStateInfo.IsName("Idle"))
        {
            if (autoTime < autoMaxTime)
            {
                autoTime += Time.deltaTime;
            }
            else
            {
                autoTime = 0;
                OnClickPoint();
            }
        }

        // In upgrade mode the role is held in OnlyIdle; after leaving it, a role still in OnlyIdle
        // is returned to Idle so the normal idle cycle resumes.
        if (isUpdate)
        {
            if (SelectManager.self.uiPlayers[DataManager.Instance.curPlayerI].playerStateEnum != UiPlayerState.OnlyIdle)
            {
                SelectManager.self.uiPlayers[DataManager.Instance.curPlayerI].SetAnimParam(UiPlayerState.OnlyIdle);
            }
        }
        else
        {
            if (SelectManager.self.uiPlayers[DataManager.Instance.curPlayerI].playerStateEnum == UiPlayerState.OnlyIdle)
            {
                SelectManager.self.uiPlayers[DataManager.Instance.curPlayerI].SetAnimParam(UiPlayerState.Idle);
            }
        }

    }

    public void OnClickPoint()
    {
        // Actions are blocked in upgrade mode, and below they only start from the Idle state, so
        // taps during another animation are ignored.
        if (isUpdate)
            return;
        if (SelectManager.self.uiPlayers[DataManager.Instance.curPlayerI].curAnimatorStateInfo.IsName("Idle"))
        {
            // Half of the triggers play ShowTime; the rest play a role-specific action: FlyUp for
            // role 4, ShowWing for role 3, Attack for every other role.
            if (Random.Range(0f, 1f) > 0.5f)
            {
                SelectManager.self.uiPlayers[DataManager.Instance.curPlayerI].SetAnimParam(UiPlayerState.ShowTime);
            }
            else if (DataManager.Instance.curPlayerI == 4)
            {
                SelectManager.self.uiPlayers[DataManager.Instance.curPlayerI].SetAnimParam(UiPlayerState.FlyUp);
            }
            else if (DataManager.Instance.curPlayerI == 3)
            {
                SelectManager.self.uiPlayers[DataManager.Instance.curPlayerI].SetAnimParam(UiPlayerState.ShowWing);
            }
            else
            {
                SelectManager.self.uiPlayers[DataManager.Instance.curPlayerI].SetAnimParam(UiPlayerState.Attack);
            }
        }
    }

    public void OnClickBefore()
    {
        // Role switching is disabled entirely when Version.IsApply is set.
        if (Singleton<Version>.mInstance.IsApply)
            return;

		selectRoleTip.gameObject.SetActive (false);
        // Adding 4 modulo 5 steps back with wrap-around: 0 becomes 4, 3 becomes 2.
        DataManager.Instance.curPlayerI = (DataManager.Instance.curPlayerI + 4) % 5;
        if (isUpdate)
        { panelAotemanUpdate.OnClickBefore(); }
        UpdateDisplay();
        SelectManager.self.ChangeRole(isUpdate);
        // The entrance animation plays only when the upgrade panel is not active in the hierarchy;
        // OnClickNext tests isUpdate instead.
        if (!panelAotemanUpdate.gameObject.activeInHierarchy)
        {
            SelectManager.self.SetComeIn();
        }
        if (isUpdate)
        {
            SelectManager.self.uiPlayers[DataManager.Instance.curPlayerI].SetAnimParam(UiPlayerState.OnlyIdle);
        }
    }

    public void OnClickNext()
    {
        if (Singleton<Version>.mInstance.IsApply)
            return;

		selectRoleTip.gameObject.SetActive (false);
        // Adding 1 modulo 5 steps forward with wrap-around: 4 becomes 0.
        DataManager.Instance.curPlayerI = (DataManager.Instance.curPlayerI + 1) % 5;
        if (isUpdate)
        { panelAotemanUpdate.OnClickNext(); }
        UpdateDisplay();
        SelectManager.self.ChangeRole(isUpdate);
        if (!isUpdate)
        {
            SelectManager.self.SetComeIn();
        }
        if (isUpdate)
        {
            SelectManager.self.uiPlayers[DataManager.Instance.curPlayerI].SetAnimParam(UiPlayerState.OnlyIdle);
        }
    }

    public void OnClickBack()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        // In upgrade mode back only leaves that mode, restoring the camera, the main view and the
        // title; the screen itself stays open.
        if (isUpdate)
        {
            SelectManager.self.UpdateCamera(Oriv3MoveCamera, false);
			isUpdate = false;
            panelAotemanUpdate.gameObject.SetActive(false);
            BackSelf();
            textTitle.text = LanguageManager.instance.GetString("选择奥特曼");
			UpdateDisplay ();
            return;
        }
        // Outside upgrade mode back closes this screen, returns to the main panel and closes the
        // role scene.
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSelectAoteman);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelMain);
        SelectManager.self.Close();
    }

    public void OnClickStart()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.N_Start);
        // An unowned role cannot start. Outside two-role mode it shows a tip and falls back to
        // role 0; in two-role mode it opens the buy dialog, whose callback refreshes this panel.
        if (!DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].isHave)
        {
            if (!DataManager.Instance.isTwoRoleChoose)
            {
                DataManager.Instance.panelShowTips.ShowWordTips(LanguageManager.instance.GetString("当前角色尚未购买！"));
                DataManager.Instance.curPlayerI = 0;
                UpdateDisplay();
                SelectManager.self.ChangeRole(isUpdate);
                return;
            }
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelIsBuy);
            PanelIsBuy panelIsBuy = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelIsBuy).GetComponent<PanelIsBuy>();
            panelIsBuy.SetBuy(1, DataManager.Instance.curPlayerI, () => { UpdateDisplay(); }, true, PanelType.PanelSelectAoteman);
            return;
        }

        // Weapon and holy preview models are hidden before the screen closes.
        SetAllActive(weapon, false);
        SetAllActive(holy, false);

        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSelectAoteman);
        // PanelSelectPet opens only when Version.Jump(1) returns false.
        if(!Singleton<Version>.mInstance.Jump(1))
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSelectPet);
    }

    /// <summary>
    /// Opens the loading panel, forces a garbage collection, waits for PanelLoading to finish
    /// loading the "Data" scene, and only then swaps this panel for chapter selection.
    /// </summary>
    IEnumerator LoadData()
    {
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelLoading);
        System.GC.Collect();
        Coroutine LoadCoroutine = StartCoroutine(Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelLoading).GetComponent<PanelLoading>().StartLoadScene("Data"));
        yield return LoadCoroutine;
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSelectChapter);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSelectAoteman);
    }

    public void OnClickLevelUp()
    {
        // During chapter 2, pressing level-up on a role below level 3 ends the current teaching
        // step.
        if (DataManager.Instance.savePassChapterI == 2 && DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level < 3)
        {
            DataManager.Instance.SetEndTeach();
        }
        SoundManager.self.SetEffectAC(SoundManager.self.level);
        // The first press enters upgrade mode (camera move, main view hidden, title change,
        // delayed buttons) and still tries a level-up below, so entering the mode also spends on
        // one level.
        if (!isUpdate)
        {
            SelectManager.self.UpdateCamera(Goalv3MoveCamera, true);
            isUpdate = true;
            self.gameObject.SetActive(false);
            AnimatorShow.gameObject.SetActive(false);
            textTitle.text = LanguageManager.instance.GetString("角色升级");
            StartCoroutine(LevelUpCoroutine());
        }
        // One purchase dialog is allowed for this attempt; see RoleLevelUp.
        RoleLevelUp(1);
        UpdateDisplay();
        Logment.Instance.SetPageLog(false, "角色界面", "升级按钮", Singleton<UIManager>.mInstance.beforePanelName);
    }

    IEnumerator LevelUpCoroutine()
    {
        // Both buttons start hidden and reappear one after the other, after 0.1 s and after a
        // further 0.2 s.
        btnLevelUp2.gameObject.SetActive(false);
        btnLevelMax.gameObject.SetActive(false);
        panelAotemanUpdate.gameObject.SetActive(true);
        if (Singleton<Version>.mInstance.IsApply)
        {
            points2[0].SetActive(false);
            points2[1].SetActive(false);
            points2[2].SetActive(false);
        }
        // The buttons reappear only for an owned role whose level differs from the limit in its
        // current config row; a role at the limit keeps them hidden.
        if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].isHave && DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level != ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit)
        {
            yield return new WaitForSeconds(0.1f);
            btnLevelUp2.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.2f);
            btnLevelMax.gameObject.SetActive(true);
            // Starts the upgrade teaching step once: in chapter 2, for a role below level 3, while
            // isTeachLevelUp is still false.
            if (DataManager.Instance.savePassChapterI == 2 && DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].level < 3 && !DataManager.Instance.isTeachLevelUp)
            {
                DataManager.Instance.SetStartTeach(upgrade1);
            }
        }
    }

    void BackSelf()
    {
        self.gameObject.SetActive(true);
        AnimatorShow.gameObject.SetActive(true);
    // A finger hint is shown on return only while savePassChapterI is negative.
    if (DataManager.Instance.savePassChapterI < 0)
    {
        DataManager.Instance.ShowFinger(tipInfoStart);
    }
    }

    #region GM
    public void OnClickGift()
    {
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGift);
    }
    #endregion


    /// <summary>
    /// weapon holds the preview models of all roles in one flat array, in blocks of
    /// saveWeapons.Length per role (see DisplayWeapon); holy is indexed directly.
    /// </summary>
    public GameObject[] weapon;
    public GameObject[] holy;
    public GameObject objLineWeapon;
    public GameObject objLineHoly;
    public GameObject objEffectWeapon;
    public GameObject objEffectHoly;
    /// <summary>
    /// Set by DisplayWeaponHoly; newWeaponI is the weapon index OnClickWeaponHoly opens the weapon
    /// panel on.
    /// </summary>
    bool isShowNewWeapon;
    bool isShowNewHoly;
    int newWeaponI;
    int newHolyI;

    public void OnClickWeapon()
    {
        Logment.Instance.SetPageLog(false, "角色界面", "武器按钮", Singleton<UIManager>.mInstance.beforePanelName);
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSelectAoteman);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelWeapon);
    }

    public void OnclickHoly()
    {
        Logment.Instance.SetPageLog(false, "角色界面", "神器按钮", Singleton<UIManager>.mInstance.beforePanelName);
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSelectAoteman);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelHoly);
        // Unlike OnClickWeapon, this also resets the scene page to 1 and closes the role scene.
        SelectManager.self.nowPage = 1;
        SelectManager.self.Close();
    }
    public void OnclickDraw() {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelDraw);
    }

    public void OnclickVip()
    {
        Logment.Instance.SetPageLog(false, "角色界面", "VIP按钮", Singleton<UIManager>.mInstance.beforePanelName);
        SoundManager.self.SetEffectAC(SoundManager.self.exit);

        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGift);
        // Opens the gift panel already set to its VIP tab.
        Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGift).GetComponent<PanelGift>().Init((int)DataManager.PanelGiftSort.VIP);
    }

    public void OnClickAchievement()
    {
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelAchieve);
    }

    public void OnclickSkill()
    {
        Logment.Instance.SetPageLog(false, "角色界面", "技能按钮", Singleton<UIManager>.mInstance.beforePanelName);
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSelectAoteman);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSkill);
        SelectManager.self.nowPage = 1;
        SelectManager.self.Close();
    }

    public void OnclickBuy()
    {
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelIsBuy);
        PanelIsBuy panelIsBuy = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelIsBuy).GetComponent<PanelIsBuy>();
        panelIsBuy.SetBuy(1, DataManager.Instance.curPlayerI, () => { UpdateDisplay(); }, false, PanelType.PanelSelectAoteman);
        Logment.Instance.SetPageLog(false, "角色界面", "购买按钮", Singleton<UIManager>.mInstance.beforePanelName);
    }

    public void OnClickMax()
    {
        // During chapter 2 the finger hint is hidden before the purchase starts.
        if (DataManager.Instance.savePassChapterI == 2)
        {
            DataManager.Instance.HideFinger();
        }
        // On a successful purchase the role jumps to the level limit from its current config row.
        // Its stage is then taken from the stars of the row at the new level, and the result is
        // saved and announced. A role already at the limit only gets a display refresh.
        Payment.Instance.StartBuyItem(ItemIdEnum.YiJianManJi, delegate(PayResult payResult, int num, int payType)
            {
                if (payResult.code == PayResultCode.Success)
                {
                    SoundManager.self.SetEffectAC(SoundManager.self.upgrade);
                    if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level < ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit)
                    {
                        DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit;
                        // level has just been raised, so this lookup reads the row for the new
                        // level.
                        DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].stageI = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].stars;
                        DataManager.Instance.SetSaveData();

                        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGetNew);
                        Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init(1);
                    }
                    UpdateDisplay();
                }

            }
       , true);
        Logment.Instance.SetPageLog(false, "角色界面", "一键满级", Singleton<UIManager>.mInstance.beforePanelName);
    }

    /// <summary>
    /// Both paths log the tap and open the weapon panel on newWeaponI, which DisplayWeaponHoly set
    /// to either the unowned last weapon or the equipped one.
    /// </summary>
    public void OnClickWeaponHoly()
    {
        if (isShowNewWeapon)
        {
            Logment.Instance.SetPageLog(false, "角色界面", "武器模型", Singleton<UIManager>.mInstance.beforePanelName);
            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSelectAoteman);
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelWeapon);
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelWeapon).GetComponent<PanelWeapon>().OnClickChangeWeapon(newWeaponI);
        }
        else
        {
            Logment.Instance.SetPageLog(false, "角色界面", "武器模型", Singleton<UIManager>.mInstance.beforePanelName);
            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSelectAoteman);
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelWeapon);
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelWeapon).GetComponent<PanelWeapon>().OnClickChangeWeapon(newWeaponI);
        }

        UpdateDisplay();
    }

    /// <summary>
    /// Hides every weapon and holy model, then shows one: kind 1 picks a weapon of the current
    /// role, kind 2 a holy item; any other kind leaves all hidden.
    /// </summary>
    public void InitWeaponHoly(int kind, int index)
    {
        SetAllActive(weapon, false);
        SetAllActive(holy, false);
        switch (kind)
        {
            case 1:
                DisplayWeapon(index);
                break;
            case 2:
                DisplayHoly(index);
                break;
        }
    }

    void DisplayWeapon(int index)
    {
        // Maps a per-role weapon index into the flat array. Example: with 4 weapons per role, role
        // 2 and index 1 give 2 × 4 + 1 = 9.
        weapon[DataManager.Instance.curPlayerI * DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons.Length + index].SetActive(true);
    }

    void DisplayHoly(int index)
    {
        holy[index].SetActive(true);
    }

    void SetAllActive(GameObject[] obj, bool isActive)
    {
        for (int i = 0; i < obj.Length; i++)
        {
            obj[i].SetActive(isActive);
        }
    }

    /// <summary>
    /// Resets markers and flags, then previews either the role's last weapon, when it is not owned
    /// yet, or the equipped weapon.
    /// </summary>
    void DisplayWeaponHoly()
    {
        objLineHoly.SetActive(false);
        objLineWeapon.SetActive(false);
        objEffectWeapon.SetActive(false);
        objEffectHoly.SetActive(false);
        isShowNewWeapon = false;
        isShowNewHoly = false;
        newWeaponI = DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI;
        // Only the last entry of saveWeapons is checked; if it is not owned, it is previewed with
        // its line and effect and becomes the weapon to open.
        if (!DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons.Length - 1].isHave)
        {
            objLineWeapon.SetActive(true);
            objEffectWeapon.SetActive(true);
            InitWeaponHoly(1, DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons.Length - 1);
            isShowNewWeapon = true;
            newWeaponI = DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons.Length - 1;
        }

        // Reached with both flags false when the last weapon is owned; the equipped weapon is
        // previewed instead.
        if (!isShowNewWeapon && !isShowNewHoly)
        {
            objLineWeapon.SetActive(true);
            objEffectWeapon.SetActive(true);
            InitWeaponHoly(1, newWeaponI);
        }
    }

    public Text textCoin;
    public Text textCryStal;
    public Text textDiamond;
    public Text textLevelUp;
    public GameObject gObjCoin;
    public GameObject gObjCrystal;
    public GameObject gObjDiamond;
    public TeachStep upgrade1;
    public TipInfo tipInfoStart;
    public TipInfo tipInfoMax;

    /// <summary>
    /// Central refresh after any change of role, ownership, level or resources. It picks buy,
    /// upgrade or max content and restarts the power counter. It also updates name, level, relation
    /// texts, grade, indicators and weapon preview, and refreshes the upgrade panel when that panel
    /// is active.
    /// </summary>
    public void UpdateDisplay()
    {
        if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].isHave)
        {
            buyContent.gameObject.SetActive(false);

            // The limit comes from the config row of the role's current level, so each level row
            // carries its own cap.
            if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level >= ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit)
            {
                upGradeContent.gameObject.SetActive(false);
                maxContent.gameObject.SetActive(true);
            }
            else
            {
                upGradeContent.gameObject.SetActive(true);
                maxContent.gameObject.SetActive(false);
                Hero_Data hero_data = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level];
                // Exactly one cost is shown, in priority order: crystal (with a different button
                // label), then diamond, then coin; a coin cost of 0 shows the free text instead of
                // a number.
                if(hero_data.costCrystal > 0)
                {
                    gObjCoin.SetActive(false);
                    gObjCrystal.SetActive(true);
                    gObjDiamond.SetActive(false);
                    textLevelUp.text = LanguageManager.instance.GetString("进 阶");
                    textCryStal.text = "" + hero_data.costCrystal;
                }
                else
                {
                    gObjCrystal.SetActive(false);
                    textLevelUp.text = LanguageManager.instance.GetString("升 级");
                    if(hero_data.costDaimond > 0)
                    {
                        gObjCoin.SetActive(false);
                        gObjDiamond.SetActive(true);
                        textDiamond.text = "" + hero_data.costDaimond;
                    }
                    else
                    {
                        gObjCoin.SetActive(true);
                        gObjDiamond.SetActive(false);
                        if (hero_data.costCoin > 0)
                        {
                            textCoin.text = "" + hero_data.costCoin;
                        }
                        else
                        {
                            textCoin.text = LanguageManager.instance.GetString("免费");
                        }
                    }
                }

                

            }
        }
        else
        {
            buyContent.gameObject.SetActive(true);
            upGradeContent.gameObject.SetActive(false);
            maxContent.gameObject.SetActive(false);
            // Unowned roles show a price from the pay config: a positive real-money price selects
            // both real-money widgets, otherwise both diamond widgets show the diamond price.
            LPayItem payConfigItem = Payment.Instance.GetPayConfigItem(DataManager.Instance.GetPlayerItemId(DataManager.Instance.curPlayerI));
            if (payConfigItem.priceInRMB > 0)
            {
                obj_RMBBuy[0].SetActive(true);
                obj_RMBBuy[1].SetActive(true);
                textRMBBuy[0].text = string.Format(LanguageManager.instance.GetString("{0} 元"), payConfigItem.priceInRMB);
                textRMBBuy[1].text = string.Format(LanguageManager.instance.GetString("{0}元 购买"), payConfigItem.priceInRMB);
                obj_DiamondBuy[0].SetActive(false);
                obj_DiamondBuy[1].SetActive(false);
            }
            else
            {
                obj_RMBBuy[0].SetActive(false);
                obj_RMBBuy[1].SetActive(false);
                obj_DiamondBuy[0].SetActive(true);
                obj_DiamondBuy[1].SetActive(true);
                textDiamondBuy[0].text = payConfigItem.priceInDiamond + "";
                textDiamondBuy[1].text = payConfigItem.priceInDiamond + "";
            }

        }
		DataManager.Instance.GetPower ();
		// The previous target becomes the starting point, so the counter animates from the power
		// last shown to the newly computed one.
		powerNumNow = powerNum;
		powerBefore = powerNum;
        powerNum = DataManager.fighterPower[DataManager.Instance.curPlayerI];
        // An unchanged power also shows the down arrow, but the counter stops on the first frame
        // and hides both arrows.
        if (powerNum > powerNumNow)
        {
            objUpPower.SetActive(true);
            objDownPower.SetActive(false);
        }
        else
        {
            objUpPower.SetActive(false);
            objDownPower.SetActive(true);
        }
        UpdatePower();
        isDisplayGrade = true;
        
		// Only the current role's name image is shown and only its level text is rewritten; other
		// entries keep their old text.
		for (int i = 0; i < imgName.Length; i++)
        {
            imgName[i].gameObject.SetActive(DataManager.Instance.curPlayerI == i);
        }
        for (int i = 0; i < textLevel.Length; i++)
        {
            if (DataManager.Instance.curPlayerI == i)
            {
                textLevel[i].text = string.Format("{0}:{1}", LanguageManager.instance.GetString("等级"), DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level);
            }
        }

        // Relation texts are copied only when the string array is non-empty and the entry is not
        // null; a non-empty string array must then be at least as long as its text array.
        for (int i = 0; i < textRelationName.Length; i++)
        {
            if (stringRelationName.Length > 0)
            {
                if (stringRelationName[i] != null)
                {
                    textRelationName[i].text = stringRelationName[i];
                }
            }
        }

        for (int i = 0; i < textRelationContent.Length; i++)
        {
            if (stringRelationContent.Length > 0)
            {
                if (stringRelationContent[i] != null)
                {
                    textRelationContent[i].text = stringRelationContent[i];
                }
            }
        }

		// Roles 0 and 2 use spSort[1], roles 1, 3 and 4 use spSort[2]; any other index leaves the
		// sprite unchanged.
		switch (DataManager.Instance.curPlayerI) {
		case 0:
			imgGrade.sprite = spSort [1];
			break;
		case 2:
			imgGrade.sprite = spSort [1];
			break;
        case 1:
        case 3:
            imgGrade.sprite = spSort [2];
            break;
		case 4:
			imgGrade.sprite = spSort [2];
			break;
		}

		for (int i = 0; i < points.Length; i++)
		{
			points [i].SetActive (DataManager.Instance.curPlayerI == i);
		}

		for (int i = 0; i < points2.Length; i++)
		{
			points2 [i].SetActive (DataManager.Instance.curPlayerI == i);
		}

		// The upgrade panel is refreshed only when it is active, so it never draws data while
		// hidden.
		SelectManager.self.UpdateWeapon();
		if (panelAotemanUpdate.gameObject.activeInHierarchy)
			panelAotemanUpdate.UpdateDisplay ();
        DisplayWeaponHoly();
    }

    void UpdatePower()
    {
        // Caps the drawn value to 0..999999, the range six digit images can show.
        if (powerNumNow > 999999)
            powerNumNow = 999999;
        else 
        if (powerNumNow < 0)
            powerNumNow = 0;
        // All six digits are hidden first, so a shorter number leaves no stale leading digits.
        for (int i = 0; i < 6; i++)
        {
            imgFightNum[i].gameObject.SetActive(false);
        }
        // Digit count is floor(log10) + 1, and image 0 holds the ones digit. Example: 4070 has
        // log10 ≈ 3.61, so 4 digits; images 0 to 3 show 0, 7, 0, 4.
        for (int i = 0; i < (int)Mathf.Log10(powerNumNow) + 1; i++)
        {
            imgFightNum[i].gameObject.SetActive(true);
            imgFightNum[i].overrideSprite = spriteNum[(powerNumNow / (int)Mathf.Pow(10, i))% 10];
        }
    }

    /// <summary>
    /// Tries to raise the current role by one level, spending coin, diamond or crystal. A shortage
    /// opens a buy dialog only while popupsLeft is not 0. A crystal cost means a stage-up,
    /// completed through StageUp; otherwise the level rises here.
    /// </summary>
    public void RoleLevelUp(int popupsLeft)
    {
        ItemIdEnum itemID = DataManager.Instance.GetPlayerItemId(DataManager.Instance.curPlayerI);
        Hero_Data heroData = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level];
        // Runs again with popupsLeft reduced by one, so a retry after a buy dialog cannot open another
        // dialog. With popupsLeft at zero, it only spends resources when there is enough.
        System.Action reLevelUp = () => { --popupsLeft; RoleLevelUp(popupsLeft); };
        // A role at its level limit does nothing: no dialog, no save and no power refresh.
        if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level < heroData.levelLimit)
        {
            if(heroData.costCrystal > 0)
            {
                // Crystal shortage: the dialog offers the missing crystals, and its callback
                // converts them into diamonds at 50 each. Example: cost 10, held 4, so a shortage
                // of 6 costs 300 diamonds.
                if (Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing).Count < heroData.costCrystal)
                {
                    if (popupsLeft != 0)
                    {
                        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
                        PanelTanChu panelTanChu = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>();
                        System.Action reBuy0 = () => {
                            if (Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count >= (heroData.costCrystal - Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing).Count) * 50)
                            {
                                // Spends the shortfall × 50 in diamonds; the crystals held are
                                // used up.
                                Payment.Instance.UseItem(ItemIdEnum.ZuanShi, (heroData.costCrystal - Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing).Count) * 50, itemID);
                                Payment.Instance.UseItem(ItemIdEnum.AoTeShuiJing, Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing).Count, itemID);
                                StageUp(heroData, itemID);
                            }
                            else
                            {
                                // Not enough diamonds for the conversion: a second dialog asks for
                                // the missing diamonds, e.g. 300 needed with 120 held asks for
                                // 180; its callback repeats the check before spending.
                                System.Action reBuy = () => {
                                    if ((heroData.costCrystal - Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing).Count) * 50 <= Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count)
                                    {
                                        Payment.Instance.UseItem(ItemIdEnum.ZuanShi, (heroData.costCrystal - Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing).Count) * 50, itemID);
                                        Payment.Instance.UseItem(ItemIdEnum.AoTeShuiJing, Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing).Count, itemID);
                                        StageUp(heroData, itemID);
                                    }
                                };
                                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
                                PanelTanChu panelTanChu2 = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>();
                                panelTanChu2.InitBuy(3, (heroData.costCrystal - Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing).Count) * 50 - Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count, reBuy);
                            }

                        };
                        panelTanChu.InitBuy(4, heroData.costCrystal - Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing).Count, reBuy0);
                    }
                }
                else if (Payment.Instance.GetItem(ItemIdEnum.JinBi).Count < heroData.costCoin)
                {
                    // Crystals suffice but coins do not: the dialog asks for the missing coins,
                    // and its callback spends coins and crystals and finishes the stage-up.
                    if (popupsLeft != 0)
                    {
                        System.Action reBuy = () => {
                            Payment.Instance.UseItem(ItemIdEnum.JinBi, heroData.costCoin, itemID);
                            Payment.Instance.UseItem(ItemIdEnum.AoTeShuiJing, heroData.costCrystal, itemID);
                            StageUp(heroData, itemID);
                        };
                        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
                        PanelTanChu panelTanChu = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>();

                        panelTanChu.InitBuy(2, heroData.costCoin - Payment.Instance.GetItem(ItemIdEnum.JinBi).Count, reBuy);
                    }
                }
                else
                {
                    Payment.Instance.UseItem(ItemIdEnum.AoTeShuiJing, heroData.costCrystal, itemID);
                    Payment.Instance.UseItem(ItemIdEnum.JinBi, heroData.costCoin, itemID);
                    StageUp(heroData, itemID);
                }
            }
            else if (Payment.Instance.GetItem(ItemIdEnum.JinBi).Count < heroData.costCoin)
            {
                // Coin shortage on a plain level-up: the dialog's callback retries through
                // reLevelUp, which has no dialog left to open.
                if (popupsLeft != 0)
                {
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
                    PanelTanChu panelTanChu = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>();

                    panelTanChu.InitBuy(2, heroData.costCoin - Payment.Instance.GetItem(ItemIdEnum.JinBi).Count, reLevelUp);
                }
            }
            else if (Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count < heroData.costDaimond)
            {
                if (popupsLeft != 0)
                {
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
                    PanelTanChu panelTanChu = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>();
                    // Diamond shortage works the same way, asking for the missing diamonds.
                    panelTanChu.InitBuy(3, heroData.costDaimond - Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count, reLevelUp);
                }
            }
            else
            {
                // The level rises before UpdateDisplay, so the refresh already shows the next
                // level's cost and power.
                DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level++;
                Payment.Instance.UseItem(ItemIdEnum.JinBi, heroData.costCoin, itemID);
                Payment.Instance.UseItem(ItemIdEnum.ZuanShi, heroData.costDaimond, itemID);
                Payment.Instance.UseItem(ItemIdEnum.AoTeShuiJing, heroData.costCrystal, itemID);

                UIStart.instance.WaitTips(transform);
                
                UpdateDisplay();
                if (isUpdate)
                {
                    panelAotemanUpdate.UpdateDisplay();
                    // The power switch runs 1.5 s later and checks isUpdate again, so leaving
                    // upgrade mode within that time skips it.
                    Tool.SetCoroutine(this, delegate () { if (isUpdate) { panelAotemanUpdate.SwitchPower(); } }, 1.5f);
                }
                // Teaching finishes once a role reaches level 3 during chapter 2: the flag is set,
                // the step ends and the next hint is shown, only the first time.
                if (DataManager.Instance.savePassChapterI == 2 && DataManager.Instance._savePlayers [DataManager.Instance.curPlayerI].level >= 3 && !DataManager.Instance.isTeachLevelUp)
                {
                    DataManager.Instance.isTeachLevelUp = true;
                    DataManager.Instance.SetEndTeach();
                    DataManager.Instance.ShowFinger(tipInfoMax);
                }
                
            }
            // Saving and power recalculation run for every role below the limit, including
            // attempts that only opened a dialog and changed nothing.
            DataManager.Instance.SetSaveData();

            DataManager.Instance.GetPower ();
        }
    }

    /// <summary>
    /// Completes a crystal stage-up: raises both stage and level, saves, and shows the result
    /// panel.
    /// </summary>
    void StageUp(Hero_Data heroData, ItemIdEnum itemID)
    {
        DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].stageI++;
        DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level++;

        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGetNew);
        DataManager.Instance.SetSaveData();
        // The display refresh is passed as the result panel's callback instead of running here.
        Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init(1, () => {
            UpdateDisplay();
            if (isUpdate)
            {
                panelAotemanUpdate.UpdateDisplay();
                Tool.SetCoroutine(this, delegate () { if (isUpdate) { panelAotemanUpdate.SwitchPower(); } }, 1.5f);
            }
        });
    }

    public void onClickAppoint()
    {
        // Blocks the video offer once today's shown count reaches the configured maximum, showing
        // a tip instead.
        if (DataManager.Instance.curAppointPanelShowCnt >= DataManager.Instance.appointVideoCntConfig)
        {
            DataManager.Instance.panelShowTips.ShowWordTips(LanguageManager.instance.GetString("DayCntNotEnough"));
            return;
        }
        // The award is granted in the completion callback of the video gift call.
        DataManager.Instance.OnVideoGiftPackgeClick(-2, transform, () =>
                {
                    DataManager.Instance.AppointVideoGetAward();
                }, null);
    }
}
