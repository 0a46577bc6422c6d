/*
 * Drives the chapter-goal panel for one planet of five chapters. It works out which chapter is
 * selected, which chapters are unlocked and how many stars each earned, then lists the selected
 * chapter's pass goals, star goals and drop rewards, and runs the 15-star planet box. Start fixes
 * DataManager.Instance.selectChapterI and chapterIndex first, because InitChapter,
 * UpdateChapterGoal, UpdateGoal and UpdateDisplay all read them. UpdatePropel and OnClickLevelUp
 * walk nearly the same order of checks: current hero level, missing pets, pet levels, missing
 * heroes, hero levels. UpdatePropel picks which model and button text to show, OnClickLevelUp acts
 * on that pick through purchases, and playerI, petI and maxAction carry the pick between them.
 * Back handling is a push onto UIManager.PanelAction in OnEnable and a pop in OnDisable.
 */
using System;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
using LSDK;

public class PanelChapterGoal : MonoBehaviour
{
    #region 关卡选择
    public GameObject goCose;
    public Image[] imgBottom;
    /// <summary>
    /// Each star entry holds three children, and each child has a lit icon at child 0 and an unlit
    /// icon at child 1; InitChapter switches them by the chapter's star count.
    /// </summary>
    public GameObject[] star;
    public Image[] imgLock;
    public Text[] textChapter;
    public Text textItemTitle;
    public Text textGoal;
    public GameObject goDrop;
    public Image imgStarBar;
    public GameObject[] player;
    public GameObject[] pet;
    public Text RoleName;
    public GameObject box;
    public Text textBoxStar;
    public Image imgBox;
    public Sprite[] imgBoxSprite;
    public Animator aniBox;
    public Image boxBtnReceive;
    public Sprite[] boxBtnReceiveSprite;
    public Text[] textTarget;

    /// <summary>
    /// Position of the selected chapter inside the current planet, 0 to 4; selectChapterI is kept
    /// equal to selectPlanetI * 5 + chapterIndex.
    /// </summary>
    private int chapterIndex;
    /// <summary>
    /// Number of chapters in this planet that OnClickSetChapter accepts: 5 when the planet is
    /// cleared, chapterIndex + 1 on the planet being played, 0 on a planet not reached yet.
    /// </summary>
    private int lockIndex;
    public GameObject[] effect;
    public GameObject[] gObjSelect;

    /// <summary>
    /// Drop-reward slots filled by UpdateDisplay; up to five drop entries are shown, so at least
    /// five slots are needed.
    /// </summary>
    public Item[] items;

    #endregion
    #region 关卡详情
    public Image[] imgChapter;
    public Sprite[] spChapter;
    public GameObject gObjTips;
    public Text textTips;
    public GameObject objRedWarning;
    public Transform levelMaxTf;
    public Text curPowerNum;
    public Text recommendPowerNum;
    public Text textLevelBtn;
    public GameObject imaDiamond;
    public Text textDiamond;
    public GameObject yjmjObj;
    #endregion
    #region 宝箱
    public GameObject panelBox;
    public Image imgPercent;
    public Text textCue;
    public Text textReceive;
    public Text textStarCount;
    public Image imgStarBar2;
    /// <summary>
    /// Box rewards per planet, indexed by selectPlanetI.
    /// </summary>
    public BoxItem[] boxItem;
    /// <summary>
    /// Slots for the box rewards shown by OnClickBox; this needs as many entries as the planet's
    /// reward list.
    /// </summary>
    public Item[] item;
    #endregion
    #region 变量
    /// <summary>
    /// Set by buyNext after a hero or pet is bought, so the next OnClickLevelUp tap buys max level
    /// for that same one; cleared when the upgrade result pop-up closes.
    /// </summary>
    private Action maxAction;
    /// <summary>
    /// Hero shown by the panel; UpdatePropel and buyNext change it, and the hero purchase in
    /// OnClickLevelUp uses it.
    /// </summary>
    private int playerI;
    /// <summary>
    /// Pet shown by the panel; UpdatePropel sets it to the pet to buy or upgrade, and the pet
    /// purchase in OnClickLevelUp reads it.
    /// </summary>
    private int petI;
    #endregion
    
    /// <summary>
    /// Settles the selected chapter before any drawing, then builds every part of the panel.
    /// UpdateDisplay runs UpdatePropel, which sets petI and playerI before OnClickLevelUp can use
    /// them.
    /// </summary>
    private void Start()
    {
        // savePassChapterI + 1 is the next chapter to play, and dividing it by 5 gives its planet.
        // Example: savePassChapterI = 6 gives next chapter 7 on planet 1, so chapterIndex = 2 and
        // selectChapterI = 7.
        if (DataManager.Instance.selectPlanetI == (DataManager.Instance.savePassChapterI + 1) / 5)
        {
            chapterIndex = (DataManager.Instance.savePassChapterI + 1) % 5;
            DataManager.Instance.selectChapterI = DataManager.Instance.selectPlanetI * 5 + chapterIndex;
        }
        else
        {
            // On another planet, the passed-chapter flag keeps the earlier selection's position
            // within its planet and moves it onto this planet; otherwise chapterIndex keeps its
            // default 0, the planet's first chapter.
            if (DataManager.Instance.hadPassChapter)
            {
				chapterIndex = DataManager.Instance.selectChapterI % 5;
                DataManager.Instance.selectChapterI = DataManager.Instance.selectPlanetI * 5 + chapterIndex;
            }
            else
            {
                DataManager.Instance.selectChapterI = DataManager.Instance.selectPlanetI * 5 + chapterIndex;
            }
        }
        playerI = DataManager.Instance.curPlayerI;
        petI = DataManager.Instance.curPetI;

        UpdateChapterGoal();
        InitChapter();
        ChangeRole();
        UpdateGoal();
        panelBox.SetActive(false);
        UpdateDisplay();
        SetMiddleDown();
    }

    /// <summary>
    /// The pushed delegate lets the shared back action close this panel; OnDisable pops it again.
    /// </summary>
    private void OnEnable()
    {
        Singleton<UIManager>.mInstance.PanelAction.Add(delegate { OnClickBack(); });
    }

    private void OnDisable()
    {
        // Removal is by position, not by identity, so it takes off this panel's handler only when
        // nothing pushed after it is still on the list.
        if (Singleton<UIManager>.mInstance.PanelAction.Count >= 1)
        {
            Singleton<UIManager>.mInstance.PanelAction.RemoveAt(Singleton<UIManager>.mInstance.PanelAction.Count - 1);
        }
    }

    #region 界面
    /// <summary>
    /// Returns to chapter selection with curSelectPlane set to this planet, then hides the hero
    /// models, which otherwise stay active.
    /// </summary>
    public void OnClickBack()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelChapterGoal);
        DataManager.Instance.curSelectPlane = DataManager.Instance.selectPlanetI;
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSelectChapter);
		CloseRole();
    }
    /// <summary>
    /// Starting goes through the power check, which may hold the start behind the max-level prompt.
    /// </summary>
    public void OnClickStart()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.N_Start);
        RolePowerJudge();
    }
    /// <summary>
    /// Sweeping needs three stars on the selected chapter and either VIP flag. Each failed check
    /// shows a tip that Tool.SetCoroutine hides again after 1.0f. Once both checks pass,
    /// PanelTanChu opens with mode 1 when energy is above zero and mode 3 otherwise.
    /// </summary>
    public void OnClickSweep()
    {
        Logment.Instance.SetPageLog(false, "关卡目标界面", "扫荡按钮", Singleton<UIManager>.mInstance.beforePanelName);

        if (DataManager.Instance.chapterStars[DataManager.Instance.selectChapterI] < 3)
        {
            textTips.text = LanguageManager.instance.GetString("三星通关才能扫荡");
            gObjTips.SetActive(true);
            Tool.SetCoroutine(this, delegate
            {
                gObjTips.SetActive(false);
            }, 1.0f, false);
            return;
        }
        if (!DataManager.Instance.isVipby && !DataManager.Instance.isVipzz)
        {
            textTips.text = LanguageManager.instance.GetString("vip用户才能扫荡");
            gObjTips.SetActive(true);
            // Stops coroutines running on this component before the new hide timer starts.
            StopAllCoroutines();
            Tool.SetCoroutine(this, delegate
            {
                gObjTips.SetActive(false);
            }, 1.0f, false);
            return;
        }

        if (EnargyManager.self.CurEnargy > 0)
        {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>().Init(1);
        }
        else
        {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>().Init(3);
        }
    }
    public void OnClickBuy()
    {

    }
    /// <summary>
    /// Walks the same order as UpdatePropel, acts on the first case that holds, then returns. The
    /// order is: a stored maxAction, max level for the current hero, buying a missing pet, max
    /// level for an owned pet under 20, buying a hero, then max level for heroes 0, 2, 3 and 4.
    /// Purchases report through callbacks, so the page log is written as soon as a purchase starts,
    /// whatever its result.
    /// </summary>
    public void OnClickLevelUp()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.level);

        if (maxAction != null)
        {
            Logment.Instance.SetPageLog(false, "关卡目标界面", "一键满级", Singleton<UIManager>.mInstance.beforePanelName);
            maxAction();
            return;
        }

        #region 先升级英雄
        //游玩中的英雄未满
        if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level < ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit)
        {
            // The level check is repeated inside the callback, so a hero already at the limit when
            // the purchase reports success is left as is.
            Payment.Instance.StartBuyItem(ItemIdEnum.YiJianManJi, (payResult, num, payType) =>
            {
                if (payResult.code == PayResultCode.Success)
                {
                    SoundManager.self.SetEffectAC(SoundManager.self.upgrade);
                    if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level < ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit)
                    {
                        DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit;
                        // stageI is read from the config row of the new level, as levelLimit / 5 +
                        // 1; a limit of 30 in that row gives stage 7.
                        DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].stageI = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit / 5 + 1;
                        DataManager.Instance.SetSaveData();
                        DataManager.Instance.GetPower();
                        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGetNew);
                        // The result pop-up calls UpdateDisplay when it closes, so UpdatePropel
                        // re-evaluates which case comes next.
                        Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init(1, delegate
                        {
                            UpdateDisplay();
                        });
                    }
                }
            }, true);
            Logment.Instance.SetPageLog(false, "关卡目标界面", "一键满级", Singleton<UIManager>.mInstance.beforePanelName);
            return;
        }
        #endregion
        #region 再获得宠物
        // petI here is the first missing pet chosen by UpdatePropel. The price decides the path: a
        // real-money price goes through the PanelIsBuy confirm, and a diamond price spends
        // diamonds directly. If neither price is positive, nothing is bought.
        if (DataManager.Instance._savePets[1].isHave == false || DataManager.Instance._savePets[2].isHave == false)
        {
            LPayItem lpayItem = Payment.Instance.GetPayConfigItem(DataManager.Instance.GetPetItemId(petI), 1, DealPayReason.Gift, false);
            if (lpayItem.priceInRMB > 0)
            {
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelIsBuy);
                PanelIsBuy panel = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelIsBuy).GetComponent<PanelIsBuy>();
                // buyNext runs only when PanelIsBuy calls back, and it then stores a max-level
                // action for the new pet.
                panel.SetBuy(2, petI, delegate { buyNext(false, petI); }, false, PanelType.PanelChapterGoal);
                Logment.Instance.SetPageLog(false, "关卡目标界面", "购买", Singleton<UIManager>.mInstance.beforePanelName);
            }
            else if (lpayItem.priceInDiamond > 0)
            {
                int cost = lpayItem.priceInDiamond;
                // Grants the pet at level 1, shows it and readies maxAction through buyNext. It is
                // built once, so the direct path and the top-up path run the same steps.
                Action action = () =>
                {
                    Payment.Instance.UseItem(ItemIdEnum.ZuanShi, cost, DataManager.Instance.GetPetItemId(petI));
                    DataManager.Instance._savePets[petI].isHave = true;
                    DataManager.Instance._savePets[petI].petLevel = 1;
                    DataManager.Instance.SetSaveData();
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGetNew);
                    Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init((int)DataManager.PanelGetNewSort.Pet, null, 1, petI);
                    buyNext(false, petI);
                };
                // When diamonds are short, PanelTanChu gets the shortfall and the action to run
                // afterwards. Example: a cost of 300 with 120 held passes 180.
                if (cost > Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count)
                {
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
                    PanelTanChu panel = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>();
                    panel.InitBuy(3, cost - Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count, action);
                }
                else
                {
                    action();
                }
            }
            return;
        }
        #endregion
        #region 宠物升级
        // Pets 1 and 2 are owned by the time this runs, since the branch above returns otherwise,
        // so the check amounts to any owned pet 0 to 2 under level 20.
        if (DataManager.Instance._savePets[0].petLevel < 20 && DataManager.Instance._savePets[0].isHave
            || (DataManager.Instance._savePets[1].petLevel < 20 || DataManager.Instance._savePets[2].petLevel < 20))
        {
            // This loop picks the first owned pet under level 20, over every entry of _savePets.
            for (int i = 0; i < DataManager.Instance._savePets.Length; i++)
            {
                if (DataManager.Instance._savePets[i].petLevel < 20 && DataManager.Instance._savePets[i].isHave)
                {
                    Payment.Instance.StartBuyItem(ItemIdEnum.YiJianManJi, (payResult, num, payType) =>
                    {
                        if (payResult.code == PayResultCode.Success)
                        {
                            SoundManager.self.SetEffectAC(SoundManager.self.upgrade);

                            // The loop ends with break right after the purchase starts. That
                            // leaves i fixed at the chosen pet when the callback reads it
                            // later.
                            DataManager.Instance._savePets[i].petLevel = 20;
                            // Max level for a pet is written as level 20 with stage 5, the same
                            // pair buyNext writes.
                            DataManager.Instance._savePets[i].petStageI = 5;
                            DataManager.Instance.SetSaveData();
                            DataManager.Instance.GetPower();
                            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGetNew);
                            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init((int)DataManager.PanelGetNewSort.Pet, delegate
                            {
                                UpdateDisplay();
                            }, 2, i);
                        }
                    }, true);
                    break;
                }
            }
            Logment.Instance.SetPageLog(false, "关卡目标界面", "一键满级", Singleton<UIManager>.mInstance.beforePanelName);
            return;
        }
        #endregion
        #region 英雄购买
        // Reached only when every earlier case fails; playerI here comes from UpdatePropel's pick
        // among heroes 2 to 4.
        if (DataManager.Instance._savePlayers[0].isHave == false || DataManager.Instance._savePlayers[2].isHave == false
            || DataManager.Instance._savePlayers[3].isHave == false || DataManager.Instance._savePlayers[4].isHave == false)
        {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelIsBuy);
            PanelIsBuy panel = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelIsBuy).GetComponent<PanelIsBuy>();
            panel.SetBuy(1, playerI, delegate { buyNext(true, playerI); }, false, PanelType.PanelChapterGoal);
            Logment.Instance.SetPageLog(false, "关卡目标界面", "购买", Singleton<UIManager>.mInstance.beforePanelName);
            return;
        }
        #endregion
        #region 英雄升级
        // Hero 1 is left out of both this check and the loop below.
        if (DataManager.Instance._savePlayers[0].level < ConfigData.Instance().roleConfigData[0][DataManager.Instance._savePlayers[0].level].levelLimit
            || DataManager.Instance._savePlayers[2].level < ConfigData.Instance().roleConfigData[2][DataManager.Instance._savePlayers[2].level].levelLimit
            || DataManager.Instance._savePlayers[3].level < ConfigData.Instance().roleConfigData[3][DataManager.Instance._savePlayers[3].level].levelLimit
            || DataManager.Instance._savePlayers[4].level < ConfigData.Instance().roleConfigData[4][DataManager.Instance._savePlayers[4].level].levelLimit)
        {
            // The break right after the purchase starts stops the loop, so the i captured by the
            // callback still names the chosen hero when the callback runs.
            for (int i = 0; i < 5; i++)
            {
                if (i == 1)
                {
                    continue;
                }
                else
                {
                    if (DataManager.Instance._savePlayers[i].level < ConfigData.Instance().roleConfigData[i][DataManager.Instance._savePlayers[i].level].levelLimit)
                    {

                        Payment.Instance.StartBuyItem(ItemIdEnum.YiJianManJi, (payResult, num, payType) =>
                        {
                            if (payResult.code == PayResultCode.Success)
                            {
                                SoundManager.self.SetEffectAC(SoundManager.self.upgrade);
                                // Checked again on success, so a hero already at its limit is not
                                // rewritten.
                                if (DataManager.Instance._savePlayers[i].level < ConfigData.Instance().roleConfigData[i][DataManager.Instance._savePlayers[i].level].levelLimit)
                                {
                                    DataManager.Instance._savePlayers[i].level = ConfigData.Instance().roleConfigData[i][DataManager.Instance._savePlayers[i].level].levelLimit;
                                    DataManager.Instance._savePlayers[i].stageI = ConfigData.Instance().roleConfigData[i][DataManager.Instance._savePlayers[i].level].levelLimit / 5 + 1;
                                    DataManager.Instance.SetSaveData();
                                    DataManager.Instance.GetPower();
                                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGetNew);
                                    Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init(1, delegate
                                    {
                                        UpdateDisplay();
                                    }, 2, i);
                                }
                            }
                        }, true);
                        break;
                    }
                }
            }
            Logment.Instance.SetPageLog(false, "关卡目标界面", "一键满级", Singleton<UIManager>.mInstance.beforePanelName);
            return;
        }
        #endregion
    }
    #endregion

    #region 关卡目标
    /// <summary>
    /// Fills the planet's star bar and counter, recomputes power, writes the selected chapter's
    /// three star goals from levelStarsInfors, and labels the five chapter buttons with absolute
    /// numbers. It needs at least three goals and three textTarget entries.
    /// </summary>
    private void UpdateChapterGoal()
    {
        // 15 is five chapters times three stars; the float division gives a fill of 0.6 for 9
        // stars.
        imgStarBar.fillAmount = CountStar() / 15f;
        textBoxStar.text = string.Format("{0}/{1}", CountStar(), 15);

        DataManager.Instance.GetPower();

        // A goal type outside these cases leaves its textTarget text as it was.
        for (int i = 0; i < 3; i++)
        {
            switch (LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].chapterGoalType)
            {
                case ChapterGoalType.BossMutiple:   // BOSS
                    textTarget[i].text = LanguageManager.instance.GetString("击杀领主") + CountKill(LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i]);
                    break;
                case ChapterGoalType.EnemyMutiple:   // 怪物
                    textTarget[i].text = LanguageManager.instance.GetString("击杀怪物") + CountKill(LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i]);
                    break;
                case ChapterGoalType.EnemyWaveMutiple:   //波数
                    textTarget[i].text = string.Format(LanguageManager.instance.GetString("击杀{0}波怪物"), LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].waveMutiple);
                    break;
                case ChapterGoalType.HpHave:   //血量
                    // hpSurplus is a fraction, and the cast truncates, so 0.755 shows as 75.
                    textTarget[i].text = string.Format(LanguageManager.instance.GetString("通关血量不低于{0}%"), (int)(LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].hpSurplus * 100));
                    break;
                case ChapterGoalType.NoDead:
                    textTarget[i].text = LanguageManager.instance.GetString("不复活情况下通关");
                    break;
                case ChapterGoalType.Revive:
                    textTarget[i].text = string.Format(LanguageManager.instance.GetString("复活次数不超过{0}"), LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].reviveCount);
                    break;
                case ChapterGoalType.TimeLimit:
                    textTarget[i].text = string.Format(LanguageManager.instance.GetString("{0}秒内通关"), (int)LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].limitTm);
                    break;
                case ChapterGoalType.Combo:
                    textTarget[i].text = string.Format(LanguageManager.instance.GetString("连击数达到{0}"), LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].comboCount);
                    break;
                case ChapterGoalType.Rechive:
                    textTarget[i].text = LanguageManager.instance.GetString("抵达终点");
                    break;
                case ChapterGoalType.EnemyKillCnt:
                    textTarget[i].text = string.Format(LanguageManager.instance.GetString("消灭{0}只怪物"), LevelManger.Instance.levelStarsInfors[DataManager.Instance.selectChapterI].levelGoals[i].enemyKillCnt);
                    break;
            }
        }
        for (int i = 0; i < 5; i++)
        {
            // Planet 2 labels its chapters 11 to 15, from 2 * 5 + i + 1 for i = 0 to 4.
            textChapter[i].text = string.Format(LanguageManager.instance.GetString("第{0}关"), DataManager.Instance.selectPlanetI * 5 + i + 1);
        }
    }
    /// <summary>
    /// Joins each enemy target of a goal into one string: a count of 1 gives the name and a space,
    /// and larger counts go through the localized count format. An empty enemyGoal gives an empty
    /// string.
    /// </summary>
    private string CountKill(LevelGoal levelGoal)
    {
        string word = string.Empty;
        for (int i = 0; i < levelGoal.enemyGoal.Length; i++)
        {
            if (levelGoal.enemyGoal[i].enemyMount == 1)
            {
                word += string.Format("{0} ", LevelManger.Instance.EnemyName(levelGoal.enemyGoal[i].enmeyType));
            }
            else
            {
                word += string.Format(LanguageManager.instance.GetString("{0}{1}只"), LevelManger.Instance.EnemyName(levelGoal.enemyGoal[i].enmeyType), levelGoal.enemyGoal[i].enemyMount);
            }
        }
        return word;
    }
    /// <summary>
    /// Ignores a tap on the current chapter and any index at or past lockIndex. A valid tap moves
    /// selectChapterI and redraws the goals and drops, but lock icons and stars are not
    /// recalculated here.
    /// </summary>
    public void OnClickSetChapter(int i)
    {
        if (chapterIndex == i)
        {
            return;
        }
        if (i < lockIndex)
        {
            chapterIndex = i;
            DataManager.Instance.selectChapterI = DataManager.Instance.selectPlanetI * 5 + chapterIndex;
            UpdateChapterGoal();
            UpdateGoal();
            UpdateDisplay();
        }
    }

    /// <summary>
    /// Picks one of three layouts by where saved progress falls against this planet's chapters 5p
    /// to 5p + 4, and sets chapterIndex and lockIndex to match.
    /// </summary>
    private void InitChapter()
    {
        // Whole planet passed: with p = 1 and savePassChapterI = 9, 1 * 5 + 4 = 9, so all five
        // chapters open with their stars.
        if (DataManager.Instance.selectPlanetI * 5 + 4 <= DataManager.Instance.savePassChapterI)
        {
            // selectChapterI 0 is treated as no earlier selection, so the first chapter is taken.
            if (DataManager.Instance.hadPassChapter && DataManager.Instance.selectChapterI != 0)
            {
                chapterIndex = DataManager.Instance.selectChapterI % 5;
            }
            else
            {
                chapterIndex = 0;
            }
            lockIndex = 5;

            for (int i = 0; i < 5; i++)
            {
                star[i].SetActive(true);
                // Child j is lit when j is below the star count: 2 stars lights children 0 and 1
                // and leaves child 2 unlit.
                for (int j = 0; j < 3; j++)
                {
                    if (j < DataManager.Instance.chapterStars[DataManager.Instance.selectPlanetI * 5 + i])
                    {
                        star[i].transform.GetChild(j).GetChild(0).gameObject.SetActive(true);
                        star[i].transform.GetChild(j).GetChild(1).gameObject.SetActive(false);
                    }
                    else
                    {
                        star[i].transform.GetChild(j).GetChild(0).gameObject.SetActive(false);
                        star[i].transform.GetChild(j).GetChild(1).gameObject.SetActive(true);
                    }
                }
                imgLock[i].gameObject.SetActive(false);
            }

            imgLock[chapterIndex].gameObject.SetActive(false);
        }
        else if (DataManager.Instance.selectPlanetI * 5 <= DataManager.Instance.savePassChapterI + 1 && DataManager.Instance.selectPlanetI * 5 + 4 >= DataManager.Instance.savePassChapterI + 1)
        {
            // This branch covers the planet holding the next chapter to play, where
            // savePassChapterI + 1 lies between 5p and 5p + 4. Without an earlier selection the
            // next chapter is selected: savePassChapterI = 6 gives index 2.
            if (DataManager.Instance.hadPassChapter && DataManager.Instance.selectChapterI != 0)
            {
                chapterIndex = DataManager.Instance.selectChapterI % 5;
            }
            else
            {
                chapterIndex = (DataManager.Instance.savePassChapterI + 1) % 5;
            }

            // Chapters up to and including chapterIndex accept taps; those before it show stars,
            // and those after it show locks.
            lockIndex = chapterIndex + 1;
            for (int i = 0; i < chapterIndex; i++)
            {
                star[i].SetActive(true);
                for (int j = 0; j < 3; j++)
                {
                    if (j < DataManager.Instance.chapterStars[DataManager.Instance.selectPlanetI * 5 + i])
                    {
                        star[i].transform.GetChild(j).GetChild(0).gameObject.SetActive(true);
                        star[i].transform.GetChild(j).GetChild(1).gameObject.SetActive(false);
                    }
                    else
                    {
                        star[i].transform.GetChild(j).GetChild(0).gameObject.SetActive(false);
                        star[i].transform.GetChild(j).GetChild(1).gameObject.SetActive(true);
                    }
                }
                imgLock[i].gameObject.SetActive(false);
            }
            imgLock[chapterIndex].gameObject.SetActive(false);

            for (int i = chapterIndex + 1; i < 5; i++)
            {
                star[i].SetActive(false);
                imgLock[i].gameObject.SetActive(true);
            }
            // When the selected chapter is the next unplayed one, its star row is hidden.
            if (DataManager.Instance.savePassChapterI + 1 == DataManager.Instance.selectChapterI)
            {
                star[(DataManager.Instance.savePassChapterI + 1) % 5].SetActive(false);
            }
        }
        else
        {
            // Planet not reached: every chapter is locked and lockIndex is 0, so OnClickSetChapter
            // accepts no tap.
            chapterIndex = 0;
            lockIndex = 0;
            for (int i = 0; i < 5; i++)
            {
                star[i].SetActive(false);
                imgLock[i].gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Sums the stars of this planet's five chapters from chapterStars; the total is 15 when every
    /// chapter has 3.
    /// </summary>
    private int CountStar()
    {
        int stars = 0;
        for (int i = 0; i < 5; i++)
        {
            stars += DataManager.Instance.chapterStars[DataManager.Instance.selectPlanetI * 5 + i];
        }
        return stars;
    }

    /// <summary>
    /// Starting at playerI + 1 and wrapping modulo 5 hides each other hero once when player holds
    /// five entries: playerI = 3 hides 4, 0, 1 and 2. The name comes from the config row at index
    /// 1.
    /// </summary>
    private void ChangeRole()
    {
        player[playerI].SetActive(true);
        for (int i = 1; i < player.Length; i++)
        {
            player[(playerI + i) % 5].SetActive(false);
        }
        player[playerI].transform.GetChild(0).GetComponent<Animator>().Play("OnlyIdle");
        RoleName.text = ConfigData.Instance().roleConfigData[playerI][1].name;
    }
    /// <summary>
    /// Shows only pet petI and writes its name, from config row 1, into the same label the hero
    /// uses.
    /// </summary>
    private void ChangePet()
    {
        for (int i = 0; i < pet.Length; i++)
        {
            pet[i].SetActive(petI == i);
        }
        RoleName.text = ConfigData.Instance().petConfigData[petI][1].name;
    }
    private void CloseRole()
    {
        for (int i = 0; i < player.Length; i++)
        {
            player[i].SetActive(false);
        }
    }
    private void ClosePet()
    {
        for (int i = 0; i < pet.Length; i++)
        {
            pet[i].SetActive(false);
        }
    }
    #region 刷新目标
    /// <summary>
    /// Concatenates every pass goal of the selected chapter from levelInfors into textGoal, with no
    /// separator between goals. It starts from an empty text, so switching chapters drops the older
    /// text.
    /// </summary>
    private void UpdateGoal()
    {
        textGoal.text = string.Empty;
        for (int i = 0; i < LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals.Length; i++)
        {
            switch (LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].chapterGoalType)
            {
                case ChapterGoalType.BossMutiple:
                    // Boss names are appended one after another with no separator.
                    textGoal.text += LanguageManager.instance.GetString("击败 ");
                    for (int j = 0; j < LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].enemyGoal.Length; j++)
                    {
                        textGoal.text += LevelManger.Instance.EnemyName(LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].enemyGoal[j].enmeyType);
                    }
                    break;
                case ChapterGoalType.EnemyMutiple:
                    textGoal.text += LanguageManager.instance.GetString("击杀");
                    for (int j = 0; j < LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].enemyGoal.Length; j++)
                    {
                        // Each enemy target is written as the count, the localized unit word, then
                        // the enemy name.
                        textGoal.text += LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].enemyGoal[j].enemyMount +
                            LanguageManager.instance.GetString("只") + LevelManger.Instance.EnemyName(LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].enemyGoal[j].enmeyType);
                    }
                    break;
                case ChapterGoalType.EnemyWaveMutiple:
                    textGoal.text += string.Format(LanguageManager.instance.GetString("击杀 {0}波怪物"), LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].waveMutiple);
                    break;
                case ChapterGoalType.HpHave:
                    textGoal.text += string.Format(LanguageManager.instance.GetString("通关血量不低于{0}%"), (int)(LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].hpSurplus * 100));
                    break;
                case ChapterGoalType.NoDead:
                    textGoal.text += LanguageManager.instance.GetString("不复活情况下通关");
                    break;
                case ChapterGoalType.Revive:
                    textGoal.text += string.Format(LanguageManager.instance.GetString("复活次数不超过{0}"), LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].reviveCount);
                    break;
                case ChapterGoalType.TimeLimit:
                    textGoal.text += string.Format(LanguageManager.instance.GetString("{0}秒内通关"), (int)LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].limitTm);
                    break;
                case ChapterGoalType.Combo:
                    textGoal.text += string.Format(LanguageManager.instance.GetString("连击数达到{0}"), LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].comboCount);
                    break;
                case ChapterGoalType.Rechive:
                    textGoal.text += LanguageManager.instance.GetString("抵达终点");
                    break;
                case ChapterGoalType.EnemyKillCnt:
                    textGoal.text += string.Format(LanguageManager.instance.GetString("消灭{0}只怪物"), LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].levelGoals[i].enemyKillCnt);
                    break;
            }
        }
    }
    #endregion
    #endregion

    #region 上方宝箱
    /// <summary>
    /// Opens the box panel and pushes a handler that OnClickBoxBack pops when the box closes. Slots
    /// are filled for this planet's rewards, and slots past the end of the list keep their earlier
    /// state.
    /// </summary>
    public void OnClickBox()
    {
        panelBox.SetActive(true);
        Singleton<UIManager>.mInstance.PanelAction.Add(delegate { OnClickBoxBack(); });

        imgPercent.fillAmount = CountStar() / 15.0f;

        imgStarBar2.fillAmount = CountStar() / 15.0f;
        textStarCount.text = string.Format("{0}/{1}", CountStar(), 15);

        for (int i = 0; i < boxItem[DataManager.Instance.selectPlanetI].reward.Length; i++)
        {
            item[i].SetInit(boxItem[DataManager.Instance.selectPlanetI].reward[i].itemType, boxItem[DataManager.Instance.selectPlanetI].reward[i].num);
            item[i].gameObject.SetActive(true);
        }
    }

    public void OnClickBoxBack()
    {
        panelBox.SetActive(false);
        if (Singleton<UIManager>.mInstance.PanelAction.Count >= 1)
        {
            Singleton<UIManager>.mInstance.PanelAction.RemoveAt(Singleton<UIManager>.mInstance.PanelAction.Count - 1);
        }
    }

    /// <summary>
    /// Grants the box only with 15 stars and no earlier claim for this planet. Each reward is added
    /// and copied into the pop-up list, then the planet is flagged as claimed and saved before
    /// UpdateBox redraws.
    /// </summary>
    public void OnClickReceive()
    {
        // The panel closes first, whether or not a reward is given. This pops the back handler that
        // OnClickBox pushed, before the reward pop-up pushes its own.
        OnClickBoxBack();
        if (CountStar() >= 15 && !DataManager.Instance.receiveBox[DataManager.Instance.selectPlanetI])
        {
            itemGet[] rewards = new itemGet[boxItem[DataManager.Instance.selectPlanetI].reward.Length];
            for (int i = 0; i < boxItem[DataManager.Instance.selectPlanetI].reward.Length; i++)
            {
                Payment.Instance.AddItem(boxItem[DataManager.Instance.selectPlanetI].reward[i].itemType, boxItem[DataManager.Instance.selectPlanetI].reward[i].num);
                rewards[i] = new itemGet();
                rewards[i].itemEnum = boxItem[DataManager.Instance.selectPlanetI].reward[i].itemType;
                rewards[i].cnt = boxItem[DataManager.Instance.selectPlanetI].reward[i].num;
            }

            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGetNew);
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().InitGetNewObj(rewards);

            // This per-planet claim flag is what blocks a second grant on a later tap.
            DataManager.Instance.receiveBox[DataManager.Instance.selectPlanetI] = true;
            DataManager.Instance.SetSaveData();

            UpdateBox();
        }
    }
    #endregion

    #region 界面显示
    /// <summary>
    /// Redraws everything that depends on the selected chapter: chapter art, highlight, drop list,
    /// box state, hero warning, and, through UpdatePropel, the suggestion button and power text. It
    /// runs again after each upgrade pop-up closes.
    /// </summary>
    public void UpdateDisplay()
    {
        for (int i = 0; i < 5; i++)
        {
            imgChapter[i].sprite = spChapter[DataManager.Instance.selectPlanetI * 5 + i];
        }

        foreach (GameObject go in gObjSelect)
        {
            go.SetActive(false);
        }
        gObjSelect[chapterIndex].SetActive(true);

        // The drop config is read with two keys: the selected chapter and that index plus one.
        StageProduce_Data data = ConfigData.Instance().levelProduceConfigData[DataManager.Instance.selectChapterI][DataManager.Instance.selectChapterI + 1]; //获取当前关卡数据

        string[] strs;
        // A chapter already passed reads produces, and one not yet passed reads produces2.
        if (DataManager.Instance.savePassChapterI >= DataManager.Instance.selectChapterI)
        {
            strs = data.produces.Split(';');
        }
        else
        {
            strs = data.produces2.Split(';');
        }

        foreach (var t in items)
        {
            t.gameObject.SetActive(false);
        }

        textItemTitle.text = LanguageManager.instance.GetString("掉落奖励");

        // Entries are separated by ';' and fields by ','. A shown entry needs exactly five fields,
        // and entries with any other count are skipped. Only the first field, the item id, is
        // used, and -1 goes to SetInit as the amount. int.Parse throws if that field is not an
        // integer.
        for (int i = 0; i < Mathf.Min(strs.Length, 5); i++) //1个必出 4个随机掉出
        {
            string[] fields = strs[i].Split(',');
            if (fields.Length != 5)
            {
                continue;
            }
            ItemIdEnum itemId = (ItemIdEnum)int.Parse(fields[0]);

            int itemMin = -1;

            items[i].gameObject.SetActive(true);
            items[i].SetInit(itemId, itemMin);

            // Once any entry at index 1 or higher is shown, the title switches to the chance-based
            // text for the rest of this call.
            if (i > 0)
            {
                textItemTitle.text = LanguageManager.instance.GetString("掉落奖励 （有几率）");
            }
        }

        #region 宝箱
        UpdateBox();
        #endregion

        #region 英雄
        // Turning the child off and back on puts it through Unity's disable and enable again.
        player[DataManager.Instance.curPlayerI].transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
        player[DataManager.Instance.curPlayerI].transform.GetChild(0).GetChild(0).gameObject.SetActive(true);

        // The warning shows while the current hero is below the level limit in its config row.
        if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level < ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit)
        {
            objRedWarning.SetActive(true);
        }
        else
        {
            objRedWarning.SetActive(false);
        }
        #endregion

        #region 推进
        UpdatePropel();
        #endregion

    }

    /// <summary>
    /// Three states. Under 15 stars shows the closed box, the stars still needed and the first
    /// button sprite; 15 stars already claimed shows the second box sprite; 15 unclaimed turns on
    /// the box animation and the second button sprite. Example: 11 stars gives 15 - 11 = 4 still
    /// needed.
    /// </summary>
    private void UpdateBox()
    {
        if (CountStar() < 15)
        {
            aniBox.enabled = false;
            imgBox.sprite = imgBoxSprite[0];
            textCue.text = string.Format(LanguageManager.instance.GetString("还差{0}颗星星即可领取奖励"), 15 - CountStar());
            textReceive.text = LanguageManager.instance.GetString("不可领取");
            boxBtnReceive.sprite = boxBtnReceiveSprite[0];
        }
        else
        {
            if (DataManager.Instance.receiveBox[DataManager.Instance.selectPlanetI])
            {
                aniBox.enabled = false;
                imgBox.sprite = imgBoxSprite[1];
                textCue.text = LanguageManager.instance.GetString("点击确定领取奖励");
                textReceive.text = LanguageManager.instance.GetString("已领取");
                boxBtnReceive.sprite = boxBtnReceiveSprite[0];
            }
            else
            {
                aniBox.enabled = true;
                imgBox.sprite = imgBoxSprite[0];
                textCue.text = LanguageManager.instance.GetString("点击确定领取奖励");
                textReceive.text = LanguageManager.instance.GetString("可领取");
                boxBtnReceive.sprite = boxBtnReceiveSprite[1];
            }
        }
    }

    /// <summary>
    /// Resets the button to plain text, then takes the first case that holds and shows that hero or
    /// pet with a matching button. The else chain follows OnClickLevelUp's order, and the playerI
    /// and petI set here are what that method acts on.
    /// </summary>
    private void UpdatePropel()
    {
        imaDiamond.SetActive(false);
        textLevelBtn.gameObject.SetActive(true);
        yjmjObj.SetActive(false);
        #region 先升级英雄
        //游玩中的英雄未满
        if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level < ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit)
        {
            ChangeRole();
            ClosePet();
            textLevelBtn.gameObject.SetActive(false);
            yjmjObj.SetActive(true);
        }
        #endregion

        #region 再获得宠物
        else if (DataManager.Instance._savePets[1].isHave == false || DataManager.Instance._savePets[2].isHave == false)
        {
            // Pet 0 is not offered for purchase here; the first unowned pet from index 1 is shown
            // with its price, and a diamond price shows the diamond icon and count in place of the
            // text.
            for (int i = 1; i < DataManager.Instance._savePets.Length; i++)
            {
                if (DataManager.Instance._savePets[i].isHave == false)
                {
                    petI = i;
                    ChangePet();
                    CloseRole();
                    LPayItem lpayItem = Payment.Instance.GetPayConfigItem(DataManager.Instance.GetPetItemId(i), 1, DealPayReason.Gift, false);
                    if (lpayItem.priceInDiamond > 0)
                    {
                        imaDiamond.SetActive(true);
                        textLevelBtn.gameObject.SetActive(false);
                        textDiamond.text = string.Format("{0}", lpayItem.priceInDiamond);
                    }
                    else
                    {
                        imaDiamond.SetActive(false);
                        textLevelBtn.text = string.Format(LanguageManager.instance.GetString("{0}元 购买"), lpayItem.priceInRMB);
                    }
                    break;
                }
            }
        }
        #endregion
        #region 宠物升级
        else if (DataManager.Instance._savePets[0].petLevel < 20 && DataManager.Instance._savePets[0].isHave
            || (DataManager.Instance._savePets[1].petLevel < 20 || DataManager.Instance._savePets[2].petLevel < 20))
        {
            // Picks the first owned pet under level 20 and shows the max-level button for it.
            for (int i = 0; i < DataManager.Instance._savePets.Length; i++)
            {
                if (DataManager.Instance._savePets[i].petLevel < 20 && DataManager.Instance._savePets[i].isHave)
                {
                    petI = i;
                    ChangePet();
                    CloseRole();
                    textLevelBtn.gameObject.SetActive(false);
                    yjmjObj.SetActive(true);
                    break;
                }
            }
        }
        #endregion

        #region 英雄购买
        else if (DataManager.Instance._savePlayers[2].isHave == false || DataManager.Instance._savePlayers[3].isHave == false
            || DataManager.Instance._savePlayers[4].isHave == false)
        {
            // Only heroes 2 to 4 are offered for purchase here; the real-money price is cast to
            // int for the label, dropping any fraction.
            for (int i = 2; i < 5; i++)
            {
                if (DataManager.Instance._savePlayers[i].isHave == false)
                {
                    playerI = i;
                    ChangeRole();
                    ClosePet();
                    textLevelBtn.text = string.Format(LanguageManager.instance.GetString("{0}元 购买"), (int)Payment.Instance.GetPayConfigItem(DataManager.Instance.GetPlayerItemId(i), 1, DealPayReason.Gift, false).priceInRMB);
                    break;
                }
            }
        }
        #endregion
        #region 英雄升级
        else if (DataManager.Instance._savePlayers[0].level < ConfigData.Instance().roleConfigData[0][DataManager.Instance._savePlayers[0].level].levelLimit
            || DataManager.Instance._savePlayers[2].level < ConfigData.Instance().roleConfigData[2][DataManager.Instance._savePlayers[2].level].levelLimit
            || DataManager.Instance._savePlayers[3].level < ConfigData.Instance().roleConfigData[3][DataManager.Instance._savePlayers[3].level].levelLimit
            || DataManager.Instance._savePlayers[4].level < ConfigData.Instance().roleConfigData[4][DataManager.Instance._savePlayers[4].level].levelLimit)
        {
            // Hero 1 is skipped, as in the check above; the first hero under its limit is shown
            // with the max-level button.
            for (int i = 0; i < 5; i++)
            {
                if (i == 1)
                {
                    continue;
                }
                else
                {
                    if (DataManager.Instance._savePlayers[i].level < ConfigData.Instance().roleConfigData[i][DataManager.Instance._savePlayers[i].level].levelLimit)
                    {
                        playerI = i;
                        ChangeRole();
                        ClosePet();
                        textLevelBtn.gameObject.SetActive(false);
                        yjmjObj.SetActive(true);
                        break;
                    }
                }
            }
        }
        #endregion
        else
        {
            // Nothing is left to suggest, so the current hero is shown again and the button gets
            // the max-level text.
            playerI = DataManager.Instance.curPlayerI;
            ChangeRole();
            ClosePet();
            textLevelBtn.text = LanguageManager.instance.GetString("已满级");
        }

        // Power shown is the current hero's, even when another hero or a pet is on display.
        curPowerNum.text = string.Format(LanguageManager.instance.GetString("当前战力：{0}"), DataManager.fighterPower[DataManager.Instance.curPlayerI]);
        recommendPowerNum.text = string.Format(LanguageManager.instance.GetString("推荐战力：{0}"), LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].RecommendPower);
    }

    /// <summary>
    /// Runs after a hero or pet is bought. It switches the button to max level, shows what was
    /// bought and stores maxAction, so the next OnClickLevelUp tap buys max level for that index.
    /// maxAction is cleared only in the pop-up's close callback after an upgrade.
    /// </summary>
    private void buyNext(bool isPlayer, int index)
    {
        imaDiamond.SetActive(false);
        textLevelBtn.gameObject.SetActive(false);
        yjmjObj.SetActive(true);
        if (isPlayer)
        {
            playerI = index;
            ChangeRole();
            ClosePet();
            maxAction = delegate
            {
                Payment.Instance.StartBuyItem(ItemIdEnum.YiJianManJi, (payResult, num, payType) =>
                {
                    if (payResult.code == PayResultCode.Success)
                    {
                        SoundManager.self.SetEffectAC(SoundManager.self.upgrade);
                        // Checked again on success, so a hero already at its limit is left as is,
                        // and maxAction then stays set.
                        if (DataManager.Instance._savePlayers[index].level < ConfigData.Instance().roleConfigData[index][DataManager.Instance._savePlayers[index].level].levelLimit)
                        {
                            DataManager.Instance._savePlayers[index].level = ConfigData.Instance().roleConfigData[index][DataManager.Instance._savePlayers[index].level].levelLimit;
                            DataManager.Instance._savePlayers[index].stageI = ConfigData.Instance().roleConfigData[index][DataManager.Instance._savePlayers[index].level].levelLimit / 5 + 1;
                            DataManager.Instance.SetSaveData();
                            DataManager.Instance.GetPower();
                            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGetNew);
                            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init(1, delegate
                            {
                                maxAction = null;
                                UpdateDisplay();
                            }, 2, index);
                        }
                    }
                }, true);
            };
        }
        else
        {
            petI = index;
            ChangePet();
            CloseRole();
            maxAction = delegate
            {
                Payment.Instance.StartBuyItem(ItemIdEnum.YiJianManJi, (payResult, num, payType) =>
                {
                    if (payResult.code == PayResultCode.Success)
                    {
                        SoundManager.self.SetEffectAC(SoundManager.self.upgrade);
                        // The pet branch writes level 20 and stage 5 without a level check.
                        DataManager.Instance._savePets[index].petLevel = 20;
                        DataManager.Instance._savePets[index].petStageI = 5;
                        DataManager.Instance.SetSaveData();
                        DataManager.Instance.GetPower();
                        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGetNew);
                        Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init((int)DataManager.PanelGetNewSort.Pet, delegate
                        {
                            maxAction = null;
                            UpdateDisplay();
                        }, 2, index);
                    }
                }, true);
            };
        }
    }

    /// <summary>
    /// Holds the start behind the levelMaxTf prompt only when all three hold: current power is
    /// below the chapter's recommended power, the current hero is below its limit, and
    /// savePassChapterI is not negative. Otherwise the game starts at once.
    /// </summary>
    private void RolePowerJudge()
    {
        int curPower = DataManager.fighterPower[DataManager.Instance.curPlayerI];
        if (curPower < LevelManger.Instance.levelInfors[DataManager.Instance.selectChapterI].RecommendPower && (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level < ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit) && DataManager.Instance.savePassChapterI >= 0)
        {
            levelMaxTf.gameObject.SetActive(true);
        }
        else
        {
            StartGame();
        }
    }
    /// <summary>
    /// updateEnargy(-1) is called first in every case. If it returns false, the PanelTanChu mode 3
    /// pop-up opens unless Version.IsApply is set, in which case the chapter still loads. The
    /// chapter loaded is selectPlanetI * 5 + chapterIndex.
    /// </summary>
    private void StartGame()
    {
        if (!EnargyManager.self.updateEnargy(-1) && !Singleton<Version>.mInstance.IsApply)
        {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>().Init(3);
        }
        else
        {
            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelChapterGoal);
            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSelectChapter);
            LevelManger.Instance.loadGameLevel(DataManager.Instance.selectPlanetI * 5 + chapterIndex);
            CloseRole();
        }
    }

    /// <summary>
    /// Buys max level for the current hero from the prompt. On success it writes level and stage
    /// the same way as OnClickLevelUp and closes the prompt; if the purchase does not succeed, the
    /// prompt stays open. The level is not checked again before writing.
    /// </summary>
    public void OnClickLevelMax()
    {
        Payment.Instance.StartBuyItem(ItemIdEnum.YiJianManJi, (payResult, num, payType) =>
        {
            if (payResult.code == PayResultCode.Success)
            {
                SoundManager.self.SetEffectAC(SoundManager.self.upgrade);
                DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit;
                DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].stageI = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit / 5 + 1;
                DataManager.Instance.SetSaveData();
                DataManager.Instance.GetPower();
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGetNew);
                Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init(1, delegate
                {
                    UpdateDisplay();
                }, 2, DataManager.Instance.curPlayerI);
                levelMaxTf.gameObject.SetActive(false);
            }
        }, true);
    }
    /// <summary>
    /// Starts without the power check, still subject to the energy check in StartGame.
    /// </summary>
    public void OnClickToStartGame()
    {
        levelMaxTf.gameObject.SetActive(false);
        StartGame();
    }
    /// <summary>
    /// Closes the prompt without starting.
    /// </summary>
    public void OnClickExitJudge()
    {
        levelMaxTf.gameObject.SetActive(false);
    }

    private void SetMiddleDown()
    {
        // middleDown (declared at the end of the class) is shown only when isCanChapterBuy is set.
        middleDown.SetActive(DataManager.Instance.isCanChapterBuy);
    }
    #endregion

    /// <summary>
    /// Serializable, so each planet's reward list can be filled in the Unity inspector.
    /// </summary>
    [Serializable]
    public class BoxItem
    {
        public CostItemNum[] reward;
    }

    public GameObject middleDown;
}
