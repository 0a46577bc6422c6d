/*
 * Weapon screen for the current character. The player cycles through that character's three
 * weapons, buys locked ones, levels owned ones up for coins or all at once through a paid item,
 * then closes back to the screen they came from. Click handlers change save data in DataManager
 * and then call UpdateDisplay, which re-reads the selected weapon's config entry, redraws every
 * widget and equips the selected weapon when it is owned. Per-character arrays are addressed as
 * curPlayerI * 3 + curWeapon, or from curPlayerI * 2 for the lists that hold two entries per
 * character.
 */
using UnityEngine;
using UnityEngine.UI;
using LSDK;

public class PanelWeapon : MonoBehaviour
{
    public Button btnBefore;
    public Button btnAfter;
    public Button btnBuy;
    public Button btnLevelUp;
    public Button btnLevelUpMax;
    public Button btnClose;
    /// <summary>
    /// One button per weapon slot; Start tags each one with its slot index, which OnButtonClick
    /// reads back.
    /// </summary>
    public Button[] btnWeapon;

    public Text textUpdate;
    public Text textName;
    public Text textLevel;
    public Text textDescript;

    public Image imgSabc;
    /// <summary>
    /// Badge sprites: weapon 0 uses entry stage - 1 (0 to 2), weapon 1 uses entry 2, weapon 2 uses
    /// entry 3.
    /// </summary>
    public Sprite[] spSabc;  //sabc
    public Image imgWeaponSabc;
    public Sprite[] spSabcSmall; //小标志

    /// <summary>
    /// UpdateDisplay writes lifeAdd to entry 0 and atkAdd to entry 1.
    /// </summary>
    public Text[] property;//attack life
    /// <summary>
    /// Shows the gain at the next level as "+N", or nothing when there is no gain.
    /// </summary>
    public Text[] propertyAfter;
    public Image[] imgFill;//attack life
    public Image[] imgFillAfter;
    public Image[] imgChooseRect;

    public Image[] imgWeaponSelect;
    public Sprite[] spWeapon;  //武器

    public GameObject[] goWeaponLock;
    /// <summary>
    /// Weapon models for every character, three per character; only the selected one is left
    /// active.
    /// </summary>
    public GameObject[] gObjWeapon;
    /// <summary>
    /// Stage lights for weapon 0, two per character, at curPlayerI * 2 and curPlayerI * 2 + 1.
    /// </summary>
    public GameObject[] gObjWepLvLight;
    /// <summary>
    /// One tick per slot; only the equipped weapon gets one, and only if it is owned.
    /// </summary>
    public GameObject[] gObjTick;

    /// <summary>
    /// Purchase prices for weapons 1 and 2 of each character, indexed curPlayerI * 2 + curWeapon -
    /// 1: for character 1 and weapon 2 that is 1 * 2 + 2 - 1 = 3. Weapon 0 has no entry.
    /// </summary>
    public CostItemNum[] weaponCost;
    public GameObject gObjBuyDiamond;
    public Text textBuyDiamond;
    public GameObject gObJBuyGold;
    public Text textBuyGold;
    public Text textUpdateGold;

    /// <summary>
    /// Descriptions, three per character, indexed the same way as gObjWeapon.
    /// </summary>
    public string[] scribe;

    /// <summary>
    /// Selected slot of the current character, 0 to 2.
    /// </summary>
    private int curWeapon = 0;
    /// <summary>
    /// Once true, Start leaves curWeapon as it is, so a slot chosen through OnClickChangeWeapon
    /// before Start runs is kept.
    /// </summary>
    private bool hasInitIndex = false;
    /// <summary>
    /// Config entry for the selected weapon at its saved stage and level, refreshed by Buy and
    /// UpdateDisplay.
    /// </summary>
    private Equip_Data currentWeapon;

    /// <summary>
    /// Item id of the selected weapon, passed along with every coin or diamond payment.
    /// </summary>
    private ItemIdEnum forItemId;

    void Start()
    {
        EventTriggerListener.Get(btnBefore.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnAfter.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBuy.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnLevelUp.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnLevelUpMax.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnClose.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

        // Weapon buttons pass their slot index as an extra argument, so one handler serves every
        // slot.
        for (int i = 0; i < btnWeapon.Length; i++)
        {
            EventTriggerListener.Get(btnWeapon[i].gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick, i);
        }

        // Open on the equipped weapon if the character owns it, otherwise on slot 0.
        if (!hasInitIndex && DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI].isHave)
        {
            curWeapon = DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI;
        }
        else if (!hasInitIndex)
        {
            curWeapon = 0;
        }
        hasInitIndex = true;

        SelectManager.self.CloseRole();
        // Hide every model first; UpdateDisplay then activates only the selected one.
        for (int i = 0; i < gObjWeapon.Length; i++)
        {
            gObjWeapon[i].SetActive(false);
        }
        UpdateDisplay();
    }

    private void OnEnable()
    {
        // Pushes this panel's close action onto the shared PanelAction list. OnDisable removes the
        // last entry, so each push must be matched by a pop.
        UIManager.Instance.PanelAction.Add(() => { OnClickClose(); });
    }

    private void OnDisable()
    {
        // The count check keeps RemoveAt from throwing when the list is already empty.
        if (UIManager.Instance.PanelAction.Count >= 1)
        {
            UIManager.Instance.PanelAction.RemoveAt(UIManager.Instance.PanelAction.Count - 1);
        }
    }

    private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {

        // Only weapon buttons carry a parameter; every other button gets index 0 and is matched by
        // the branches above before btnWeapon[index] is reached.
        int index = _params.Length == 0 ? 0 : (int)_params[0];
        if (go == btnBuy.gameObject)
        {
            OnClickBuy(true);
        }
        else if (go == btnLevelUp.gameObject)
        {
            OnClickBuy(false);
        }
        else if (go == btnLevelUpMax.gameObject)
        {
            OnClickMax();
        }
        else if (go == btnClose.gameObject)
        {
            OnClickClose();
        }
        else if (go == btnBefore.gameObject)
        {
            OnClickBefore();
        }
        else if (go == btnAfter.gameObject)
        {
            OnClickAfter();
        }
        else if (go == btnWeapon[index].gameObject)
        {
            OnClickChangeWeapon(index);
        }
    }

    public void OnClickBefore()
    {
        // Adding 2 before the modulo steps back one slot without going negative: 0 gives 2, and 2
        // gives 1.
        OnClickChangeWeapon((curWeapon + 2) % 3);
    }

    public void OnClickAfter()
    {
        // Steps forward with wraparound: 2 gives 0.
        OnClickChangeWeapon((curWeapon + 1) % 3);
    }

    public void OnClickChangeWeapon(int i)
    {
        // The old model is hidden before curWeapon changes, because UpdateDisplay only turns the
        // new one on.
        gObjWeapon[DataManager.Instance.curPlayerI * 3 + curWeapon].SetActive(false);
        curWeapon = i;
        hasInitIndex = true;
        UpdateDisplay();
    }

    /// <summary>
    /// The buy and level-up buttons both land here; isBuy only picks the log label, and Buy decides
    /// what to do from ownership.
    /// </summary>
    public void OnClickBuy(bool isBuy)
    {
        string buyName = isBuy ? "购买按钮" : "升级按钮";
        Logment.Instance.SetPageLog(false, "武器界面", buyName, UIManager.Instance.beforePanelName);
        // Weapons of a character the player does not own can be neither bought nor upgraded, so
        // the character purchase panel opens instead.
        if (!DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].isHave)
        {
            UIManager.Instance.OpenUI(EnumUIType.PanelIsBuy);
            PanelIsBuy _gui = UIManager.Instance.GetUIObject(EnumUIType.PanelIsBuy).GetComponent<PanelIsBuy>();
            _gui.SetBuy(1, DataManager.Instance.curPlayerI, null, true, PanelType.PanelWeapon);
            return;
        }
        Buy(1);
    }

    private void Buy(int popupsLeft)
    {
        // Retry after the top-up popup, with popupsLeft one lower. Buy(1) can show the popup once; on the
        // retry (popupsLeft == 0) a remaining shortfall returns silently instead of opening another popup.
        System.Action retryBuy = () =>
        {
            popupsLeft -= 1;
            Buy(popupsLeft);
        };

        // The entry is looked up fresh on every call, retries included, so the price matches the
        // saved stage and level at that moment.
        int weaponNum = DataManager.Instance.curPlayerI * 3 + curWeapon;
        forItemId = DataManager.Instance.GetWeaponItemId(DataManager.Instance.curPlayerI, curWeapon);
        int stageNum = DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponStageI;
        int levelNum = DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponLevel;
        currentWeapon = ConfigData.Instance().equipConfigData[weaponNum][stageNum][levelNum];

        if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].isHave)
        {
            // A weapon can be upgraded while weapon 0 still has a stage to reach (stage below 3)
            // or the level is under levelLimit. The limit comes from the equipped weapon's entry
            // (weaponI). UpdateDisplay equips any owned selection, so in this branch that is
            // normally the selected weapon. A maxed weapon falls through to the save at the end
            // and nothing is charged.
            if ((curWeapon == 0 && DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponStageI < 3) || DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponLevel < ConfigData.Instance().equipConfigData[DataManager.Instance.curPlayerI * 3 + DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI].weaponStageI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI].weaponLevel].levelLimit)
            {
                // Not enough coins: the popup gets the shortfall and retryBuy so it can try again.
                // For example, a cost of 500 with 320 held asks for 180.
                if (currentWeapon.costCoin > Payment.Instance.GetItem(ItemIdEnum.JinBi).Count)
                {
                    if (popupsLeft == 0)
                    {
                        return;
                    }
                    UIManager.Instance.OpenUI(EnumUIType.PanelTanChu);
                    PanelTanChu _gui = UIManager.Instance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>();
                    _gui.InitBuy(2, currentWeapon.costCoin - Payment.Instance.GetItem(ItemIdEnum.JinBi).Count, retryBuy);
                }
                else if (curWeapon == 0 && DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponStageI < 3 && DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponLevel == 10)
                {

                    // Weapon 0 at level 10 and below stage 3 advances a stage instead of gaining a
                    // level: stage 1 level 10 becomes stage 2 level 1, and it still costs
                    // currentWeapon.costCoin.
                    DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponStageI += 1;
                    DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponLevel = 1;
                    Payment.Instance.UseItem(ItemIdEnum.JinBi, currentWeapon.costCoin, forItemId);
                    UIManager.Instance.OpenUI(EnumUIType.PanelGetNew);
                    UIManager.Instance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init(3, null, 0, curWeapon);
                    UpdateDisplay();
                }
                else
                {
                    // Ordinary level-up: charge the current level's costCoin, then raise the level
                    // by one.
                    Payment.Instance.UseItem(ItemIdEnum.JinBi, currentWeapon.costCoin, forItemId);
                    DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponLevel += 1;
                    UIStart.instance.WaitTips(base.transform, 0);
                    UpdateDisplay();
                }
            }

        }
        else
        {
            // Locked weapon: only slots 1 and 2 have a price (see weaponCost). The price is in
            // coins or diamonds, and each currency is checked against its own balance.
            CostItemNum costItem = weaponCost[DataManager.Instance.curPlayerI * 2 + curWeapon - 1];
            if (costItem.itemType == ItemIdEnum.JinBi && costItem.num > Payment.Instance.GetItem(ItemIdEnum.JinBi).Count)
            {
                if (popupsLeft == 0)
                {
                    return;
                }
                UIManager.Instance.OpenUI(EnumUIType.PanelTanChu);
                PanelTanChu _gui = UIManager.Instance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>();
                _gui.InitBuy(2, costItem.num - Payment.Instance.GetItem(ItemIdEnum.JinBi).Count, retryBuy);
            }
            else if (costItem.itemType == ItemIdEnum.ZuanShi && costItem.num > Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count)
            {
                if (popupsLeft == 0)
                {
                    return;
                }
                UIManager.Instance.OpenUI(EnumUIType.PanelTanChu);
                PanelTanChu _gui = UIManager.Instance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>();
                // Same shortfall popup as for coins, but with a different first argument for
                // diamonds.
                _gui.InitBuy(3, costItem.num - Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count, retryBuy);
            }
            else
            {
                // The weapon is marked owned and then charged and saved; the UpdateDisplay call
                // that follows equips it, because it is now owned.
                DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].isHave = true;
                Payment.Instance.UseItem(costItem.itemType, costItem.num, forItemId);
                DataManager.Instance.SetSaveData();
                UIManager.Instance.OpenUI(EnumUIType.PanelGetNew);
                UIManager.Instance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init(3, null, 1, curWeapon);
                UpdateDisplay();
            }
        }
        // Saves on every path that does not return early, including the paths that only opened a
        // popup.
        DataManager.Instance.SetSaveData();
    }

    public void OnClickMax()
    {
        Logment.Instance.SetPageLog(false, "武器界面", "一键满级", UIManager.Instance.beforePanelName);
        // Same character-ownership gate as OnClickBuy.
        if (!DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].isHave)
        {
            UIManager.Instance.OpenUI(EnumUIType.PanelIsBuy);
            PanelIsBuy _gui = UIManager.Instance.GetUIObject(EnumUIType.PanelIsBuy).GetComponent<PanelIsBuy>();
            _gui.SetBuy(1, DataManager.Instance.curPlayerI, null, true, PanelType.PanelWeapon);
            return;
        }

        // Same upgrade test as in Buy; for a maxed weapon the button does nothing.
        if ((curWeapon == 0 && DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponStageI < 3) || DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponLevel < ConfigData.Instance().equipConfigData[DataManager.Instance.curPlayerI * 3 + DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI].weaponStageI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI].weaponLevel].levelLimit)
        {
            // Paid one-tap max item; the callback changes nothing unless the payment reports
            // Success.
            Payment.Instance.StartBuyItem(ItemIdEnum.YiJianManJi, (payResult, num, payType) =>
            {
                if (payResult.code == PayResultCode.Success)
                {
                    // Weapon 0 is set to stage 3 first, so when it is the equipped weapon the
                    // limit lookup below reads the stage-3 entry.
                    if (curWeapon == 0)
                    {
                        DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponStageI = 3;
                    }

                    DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponLevel = ConfigData.Instance().equipConfigData[DataManager.Instance.curPlayerI * 3 + DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI].weaponStageI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI].weaponLevel].levelLimit;
                    DataManager.Instance.SetSaveData();
                    UpdateDisplay();
                    UIManager.Instance.OpenUI(EnumUIType.PanelGetNew);
                    UIManager.Instance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init(3, null, 0, curWeapon);
                }
            }, true);
        }
    }

    public void OnClickClose()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        // The progress made on this panel is saved before it closes.
        DataManager.Instance.SetSaveData();
        DataManager.Instance.GetPower();
        UIManager.Instance.CloseUI(EnumUIType.PanelWeapon);
        // The next screen depends on what is still open. With no failure panel, an existing
        // GamePanel gets Dead() unless its revive view is showing; without a GamePanel, the
        // selection screen recorded in Version.curUIType reopens.
        if (UIManager.Instance.GetUIObject(EnumUIType.PanelFailure) == null)
        {
            if (UIManager.Instance.GetUIObject(EnumUIType.GamePanel))
            {
                if (!UIManager.Instance.panelGame.tfRevive.gameObject.activeSelf)
                {
                    UIManager.Instance.panelGame.Dead();
                }
            }
            else
            {
                // Only the PanelSelectAoteman and PanelSelectPet screens are reopened; any other
                // curUIType reopens nothing.
                if (Version.Instance.curUIType == EnumUIType.PanelSelectAoteman)
                {
                    UIManager.Instance.OpenUI(EnumUIType.PanelSelectAoteman);
                }
                if (Version.Instance.curUIType == EnumUIType.PanelSelectPet)
                {
                    UIManager.Instance.OpenUI(EnumUIType.PanelSelectPet);
                }
            }
        }
        else
        {
            // With a failure panel open, the selection camera is turned off and the failure
            // panel's scale is set back to one.
            SelectManager.self.cameraTf.gameObject.SetActive(false);
            UIManager.Instance.GetUIObject(EnumUIType.PanelFailure).transform.localScale = new Vector3(1, 1, 1);
        }


    }

    /// <summary>
    /// Redraws the panel from save data and config, and equips the selected weapon when it is
    /// owned; every action on this panel ends by calling it.
    /// </summary>
    public void UpdateDisplay()
    {
        // In each array, index 0 holds life and index 1 holds attack: for the current level, for
        // the next level and for the level limit.
        int[] stats = new int[2];
        int[] statsAfter = new int[2];
        int[] statsTop = new int[2];

        int weaponNum = DataManager.Instance.curPlayerI * 3 + curWeapon;
        forItemId = DataManager.Instance.GetWeaponItemId(DataManager.Instance.curPlayerI, curWeapon);
        int stageNum = DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponStageI;
        int levelNum = DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponLevel;
        currentWeapon = ConfigData.Instance().equipConfigData[weaponNum][stageNum][levelNum];

        // Owned weapons show the level-up buttons, locked ones show the buy button.
        if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].isHave)
        {
            btnBuy.gameObject.SetActive(false);
            btnLevelUp.gameObject.SetActive(true);
            btnLevelUpMax.gameObject.SetActive(true);
        }
        else
        {
            btnBuy.gameObject.SetActive(true);
            btnLevelUp.gameObject.SetActive(false);
            btnLevelUpMax.gameObject.SetActive(false);
        }

        // A weapon counts as fully upgraded only when no stage is left to reach (any slot but 0,
        // or weapon 0 at stage 3) and its level equals the limit; then all three buttons are
        // hidden.
        if (curWeapon != 0 || DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponStageI == 3)
        {
            if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponLevel == ConfigData.Instance().equipConfigData[DataManager.Instance.curPlayerI * 3 + DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI].weaponStageI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI].weaponLevel].levelLimit)
            {
                btnBuy.gameObject.SetActive(false);
                btnLevelUp.gameObject.SetActive(false);
                btnLevelUpMax.gameObject.SetActive(false);
            }
        }

        textName.text = string.Format("{0}", currentWeapon.name);
        textLevel.text = string.Format(LanguageManager.instance.GetString("等级") + ":{0}", currentWeapon.level);

        stats[0] = ConfigData.Instance().equipConfigData[weaponNum][stageNum][levelNum].lifeAdd;
        stats[1] = ConfigData.Instance().equipConfigData[weaponNum][stageNum][levelNum].atkAdd;
        property[0].text = stats[0].ToString();
        property[1].text = stats[1].ToString();
        // At the limit the "after" stats repeat the current ones, so the gain is 0 and no "+" text
        // appears; otherwise they come from level levelNum + 1.
        if (levelNum == currentWeapon.levelLimit)
        {
            statsAfter[0] = ConfigData.Instance().equipConfigData[weaponNum][stageNum][levelNum].lifeAdd;
            statsAfter[1] = ConfigData.Instance().equipConfigData[weaponNum][stageNum][levelNum].atkAdd;
        }
        else
        {
            statsAfter[0] = ConfigData.Instance().equipConfigData[weaponNum][stageNum][levelNum + 1].lifeAdd;
            statsAfter[1] = ConfigData.Instance().equipConfigData[weaponNum][stageNum][levelNum + 1].atkAdd;
        }
        // For example, life of 120 now and 150 at the next level shows "+30".
        if (statsAfter[0] - stats[0] == 0)
        {
            propertyAfter[0].text = string.Empty;
        }
        else
        {
            propertyAfter[0].text = string.Format("+{0}", statsAfter[0] - stats[0]);
        }
        if (statsAfter[1] - stats[1] == 0)
        {
            propertyAfter[1].text = string.Empty;
        }
        else
        {
            propertyAfter[1].text = string.Format("+{0}", statsAfter[1] - stats[1]);
        }

        // Bars fill relative to the stats at levelLimit of the current stage: life 120 out of 300
        // fills 0.4, and the next level's 150 fills 0.5.
        statsTop[0] = ConfigData.Instance().equipConfigData[weaponNum][stageNum][currentWeapon.levelLimit].lifeAdd;
        statsTop[1] = ConfigData.Instance().equipConfigData[weaponNum][stageNum][currentWeapon.levelLimit].atkAdd;
        imgFill[0].fillAmount = stats[0] * 1f / statsTop[0];
        imgFill[1].fillAmount = stats[1] * 1f / statsTop[1];
        imgFillAfter[0].fillAmount = statsAfter[0] * 1f / statsTop[0];
        imgFillAfter[1].fillAmount = statsAfter[1] * 1f / statsTop[1];

        // The selector icons show the current character's three weapons, and the frame marks the
        // selected slot.
        for (int i = 0; i < 3; i++)
        {
            imgWeaponSelect[i].sprite = spWeapon[DataManager.Instance.curPlayerI * 3 + i];
            imgChooseRect[i].gameObject.SetActive(i == curWeapon);
        }
        gObjWeapon[DataManager.Instance.curPlayerI * 3 + curWeapon].SetActive(true);

        switch (curWeapon)
        {
            case 0:
                // At level 10 the button shows the advance text instead of the level-up text,
                // matching the stage step in Buy.
                if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponLevel == 10)
                {
                    textUpdate.text = LanguageManager.instance.GetString("进 阶");
                }
                else
                {
                    textUpdate.text = LanguageManager.instance.GetString("升 级");
                }
                // Stage lights: stage 2 lights the first one, stage 3 lights both, and any other
                // stage lights none.
                switch (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponStageI)
                {
                    case 2:
                        gObjWepLvLight[DataManager.Instance.curPlayerI * 2].SetActive(true);
                        gObjWepLvLight[DataManager.Instance.curPlayerI * 2 + 1].SetActive(false);
                        break;
                    case 3:
                        gObjWepLvLight[DataManager.Instance.curPlayerI * 2].SetActive(true);
                        gObjWepLvLight[DataManager.Instance.curPlayerI * 2 + 1].SetActive(true);
                        break;
                    default:
                        gObjWepLvLight[DataManager.Instance.curPlayerI * 2].SetActive(false);
                        gObjWepLvLight[DataManager.Instance.curPlayerI * 2 + 1].SetActive(false);
                        break;
                }
                // A locked weapon 0 shows both lights whatever its stage.
                if (!DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].isHave)
                {
                    gObjWepLvLight[DataManager.Instance.curPlayerI * 2].SetActive(true);
                    gObjWepLvLight[DataManager.Instance.curPlayerI * 2 + 1].SetActive(true);
                }
                // Stages run from 1 to 3, so stage - 1 indexes the badge sprites.
                imgSabc.sprite = spSabc[DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponStageI - 1];
                imgWeaponSabc.sprite = spSabcSmall[DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].weaponStageI - 1];
                break;
            case 1:
                textUpdate.text = LanguageManager.instance.GetString("升 级");
                imgSabc.sprite = spSabc[2];
                break;
            case 2:
            case 3:
            case 4:
                textUpdate.text = LanguageManager.instance.GetString("升 级");
                imgSabc.sprite = spSabc[3];
                break;
        }
        textDescript.text = scribe[DataManager.Instance.curPlayerI * 3 + curWeapon];
        // Viewing an owned weapon equips it: weaponI is set to the selection and saved.
        if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[curWeapon].isHave)
        {
            DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI = curWeapon;
            DataManager.Instance.SetSaveData();
        }
        // The tick goes only on the equipped slot, and only if that slot is owned.
        for (int i = 0; i < 3; i++)
        {
            if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].saveWeapons[i].isHave && i == DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].weaponI)
            {

                gObjTick[i].SetActive(true);
            }
            else
            {
                gObjTick[i].SetActive(false);
            }
        }

        // Slot 0 has no purchase price, so only slots 1 and 2 show one, as gold or diamonds
        // depending on the price's item type.
        if (curWeapon > 0)
        {
            CostItemNum costItem = weaponCost[DataManager.Instance.curPlayerI * 2 + curWeapon - 1];
            if (costItem.itemType == ItemIdEnum.JinBi)
            {
                gObjBuyDiamond.SetActive(false);
                gObJBuyGold.SetActive(true);
                textBuyGold.text = costItem.num.ToString();
            }
            else
            {
                gObjBuyDiamond.SetActive(true);
                gObJBuyGold.SetActive(false);
                textBuyDiamond.text = costItem.num.ToString();
            }
        }
        // The upgrade cost is the costCoin of the current level's entry, the same amount Buy
        // charges.
        textUpdateGold.text = currentWeapon.costCoin.ToString();
    }
}
