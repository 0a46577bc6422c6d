/*
 * Drives the pet upgrade panel, which shows the current pet's name, level, portrait, upgrade or
 * purchase cost and an animated fighting-power readout. Pet state is read and written through
 * DataManager.Instance._savePets[curPetI], and per-level costs and limits come from ConfigData's
 * petConfigData[pet][level]. Level-ups are handed to PanelSelectPet. The one-tap max-level
 * purchase goes through Payment, then plays a reveal panel and a star animation before refreshing.
 * After any change, SwitchPower recomputes power, and ChangingPower counts the six-digit display
 * from the old value to the new one over several frames.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using LSDK;

public class PanelPetUpdate : MonoBehaviour
{
    public PanelSelectPet panelSelectPet;
    public Prosperity prosperity;
    /// <summary>
    /// Set in Start to the number of saved pets.
    /// </summary>
    int petNum;
    public GameObject gObjNotBuy;
    public GameObject gObjNotMax;
    public Text textName;
    public Text textLevel;
    public Image imgPortrait;
    public Sprite[] spPortrait;
    public Image imgSab;//士兵头像
    public Sprite[] spSab;//士兵头像

    public GameObject updateContent;

    public GameObject gObjFight;
    private ItemIdEnum forItemId;

    public UnityEngine.UI.Text textRMB;
    public UnityEngine.UI.Text textDiamondBuy;

    public Transform rmbBuyTf;
    public Transform diamondBuyTf;
    public Transform ygObj;
    public Transform ksObj;
    public UnityEngine.UI.Text ksRMBText;

    private float autoTime = 0;
    public float autoMaxTime = 0;

    private float saveTime = 0;
    [System.NonSerialized]
    public static int beforePetI;

    /// <summary>
    /// powerNum is the target power, powerNumNow is the value currently drawn by UpdatePower, and
    /// both stay ints.
    /// </summary>
    int powerNum;
    int powerNumNow;
    int powerBefore;
    public Image[] imgFightNum;

    public GameObject gObjCoin;//所需金币
    public GameObject gObjFragment;//所需碎片
    public GameObject gObjDiamond;//所需钻石

    public Text textCoin;
    public Text textFragment;
    public Text textDiamond;
    public Text textHaveFragment;//拥有碎片

    public Text textLevelUp;//升级->进阶

    Pet_Data petData;

    public GameObject objUpPower;
    public GameObject objDownPower;

    void OnEnable()
    {
        // Level 20 is treated here as fully levelled, so neither the buy group nor the upgrade
        // group is shown.
        if (DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel == 20)
        {
            gObjNotBuy.SetActive(false);
            gObjNotMax.SetActive(false);
        }

        // The coroutine refreshes the display after its delay, so the fields shown right after
        // enabling are only the power digits.
        StartCoroutine(DisplayProsperity());

        DataManager.Instance.GetPower();
        // The power is read from the static fighterPower table after GetPower, indexed by the
        // current player rather than the pet.
        powerNum = DataManager.fighterPower[DataManager.Instance.curPlayerI];
        powerNumNow = powerNum;
        powerBefore = powerNum;
        gObjFight.SetActive(true);
        Tool.SetCoroutine(this, () =>
        {
            gObjFight.SetActive(false);
        }, 1.7f);
        UpdatePower();
    }

    IEnumerator DisplayProsperity()
    {
        // Content stays hidden for 0.7 seconds and is then filled by UpdateDisplay.
        updateContent.SetActive(false);
        yield return new WaitForSeconds(0.7f);
        updateContent.SetActive(true);
        UpdateDisplay();
    }

	void Start () 
    {
        DataManager.Instance.GetPower();
        petNum = DataManager.Instance._savePets.Length;
        // Owned pets show the upgrade group; unowned pets show the purchase group.
        if (DataManager.Instance._savePets[DataManager.Instance.curPetI].isHave)
        {
            gObjNotBuy.SetActive(false);
            gObjNotMax.SetActive(true);
        }
        else
        {
            gObjNotBuy.SetActive(true);
            gObjNotMax.SetActive(false);
        }
        // The level is checked against the levelLimit of the config row for that same level, so a
        // pet at its limit hides both groups.
        if (DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel == ConfigData.Instance().petConfigData[DataManager.Instance.curPetI][DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel].levelLimit)
        {
            gObjNotBuy.SetActive(false);
            gObjNotMax.SetActive(false);
        }
    }

    public void OnClickLevelUp()
    {
        // Taps less than 0.7 seconds apart are ignored. Unscaled time keeps this debounce working
        // even when Time.timeScale is changed.
        if (Time.unscaledTime - saveTime < 0.7f)
        {
            return;
        }
        SoundManager.self.SetEffectAC(SoundManager.self.upgrade);
        saveTime = Time.unscaledTime;
        prosperity.isInLevelUp = true;
        LevelUp(1);
    }

    public void LevelUp(int i)
    {
        panelSelectPet.PetLevelUp(i);
    }
    public void OnClickLevelMax()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.upgrade);
        // The purchase is offered only while the level is below the config limit; the page log at
        // the end runs either way.
        if (DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel < ConfigData.Instance().petConfigData[DataManager.Instance.curPetI][DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel].levelLimit)
        {
            Payment.Instance.StartBuyItem(ItemIdEnum.YiJianManJi, (payResult, num, payType) =>
            {
                if (payResult.code == PayResultCode.Success)
                {
                    SoundManager.self.SetEffectAC(SoundManager.self.upgrade);
                    // The old star stage is captured before the save is changed, so MaxPetStar can
                    // animate from it.
                    int beforeStageI = DataManager.Instance._savePets[DataManager.Instance.curPetI].petStageI;
                    DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel = ConfigData.Instance().petConfigData[DataManager.Instance.curPetI][DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel].levelLimit;
                    // This reads petLevel after the previous line has set it to the limit, so the
                    // stars come from the max-level config row; swapping these two lines would use
                    // the old row.
                    DataManager.Instance._savePets[DataManager.Instance.curPetI].petStageI = ConfigData.Instance().petConfigData[DataManager.Instance.curPetI][DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel].stars;
                    DataManager.Instance.SetSaveData();
                    DataManager.Instance.GetPower();
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGetNew);
                    Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init((int)DataManager.PanelGetNewSort.Pet, () =>
                    {
                        gObjNotBuy.SetActive(false);
                        gObjNotMax.SetActive(false);
                        // The pet index is remembered so that the delayed power animation is
                        // skipped if the player has switched pets within the 1.5 seconds.
                        beforePetI = DataManager.Instance.curPetI;
                        StartCoroutine(prosperity.MaxPetStar(beforeStageI, () =>
                        {
                            UpdateDisplay();
                            Tool.SetCoroutine(this, () =>
                            {
                                if (beforePetI == DataManager.Instance.curPetI)
                                {
                                    SwitchPower();
                                }
                            }, 1.5f);
                        }));
                    });
                }
            }, true);
        }
        Logment.Instance.SetPageLog(false, "宠物界面", "一键满级", Singleton<UIManager>.mInstance.beforePanelName);
    }
    public void OnclickDraw()
    {
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelDraw);
    }
    public void OnclickVip()
    {
    }

    public void UpdateDisplay()
    {
        forItemId = DataManager.Instance.GetPetItemId(DataManager.Instance.curPetI);
        // petData is the config row for the pet's current level; its cost and name fields feed the
        // rest of this method.
        petData = ConfigData.Instance().petConfigData[DataManager.Instance.curPetI][DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel];
        if (DataManager.Instance._savePets[DataManager.Instance.curPetI].isHave)
        {
            gObjNotBuy.SetActive(false);
            if (DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel == ConfigData.Instance().petConfigData[DataManager.Instance.curPetI][DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel].levelLimit)
            {
                gObjNotMax.SetActive(false);
            }
            else
            {
                gObjNotMax.SetActive(true);
                // Costs are checked in priority order: fragments, then diamonds, then coins. A
                // fragment cost turns the button into the advance action and shows owned/required,
                // such as 12/30.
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
                    gObjFragment.SetActive(false);
                    textLevelUp.text = LanguageManager.instance.GetString("升 级");
                    if (petData.costDiamond > 0)
                    {
                        gObjCoin.SetActive(false);
                        gObjDiamond.SetActive(true);
                        textDiamond.text = petData.costDiamond.ToString();
                    }
                    else
                    {
                        gObjCoin.SetActive(true);
                        gObjDiamond.SetActive(false);
                        textCoin.text = petData.costCoin.ToString();
                    }
                }
            }
        }
        else
        {
            gObjNotBuy.SetActive(true);
            gObjNotMax.SetActive(false);
            // Unowned pets show a purchase price. A real-money price wins over a diamond price,
            // and ShowBtUI chooses which of the two real-money layouts is visible.
            LPayItem payItem = Payment.Instance.GetPayConfigItem(DataManager.Instance.GetPetItemId(DataManager.Instance.curPetI), 1, DealPayReason.Purchase);
            if (payItem.priceInRMB > 0)
            {
                ygObj.gameObject.SetActive(!DataManager.Instance.ShowBtUI);
                ksObj.gameObject.SetActive(DataManager.Instance.ShowBtUI);
                rmbBuyTf.gameObject.SetActive(true);
                diamondBuyTf.gameObject.SetActive(false);
                textRMB.text = string.Format(LanguageManager.instance.GetString("{0}元"), payItem.priceInRMB);
                ksRMBText.text = string.Format(LanguageManager.instance.GetString("{0}元"), payItem.priceInRMB);
            }
            else if (payItem.priceInDiamond > 0)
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
        }
        textName.text = string.Format("{0}", petData.name);
        textLevel.text = string.Format(LanguageManager.instance.GetString("等级") + ":{0}", DataManager.Instance._savePets[DataManager.Instance.curPetI].petLevel);
        prosperity.UpdataPetProsperity(DataManager.Instance.curPetI);
        imgPortrait.sprite = spPortrait[DataManager.Instance.curPetI];
        // Pets 0 and 1 share soldier sprite 1, and every other pet uses sprite 2.
        if (DataManager.Instance.curPetI == 0 || DataManager.Instance.curPetI == 1)
        {
            imgSab.sprite = spSab[1];
        }
        else
        {
            imgSab.sprite = spSab[2];
        }
    }

    public void SwitchPower()
    {
        powerNumNow = powerNum;
        powerBefore = powerNum;
        // For an unowned pet, isHave is briefly set true so GetPower returns the power the player
        // would have with it. The flag is then restored, so the save's ownership is unchanged.
        if (DataManager.Instance._savePets[DataManager.Instance.curPetI].isHave)
        {
            DataManager.Instance.GetPower();
            powerNum = DataManager.fighterPower[DataManager.Instance.curPlayerI];
        }
        else
        {
            DataManager.Instance._savePets[DataManager.Instance.curPetI].isHave = true;
            DataManager.Instance.GetPower();
            powerNum = DataManager.fighterPower[DataManager.Instance.curPlayerI];
            DataManager.Instance._savePets[DataManager.Instance.curPetI].isHave = false;
        }

        // The count-up runs only when the value actually changes.
        if (powerNum != powerNumNow)
        {
            StartCoroutine(ChangingPower());
        }
    }

    IEnumerator ChangingPower()
    {
        if (powerNum > powerNumNow)
        {
            objUpPower.SetActive(true);
            objDownPower.SetActive(false);
        }
        else if (powerNum < powerNumNow)
        {
            objUpPower.SetActive(false);
            objDownPower.SetActive(true);
        }
        gObjFight.SetActive(true);
        Tool.SetCoroutine(this, () =>
        {
            gObjFight.SetActive(false);
        }, 1.7f);
        // The step size spreads the difference over about 0.7 seconds of frames. For example, with
        // a difference of 700 at a deltaTime of 0.0167, the divisor is about 41.9, so add is 16.
        int add = (int)((powerNum - powerNumNow) / (0.7f / Time.deltaTime));
        // Steps within ±2 are raised to ±3 so small changes still finish quickly.
        if (add <= 2 && add >= -2)
        {
            add = (powerNum - powerNumNow) > 0 ? 3 : -3;
        }
        // The target is clamped to 0..999999 because UpdatePower pins powerNumNow to that range.
        // Without the clamp, a larger target would never be reached and the loop would not end.
        while (powerNumNow != Mathf.Clamp(powerNum, 0, 999999))
        {
            // A negative product means this step would pass the target, so the step is cut to the
            // exact remainder. For example, with 10 left and add 16, 10*(10-16) is negative, so
            // add becomes 10. The long cast keeps the product from overflowing int.
            if ((long)(powerNum - powerNumNow) * (powerNum - (add + powerNumNow)) < 0)
            {
                add = powerNum - powerNumNow;
            }
            powerNumNow = (powerNumNow + add);
            UpdatePower();
            yield return null;
        }
    }

    private void UpdatePower()
    {
        // The display has six digit images, so the value is capped to six digits.
        if (powerNumNow > 999999)
        {
            powerNumNow = 999999;
        }
        else if (powerNumNow < 0)
        {
            powerNumNow = 0;
        }

        for (int i = 0; i < 6; i++)
        {
            imgFightNum[i].gameObject.SetActive(false);
        }

        // The digit count is floor(log10)+1, and digits are written least significant first. For
        // example, 4725 gives 4 digits: image 0 shows 5, image 1 shows 2, image 2 shows 7 and
        // image 3 shows 4.
        for (int i = 0; i < (int)Mathf.Log10(powerNumNow) + 1; ++i)
        {
            imgFightNum[i].gameObject.SetActive(true);
            imgFightNum[i].overrideSprite = panelSelectPet.spriteNum[(powerNumNow / (int)(Mathf.Pow(10, i)) % 10)];
        }
    }
}
