/*
 * Runs the pet upgrade screen opened during a level, reading and writing DataManager's saved pets
 * and spending items through Payment. UpdateDisplay caches the config row for the current pet and
 * level in petData and picks one of three views: not owned, owned below the cap, or at the cap.
 * LevelUp and Compose read that cached row, so every change of pet or level must be followed by
 * UpdateDisplay. Shortfalls go to the PanelTanChu pop-up with a retry action, and back restores
 * the failure screen that shrank itself to open this one.
 */
using System;
using LSDK;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// In-game pet upgrade panel (opened from the failure screen): browse the pets, buy, compose from
/// fragments, level up or one-tap max them, by the pet screen's rules. BtnControlPetUpdate2 wires
/// its buttons.
/// </summary>
public class PanelPetUpdate2 : MonoBehaviour
{
    public Prosperity prosperity;
    public GameObject gObjNotBuy;
    public GameObject gObjNotMax;
    public GameObject objMax;
    public Text textName;
    public Text textLevel;
    public GameObject gObjCoin;
    public GameObject gObjFragment;
    public GameObject gObjDiamond;
    public Text textCoin;
    public Text textFragment;
    public Text textDiamond;
    public Text textHaveFragment;
    public Text textLevelUp;
    public Text unlockConditon;
    public Transform rmbBuyTf;
    public Transform diamondBuyTf;
    public Text textRMB;
    public Text textDiamondBuy;
    public Text textNowFragment;
    public Text textFragmentNum;

    /// <summary>
    /// Config row for the current pet at its saved level, set only by UpdateDisplay. Its costs are
    /// what LevelUp spends to leave this level.
    /// </summary>
    Pet_Data petData;
    /// <summary>
    /// Unscaled time of the last accepted level-up tap.
    /// </summary>
    float saveTime;
    /// <summary>
    /// One instance reused for every shortage pop-up; ShortOf overwrites its fields each time.
    /// </summary>
    TempUse tempUse = new TempUse();

    void Start()
    {
        UpdateDisplay();
    }

    void OnEnable()
    {
        UIManager.Instance.PanelAction.Add(() => { OnClickBack(); });
    }

    void OnDisable()
    {
        if (UIManager.Instance.PanelAction.Count >= 1)
        {
            UIManager.Instance.PanelAction.RemoveAt(UIManager.Instance.PanelAction.Count - 1);
        }
    }

    public void UpdateDisplay()
    {
        DataManager dm = DataManager.Instance;
        int petI = dm.curPetI;
        // petLevel indexes the row directly, so each pet's table needs a row for every level the
        // pet can hold.
        petData = ConfigData.Instance().petConfigData[petI][dm._savePets[petI].petLevel];
        bool isHave = dm._savePets[petI].isHave;
        bool isMax = dm._savePets[petI].petLevel == petData.levelLimit;
        gObjNotBuy.SetActive(!isHave);
        gObjNotMax.SetActive(isHave && !isMax);
        objMax.SetActive(isHave && isMax);
        int fragments = Payment.Instance.GetItem(dm.GetFragmentId(petI)).Count;
        if (isHave && !isMax)
        {
            // Fragments, then diamonds, then coins, as on the pet screen.
            gObjFragment.SetActive(petData.costFragment > 0);
            gObjDiamond.SetActive(petData.costFragment <= 0 && petData.costDiamond > 0);
            gObjCoin.SetActive(petData.costFragment <= 0 && petData.costDiamond <= 0);
            textLevelUp.text = LanguageManager.instance.GetString(petData.costFragment > 0 ? "进 阶" : "升 级");
            textHaveFragment.text = fragments.ToString();
            textFragment.text = "/" + petData.costFragment;
            textDiamond.text = petData.costDiamond.ToString();
            textCoin.text = petData.costCoin.ToString();
        }
        else if (!isHave)
        {
            textNowFragment.text = fragments.ToString();
            textFragmentNum.text = string.Format("/{0}", petData.creatCostFragment);
            var unlock = dm.GetPetConditionUnlock(petI);
            // The unlock counts as reached when unlockLevel is at most savePassChapterI + 1. With
            // savePassChapterI 4, an unlockLevel of 5 is reached and 6 is not. A pet with no
            // condition counts as not reached.
            bool isUnlocked = unlock != null && unlock.unlockLevel <= dm.savePassChapterI + 1;
            unlockConditon.gameObject.SetActive(unlock != null && !isUnlocked);
            if (unlock != null && !isUnlocked)
            {
                unlockConditon.text = string.Format(LanguageManager.instance.GetString("通过第{0}关,即可解锁"), unlock.unlockLevel);
            }
            LPayItem payItem = Payment.Instance.GetPayConfigItem(dm.GetPetItemId(petI), 1, DealPayReason.Purchase, false);
            // The money button shows only for a pet not yet unlocked whose money price is above
            // zero. Otherwise the diamond button shows the unlock diamonds or the pay-config
            // diamond price, the same choice OnClickBuy makes.
            bool isRmb = !isUnlocked && payItem.priceInRMB > 0;
            rmbBuyTf.gameObject.SetActive(isRmb);
            diamondBuyTf.gameObject.SetActive(!isRmb);
            textRMB.text = string.Format(LanguageManager.instance.GetString("{0}元"), payItem.priceInRMB);
            textDiamondBuy.text = string.Format("{0}", isUnlocked ? unlock.unlockDiamondNum : payItem.priceInDiamond);
        }
        textName.text = string.Format("{0}", petData.name);
        textLevel.text = string.Format(LanguageManager.instance.GetString("等级") + ":{0}", dm._savePets[petI].petLevel);
        prosperity.UpdataPetProsperity(petI);
    }

    public void ChangePet(bool isLeft)
    {
        DataManager dm = DataManager.Instance;
        int petCount = dm._savePets.Length;
        // Adding petCount - 1 steps back without going negative: with 5 pets, index 0 going left
        // gives (0 + 4) % 5 = 4.
        dm.curPetI = (dm.curPetI + (isLeft ? petCount - 1 : 1)) % petCount;
        // With IsApply2 set, index 4 is skipped, landing on 3 going left or 0 going right.
        if (Singleton<Version>.mInstance.IsApply2 && dm.curPetI == 4)
        {
            dm.curPetI = isLeft ? 3 : 0;
        }
        SoundManager.self.SetPlaySpeakAC(SoundManager.self.ef_Pet[dm.curPetI]);
        UpdateDisplay();
    }

    /// <summary>
    /// Taps within 0.7 s (unscaled) of the last one are ignored.
    /// </summary>
    public void OnClickLevelUp()
    {
        // Unscaled time keeps the guard working while timeScale is zero.
        if (Time.unscaledTime - saveTime < 0.7f)
        {
            return;
        }
        saveTime = Time.unscaledTime;
        SoundManager.self.SetEffectAC(SoundManager.self.upgrade);
        prosperity.isInLevelUp = true;
        // One shortage pop-up is allowed for this tap.
        LevelUp(1);
    }

    /// <summary>
    /// popupsLeft: shortage pop-ups still allowed; the pop-up's retry runs with one fewer. Coins, then
    /// diamonds, then fragments are checked; a fragment row also raises the stage.
    /// </summary>
    void LevelUp(int popupsLeft)
    {
        DataManager dm = DataManager.Instance;
        int petI = dm.curPetI;
        // A pet already at the cap does nothing, and nothing is saved.
        if (dm._savePets[petI].petLevel >= petData.levelLimit)
        {
            return;
        }
        ItemIdEnum fragmentId = dm.GetFragmentId(petI);
        ItemIdEnum forItem = dm.GetPetItemId(petI);
        // The retry carries one pop-up fewer. After a coin pop-up the retry runs LevelUp(0), and
        // if anything is still short, ShortOf returns without opening another pop-up.
        Action retry = () => { LevelUp(popupsLeft - 1); };
        // Only the first shortfall, in coin, diamond, fragment order, gets a pop-up, of kind 2, 3
        // or 5, with the missing amount. With a cost of 500 coins and 200 owned, it asks for 300.
        if (petData.costCoin > Payment.Instance.GetItem(ItemIdEnum.JinBi).Count)
        {
            ShortOf(popupsLeft, 2, petData.costCoin - Payment.Instance.GetItem(ItemIdEnum.JinBi).Count, retry);
        }
        else if (petData.costDiamond > Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count)
        {
            ShortOf(popupsLeft, 3, petData.costDiamond - Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count, retry);
        }
        else if (petData.costFragment > Payment.Instance.GetItem(fragmentId).Count)
        {
            ShortOf(popupsLeft, 5, petData.costFragment - Payment.Instance.GetItem(fragmentId).Count, retry);
        }
        else
        {
            // Spending happens only after all three checks pass, and UseItem is called for every
            // cost, zero ones included.
            Payment.Instance.UseItem(ItemIdEnum.JinBi, petData.costCoin, forItem);
            Payment.Instance.UseItem(ItemIdEnum.ZuanShi, petData.costDiamond, forItem);
            Payment.Instance.UseItem(fragmentId, petData.costFragment, forItem);
            dm._savePets[petI].petLevel++;
            // A row with a fragment cost is a stage step: the stage rises, and the refresh waits
            // for the reward panel's callback. Other rows refresh at once after the tip.
            if (petData.costFragment > 0)
            {
                dm._savePets[petI].petStageI++;
                UIManager.Instance.OpenUI(EnumUIType.PanelGetNew);
                UIManager.Instance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init((int)DataManager.PanelGetNewSort.Pet, UpdateDisplay);
            }
            else
            {
                UIStart.instance.WaitTips(transform, 0);
                UpdateDisplay();
            }
        }
        // Saves whenever the cap check passed, even when a shortfall opened a pop-up and nothing
        // changed.
        dm.SetSaveData();
    }

    void ShortOf(int popupsLeft, int buyKind, int num, Action retry)
    {
        // With no pop-ups left, the chain ends silently.
        if (popupsLeft == 0)
        {
            return;
        }
        // Tells the pop-up which fragment item and which pet the shortage is for.
        tempUse.itemIdEnum = DataManager.Instance.GetFragmentId(DataManager.Instance.curPetI);
        tempUse.curSelect = DataManager.Instance.curPetI;
        UIManager.Instance.OpenUI(EnumUIType.PanelTanChu);
        UIManager.Instance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>().InitBuy(buyKind, num, retry, tempUse);
    }

    /// <summary>
    /// Paid one-tap max: level to the cap, stage to the cap row's stars, then the new stars light up.
    /// </summary>
    public void OnClickLevelMax()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.upgrade);
        DataManager dm = DataManager.Instance;
        // The cap is checked against a freshly read config row, not petData, before any payment
        // starts.
        if (dm._savePets[dm.curPetI].petLevel >= ConfigData.Instance().petConfigData[dm.curPetI][dm._savePets[dm.curPetI].petLevel].levelLimit)
        {
            return;
        }
        Payment.Instance.StartBuyItem(ItemIdEnum.YiJianManJi, (payResult, num, payType) =>
        {
            if (payResult.code != PayResultCode.Success)
            {
                return;
            }
            int petI = dm.curPetI;
            // The old stage is kept so MaxPetStar can light the stars from there up to the new
            // stage in the reward panel's callback.
            int beforeStageI = dm._savePets[petI].petStageI;
            // The level is raised first, so the next line reads stars from the cap row and not the
            // old one.
            dm._savePets[petI].petLevel = ConfigData.Instance().petConfigData[petI][dm._savePets[petI].petLevel].levelLimit;
            dm._savePets[petI].petStageI = ConfigData.Instance().petConfigData[petI][dm._savePets[petI].petLevel].stars;
            dm.SetSaveData();
            dm.GetPower();
            UIManager.Instance.OpenUI(EnumUIType.PanelGetNew);
            UIManager.Instance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init((int)DataManager.PanelGetNewSort.Pet, () =>
            {
                StartCoroutine(prosperity.MaxPetStar(beforeStageI, UpdateDisplay));
            });
        }, true);
    }

    /// <summary>
    /// A pet whose unlock chapter is reached costs the unlock diamonds; otherwise the pay-config
    /// price: money through PanelIsBuy, or diamonds here.
    /// </summary>
    public void OnClickBuy()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        DataManager dm = DataManager.Instance;
        int petI = dm.curPetI;
        var unlock = dm.GetPetConditionUnlock(petI);
        bool isUnlocked = unlock != null && unlock.unlockLevel <= dm.savePassChapterI + 1;
        LPayItem payItem = Payment.Instance.GetPayConfigItem(dm.GetPetItemId(petI), 1, DealPayReason.Purchase, false);
        // A pet not yet unlocked that has a money price goes to PanelIsBuy as kind 2.
        // PanelSelectPet as the caller type matches neither refresh branch in PanelIsBuy.Bought,
        // so the UpdateDisplay callback is what refreshes this screen.
        if (!isUnlocked && payItem.priceInRMB > 0)
        {
            UIManager.Instance.OpenUI(EnumUIType.PanelIsBuy);
            UIManager.Instance.GetUIObject(EnumUIType.PanelIsBuy).GetComponent<PanelIsBuy>().SetBuy(2, petI, UpdateDisplay, false, PanelType.PanelSelectPet);
            return;
        }
        int cost = isUnlocked ? unlock.unlockDiamondNum : payItem.priceInDiamond;
        // A pet not yet unlocked with no diamond price cannot be bought here. An unlocked pet goes
        // ahead even when its unlock diamonds are zero.
        if (!isUnlocked && cost <= 0)
        {
            return;
        }
        Action haveDiamond = () =>
        {
            Payment.Instance.UseItem(ItemIdEnum.ZuanShi, cost, dm.GetPetItemId(petI));
            dm._savePets[petI].isHave = true;
            dm._savePets[petI].petLevel = 1;
            dm.SetSaveData();
            UIManager.Instance.OpenUI(EnumUIType.PanelGetNew);
            UIManager.Instance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init((int)DataManager.PanelGetNewSort.Pet, null, 1, petI);
            UpdateDisplay();
        };
        if (cost > Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count)
        {
            // The pop-up runs haveDiamond itself as its follow-up, with one pop-up allowed.
            ShortOf(1, 3, cost - Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count, haveDiamond);
        }
        else
        {
            haveDiamond();
        }
    }

    public void OnClickPieceCompose()
    {
        Compose(1);
    }

    void Compose(int popupsLeft)
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        DataManager dm = DataManager.Instance;
        int petI = dm.curPetI;
        ItemIdEnum fragmentId = dm.GetFragmentId(petI);
        // Reads creatCostFragment from the cached row, so UpdateDisplay must have run for the
        // current pet.
        if (Payment.Instance.GetItem(fragmentId).Count < petData.creatCostFragment)
        {
            ShortOf(popupsLeft, 5, petData.creatCostFragment - Payment.Instance.GetItem(fragmentId).Count, () => { Compose(popupsLeft - 1); });
            return;
        }
        // Ownership is set before the fragments are spent. The pet starts at level 1, and the
        // refresh switches to the owned view.
        dm._savePets[petI].isHave = true;
        dm._savePets[petI].petLevel = 1;
        Payment.Instance.UseItem(fragmentId, petData.creatCostFragment, dm.GetPetItemId(petI));
        dm.SetSaveData();
        UpdateDisplay();
    }

    /// <summary>
    /// Back to the failure screen, or to the revive view of the battle panel.
    /// </summary>
    public void OnClickBack()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        TimeScale.SetPause(false);
        UIManager.Instance.CloseUI(EnumUIType.PanelPetUpdate2);
        GameObject failure = UIManager.Instance.GetUIObject(EnumUIType.PanelFailure);
        if (failure != null)
        {
            failure.GetComponent<PanelFailure>().UpdateDisplay();
            // Scale one undoes the shrink PanelFailure applied when it opened this panel; its
            // power text is refreshed first.
            failure.transform.localScale = Vector3.one;
        }
        else if (UIManager.Instance.GetUIObject(EnumUIType.GamePanel) != null && !UIManager.Instance.panelGame.tfRevive.gameObject.activeSelf)
        {
            // Without a failure screen, the battle panel's Dead is called only while its revive
            // view is hidden.
            UIManager.Instance.panelGame.Dead();
        }
    }
}
