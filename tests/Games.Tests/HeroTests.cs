/*
 * xUnit tests that drive the hero side of the game through the Game and Host helpers. Each test
 * builds a fresh scene, taps buttons, lets frames or seconds pass, and then checks save data in
 * DataManager, currency counts and which panels are open. The static properties read live state on
 * every access, so Cur and Model always follow DataManager.curPlayerI as browsing changes it. Hero
 * opens the hero screen from the main menu after an optional setup, and Weapons and Skills build
 * on it with one more tap. Paid paths succeed only after LPayCenter.SetAnswerForTest(Success);
 * taps made before that call are expected to grant nothing.
 */
using System;
using LSDK;
using UnityEngine;
using Xunit;

// The hero side: select stage, hero screen, in-game hero upgrade, weapons and skills.
public class HeroTests
{
    /// <summary>
    /// Shorthand for the game's DataManager; every test reads and edits save state through it.
    /// </summary>
    static DataManager D => Game.Data;
    /// <summary>
    /// Save record of the hero currently shown. It is looked up again on each access, so after
    /// btnNext or a direct change of curPlayerI it refers to a different hero.
    /// </summary>
    static SavePlayer Cur => D._savePlayers[D.curPlayerI];
    static PanelSelectAoteman Sel => Game.Panel<PanelSelectAoteman>(EnumUIType.PanelSelectAoteman);
    static PanelIsBuy IsBuy => Game.Panel<PanelIsBuy>(EnumUIType.PanelIsBuy);
    /// <summary>
    /// Stage model of the current hero, indexed the same way as Cur.
    /// </summary>
    static UIRole Model => SelectManager.self.uiPlayers[D.curPlayerI];
    /// <summary>
    /// Title text of the pop-up, or null when it is closed. This lets a test check both which
    /// shortage pop-up appeared and that none did.
    /// </summary>
    static string PopUp => Game.IsOpen(EnumUIType.PanelTanChu) ? Game.Panel<PanelTanChu>(EnumUIType.PanelTanChu).textTitle.text : null;

    /// <summary>
    /// Text of the newest word tip, taken from the last ShowWordTips under the tips panel. With no
    /// tip shown the index becomes -1 and the lookup throws.
    /// </summary>
    static string LastTip()
    {
        ShowWordTips[] tips = D.panelShowTips.GetComponentsInChildren<ShowWordTips>();
        return tips[tips.Length - 1].wordTip.text;
    }

    // The hero screen reached from the start (main menu, then its start button); setup runs before it opens.
    static BtnControlSelectAoteman Hero(Action setup = null)
    {
        Game.NewScene(start: true);
        Host.Seconds(3);
        ShowGiftBox.self = new ShowGiftBox(); // its once-a-session offer starts afresh
        // Setup runs once the scene is up but before the start tap. Save values it sets (chapter,
        // level, last role, flags) are therefore already in place when the hero screen reads them
        // on opening.
        if (setup != null)
        {
            setup();
        }
        Game.Tap(Game.Panel<BtnControlMain>(EnumUIType.PanelMain).btnStart, 5);
        return Game.Panel<BtnControlSelectAoteman>(EnumUIType.PanelSelectAoteman);
    }

    /// <summary>
    /// Weapons screen of the hero the hero screen opens on. Setup is passed through to Hero, so
    /// save edits land before either screen opens.
    /// </summary>
    static PanelWeapon Weapons(Action setup = null)
    {
        Game.Tap(Hero(setup).btnWeapon, 3);
        return Game.Panel<PanelWeapon>(EnumUIType.PanelWeapon);
    }

    /// <summary>
    /// Skills screen, reached the same way but with no setup.
    /// </summary>
    static PanelSkill Skills()
    {
        Game.Tap(Hero().btnSkill, 3);
        return Game.Panel<PanelSkill>(EnumUIType.PanelSkill);
    }

    /// <summary>
    /// The model on the stage belongs to the current hero. btnNext hides it and shows the next
    /// hero's model under allRole, and showRoleAppear runs its callback within one frame.
    /// </summary>
    [Fact]
    public void HeroModelStandsOnStageAndSwapsWhenBrowsing()
    {
        var c = Hero();
        UIRole first = Model;
        Assert.True(first.gameObject.activeSelf && SelectManager.self.cameraTf.gameObject.activeSelf);
        Game.Tap(c.btnNext);
        Assert.False(first.gameObject.activeSelf);
        Assert.True(Model.gameObject.activeSelf);
        Assert.Equal(SelectManager.self.allRole, Model.transform.parent);
        bool appeared = false;
        Model.showRoleAppear(() => appeared = true);
        Host.Frame();
        Assert.True(appeared);
    }

    /// <summary>
    /// Seeding Random with 0 before each tap fixes which show-off is picked, so both taps give the
    /// ShowTime state and its first voice clip. The played list holds that clip once after the
    /// first tap and twice after the second.
    /// </summary>
    [Fact]
    public void ShowTimePlaysItsVoiceOnce()
    {
        Hero();
        Host.Seconds(1); // the first visit's entry
        UnityEngine.Random.InitState(0);
        Sel.slideEventTrigger.PointClick(null);
        Host.Frames(5);
        Assert.True(Model.curAnimatorStateInfo.IsName("ShowTime"));
        Assert.Equal(SoundManager.self.ef_AtmShowTime[0], SoundManager.self.speakAS.clip);
        Assert.Single(SoundManager.self.speakAS.played, SoundManager.self.ef_AtmShowTime[0]);
        Host.Seconds(1); // the show-off ends in Idle, where the next tap shows off again with its voice
        UnityEngine.Random.InitState(0);
        Sel.slideEventTrigger.PointClick(null);
        Host.Frame();
        Assert.Equal(2, SoundManager.self.speakAS.played.FindAll(a => a == SoundManager.self.ef_AtmShowTime[0]).Count);
    }

    /// <summary>
    /// Two btnNext taps reach a hero whose entry runs with its own camera. While AnimaPlayStopBtn
    /// is set, btnBack does not leave the screen. Three seconds later the flag is clear and both
    /// the stage camera and AnimatorHide are back.
    /// </summary>
    [Fact]
    public void EntryCinematicBlocksButtonsUntilItsCameraEnds()
    {
        var c = Hero();
        Game.Tap(c.btnNext);
        Game.Tap(c.btnNext);
        Assert.True(GameManager.Instance.AnimaPlayStopBtn && Model.selfCameraTf.gameObject.activeSelf);
        Assert.False(Sel.AnimatorHide.gameObject.activeSelf);
        Game.Tap(c.btnBack);
        Assert.True(Game.IsOpen(EnumUIType.PanelSelectAoteman));
        Host.Seconds(3);
        Assert.False(GameManager.Instance.AnimaPlayStopBtn || Model.selfCameraTf.gameObject.activeSelf);
        Assert.True(SelectManager.self.cameraTf.gameObject.activeSelf && Sel.AnimatorHide.gameObject.activeSelf);
    }

    /// <summary>
    /// btnStart opens the pet screen with Top directly above it and the gift bundle above both.
    /// After the bundle closes, the pet shows its small form, switches to its big form two seconds
    /// later, and is small again after btnBack.
    /// </summary>
    [Fact]
    public void PetTurnsBigOnceAndSmallAgainOnLeave()
    {
        Game.Tap(Hero().btnStart);
        PanelGift gift = Game.Panel<PanelGift>(EnumUIType.PanelGift);
        int screen = Game.Panel<PanelSelectPet>(EnumUIType.PanelSelectPet).transform.GetSiblingIndex();
        Assert.Equal(screen + 1, UIManager.Instance.GetUIObject(EnumUIType.Top).transform.GetSiblingIndex()); // the top bar over the screen
        Assert.True(gift.transform.GetSiblingIndex() > screen + 1); // the bundle over both
        Game.Tap(gift.btnClose[0], 10);
        UIRole pet = SelectManager.self.uiPets[D.curPetI];
        Assert.True(pet.objPetQ.activeSelf);
        Host.Seconds(2);
        Assert.True(pet.objPetBig.activeSelf && !pet.objPetQ.activeSelf);
        Game.Tap(Game.Panel<BtnControlSelectPet>(EnumUIType.PanelSelectPet).btnBack, 3);
        Assert.True(pet.objPetQ.activeSelf && !pet.objPetBig.activeSelf);
    }

    /// <summary>
    /// Three first visits, each on a rebuilt scene so they share no panels. The default save gives
    /// the start button a finger tip and no gift. savePassChapterI 2 opens the tutorial and no
    /// gift. savePassChapterI 0 opens the gift panel with kind 5.
    /// </summary>
    [Fact]
    public void FirstVisitShowsStartFingerTutorialOrGiftBox()
    {
        Hero();
        Assert.NotNull(Sel.tipInfoStart.FingerParent.GetComponentInChildren<FingerTip>());
        Assert.False(Game.IsOpen(EnumUIType.PanelGift));
        Hero(() => D.savePassChapterI = 2);
        Assert.True(Game.IsOpen(EnumUIType.PanelTutorial) && !Game.IsOpen(EnumUIType.PanelGift));
        Hero(() => D.savePassChapterI = 0);
        Assert.Equal(5, Game.Panel<PanelGift>(EnumUIType.PanelGift).kind);
    }

    /// <summary>
    /// lastSelectRole picks the opening hero, 2 here. Moving on to hero 3 and leaving stores 3. In
    /// two-role mode with isTeachLevelUp set, the screen opens on hero 3.
    /// </summary>
    [Fact]
    public void OpensOnLastHeroOrFirstUnownedInTwoRoleMode()
    {
        var c = Hero(() => D.lastSelectRole = 2);
        Assert.Equal(2, D.curPlayerI);
        Game.Tap(c.btnNext);
        Game.Tap(c.btnBack);
        Assert.Equal(3, D.lastSelectRole);
        Hero(() => { D.isTwoRoleChoose = true; D.isTeachLevelUp = true; });
        Assert.Equal(3, D.curPlayerI);
    }

    /// <summary>
    /// The index wraps: btnBefore from 0 gives 4, and btnNext from 4 gives 0. A swipe of -60 on
    /// slideEventTrigger moves forward to 1. Once Version.Instance.IsApply is set, btnNext leaves
    /// the index at 1.
    /// </summary>
    [Fact]
    public void BrowsingWrapsAroundFiveHeroesUnlessReviewBuild()
    {
        var c = Hero();
        Game.Tap(c.btnBefore);
        Assert.Equal(4, D.curPlayerI);
        Game.Tap(c.btnNext);
        Assert.Equal(0, D.curPlayerI);
        FirstScene.Swipe("slideEventTrigger", -60);
        Host.Frame();
        Assert.Equal(1, D.curPlayerI);
        Version.Instance.IsApply = true;
        Game.Tap(c.btnNext);
        Assert.Equal(1, D.curPlayerI);
    }

    /// <summary>
    /// The hero starts in ComeIn on the first visit and has left it eleven seconds later. In the
    /// upgrade view a tap keeps the model in OnlyIdle instead of a show-off.
    /// </summary>
    [Fact]
    public void TapOnHeroShowsOffFromIdleButNotInUpgradeView()
    {
        var c = Hero();
        Assert.Equal(UiPlayerState.ComeIn, Model.playerStateEnum); // the first visit's entry
        Host.Seconds(11); // the entry, then FirstScene's idle time
        Assert.NotEqual(UiPlayerState.ComeIn, Model.playerStateEnum);
        Game.Tap(c.btnNext);
        Game.Tap(c.btnBefore, 21); // the hero comes in again and then stands in Idle, where a tap shows it off
        Sel.slideEventTrigger.PointClick(null);
        Host.Frame();
        Assert.NotEqual(UiPlayerState.ComeIn, Model.playerStateEnum);
        Game.Tap(c.btnLevelUp, 3);
        Sel.slideEventTrigger.PointClick(null);
        Host.Frame();
        Assert.Equal(UiPlayerState.OnlyIdle, Model.playerStateEnum);
        Game.Tap(c.btnBack);
        Game.Tap(c.btnBefore, 21); // hero 4 flies up, flies and lands, then stands in Idle again
        Model.isCameraMoveWithSelf = true; // with the camera turning to follow
        Model.GoalvRotate = new Vector3(0, 90, 0);
        Model.moveSpeed = 1;
        // Seed 1 makes this tap pick FlyUp. With the camera following and a goal yaw of 90, ten
        // frames are expected to turn the ground camera's yaw into the range 20 to 90.
        UnityEngine.Random.InitState(1);
        Sel.slideEventTrigger.PointClick(null);
        Host.Frame();
        Assert.Equal(UiPlayerState.FlyUp, Model.playerStateEnum);
        Host.Frames(10);
        Assert.InRange(SelectGroundCamera.Instance.myTF.eulerAngles.y, 20f, 90f);
        Host.Seconds(3);
        Assert.Equal("Idle", Model.myAnimator.StateName);
    }

    /// <summary>
    /// For hero 1, which is not owned, start shows the not-bought tip and the index is expected
    /// back at 0. In two-role mode the same tap opens the buy prompt instead. Only hero 0, which is
    /// owned, gets through to the pet screen.
    /// </summary>
    [Fact]
    public void StartOpensPetScreenOnlyWithOwnedHero()
    {
        var c = Hero();
        Game.Tap(c.btnNext);
        Game.Tap(c.btnStart);
        Assert.Equal(0, D.curPlayerI);
        Assert.Equal("当前角色尚未购买！", LastTip());
        D.isTwoRoleChoose = true;
        Game.Tap(c.btnNext);
        Game.Tap(c.btnStart);
        Assert.True(IsBuy.objTips.activeSelf);
        Game.Tap(IsBuy.btnCancel);
        Game.Tap(c.btnBefore);
        Game.Tap(c.btnStart);
        Assert.False(Game.IsOpen(EnumUIType.PanelSelectAoteman));
        Assert.True(Game.IsOpen(EnumUIType.PanelSelectPet));
    }

    /// <summary>
    /// With no pay answer set, btnBuy plus confirm grants nothing and leaves gold at 1000. After a
    /// Success answer, btnBuy2 plus confirm grants the hero, shows the upgrade content and opens
    /// PanelGetNew.
    /// </summary>
    [Fact]
    public void HeroForMoneyIsGrantedOnlyWhenPaid()
    {
        var c = Hero();
        Game.Tap(c.btnNext);
        Game.Tap(c.btnLevelUp);
        Game.Tap(c.btnBuy);
        Game.Tap(IsBuy.btnSure);
        Assert.False(Cur.isHave);
        Assert.Equal(1000, Game.Count(ItemIdEnum.JinBi));
        LPayCenter.SetAnswerForTest(PayResultCode.Success);
        Game.Tap(c.btnBuy2);
        Game.Tap(IsBuy.btnSure);
        Assert.True(Cur.isHave && Sel.upGradeContent.gameObject.activeSelf);
        Assert.True(Game.IsOpen(EnumUIType.PanelGetNew));
    }

    /// <summary>
    /// Gold is traced through two steps: 1000 at the start, level 1 to 2 costs 300 (leaving 700),
    /// and level 2 to 3 costs 500 (leaving 200). Top shows coins, diamonds 50 and energy 20/20, and
    /// refreshes when CurEnargy becomes 5.
    /// </summary>
    [Fact]
    public void LevelUpSpendsGoldOpensUpgradeViewAndEndsTutorialAtThree()
    {
        var c = Hero(() => D.savePassChapterI = 2);
        TopCompent top = Game.Panel<TopCompent>(EnumUIType.Top);
        Assert.Equal(("1000", "50", "20/20"), (top.coinsTX.text, top.diamondTX.text, top.enargyTX.text));
        Assert.Equal("PanelSelectAoteman", UIManager.Instance.beforePanelName); // before the tutorial mask, not Top
        Game.Tap(c.btnLevelUp, 10);
        Assert.Equal(2, Cur.level);
        Assert.Equal((700, "700"), (Game.Count(ItemIdEnum.JinBi), top.coinsTX.text));
        EnargyManager.self.CurEnargy = 5;
        Assert.Equal("5/20", top.enargyTX.text);
        Assert.True(Sel.panelAotemanUpdate.gameObject.activeSelf && c.btnLevelUp2.gameObject.activeSelf);
        Assert.Equal("角色升级", Sel.textTitle.text);
        // Reaching level 3 sets isTeachLevelUp and closes the tutorial.
        Game.Tap(c.btnLevelUp2, 15);
        Assert.Equal(3, Cur.level);
        Assert.Equal(200, Game.Count(ItemIdEnum.JinBi));
        Assert.True(D.isTeachLevelUp && !Game.IsOpen(EnumUIType.PanelTutorial));
        Game.Tap(c.btnBack); // out of the view, on to a hero not owned: the view's buttons are hidden with it
        Game.Tap(c.btnNext);
        Game.Set(ItemIdEnum.JinBi, 1000);
        // On a hero the player does not own, btnLevelUp2 changes neither the level nor the gold.
        Game.Tap(c.btnLevelUp2);
        Assert.Equal((1, 1000), (Cur.level, Game.Count(ItemIdEnum.JinBi)));
    }

    /// <summary>
    /// Level 4 to 5 is an advance that costs the 5 crystals set here and moves stageI to 2.
    /// </summary>
    [Fact]
    public void AdvanceSpendsCrystalsOrFiftyDiamondsEachWhenShort()
    {
        var c = Hero(() => D._savePlayers[0].level = 4);
        Game.Set(ItemIdEnum.AoTeShuiJing, 5);
        Hero_Data advance = ConfigData.Instance().roleConfigData[0][4];
        // The patch goes on the shared config entry, so it is set back to 0 right after the tap to
        // keep later code from paying the extra 100 gold.
        advance.costCoin = 100; // an advance that costs gold as well
        Game.Tap(c.btnLevelUp);
        advance.costCoin = 0;
        Assert.Equal(900, Game.Count(ItemIdEnum.JinBi));
        Assert.Equal(5, Cur.level);
        Assert.Equal(2, Cur.stageI);
        Assert.Equal(0, Game.Count(ItemIdEnum.AoTeShuiJing));
        Assert.True(Game.IsOpen(EnumUIType.PanelGetNew));
        // At level 9 with 4 crystals, the advance needs 10. The 6 missing crystals cost 50
        // diamonds each, so 500 - 300 leaves 200.
        Cur.level = 9;
        Game.Set(ItemIdEnum.ZuanShi, 500);
        Game.Set(ItemIdEnum.AoTeShuiJing, 4);
        Game.Tap(c.btnLevelUp);
        Assert.Equal("奥特水晶不足", PopUp);
        Game.Tap(Game.Panel<PanelTanChu>(EnumUIType.PanelTanChu).btnBuyCoin);
        Assert.Equal(10, Cur.level);
        Assert.Equal(500 - (10 - 4) * 50, Game.Count(ItemIdEnum.ZuanShi));
        // At level 14 with 4 crystals, 15 are needed, so 11 are missing and cost 550. The 200
        // diamonds fall short: the first buy tap, with no pay answer, does nothing. The paid one
        // adds 715 before spending, so 200 + 715 - 550 = 365.
        Cur.level = 14;
        Game.Set(ItemIdEnum.AoTeShuiJing, 4);
        Game.Tap(c.btnLevelUp);
        Game.Tap(Game.Panel<PanelTanChu>(EnumUIType.PanelTanChu).btnBuyCoin);
        LPayCenter.SetAnswerForTest(PayResultCode.Success);
        Game.Tap(Game.Panel<PanelTanChu>(EnumUIType.PanelTanChu).btnBuyCoin);
        Assert.Equal(15, Cur.level);
        Assert.Equal(200 + 715 - (15 - 4) * 50, Game.Count(ItemIdEnum.ZuanShi));
    }

    [Fact]
    public void ShortGoldOrDiamondsOpensPopUpAndPaidTopUpLevelsUp()
    {
        // At level 18 the default 50 diamonds are too few, so the diamond pop-up opens and the
        // level stays. Back closes it before the next case.
        var c = Hero(() => D._savePlayers[0].level = 18);
        Game.Tap(c.btnLevelUp);
        Assert.Equal("钻石不足", PopUp);
        Assert.Equal(18, Cur.level);
        Game.Tap(Game.Panel<PanelTanChu>(EnumUIType.PanelTanChu).btnBack);
        Cur.level = 1;
        // With 50 gold, level 1 to 2 fails and the gold pop-up opens. Its paid top-up adds 65000
        // and then spends the 300, so 50 + 65000 - 300 = 64750.
        Game.Set(ItemIdEnum.JinBi, 50);
        Game.Tap(c.btnLevelUp);
        Assert.Equal("金币不足", PopUp);
        LPayCenter.SetAnswerForTest(PayResultCode.Success);
        Game.Tap(Game.Panel<PanelTanChu>(EnumUIType.PanelTanChu).btnBuyCoin);
        Assert.Equal(2, Cur.level);
        Assert.Equal(65050 - 300, Game.Count(ItemIdEnum.JinBi));
    }

    /// <summary>
    /// Level 20 is the cap. maxContent shows, and btnIsMax changes neither level nor gold and opens
    /// no pop-up.
    /// </summary>
    [Fact]
    public void LevelUpAtCapChangesNothing()
    {
        var c = Hero(() => D._savePlayers[0].level = 20);
        Assert.True(Sel.maxContent.gameObject.activeSelf);
        Game.Tap(c.btnIsMax);
        Assert.Equal(20, Cur.level);
        Assert.Equal(1000, Game.Count(ItemIdEnum.JinBi));
        Assert.Null(PopUp);
    }

    /// <summary>
    /// Without a pay answer one-tap max leaves level 1 and opens nothing. When paid, it sets level
    /// 20 and stageI 5 and opens PanelGetNew.
    /// </summary>
    [Fact]
    public void OneTapMaxGrantsTheCapOnlyWhenPaid()
    {
        var c = Hero();
        Game.Tap(c.btnLevel_Max);
        Assert.Equal(1, Cur.level);
        Assert.False(Game.IsOpen(EnumUIType.PanelGetNew));
        LPayCenter.SetAnswerForTest(PayResultCode.Success);
        Game.Tap(c.btnLevel_Max);
        Assert.Equal(20, Cur.level);
        Assert.Equal(5, Cur.stageI);
        Assert.True(Game.IsOpen(EnumUIType.PanelGetNew));
    }

    /// <summary>
    /// In the upgrade view, the first btnLevelMax is unpaid and leaves level 2. After the paid one
    /// and closing PanelGetNew, the fifth star is lit and the view's level-up button is hidden.
    /// </summary>
    [Fact]
    public void OneTapMaxInUpgradeViewLightsTheStars()
    {
        var c = Hero();
        Game.Tap(c.btnLevelUp, 10);
        Game.Tap(c.btnLevelMax);
        Assert.Equal(2, Cur.level);
        LPayCenter.SetAnswerForTest(PayResultCode.Success);
        Game.Tap(c.btnLevelMax);
        Assert.Equal(20, Cur.level);
        Game.Tap(Game.Panel<PanelGetNew>(EnumUIType.PanelGetNew).btnClose, 40);
        Assert.True(Sel.panelAotemanUpdate.prosperity.stars[4].activeSelf);
        Assert.False(Sel.panelAotemanUpdate.btnLevelUp.gameObject.activeSelf);
    }

    /// <summary>
    /// The two tabs show either the team or the prosperity part of the upgrade view, never both.
    /// </summary>
    [Fact]
    public void SubTabsSwitchBetweenStarsAndTeam()
    {
        var c = Hero();
        Game.Tap(c.btnLevelUp, 10);
        PanelAotemanUpdate u = Sel.panelAotemanUpdate;
        Game.Tap(c.togTeam);
        Assert.True(u.team.gameObject.activeSelf && !u.prosperity.gameObject.activeSelf);
        Game.Tap(c.togProseprity);
        Assert.True(!u.team.gameObject.activeSelf && u.prosperity.gameObject.activeSelf);
    }

    /// <summary>
    /// At level 4 the screen shows the advance label and a crystal cost of 5. Heroes 1 and 2, which
    /// are not owned, show buy content with prices 30 and 20. After advancing to 5, the upgrade
    /// view shows the level-up label again.
    /// </summary>
    [Fact]
    public void DisplayShowsCostPriceAndLevel()
    {
        var c = Hero(() => D._savePlayers[0].level = 4);
        Assert.Equal("等级:4", Sel.textLevel[0].text);
        Assert.Equal("进 阶", Sel.textLevelUp.text);
        Assert.Equal("5", Sel.textCryStal.text);
        Game.Tap(c.btnNext);
        Assert.True(Sel.buyContent.gameObject.activeSelf);
        Assert.Equal("30 元", Sel.textRMBBuy[0].text);
        Game.Tap(c.btnNext);
        Assert.Equal("20 元", Sel.textRMBBuy[0].text);
        Game.Tap(c.btnBefore);
        Game.Tap(c.btnBefore);
        Game.Set(ItemIdEnum.AoTeShuiJing, 5);
        Game.Tap(c.btnLevelUp, 20);
        Assert.Equal("等级:5", Sel.panelAotemanUpdate.textLevel.text);
        Assert.Equal("升 级", Sel.panelAotemanUpdate.textLevelUp.text);
    }

    /// <summary>
    /// The first btnBack closes only the upgrade view and restores the screen title. The second
    /// leaves for the main menu, closing Top and turning off the stage camera.
    /// </summary>
    [Fact]
    public void BackLeavesUpgradeViewThenTheScreen()
    {
        var c = Hero();
        Game.Tap(c.btnLevelUp, 10);
        Game.Tap(c.btnBack);
        Assert.False(Sel.panelAotemanUpdate.gameObject.activeSelf);
        Assert.Equal("选择奥特曼", Sel.textTitle.text);
        Game.Tap(c.btnBack);
        Assert.False(Game.IsOpen(EnumUIType.PanelSelectAoteman) || Game.IsOpen(EnumUIType.Top));
        Assert.True(Game.IsOpen(EnumUIType.PanelMain));
        Assert.False(SelectManager.self.cameraTf.gameObject.activeSelf);
    }

    /// <summary>
    /// Escape closes only the topmost draw panel, so the hero screen stays open underneath.
    /// </summary>
    [Fact]
    public void BackKeyClosesDrawAndLeavesHeroScreen()
    {
        Game.Tap(Hero().btnDraw);
        Game.Key(KeyCode.Escape);
        Assert.False(Game.IsOpen(EnumUIType.PanelDraw));
        Assert.True(Game.IsOpen(EnumUIType.PanelSelectAoteman));
    }

    /// <summary>
    /// Each button is tapped in turn without closing the panel before it, so each panel is expected
    /// to open over the others.
    /// </summary>
    [Fact]
    public void ButtonsOpenTheOtherHeroScreens()
    {
        var c = Hero();
        var opens = new (Component, EnumUIType)[]
        {
            (c.btnDraw, EnumUIType.PanelDraw), (c.btnAchievement, EnumUIType.PanelAchieve),
            (c.btnMonth.transform, EnumUIType.MonthlyPackage), (c.btnVip, EnumUIType.PanelGift),
            (Game.Panel<TopCompent>(EnumUIType.Top).btnShop, EnumUIType.PanelShop),
        };
        foreach (var (button, panel) in opens)
        {
            Game.Tap(button);
            Assert.True(Game.IsOpen(panel));
        }
        // The holy-weapon button replaces the hero screen with the weapon panel showing its buy
        // button. Its holy button opens PanelHoly with SelectManager on page 1.
        Game.Tap(c.btnWeaponHoly);
        Assert.False(Game.IsOpen(EnumUIType.PanelSelectAoteman));
        Assert.True(Game.Panel<PanelWeapon>(EnumUIType.PanelWeapon).btnBuy.gameObject.activeSelf);
        Game.Tap(Game.Panel<PanelWeapon>(EnumUIType.PanelWeapon).btnClose);
        Game.Tap(Game.Panel<BtnControlSelectAoteman>(EnumUIType.PanelSelectAoteman).btnHoly);
        Assert.True(Game.IsOpen(EnumUIType.PanelHoly));
        Assert.Equal(1, SelectManager.self.nowPage);
    }

    /// <summary>
    /// One video adds 15 diamonds (50 to 65). Once curAppointPanelShowCnt reaches
    /// appointVideoCntConfig, another tap gives nothing and shows the localized DayCntNotEnough
    /// tip.
    /// </summary>
    [Fact]
    public void AppointVideoRewardsDiamondsUpToTheDailyLimit()
    {
        var c = Hero();
        Game.Tap(c.btnAppointVideo);
        Assert.Equal(65, Game.Count(ItemIdEnum.ZuanShi));
        Assert.True(Game.IsOpen(EnumUIType.PanelGetNew));
        D.curAppointPanelShowCnt = D.appointVideoCntConfig;
        Game.Tap(c.btnAppointVideo);
        Assert.Equal(65, Game.Count(ItemIdEnum.ZuanShi));
        Assert.Equal(LanguageManager.instance.GetString("DayCntNotEnough"), LastTip());
    }

    /// <summary>
    /// The in-game upgrade panel charges the same 300 gold for level 1 to 2. Its max button does
    /// nothing until a Success pay answer is set, then sets level 20, shows objMax and hides
    /// level-up.
    /// </summary>
    [Fact]
    public void InGameUpgradeLevelsUpAndMaxesOnlyWhenPaid()
    {
        Game.NewScene();
        var u = Game.Open<PanelOfUpdate>(EnumUIType.PanelAotemanUpdate2);
        Game.Tap(u.btnLevelUp);
        Assert.Equal(2, Cur.level);
        Assert.Equal(700, Game.Count(ItemIdEnum.JinBi));
        Game.Tap(u.btnLevelMax);
        Assert.Equal(2, Cur.level);
        LPayCenter.SetAnswerForTest(PayResultCode.Success);
        Game.Tap(u.btnLevelMax);
        Assert.Equal(20, Cur.level);
        Assert.True(u.objMax.activeSelf && !u.btnLevelUp.gameObject.activeSelf);
    }

    /// <summary>
    /// From level 9 with 4 crystals and no gold, the diamond buy covers the 6 missing crystals (500
    /// - 300). The next level then needs gold, so the gold pop-up opens and the level stays 10.
    /// </summary>
    [Fact]
    public void InGameUpgradeBuysShortCrystalsOpensGoldPopUpAndOffersUnownedHero()
    {
        Game.NewScene();
        Game.Set(ItemIdEnum.JinBi, 0);
        Game.Set(ItemIdEnum.ZuanShi, 500);
        Game.Set(ItemIdEnum.AoTeShuiJing, 4);
        Cur.level = 9;
        var u = Game.Open<PanelOfUpdate>(EnumUIType.PanelAotemanUpdate2);
        Game.Tap(u.btnLevelUp);
        Game.Tap(Game.Panel<PanelTanChu>(EnumUIType.PanelTanChu).btnBuyCoin);
        Assert.Equal(500 - (10 - 4) * 50, Game.Count(ItemIdEnum.ZuanShi));
        Game.Tap(Game.Panel<PanelGetNew>(EnumUIType.PanelGetNew).btnClose);
        Game.Tap(u.btnLevelUp);
        Assert.Equal("金币不足", PopUp);
        Assert.Equal(10, Cur.level);
        Game.Tap(Game.Panel<PanelTanChu>(EnumUIType.PanelTanChu).btnBack);
        // Switching to hero 1, which is not owned, makes the max button offer the hero for sale.
        D.curPlayerI = 1;
        Game.Tap(u.btnLevelMax);
        Assert.True(Game.IsOpen(EnumUIType.PanelIsBuy));
    }

    /// <summary>
    /// The in-game advance also spends the patched 100 gold (1000 to 900), with the config set back
    /// to 0 afterwards.
    /// </summary>
    [Fact]
    public void InGameAdvanceSpendsItsGoldAndAfterATopUpOnlyTheMissingCrystals()
    {
        Game.NewScene();
        Cur.level = 4;
        Game.Set(ItemIdEnum.AoTeShuiJing, 5);
        Hero_Data advance = ConfigData.Instance().roleConfigData[0][4];
        advance.costCoin = 100; // an advance that costs gold as well
        Game.Tap(Game.Open<PanelOfUpdate>(EnumUIType.PanelAotemanUpdate2).btnLevelUp);
        advance.costCoin = 0;
        Assert.Equal(900, Game.Count(ItemIdEnum.JinBi));
        UIManager.Instance.CloseUI(EnumUIType.PanelAotemanUpdate2);
        Cur.level = 9;
        Game.Set(ItemIdEnum.ZuanShi, 100);
        Game.Set(ItemIdEnum.AoTeShuiJing, 4);
        // With 100 diamonds, 6 missing crystals (300) are short. The unpaid buy tap does nothing,
        // and the paid one gives 100 + 715 - 300 = 515.
        Game.Tap(Game.Open<PanelOfUpdate>(EnumUIType.PanelAotemanUpdate2).btnLevelUp);
        Game.Tap(Game.Panel<PanelTanChu>(EnumUIType.PanelTanChu).btnBuyCoin);
        LPayCenter.SetAnswerForTest(PayResultCode.Success);
        Game.Tap(Game.Panel<PanelTanChu>(EnumUIType.PanelTanChu).btnBuyCoin);
        Assert.Equal(10, Cur.level);
        Assert.Equal(100 + 715 - (10 - 4) * 50, Game.Count(ItemIdEnum.ZuanShi));
    }

    /// <summary>
    /// In-game scene. The first back returns to the revive view.
    /// </summary>
    [Fact]
    public void LeavingInGameUpgradeReturnsToDeathFreeReviveOrFailure()
    {
        Game.NewScene(true);
        GamePanel game = Game.Open<GamePanel>(EnumUIType.GamePanel);
        Game.Tap(Game.Open<PanelOfUpdate>(EnumUIType.PanelAotemanUpdate2).btnBack);
        Assert.False(Game.IsOpen(EnumUIType.PanelAotemanUpdate2));
        Assert.True(game.tfRevive.gameObject.activeSelf);
        // The second open shows the tutorial, and levelling up closes it. Back then clears
        // isNoDead, hides revive and writes the cleared flag into the JSON under PlayerPrefs
        // SaveData.
        PanelOfUpdate u = Game.Open<PanelOfUpdate>(EnumUIType.PanelAotemanUpdate2);
        Assert.True(Game.IsOpen(EnumUIType.PanelTutorial));
        Game.Tap(u.btnLevelUp);
        Assert.False(Game.IsOpen(EnumUIType.PanelTutorial));
        Game.Tap(u.btnBack);
        Assert.False(D.isNoDead || game.tfRevive.gameObject.activeSelf);
        Assert.Contains("\"isNoDead\":false", PlayerPrefs.GetString("SaveData"));
        // Opening the hero view from the failure panel shrinks that panel to zero scale, and back
        // restores it to one.
        PanelFailure failure = Game.Open<PanelFailure>(EnumUIType.PanelFailure);
        Game.Tap(failure.btnHero);
        Assert.Equal(Vector3.zero, failure.transform.localScale);
        Game.Tap(Game.Panel<PanelOfUpdate>(EnumUIType.PanelAotemanUpdate2).btnBack);
        Assert.Equal(Vector3.one, failure.transform.localScale);
    }

    /// <summary>
    /// Selecting weapon 1, which is not owned, keeps weapon 0 equipped and shows the buy button.
    /// btnAfter to weapon 2, owned through setup, equips it and moves the tick.
    /// </summary>
    [Fact]
    public void ViewingAnOwnedWeaponEquipsIt()
    {
        PanelWeapon w = Weapons(() => D._savePlayers[0].saveWeapons[2].isHave = true);
        Game.Tap(w.btnWeapon[1]);
        Assert.Equal(0, Cur.weaponI);
        Assert.True(w.btnBuy.gameObject.activeSelf);
        Game.Tap(w.btnAfter);
        Assert.Equal(2, Cur.weaponI);
        Assert.True(w.gObjTick[2].activeSelf && !w.gObjTick[0].activeSelf);
    }

    /// <summary>
    /// Weapon 1 costs 600 gold (1000 to 400). Weapon 2 costs diamonds beyond the 50 held, so the
    /// pop-up opens and nothing is granted.
    /// </summary>
    [Fact]
    public void WeaponIsBoughtWithGoldOrDiamondsOrPopUpWhenShort()
    {
        PanelWeapon w = Weapons();
        Game.Tap(w.btnWeapon[1]);
        Game.Tap(w.btnBuy);
        Assert.True(Cur.saveWeapons[1].isHave);
        Assert.Equal(400, Game.Count(ItemIdEnum.JinBi));
        Assert.True(Game.IsOpen(EnumUIType.PanelGetNew));
        Game.Tap(w.btnWeapon[2]);
        Game.Tap(w.btnBuy);
        Assert.Equal("钻石不足", PopUp);
        Assert.False(Cur.saveWeapons[2].isHave);
    }

    /// <summary>
    /// On a hero the player does not own, weapon level-up offers the hero instead, and weapon 0
    /// stays at level 1.
    /// </summary>
    [Fact]
    public void WeaponOfUnownedHeroOffersTheHero()
    {
        var c = Hero();
        Game.Tap(c.btnNext);
        Game.Tap(c.btnWeapon);
        Game.Tap(Game.Panel<PanelWeapon>(EnumUIType.PanelWeapon).btnLevelUp);
        Assert.True(Game.IsOpen(EnumUIType.PanelIsBuy));
        Assert.Equal(1, Cur.saveWeapons[0].weaponLevel);
    }

    /// <summary>
    /// Level 1 to 2 costs 800 gold (1000 to 200), which leaves too little for the next step.
    /// </summary>
    [Fact]
    public void WeaponUpgradesWithGoldAdvancesAtTenOrPopUpWhenShort()
    {
        PanelWeapon w = Weapons();
        Game.Tap(w.btnLevelUp);
        Assert.Equal(2, Cur.saveWeapons[0].weaponLevel);
        Assert.Equal(200, Game.Count(ItemIdEnum.JinBi));
        Game.Tap(w.btnLevelUp);
        Assert.Equal("金币不足", PopUp);
        Game.Tap(Game.Panel<PanelTanChu>(EnumUIType.PanelTanChu).btnBack);
        // At level 10 the next upgrade is an advance: stageI becomes 2 and the level restarts at
        // 1.
        Cur.saveWeapons[0].weaponLevel = 10;
        Game.Set(ItemIdEnum.JinBi, 5000);
        Game.Tap(w.btnLevelUp);
        Assert.Equal(2, Cur.saveWeapons[0].weaponStageI);
        Assert.Equal(1, Cur.saveWeapons[0].weaponLevel);
        Assert.True(Game.IsOpen(EnumUIType.PanelGetNew));
    }

    /// <summary>
    /// Unpaid max leaves level 1. Paid max sets stage 3 level 10 and hides its own button.
    /// </summary>
    [Fact]
    public void WeaponOneTapMaxOnlyWhenPaid()
    {
        PanelWeapon w = Weapons();
        Game.Tap(w.btnLevelUpMax);
        Assert.Equal(1, Cur.saveWeapons[0].weaponLevel);
        LPayCenter.SetAnswerForTest(PayResultCode.Success);
        Game.Tap(w.btnLevelUpMax);
        Assert.Equal(3, Cur.saveWeapons[0].weaponStageI);
        Assert.Equal(10, Cur.saveWeapons[0].weaponLevel);
        Assert.False(w.btnLevelUpMax.gameObject.activeSelf);
    }

    /// <summary>
    /// Closing weapons from the hero screen returns to it. Closing them when opened from the
    /// failure panel restores that panel's scale and leaves the stage camera off.
    /// </summary>
    [Fact]
    public void ClosingWeaponsReturnsToHeroScreenOrFailure()
    {
        Game.Tap(Weapons().btnClose);
        Assert.False(Game.IsOpen(EnumUIType.PanelWeapon));
        Assert.True(Game.IsOpen(EnumUIType.PanelSelectAoteman));
        PanelFailure failure = Game.Open<PanelFailure>(EnumUIType.PanelFailure);
        Game.Tap(failure.btnWeapon);
        Game.Tap(Game.Panel<PanelWeapon>(EnumUIType.PanelWeapon).btnClose);
        Assert.Equal(Vector3.one, failure.transform.localScale);
        Assert.False(SelectManager.self.cameraTf.gameObject.activeSelf);
    }

    /// <summary>
    /// Left from hero 0 wraps to 4, which is locked. Raising hero 0 to level 3 before moving right
    /// unlocks its skills, whose first skill reads level 1 of 5.
    /// </summary>
    [Fact]
    public void SkillsBrowseHeroesWithLockBelowLevelThree()
    {
        PanelSkill s = Skills();
        Game.Tap(s.btnLeft);
        Assert.Equal(4, D.curPlayerI);
        Assert.True(s.objLock.activeSelf);
        D._savePlayers[0].level = 3;
        Game.Tap(s.benRight);
        Assert.Equal(0, D.curPlayerI);
        Assert.False(s.objLock.activeSelf);
        Assert.Equal("等级:1/5", s.textSkillLevel[0].text);
    }

    /// <summary>
    /// One skill step costs 1000 gold and 4 stardust: gold goes from 1000 to 0 and stardust from 10
    /// to 6.
    /// </summary>
    [Fact]
    public void SkillUpgradeSpendsGoldAndStardust()
    {
        PanelSkill s = Skills();
        Game.Set(ItemIdEnum.XingZhiChen, 10);
        Game.Tap(s.btnLevelUp1);
        Assert.Equal(2, Cur.saveSkills[0].skillLevel);
        Assert.Equal(0, Game.Count(ItemIdEnum.JinBi));
        Assert.Equal(6, Game.Count(ItemIdEnum.XingZhiChen));
    }

    /// <summary>
    /// With no stardust the pop-up opens. Its diamond buy raises the skill to 2 and drops diamonds
    /// from 50 to 10. That step used all the gold, so the next try opens the gold pop-up and the
    /// level stays 2.
    /// </summary>
    [Fact]
    public void SkillShortagesOpenPopUpsAndStardustCanBeDiamonds()
    {
        PanelSkill s = Skills();
        Game.Tap(s.btnLevelUp1, 15);
        Assert.Equal("星之尘不足", PopUp);
        Game.Tap(Game.Panel<PanelTanChu>(EnumUIType.PanelTanChu).btnBuyCoin);
        Assert.Equal(2, Cur.saveSkills[0].skillLevel);
        Assert.Equal(10, Game.Count(ItemIdEnum.ZuanShi));
        Game.Set(ItemIdEnum.XingZhiChen, 10);
        Game.Tap(s.btnLevelUp1, 15);
        Assert.Equal("金币不足", PopUp);
        Assert.Equal(2, Cur.saveSkills[0].skillLevel);
    }

    /// <summary>
    /// Skill 2 is locked: its button shows the tips and opens the in-game upgrade panel. At level
    /// 5, skill 1 spends nothing. On hero 1, which is not owned, the button offers the hero.
    /// </summary>
    [Fact]
    public void SkillUpgradeGuardsLockCapAndUnownedHero()
    {
        PanelSkill s = Skills();
        Game.Tap(s.btnLevelUp2, 15);
        Assert.True(s.objTips.activeSelf && Game.IsOpen(EnumUIType.PanelAotemanUpdate2));
        Cur.saveSkills[0].skillLevel = 5;
        Game.Set(ItemIdEnum.XingZhiChen, 100);
        Game.Tap(s.btnLevelUp1, 15);
        Assert.Equal(5, Cur.saveSkills[0].skillLevel);
        Assert.Equal(1000, Game.Count(ItemIdEnum.JinBi));
        Game.Tap(s.benRight);
        Game.Tap(s.btnLevelUp1);
        Assert.True(Game.IsOpen(EnumUIType.PanelIsBuy));
    }

    /// <summary>
    /// Exit restores hero 0 after browsing to 1, and returns to the hero screen.
    /// </summary>
    [Fact]
    public void LeavingSkillsRestoresHeroAndReturns()
    {
        PanelSkill s = Skills();
        Game.Tap(s.benRight);
        Game.Tap(s.btnExit);
        Assert.Equal(0, D.curPlayerI);
        Assert.False(Game.IsOpen(EnumUIType.PanelSkill));
        Assert.True(Game.IsOpen(EnumUIType.PanelSelectAoteman));
    }
}
