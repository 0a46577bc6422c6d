/*
 * Shows the selected hero's upgrade panel: portrait, name, level, the state of the upgrade and buy
 * buttons, the upgrade cost, and an animated fight-power readout. Every lookup keys off
 * DataManager.Instance.curPlayerI, the save record at that index, and the config row for that
 * hero's current level. Three fields track power: powerNum holds the latest computed value,
 * powerNumNow the value on screen, and powerBefore the previous target. SwitchPower and
 * ChangingPower step the screen value toward the new one frame by frame, and UpdatePower draws the
 * digits. OnEnable adds a back action to UIManager's PanelAction list and OnDisable removes that
 * list's last entry, so the two calls must pair.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LSDK;

public class PanelAotemanUpdate : MonoBehaviour
{
    public PanelSelectAoteman panelSelectAoteman;
    public Prosperity prosperity;
    public Transform team;

    public Button btnLevelUp;
    public Button btnLevelMax;
    public Button btnBuy;

    public Text textName;
    public Text textLevel;

    public Image imgPortrait;
    public Sprite[] spPortrait;

    public Image imgSab;
    public Sprite[] spSab;

    public Image imgKuang;
    public Sprite[] spKuang;


    public Transform tfAotemanUpdateCost;

    public Text textPetName;
    public Text textPetContent;


    public GameObject updateContent;

    public GameObject gObjFight;

    public GameObject objUpPower;
    public GameObject objDownPower;

    public Image[] imgFightNum;

    bool isDisplayGrade;
    int powerNum;
    int powerNumNow;
    int powerBefore;
    float saveTime;

    /// <summary>
    /// Hero index recorded when a max-level purchase finishes. The delayed power animation runs
    /// only if the same hero is still selected 1.5 seconds later.
    /// </summary>
    public static int beforeAtmI;

    void OnEnable()
    {
        // Hides the content for 0.7 seconds, then shows it and refreshes it through UpdateDisplay.
        StartCoroutine(DisplayProsperity());
        DataManager.Instance.GetPower();
        powerNum = DataManager.fighterPower[DataManager.Instance.curPlayerI];
        // All three power fields start equal, so opening the panel draws the current power at once
        // with no count-up animation.
        powerNumNow = powerNum;
        powerBefore = powerNum;
        gObjFight.SetActive(true);
        // The fight badge is shown for 1.7 seconds and then hidden by a delayed callback.
        Tool.SetCoroutine(this, () => { gObjFight.SetActive(false); }, 1.7f);
        UpdatePower();
        UIManager.Instance.PanelAction.Add(() =>
        {
            panelSelectAoteman.OnClickBack();
        });
    }

    private void OnDisable()
    {
        // The guard skips the removal when the list is empty. Otherwise it drops the newest entry,
        // which matches the one OnEnable added only if nothing else was added since.
        if (UIManager.Instance.PanelAction.Count >= 1)
        {
            UIManager.Instance.PanelAction.RemoveAt(UIManager.Instance.PanelAction.Count - 1);
        }
    }

    IEnumerator DisplayProsperity()
    {
        updateContent.SetActive(false);
        yield return new WaitForSeconds(0.7f);
        updateContent.SetActive(true);
        UpdateDisplay();
    }

    void Start()
    {
        DataManager.Instance.GetPower();
        // Sets the first button state from ownership. UpdateDisplay repeats this check on every
        // refresh.
        if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].isHave)
        {
            btnBuy.gameObject.SetActive(false);
        }
        else
        {
            btnBuy.gameObject.SetActive(true);
            btnLevelUp.gameObject.SetActive(false);
            btnLevelMax.gameObject.SetActive(false);
        }
    }



    public void OnClickPoint()
    {

    }

    public void OnClickBefore()
    {
        // Neither this method nor OnClickNext changes curPlayerI. SwitchPower animates from the
        // previously shown power to the power of whichever hero is now current.
        SwitchPower();
        UpdateDisplay();
    }

    public void OnClickNext()
    {
        SwitchPower();
        UpdateDisplay();
    }



    public void OnClickLevelUp()
    {
        // Ignores clicks that come within 0.7 seconds of the last accepted one. Unscaled time
        // keeps this working while timeScale is 0.
        if (Time.unscaledTime - saveTime < 0.7f) return;
        SoundManager.self.SetPlaySpeakAC(SoundManager.self.upgrade);
        saveTime = Time.unscaledTime;
        // The flag is set on prosperity before RoleLevelUp runs.
        prosperity.isInLevelUp = true;
        LevelUp(1);
    }

    private void LevelUp(int popupsLeft)
    {
        panelSelectAoteman.RoleLevelUp(popupsLeft);
    }



    /// <summary>
    /// Max level takes effect only if the payment result is OK and the hero is below levelLimit.
    /// A failed payment changes nothing; a paid one at the cap only refreshes the display.
    /// </summary>
    public void OnClickLevelMax()
    {
        // Hides the tutorial finger when savePassChapterI equals 2.
        if (DataManager.Instance.savePassChapterI == 2)
        {
            DataManager.Instance.HideFinger();
        }

        Payment.Instance.StartBuyItem(ItemIdEnum.YiJianManJi, (payResult, num, payType) =>
        {
            if (payResult.code == PayResultCode.Success)
            {
                SoundManager.self.SetEffectAC(SoundManager.self.upgrade);
                // Compares the current level with levelLimit from the config row for that level.
                // Only a hero below the cap is raised.
                if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level < ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit)
                {
                    // The old stage is kept so that MaxStar can animate from it.
                    int beforeStageI = DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].stageI;
                    DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit;
                    // Level must be written first, because stars is read from the row of the new
                    // level. Example: level 10 with a limit of 20 becomes level 20, and stageI
                    // becomes the stars value of row 20.
                    DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].stageI = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].stars;
                    DataManager.Instance.SetSaveData();
                    DataManager.Instance.GetPower();
                    UIManager.Instance.OpenUI(EnumUIType.PanelGetNew);
                    // The button hiding, the star animation and the refresh all run inside the
                    // callback passed to PanelGetNew.Init.
                    UIManager.Instance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init(1, () =>
                    {
                        btnLevelUp.gameObject.SetActive(false);
                        btnLevelMax.gameObject.SetActive(false);
                        beforeAtmI = DataManager.Instance.curPlayerI;
                        StartCoroutine(prosperity.MaxStar(beforeStageI, () =>
                        {
                            UpdateDisplay();
                            Tool.SetCoroutine(this, () =>
                            {
                                if (beforeAtmI == DataManager.Instance.curPlayerI)
                                {
                                    SwitchPower();
                                }
                            }, 1.5f);
                        }));
                    });
                }
                else
                {
                    // The purchase succeeded but the hero is already at the cap, so only the
                    // display is refreshed.
                    UpdateDisplay();
                }
            }
        }, true);
        // The log is written as soon as the purchase starts, whatever its result.
        Logment.Instance.SetPageLog(false, "角色界面", "一键满级", UIManager.Instance.beforePanelName);
    }

    public void OnclickProsperity()
    {
        prosperity.gameObject.SetActive(true);
        team.gameObject.SetActive(false);
    }

    public void OnclickTeam()
    {
        prosperity.gameObject.SetActive(false);
        team.gameObject.SetActive(true);
    }






    private void UpdateLevelData()
    {

    }

    public void UpdateDisplay()
    {
        if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].isHave)
        {
            btnBuy.gameObject.SetActive(false);
            // A hero at levelLimit has both upgrade buttons hidden.
            if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level == ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit)
            {
                btnLevelUp.gameObject.SetActive(false);
                btnLevelMax.gameObject.SetActive(false);
            }
            else
            {
                btnLevelUp.gameObject.SetActive(true);
                btnLevelMax.gameObject.SetActive(true);

                Hero_Data data = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level];

                // Crystal cost takes priority, then diamond, then coin. A zero coin cost shows a
                // localized free label. Example: costCrystal 0 and costDaimond 50 shows the
                // diamond object with "50".
                if (data.costCrystal > 0)
                {
                    gObjCoin.SetActive(false);
                    gObjCrystal.SetActive(true);
                    gObjDiamond.SetActive(false);
                    textLevelUp.text = LanguageManager.instance.GetString("进 阶");
                    textCryStal.text = data.costCrystal.ToString();
                }
                else
                {
                    gObjCrystal.SetActive(false);
                    textLevelUp.text = LanguageManager.instance.GetString("升 级");
                    if (data.costDaimond > 0)
                    {
                        gObjCoin.SetActive(false);
                        gObjDiamond.SetActive(true);
                        textDiamond.text = data.costDaimond.ToString();
                    }
                    else
                    {
                        gObjCoin.SetActive(true);
                        gObjDiamond.SetActive(false);
                        if (data.costCoin > 0)
                        {
                            textCoin.text = data.costCoin.ToString();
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
            btnBuy.gameObject.SetActive(true);
            btnLevelUp.gameObject.SetActive(false);
            btnLevelMax.gameObject.SetActive(false);
        }

        DataManager.Instance.GetPower();

        imgPortrait.sprite = spPortrait[DataManager.Instance.curPlayerI];
        // Removes a fixed substring and its localized form from the configured name.
        textName.text = string.Format("{0}", ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].name.Replace("奥特曼", string.Empty).Replace(LanguageManager.instance.GetString("奥特曼"), string.Empty));
        textLevel.text = string.Format(LanguageManager.instance.GetString("等级") + ":{0}", DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level);
        prosperity.UpdataProsperity();
        // Hero index 1 and any index above 2 use sprite 2. Indices 0 and 2 use sprite 1. Element 0
        // of both arrays is never used here.
        if (DataManager.Instance.curPlayerI == 1 || DataManager.Instance.curPlayerI > 2)
        {
            imgSab.sprite = spSab[2];
            imgKuang.sprite = spKuang[2];
        }
        else
        {
            imgSab.sprite = spSab[1];
            imgKuang.sprite = spKuang[1];
        }

        SelectManager.self.UpdateWeapon();
    }

    public void SwitchPower()
    {
        // The last target becomes the start of the new animation.
        powerNumNow = powerNum;
        powerBefore = powerNum;
        DataManager.Instance.GetPower();
        powerNum = DataManager.fighterPower[DataManager.Instance.curPlayerI];
        if (powerNum != powerNumNow)
        {
            StartCoroutine(ChangingPower());
        }
    }

    private IEnumerator ChangingPower()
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
        Tool.SetCoroutine(this, () => { gObjFight.SetActive(false); }, 1.7f);
        // Sizes the step so the count covers the gap in about 0.7 seconds at the current frame
        // rate. Example: gap 1000 at deltaTime 0.02 gives 35 frames, so add is 28. Steps between
        // -2 and 2 are raised to 3 or -3 so small gaps still move.
        int add = (int)((powerNum - powerNumNow) / (0.7f / Time.deltaTime));
        if (add <= 2 && add >= -2)
        {
            add = powerNum - powerNumNow > 0 ? 3 : -3;
        }
        // Stops once the shown value equals the target clamped to the range 0 to 999999.
        while (powerNumNow != Mathf.Clamp(powerNum, 0, 999999))
        {
            // A negative product means the next step would pass the target, so the step shrinks to
            // the exact remainder. Example: now 990, target 1000, add 28 gives 10 × -18 < 0, so
            // add becomes 10. The long cast keeps the product from overflowing int.
            if ((long)(powerNum - powerNumNow) * (powerNum - (add + powerNumNow)) < 0)
            {
                add = powerNum - powerNumNow;
            }
            powerNumNow += add;
            UpdatePower();
            yield return null;
        }
    }

    /// <summary>
    /// Clamps to the range 0 to 999999, which fits in six digit images.
    /// </summary>
    void UpdatePower()
    {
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
        // Shows floor(log10)+1 digits, least significant in imgFightNum[0]. Example: 4096 shows 6,
        // 9, 0 and 4 in images 0 to 3.
        for (int i = 0; i < (int)Mathf.Log10(powerNumNow) + 1; i++)
        {
            imgFightNum[i].gameObject.SetActive(true);
            imgFightNum[i].overrideSprite = panelSelectAoteman.spriteNum[(powerNumNow / (int)Mathf.Pow(10, i) % 10)];
        }
    }

    /// <summary>
    /// UpdateDisplay enables one of these cost objects depending on which cost the current level
    /// row uses.
    /// </summary>
    public GameObject gObjCoin;
    public GameObject gObjCrystal;
    public GameObject gObjDiamond;

    public Text textCoin;
    public Text textCryStal;
    public Text textDiamond;

    public Text textLevelUp;
}
