/*
 * Checks the chapter screens by setting save data on Game.Data, opening a screen through Chapters,
 * Goal or Game.Open, tapping its buttons, then reading texts, active objects and saved counts.
 * Chapters and Goal each start a new scene first, so tests begin from a fresh save, which the
 * asserts show holding 20 energy, 50 diamonds and 1000 coins. Paid actions stay undone until
 * LPayCenter.SetAnswerForTest(PayResultCode.Success) is set, and level loads are given eight
 * seconds through Host.Seconds.
 */
using LSDK;
using UnityEngine;
using Xunit;

// The chapter screens: planets, a planet's levels, starting and sweeping a level, the star box,
// "get stronger", the boss challenge and the pet-card carousel.
public class ChapterTests
{
    // The started game (GameManager keeps the game state a level sets) with that many levels passed.
    static BtnControlSelectChapter Chapters(int passed = -1, int plane = 0)
    {
        Game.NewScene(true);
        // The default -1 means no level passed; plane picks which planet stands in front of the
        // carousel.
        Game.Data.savePassChapterI = passed;
        Game.Data.curSelectPlane = plane;
        return Game.Open<BtnControlSelectChapter>(EnumUIType.PanelSelectChapter);
    }

    /// <summary>
    /// Every level from 0 to passed gets the same star count: Goal(4, 0, 2) gives five levels 2
    /// stars each, which the box shows as 10/15.
    /// </summary>
    static BtnControlChapterGoal Goal(int passed = -1, int planet = 0, int stars = 0)
    {
        Game.NewScene(true);
        Game.Data.savePassChapterI = passed;
        Game.Data.selectPlanetI = planet;
        for (int i = 0; i <= passed; i++)
        {
            Game.Data.chapterStars[i] = stars;
        }
        return Game.Open<BtnControlChapterGoal>(EnumUIType.PanelChapterGoal);
    }

    static int Energy => EnargyManager.self.CurEnargy;

    static PanelTanChu TanChu => Game.Panel<PanelTanChu>(EnumUIType.PanelTanChu);

    /// <summary>
    /// Several purchases open PanelGetNew; tests close it before the next level-up tap.
    /// </summary>
    static void CloseGetNew() => Game.Tap(Game.Panel<PanelGetNew>(EnumUIType.PanelGetNew).btnClose);

    [Fact]
    public void CarouselTurnsPerTapAndIgnoresTapsWhileTurning()
    {
        BtnControlSelectChapter c = Chapters();
        Game.Tap(c.btnNext);
        // The second tap comes while the first turn is still running and is ignored, so a second
        // later planet 1 is in front, not 2.
        Game.Tap(c.btnNext);
        Host.Seconds(1);
        Assert.Equal(1, Game.Data.curSelectPlane);
        // Tapping planet 5's star brings it to the front, scaled to 1.2; btnBefore then turns back
        // one planet.
        Game.Tap(c.btnStar[5], 30);
        Assert.Equal(5, Game.Data.curSelectPlane);
        Assert.Equal(1.2f, c.panelSelectChapter.tfChapter[5].localScale.x, 3);
        Game.Tap(c.btnBefore, 20);
        Assert.Equal(4, Game.Data.curSelectPlane);
    }

    [Fact]
    public void FrontPlanetOpensItsLevelsUnlessLocked()
    {
        BtnControlSelectChapter c = Chapters(4, 2);
        Assert.False(c.panelSelectChapter.tips.activeSelf);
        // With five levels passed and planet 2 in front, start shows the locked tip and opens
        // nothing; turning back to planet 1 clears the tip, and tapping its star opens its levels
        // and closes the chapter screen.
        Game.Tap(c.btnStart);
        Assert.True(c.panelSelectChapter.tips.activeSelf);
        Assert.Equal("尚未解锁", c.panelSelectChapter.textTips.text);
        Assert.False(Game.IsOpen(EnumUIType.PanelChapterGoal));
        Game.Tap(c.btnBefore, 20);
        Assert.False(c.panelSelectChapter.tips.activeSelf);
        Game.Tap(c.btnStar[1]);
        Assert.Equal(1, Game.Data.selectPlanetI);
        Assert.True(Game.IsOpen(EnumUIType.PanelChapterGoal));
        Assert.False(Game.IsOpen(EnumUIType.PanelSelectChapter));
    }

    [Fact]
    public void ChapterScreenShowsSavedPlanetAndLocks()
    {
        PanelSelectChapter p = Chapters(9, 3).panelSelectChapter;
        // With ten levels passed and planet 3 in front, its name sprite is shown but greyed, lock
        // 1 is off, lock 2 on, and only planet 3's effect is shown.
        Assert.Same(p.spChapterName[3], p.imgTextChapterName.sprite);
        Assert.Equal(Color.grey, p.imgChapterName.color);
        Assert.False(p.goChapterLock[1].activeSelf);
        Assert.True(p.goChapterLock[2].activeSelf);
        Assert.True(p.effect[3].activeSelf);
        Assert.False(p.effect[0].activeSelf);
    }

    [Fact]
    public void BackGoesToHeroScreenBeforeTwoPassesElsePetScreen()
    {
        // With one level passed, back goes to the hero screen; with two, Escape goes to the pet
        // screen and closes this one.
        Game.Tap(Chapters(0).btnBack);
        Assert.True(Game.IsOpen(EnumUIType.PanelSelectAoteman));
        Chapters(1);
        Game.Key(KeyCode.Escape);
        Assert.True(Game.IsOpen(EnumUIType.PanelSelectPet));
        Assert.False(Game.IsOpen(EnumUIType.PanelSelectChapter));
    }

    [Fact]
    public void SideButtonsOpenTheirScreens()
    {
        BtnControlSelectChapter c = Chapters();
        // Draw, achievement and VIP are all expected open together afterwards; the chapter panel
        // is opened again for the paradise-lost tap, which closes it.
        Game.Tap(c.btnDraw);
        Game.Tap(c.btnAchievement);
        Game.Tap(c.btnVip);
        Assert.True(Game.IsOpen(EnumUIType.PanelDraw) && Game.IsOpen(EnumUIType.PanelAchieve) && Game.IsOpen(EnumUIType.PanelGift));
        Game.Tap(c.btnBossChallenge);
        Assert.True(Game.IsOpen(EnumUIType.PanelBossChallenge));
        Game.Tap(Game.Open<BtnControlSelectChapter>(EnumUIType.PanelSelectChapter).btnParadiseLost);
        Assert.True(Game.IsOpen(EnumUIType.PanelParadiseLost));
        Assert.False(Game.IsOpen(EnumUIType.PanelSelectChapter));
    }

    [Fact]
    public void LevelListOpensOnNextLevelWithGoalsStarsAndLocks()
    {
        // Eight levels passed on planet 1: the list opens on level index 8. Of the eight levels
        // given 2 stars, only three fall on this planet, giving 6/15. Button 0 is level 5, and its
        // label shows 6; its second star is lit and its third is not. Level 8 is not yet passed,
        // so it shows no stars, and it is open and selected, while button 4 is locked.
        PanelChapterGoal p = Goal(7, 1, 2).panelChapterGoal;
        Assert.Equal(8, Game.Data.selectChapterI);
        Assert.Equal("第6关", p.textChapter[0].text);
        Assert.Equal("击杀18只小怪", p.textGoal.text);
        Assert.Equal("6/15", p.textBoxStar.text);
        Assert.Equal("推荐战力：9000", p.recommendPowerNum.text);
        Assert.True(p.star[0].transform.GetChild(1).GetChild(0).gameObject.activeSelf);
        Assert.False(p.star[0].transform.GetChild(2).GetChild(0).gameObject.activeSelf);
        Assert.False(p.star[3].activeSelf);
        Assert.True(p.imgLock[4].gameObject.activeSelf && !p.imgLock[3].gameObject.activeSelf);
        Assert.True(p.gObjSelect[3].activeSelf && p.items[0].gameObject.activeSelf && p.objRedWarning.activeSelf);
    }

    [Fact]
    public void OpenLevelCanBeSelectedLockedOneCannot()
    {
        BtnControlChapterGoal g = Goal(7, 1);
        // Button 1 is level 6, open, with its own goal; button 4 is level 9, past the next level
        // 8, so its tap changes nothing and button 1 stays selected.
        Game.Tap(g.btnChapter[1]);
        Assert.Equal(6, Game.Data.selectChapterI);
        Assert.Equal("击杀16只小怪", g.panelChapterGoal.textGoal.text);
        Game.Tap(g.btnChapter[4]);
        Assert.Equal(6, Game.Data.selectChapterI);
        Assert.True(g.panelChapterGoal.gObjSelect[1].activeSelf);
    }

    [Fact]
    public void StartSpendsOneEnergyAndLoadsTheLevel()
    {
        BtnControlChapterGoal g = Goal();
        Application.LoadLevelAsync("Data"); // loaded on the way from the hero screen
        // Start takes one of the 20 energy and shows the loading panel; eight seconds later the
        // battle panel is up with level 0 still selected.
        Game.Tap(g.btnStart);
        Assert.Equal(19, Energy);
        Assert.True(Game.IsOpen(EnumUIType.PanelLoading));
        Assert.False(Game.IsOpen(EnumUIType.PanelChapterGoal));
        Host.Seconds(8);
        Assert.True(Game.IsOpen(EnumUIType.GamePanel));
        Assert.False(Game.IsOpen(EnumUIType.PanelLoading));
        Assert.Equal(0, Game.Data.selectChapterI);
    }

    [Fact]
    public void StartWithoutEnergyOffersEnergyForDiamonds()
    {
        BtnControlChapterGoal g = Goal();
        // With no energy and 100 diamonds, start offers energy (pop-up 2); buying spends all 100
        // to refill to 20, and the next start takes one again.
        EnargyManager.self.CurEnargy = 0;
        Game.Set(ItemIdEnum.ZuanShi, 100);
        Game.Tap(g.btnStart);
        Assert.True(TanChu.gObjPopUp[2].activeSelf);
        Game.Tap(TanChu.btnBuyEnergy, 10);
        Assert.Equal(20, Energy);
        Assert.Equal(0, Game.Count(ItemIdEnum.ZuanShi));
        Assert.False(Game.IsOpen(EnumUIType.PanelTanChu));
        Game.Tap(g.btnStart);
        Assert.Equal(19, Energy);
    }

    [Fact]
    public void PowerWarningCanBeClosedOrIgnored()
    {
        BtnControlChapterGoal g = Goal(0);
        Game.Tap(g.btnGoGoGo); // hidden with the warning
        // With one level passed, the next level 1 shows the power warning: start opens it without
        // spending energy, exit closes it, and GoGoGo carries on, spending one energy and loading
        // level 1.
        Game.Tap(g.btnStart);
        Assert.True(g.panelChapterGoal.levelMaxTf.gameObject.activeSelf);
        Assert.Equal(20, Energy);
        Game.Tap(g.btnExit);
        Assert.False(g.panelChapterGoal.levelMaxTf.gameObject.activeSelf);
        Game.Tap(g.btnStart);
        Game.Tap(g.btnGoGoGo);
        Assert.Equal(19, Energy);
        Assert.Equal(1, Game.Data.selectChapterI);
        Assert.True(Game.IsOpen(EnumUIType.PanelLoading));
    }

    [Fact]
    public void PowerWarningMaxesTheHeroOnlyWhenPaid()
    {
        BtnControlChapterGoal g = Goal(0);
        Game.Tap(g.btnStart);
        // Without a payment answer the max-out tap leaves the hero at level 1 and the warning
        // open; after Success it sets level 20 and stage 5, closes the warning and shows the
        // reward pop-up.
        Game.Tap(g.btnlevelMax);
        Assert.Equal(1, Game.Data._savePlayers[0].level);
        Assert.True(g.panelChapterGoal.levelMaxTf.gameObject.activeSelf);
        LPayCenter.SetAnswerForTest(PayResultCode.Success);
        Game.Tap(g.btnlevelMax);
        Assert.Equal(20, Game.Data._savePlayers[0].level);
        Assert.Equal(5, Game.Data._savePlayers[0].stageI);
        Assert.False(g.panelChapterGoal.levelMaxTf.gameObject.activeSelf);
        Assert.True(Game.IsOpen(EnumUIType.PanelGetNew));
    }

    [Fact]
    public void SweepNeedsThreeStarsAndVipThenOpensSweepOrEnergyPage()
    {
        BtnControlChapterGoal g = Goal(4, 0, 2);
        // Sweep checks three stars first, then VIP, showing each refusal as a tip; with both met
        // it opens the sweep pop-up (0), and with no energy the energy pop-up (2) instead.
        Game.Tap(g.btnSweep);
        Assert.Equal("三星通关才能扫荡", g.panelChapterGoal.textTips.text);
        Game.Data.chapterStars[0] = 3;
        Game.Tap(g.btnSweep);
        Assert.Equal("vip用户才能扫荡", g.panelChapterGoal.textTips.text);
        Assert.False(Game.IsOpen(EnumUIType.PanelTanChu));
        Game.Data.isVipby = true;
        Game.Tap(g.btnSweep);
        Assert.True(TanChu.gObjPopUp[0].activeSelf);
        Game.Tap(TanChu.btnBack);
        EnargyManager.self.CurEnargy = 0;
        Game.Tap(g.btnSweep);
        Assert.True(TanChu.gObjPopUp[2].activeSelf && !TanChu.gObjPopUp[0].activeSelf);
    }

    [Fact]
    public void StarBoxGivesItsRewardOnceAtFifteenStars()
    {
        BtnControlChapterGoal g = Goal(4, 0, 2);
        PanelChapterGoal p = g.panelChapterGoal;
        // The box shows 10/15; receiving at that count only closes it, with the diamonds still at
        // 50.
        Game.Tap(g.btnBox);
        Assert.Equal("10/15", p.textStarCount.text);
        Game.Tap(g.btnBoxReceive);
        Assert.False(p.panelBox.activeSelf);
        Assert.Equal(50, Game.Count(ItemIdEnum.ZuanShi));
        // All five levels at 3 stars make 15.
        for (int i = 0; i < 5; i++)
        {
            Game.Data.chapterStars[i] = 3;
        }
        Game.Tap(g.btnBoxReceive); // hidden with the closed box
        Assert.False(Game.Data.receiveBox[0]);
        Game.Tap(g.btnBox);
        Game.Tap(g.btnBoxReceive);
        Assert.True(Game.Data.receiveBox[0] && Game.IsOpen(EnumUIType.PanelGetNew));
        Assert.Equal("已领取", p.textReceive.text);
        Game.Key(KeyCode.Escape); // closes the reward pop-up, not the chapter goal
        Assert.True(!Game.IsOpen(EnumUIType.PanelGetNew) && Game.IsOpen(EnumUIType.PanelChapterGoal));
        // The 150 is the first 50 plus one reward of 100, so the repeated receive gave nothing.
        Game.Tap(g.btnBox);
        Game.Tap(g.btnBoxReceive);
        Assert.Equal(150, Game.Count(ItemIdEnum.ZuanShi));
        Game.Tap(g.btnBox);
        Game.Tap(g.btnBoxBack);
        Assert.False(p.panelBox.activeSelf);
    }

    [Fact]
    public void GetStrongerMaxesTheCurrentHeroOnlyWhenPaid()
    {
        BtnControlChapterGoal g = Goal();
        // A fresh save shows the get-stronger element; without a payment answer its tap leaves
        // hero 0 at level 1, and with one it maxes hero 0 to 20.
        Assert.True(g.panelChapterGoal.yjmjObj.activeSelf);
        Game.Tap(g.btnLevelUp);
        Assert.Equal(1, Game.Data._savePlayers[0].level);
        LPayCenter.SetAnswerForTest(PayResultCode.Success);
        Game.Tap(g.btnLevelUp);
        Assert.Equal(20, Game.Data._savePlayers[0].level);
    }

    [Fact]
    public void GetStrongerBuysTheMissingPetForDiamondsThenMaxesIt()
    {
        Game.NewScene(true);
        // With hero 0 already at 20 the next target is pet 1, priced at 500 diamonds: 300 opens
        // the shortage pop-up (3) and buys nothing, while 600 buys it and leaves 100.
        Game.Data._savePlayers[0].level = 20;
        Game.Set(ItemIdEnum.ZuanShi, 300);
        BtnControlChapterGoal g = Game.Open<BtnControlChapterGoal>(EnumUIType.PanelChapterGoal);
        Assert.Equal("500", g.panelChapterGoal.textDiamond.text);
        Game.Tap(g.btnLevelUp);
        Assert.True(TanChu.gObjPopUp[3].activeSelf);
        Assert.False(Game.Data._savePets[1].isHave);
        Game.Tap(TanChu.btnBack);
        Game.Set(ItemIdEnum.ZuanShi, 600);
        Game.Tap(g.btnLevelUp);
        Assert.True(Game.Data._savePets[1].isHave);
        Assert.Equal(100, Game.Count(ItemIdEnum.ZuanShi));
        CloseGetNew();
        // Now that pet 1 is owned, the next tap maxes it only once payment is answered.
        Game.Tap(g.btnLevelUp);
        Assert.Equal(1, Game.Data._savePets[1].petLevel);
        LPayCenter.SetAnswerForTest(PayResultCode.Success);
        Game.Tap(g.btnLevelUp);
        Assert.Equal(20, Game.Data._savePets[1].petLevel);
    }

    [Fact]
    public void GetStrongerThenMaxesPetsSellsHeroesAndMaxesThem()
    {
        Game.NewScene(true);
        Game.Data._savePlayers[0].level = 20;
        foreach (SavePet pet in Game.Data._savePets)
        {
            pet.isHave = true;
            pet.petLevel = 20;
        }
        // Every pet is owned at level 20 except pets 0 and 1, which are at level 1.
        Game.Data._savePets[0].petLevel = Game.Data._savePets[1].petLevel = 1;
        Game.Data._savePets[0].isHave = false; // so the owned pet 1 is the one maxed
        // The Success answer is set once and is expected to serve every paid tap below.
        LPayCenter.SetAnswerForTest(PayResultCode.Success);
        BtnControlChapterGoal g = Game.Open<BtnControlChapterGoal>(EnumUIType.PanelChapterGoal);
        Game.Tap(g.btnLevelUp);
        Assert.Equal(20, Game.Data._savePets[1].petLevel);
        Assert.Equal(1, Game.Data._savePets[0].petLevel);
        CloseGetNew();
        Assert.Equal("20元 购买", g.panelChapterGoal.textLevelBtn.text);
        // After pet 1 is maxed the button shows a price, and confirming in PanelIsBuy is expected
        // to give hero 2.
        Game.Tap(g.btnLevelUp);
        Game.Tap(Game.Panel<PanelIsBuy>(EnumUIType.PanelIsBuy).btnSure);
        Assert.True(Game.Data._savePlayers[2].isHave);
        CloseGetNew();
        // Each later tap maxes one hero: hero 2, then hero 3, while hero 4 stays at 1.
        Game.Tap(g.btnLevelUp);
        Assert.Equal(20, Game.Data._savePlayers[2].level);
        Game.Data._savePlayers[3].isHave = Game.Data._savePlayers[4].isHave = true;
        CloseGetNew();
        Game.Tap(g.btnLevelUp);
        Assert.Equal(20, Game.Data._savePlayers[3].level);
        Assert.Equal(1, Game.Data._savePlayers[4].level);
    }

    [Fact]
    public void BackReturnsToChapterScreenOnThatPlanet()
    {
        // Going back from planet 1's levels turns the carousel to planet 1.
        Game.Tap(Goal(9, 1).btnBack);
        Assert.Equal(1, Game.Data.curSelectPlane);
        Assert.True(Game.IsOpen(EnumUIType.PanelSelectChapter));
        Assert.False(Game.IsOpen(EnumUIType.PanelChapterGoal));
    }

    [Fact]
    public void SweepOnceTenTimesAgainAndGiveUp()
    {
        BtnControlChapterGoal g = Goal(4, 0, 3);
        // isVipzz is also expected to allow sweeping; with 1000 coins at the start, one sweep is
        // expected to add 300 to 499.
        Game.Data.isVipzz = true;
        Game.Tap(g.btnSweep);
        PanelSweep s = TanChu.gObjPopUp[0].GetComponent<PanelSweep>();
        Game.Tap(s.btnSweep);
        Assert.Equal(19, Energy);
        Assert.InRange(Game.Count(ItemIdEnum.JinBi), 1300, 1499);
        Assert.True(s.sweepSuccess.gameObject.activeSelf && s.item1[0].gameObject.activeSelf);
        Game.Tap(s.btnAgain);
        Assert.Equal(18, Energy);
        // Ten sweeps take 10 energy, from 18 to 8, fill the tenth result row and scroll the list
        // to y 648.
        Game.Tap(s.btnSweepTen, 100);
        Assert.Equal(8, Energy);
        Assert.True(s.item1[9].gameObject.activeSelf);
        Assert.Equal(648f, s.things.localPosition.y);
        // Give up closes only the results; again, with 8 energy left, then opens the energy offer
        // (pop-up 2) and spends nothing.
        Game.Tap(s.btnGiveUp);
        Assert.False(s.sweepSuccess.gameObject.activeSelf);
        Assert.True(TanChu.gObjPopUp[0].activeSelf);
        Game.Tap(s.btnAgain);
        Assert.True(TanChu.gObjPopUp[2].activeSelf);
        Assert.Equal(8, Energy);
    }

    [Fact]
    public void EnergyComesBackOnePointEveryFiveMinutes()
    {
        BtnControlChapterGoal g = Goal(4, 0, 3);
        Game.Data.isVipby = true;
        Game.Tap(g.btnSweep);
        PanelSweep s = TanChu.gObjPopUp[0].GetComponent<PanelSweep>();
        // Ten sweeps leave 10 energy; moving the stored time back 600 s is expected to add 600 /
        // 300 = 2 points on the next frame, showing 12.
        Game.Tap(s.btnSweepTen);
        Assert.Equal("10", s.textCurrentEnergy.text);
        PlayerPrefs.SetInt("EnargyTime", PlayerPrefs.GetInt("EnargyTime") - 600); // the player away ten minutes
        Host.Frame();
        Assert.Equal("12", s.textCurrentEnergy.text);
    }

    [Fact]
    public void BossChallengeShowsWalletAndLoadsLevelWithoutEnergy()
    {
        Game.Tap(Chapters().btnBossChallenge);
        Application.LoadLevelAsync("Data");
        PanelBossChallenge b = Game.Panel<PanelBossChallenge>(EnumUIType.PanelBossChallenge);
        // The boss panel shows the fresh wallet: 50 diamonds and 1000 coins.
        Assert.Equal("50", b.textDiamond.text);
        Assert.Equal("1000", b.textCoin.text);
        FirstScene.Send("PanelBossChallenge", "OnClickBack", null); // the inspector bindings
        Host.Frame();
        Assert.True(Game.IsOpen(EnumUIType.PanelSelectChapter) && !Game.IsOpen(EnumUIType.PanelBossChallenge));
        Game.Tap(Game.Panel<BtnControlSelectChapter>(EnumUIType.PanelSelectChapter).btnBossChallenge);
        // Picking boss 4 loads level 4 directly and, as the last assert shows, spends no energy.
        FirstScene.Send("PanelBossChallenge", "OnClickCharacter", 4);
        Host.Seconds(8);
        Assert.True(Game.IsOpen(EnumUIType.GamePanel) && !Game.IsOpen(EnumUIType.PanelBossChallenge));
        Assert.Equal(4, Game.Data.selectChapterI);
        Assert.Equal(20, Energy);
    }

    [Fact]
    public void PetCardsTurnToTheTappedCardAndBackReturns()
    {
        Game.Tap(Chapters().btnParadiseLost);
        BtnControlParadiseLost c = Game.Panel<BtnControlParadiseLost>(EnumUIType.PanelParadiseLost);
        PanelParadiseLost p = c.panelParadiseLost;
        // One next tap is expected to select card 3, bring it to x 0.1 and fade its background to
        // 0; tapping card 0 then brings that card to x 0.1 and moves the selection to it.
        Game.Tap(c.btnNext, 12);
        Assert.True(p.goSelect[3].activeSelf && !p.goSelect[2].activeSelf);
        Assert.Equal(0.1f, p.tfPetCard[3].position.x, 3);
        Assert.Equal(0f, p.imgBg[3].GetComponent<CanvasGroup>().alpha);
        Game.Tap(c.btnPetCard[0], 25);
        Assert.Equal(0.1f, p.tfPetCard[0].position.x, 3);
        Assert.True(p.goSelect[0].activeSelf && !p.goSelect[3].activeSelf);
        // Back returns to the chapter screen and closes the pet-card screen.
        Game.Tap(c.btnBack);
        Assert.True(Game.IsOpen(EnumUIType.PanelSelectChapter) && !Game.IsOpen(EnumUIType.PanelParadiseLost));
    }
}
