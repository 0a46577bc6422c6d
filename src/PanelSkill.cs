/*
 * Lets the player browse five heroes and upgrade each hero's two skills. UpdateShow reads the
 * hero's save data and config tables, writes the browsed hero into DataManager.curPlayerI, fills
 * every label and caches each skill's cost row in upConsume. LevelUp then spends against those
 * cached costs, falls back to purchase popups when star dust or coin is short, and calls
 * UpdateShow again after a level-up. Exiting restores the hero that was current when the panel was
 * enabled, then reopens whichever screen applies. A back action is registered on UIManager while
 * the panel is enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GMGSDK;

public class PanelSkill : MonoBehaviour {

    public Button btnExit;
    public Button btnLevelUp1;
    public Button btnLevelUp2;
    public Button btnLeft;
    public Button benRight;

    public Text textHeroName;
    public Text textHeroLevel;
    public Text textHeroDescribe;
    public GameObject[] hero;
    public Text[] textSkillName;
    public Text[] textSkillLevel;
    public Image[] imgSkill;
    public Text[] textDescribe;
    public Text[] textHurt;
    public Text[] textDust;
    public Text[] textHaveDust;
    public Text[] textGold;
    public Sprite[] spSkill;
    public GameObject[] gObjCost;
    public GameObject[] gObjTextUpdate;
    public Text textFeature;
    public string[] stringFeature;
    public string[] stringSkillDescribe;
    public GameObject objTips;
    /// <summary>
    /// Index of the hero being browsed, 0–4. Only Start loads it from DataManager, so it is kept
    /// across disable and enable.
    /// </summary>
    private int curAoteman;
    /// <summary>
    /// The current hero at enable time, restored on exit because UpdateShow overwrites
    /// DataManager.curPlayerI while browsing.
    /// </summary>
    private int saveAotemanI;
    /// <summary>
    /// Unscaled time of the last accepted level-up click, used for the 0.7-second guard.
    /// </summary>
    private float saveTime;
    public GameObject[] gObjeBtnEffect;
    /// <summary>
    /// Cost rows for the two skills at their current levels, filled by UpdateShow. LevelUp reads
    /// them, so UpdateShow must run first, which Start does.
    /// </summary>
    SkillLevelUp_Data[] upConsume = new SkillLevelUp_Data[2];

    public GameObject objLock;
    
    // Use this for initialization
    void Start () {
        EventTriggerListener.Get(btnLevelUp1.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnLevelUp2.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnExit.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnLeft.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(benRight.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        curAoteman = DataManager.Instance.curPlayerI;

        UpdateShow();
    }
    void OnEnable()
    {
        saveAotemanI = DataManager.Instance.curPlayerI;
        SoundManager.self.SetStopSpeakAC();
        Singleton<UIManager>.mInstance.PanelAction.Add(delegate()
        {
            OnClickExit();
        });
    }
    void OnDisable()
    {
        // Pops the last back action, pairing with the Add in OnEnable.
        if (Singleton<UIManager>.mInstance.PanelAction.Count >= 1)
        {
            Singleton<UIManager>.mInstance.PanelAction.RemoveAt(Singleton<UIManager>.mInstance.PanelAction.Count - 1);
        }
    }
    private void OnButtonClick(GameObject go, object _args, params System.Object[] _params)
    {
        if (go == btnExit.gameObject)
        {
            OnClickExit();
            return;
        }
        if (go == btnLevelUp1.gameObject)
        {
            OnClickLevelUp(0);
            return;
        }
        if (go == btnLevelUp2.gameObject)
        {
            OnClickLevelUp(1);
            return;

        }
        if (go == btnLeft.gameObject)
        {
            OnClickBefore();
            return;
        }
        if (go == benRight.gameObject)
        {
            OnClickAfter();
            return;

        }
    }

    public void OnClickExit()
    {
        // Restored before closing, so the hero browsed here does not stay selected.
        DataManager.Instance.curPlayerI = saveAotemanI;  
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSkill);
        // Only the first matching case runs. A failure panel is set back to full scale; otherwise
        // an open game panel calls Dead unless its revive view is showing; otherwise the selection
        // page decides which panel reopens.
        if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelFailure) != null)
        {
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelFailure).transform.localScale = new Vector3(1, 1, 1);
        }
        else if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.GamePanel))
        {
            if (Singleton<UIManager>.mInstance.panelGame.tfRevive.gameObject.activeSelf == false)
            {
                Singleton<UIManager>.mInstance.panelGame.Dead();
            }
        }
        else if (SelectManager.self.nowPage == 1)
        {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSelectAoteman);
        }
        else if (SelectManager.self.nowPage == (int)DataManager.NowPage.Skill)
        {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSelectPet);
        }


    }
    public void OnClickLevelUp(int i)
    {
        // Unscaled time keeps the guard working while the game is paused; a second click within
        // 0.7 s is dropped.
        if(Time.unscaledTime-saveTime<0.7f)
        {
            return;
        }
        saveTime = Time.unscaledTime;
        LevelUp(i,1);
        Logment.Instance.SetPageLog(false, "技能界面", "升级按钮", Singleton<UIManager>.mInstance.beforePanelName);

    }

    void LevelUp(int i,int j)
    {
        // An unowned hero cannot level its skills, so the buy panel is opened for it and nothing
        // is spent.
        if(!DataManager.Instance._savePlayers[curAoteman].isHave)
        {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelIsBuy);
            PanelIsBuy panel=Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelIsBuy).GetComponent<PanelIsBuy>();
            panel.SetBuy(1, curAoteman,null, true,PanelType.PanelSkill);
            return;
        }
        // The second skill (index 1) unlocks at hero level 3, matching the lock UpdateShow shows
        // below that level.
        if (i == 1 && DataManager.Instance._savePlayers[curAoteman].level < 3)
        {
            objTips.SetActive(true);
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelAotemanUpdate2);
            return;
        }
        // levelLimit is read from row 1 of the skill's damage table; at or above it, the method
        // does nothing.
        if (DataManager.Instance._savePlayers[curAoteman].saveSkills[i].skillLevel < ConfigData.Instance().skillDamageConfigData[DataManager.Instance.GetSkillDamageId(curAoteman, i)][1].levelLimit)
        {
            SoundManager.self.SetEffectAC(SoundManager.self.upgrade);
            // Three cases in order: too little star dust offers a diamond purchase; enough dust
            // but too little coin offers a coin top-up; enough of both upgrades at once.
            if (upConsume[i].costStarDust > Payment.Instance.GetItem(ItemIdEnum.XingZhiChen).Count)
            {

                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
                PanelTanChu panel = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>();
                Action callBack = delegate ()
                {
                    // This path spends costDiamond diamonds with XingZhiChen as the third
                    // argument; no coin or star dust is deducted on this path.
                    if(upConsume[i].costDiamond<=Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count)
                    {
                        Payment.Instance.UseItem(ItemIdEnum.ZuanShi, upConsume[i].costDiamond, ItemIdEnum.XingZhiChen);
                        DataManager.Instance._savePlayers[curAoteman].saveSkills[i].skillLevel++;
                        DataManager.Instance.SetSaveData();
                        UIStart.instance.WaitTips(gameObject.transform, 0);
                        // Toggling off then on restarts the button effect even if it is still
                        // showing from an earlier upgrade; the delayed call hides it after one
                        // second if the panel is still active.
                        gObjeBtnEffect[i].SetActive(false);
                        gObjeBtnEffect[i].SetActive(true);
                        Tool.SetCoroutine(this, delegate ()
                        {
                            if (gameObject.activeInHierarchy)
                            {
                                gObjeBtnEffect[i].SetActive(false);
                            }
                        }, 1f);
                        UpdateShow();


                    }
                    else
                    {
                        // With too few diamonds, a second popup asks for the shortfall: a cost of
                        // 50 with 30 held asks for 20. The retry checks the balance again before
                        // spending.
                        Action retryDiamonds = delegate ()
                        {
                            if (upConsume[i].costDiamond <= Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count)
                            {
                                Payment.Instance.UseItem(ItemIdEnum.ZuanShi, upConsume[i].costDiamond, ItemIdEnum.XingZhiChen);
                                DataManager.Instance._savePlayers[curAoteman].saveSkills[i].skillLevel++;
                                DataManager.Instance.SetSaveData();
                                UIStart.instance.WaitTips(gameObject.transform, 0);
                                gObjeBtnEffect[i].SetActive(false);
                                gObjeBtnEffect[i].SetActive(true);
                                Tool.SetCoroutine(this, delegate ()
                                {
                                    if (gameObject.activeInHierarchy)
                                    {
                                        gObjeBtnEffect[i].SetActive(false);
                                    }
                                }, 1f);
                               
                                UpdateShow();
                            }
                        };
                        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
                        PanelTanChu tanChu = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>();
                        tanChu.InitBuy(3, upConsume[i].costDiamond - Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count,retryDiamonds);

                    }
                };
                panel.InitBuy(1, upConsume[i].costDiamond,callBack);

            }
            else if (upConsume[i].costCoin > Payment.Instance.GetItem(ItemIdEnum.JinBi).Count)
            {
                // The callback deducts coin and star dust and levels up without checking balances
                // itself.
                Action callBack = delegate ()
                {
                    Payment.Instance.UseItem(ItemIdEnum.JinBi, upConsume[i].costCoin, DataManager.Instance.GetPlayerItemId(curAoteman));
                    Payment.Instance.UseItem(ItemIdEnum.XingZhiChen, upConsume[i].costStarDust, DataManager.Instance.GetPlayerItemId(curAoteman));
                    DataManager.Instance._savePlayers[curAoteman].saveSkills[i].skillLevel++;
                    DataManager.Instance.SetSaveData();
                    UIStart.instance.WaitTips(gameObject.transform, 0);
                    gObjeBtnEffect[i].SetActive(false);
                    gObjeBtnEffect[i].SetActive(true);
                    UpdateShow();
                    Tool.SetCoroutine(this, delegate ()
                    {
                        if (gameObject.activeInHierarchy)
                        {
                            gObjeBtnEffect[i].SetActive(false);
                        }
                    }, 1f);
                };

                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
                PanelTanChu panel = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>();
                // Asks for the coin shortfall: a cost of 1000 with 600 held requests 400.
                panel.InitBuy(2, upConsume[i].costCoin - Payment.Instance.GetItem(ItemIdEnum.JinBi).Count, callBack);
            }
            else
            {
                // Both costs are covered, so they are spent and the level is raised and saved at
                // once.
                Payment.Instance.UseItem(ItemIdEnum.JinBi, upConsume[i].costCoin, DataManager.Instance.GetPlayerItemId(curAoteman));
                Payment.Instance.UseItem(ItemIdEnum.XingZhiChen, upConsume[i].costStarDust, DataManager.Instance.GetPlayerItemId(curAoteman));
                DataManager.Instance._savePlayers[curAoteman].saveSkills[i].skillLevel++;
                DataManager.Instance.SetSaveData();
                UIStart.instance.WaitTips(transform, 0);
                gObjeBtnEffect[i].SetActive(false);
                gObjeBtnEffect[i].SetActive(true);
                UpdateShow();
                Tool.SetCoroutine(this, delegate ()
                {
                    if (gameObject.activeInHierarchy)
                    {
                        gObjeBtnEffect[i].SetActive(false);
                    }
                }, 1f);
            }

            
        }
        
    }
    public void OnClickBefore()
    {
        // Adding 4 and taking mod 5 steps back one with wrap-around, so 0 goes to 4. Five heroes
        // are assumed here and in OnClickAfter, where 4 goes to 0.
        curAoteman = (curAoteman + 4) % 5;
        UpdateShow();
    }
    public void OnClickAfter()
    {
        curAoteman = (curAoteman + 1) % 5;
        UpdateShow();
    }

    public void UpdateShow()
    {
        // Makes the browsed hero the selected one until OnClickExit restores saveAotemanI.
        DataManager.Instance.curPlayerI = curAoteman;
        SkillDamdge[] skill = new SkillDamdge[2];
        for (int i=0;i<2;i++)
        {
            // Both tables are indexed by the current skill level, so they need a row for every
            // level up to and including levelLimit.
            skill[i] = ConfigData.Instance().skillDamageConfigData[DataManager.Instance.GetSkillDamageId(curAoteman, i)][DataManager.Instance._savePlayers[curAoteman].saveSkills[i].skillLevel];
            // Cost rows use a stride of 3 per hero, so hero 2, skill 1 reads row 7. Only offsets 0
            // and 1 are used here.
            upConsume[i] = ConfigData.Instance().skillUpConfigData[3 * curAoteman + i][DataManager.Instance._savePlayers[curAoteman].saveSkills[i].skillLevel];
            textDust[i].text = string.Format("/{0}", upConsume[i].costStarDust);
            textGold[i].text = upConsume[i].costCoin.ToString();
            textHaveDust[i].text = Payment.Instance.GetItem(ItemIdEnum.XingZhiChen).Count.ToString();
            // At exactly levelLimit, the cost block is hidden and gObjTextUpdate[2i] is shown
            // instead of [2i+1]; for skill 1 these are entries 2 and 3.
            if (DataManager.Instance._savePlayers[curAoteman].saveSkills[i].skillLevel == ConfigData.Instance().skillDamageConfigData[DataManager.Instance.GetSkillDamageId(curAoteman, i)][1].levelLimit)
            {
                gObjCost[i].SetActive(false);
                gObjTextUpdate[i * 2].SetActive(true);
                gObjTextUpdate[i * 2 + 1].SetActive(false);
            }
            else
            {
                gObjCost[i].SetActive(true);
                gObjTextUpdate[i * 2].SetActive(false);
                gObjTextUpdate[i * 2 + 1].SetActive(true);
            }
        }
        // A fixed word is removed from the name in both its source form and its localized form.
        textHeroName.text = string.Format("{0}", ConfigData.Instance().roleConfigData[curAoteman][DataManager.Instance._savePlayers[curAoteman].level].name.Replace("奥特曼", string.Empty).Replace(LanguageManager.instance.GetString("奥特曼"), string.Empty));
        textHeroLevel.text = string.Format(LanguageManager.instance.GetString("等级") + ":{0}", DataManager.Instance._savePlayers[curAoteman].level);
        // All hero models are hidden and only the browsed one is shown, so hero needs one entry
        // per hero index.
        foreach (GameObject go in hero)
        {
            go.SetActive(false);
        }
        hero[curAoteman].SetActive(true);

        for (int i = 0; i < 2; i++)
        {
            // damagePointAmount is summed into one percentage and one flat value. A ratio of 1.5
            // shows as 150%, and both values are truncated by the int casts.
            Dictionary<string, float> all = AllDamdge(skill[i].damagePointAmount);
            // Descriptions use a stride of 2 per hero, while cost rows use 3.
            textDescribe[i].text = string.Format("{0}", stringSkillDescribe[curAoteman * 2 + i]);
            textHurt[i].text = string.Format(LanguageManager.instance.GetString("伤害:攻击力{0}%+{1}点"), (int)(all["ratio"] * 100), (int)all["damage"]);
            textSkillName[i].text = ConfigData.Instance().skillUpConfigData[curAoteman * 3 + i][DataManager.Instance._savePlayers[curAoteman].saveSkills[i].skillLevel].name;
            textSkillLevel[i].text = string.Format(LanguageManager.instance.GetString("等级") + ":{0}/{1}", DataManager.Instance._savePlayers[curAoteman].saveSkills[i].skillLevel, ConfigData.Instance().skillDamageConfigData[DataManager.Instance.GetSkillDamageId(curAoteman, i)][1].levelLimit);
            imgSkill[i].sprite=DataManager.Instance.playerSkillSprite[curAoteman].normalSkillSprites[i];
        }
        textFeature.text = string.Format("{0}", stringFeature[curAoteman]);

        // Below level 3, the second skill's level and damage are hidden and the lock is shown,
        // matching the gate in LevelUp.
        if (DataManager.Instance._savePlayers[curAoteman].level < 3)
        {
            textSkillLevel[1].gameObject.SetActive(false);
            textHurt[1].gameObject.SetActive(false);
            objLock.SetActive(true);

        }
        else
        {
            textSkillLevel[1].gameObject.SetActive(true);
            textHurt[1].gameObject.SetActive(true);
            objLock.SetActive(false);
        }

    }

    /// <summary>
    /// Parses entries of the form ratio,damage separated by ';' and sums each column, so
    /// "1.5,20;0.5,10" gives ratio 2 and damage 30. Empty entries and entries without a comma are
    /// skipped, fields after the second are ignored, and an empty string yields zeros. The
    /// invariant culture makes '.' the decimal point in any locale, and a non-numeric field makes
    /// float.Parse throw.
    /// </summary>
    private Dictionary<string, float> AllDamdge(string damagePointAmount)
    {
        Dictionary<string, float> all = new Dictionary<string, float>();
        all.Add("ratio", 0);
        all.Add("damage", 0);
        string[] str = damagePointAmount.Split(';');
        foreach (string strValue in str)
        {
            if (string.IsNullOrEmpty(strValue))
            {
                continue;
            }

            if (strValue.Split(',').Length < 2)
            {
                continue;
            }

            all["ratio"] += float.Parse(strValue.Split(',')[0], System.Globalization.CultureInfo.InvariantCulture);
            all["damage"] += float.Parse(strValue.Split(',')[1], System.Globalization.CultureInfo.InvariantCulture);
        }
        return all;
    }
}
