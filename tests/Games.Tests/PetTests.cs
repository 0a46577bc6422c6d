/*
 * Drives the pet screens as a player would: the selection screen is reached through the main menu,
 * the hero screen and the gift panel, and the in-game upgrade panel through the failure screen's
 * pet button. The helpers read and set state through D and Pet(i), so the checks see the same
 * records the screens change. Buying, composing and levelling are checked against diamond, coin
 * and fragment counts set with Game.Set. The tests expect paid grants to appear only after
 * LPayCenter.SetAnswerForTest has been given Success. Each test starts from its own Game.NewScene.
 */
using LSDK;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PetTests
{
    /// <summary>
    /// D reads Game.Data at each use, so it follows whatever scene the current test built.
    /// </summary>
    static DataManager D => Game.Data;
    /// <summary>
    /// Pet(i) returns the saved record for pet i; the tests both set and read its fields through
    /// it.
    /// </summary>
    static SavePet Pet(int i) => D._savePets[i];
    /// <summary>
    /// Cur is re-read from D.curPetI each time, so after browsing it names the pet now shown.
    /// </summary>
    static SavePet Cur => D._savePets[D.curPetI];
    static UIRole Model(int i) => SelectManager.self.uiPets[i];

    // The pet screen reached as a player does: main menu, hero screen, its start button.
    static BtnControlSelectPet Open(int chapter = -1, int pet = 0, bool owned = false, int level = 1)
    {
        // The menu gets three seconds before chapter, pet and ownership are written, and all of
        // them are written before the start taps, so the hero and pet screens open on that state;
        // an unowned pet is given level 0.
        Game.NewScene(start: true);
        Host.Seconds(3);
        D.savePassChapterI = chapter;
        D.lastSelectPet = pet;
        Pet(pet).isHave = owned;
        Pet(pet).petLevel = owned ? level : 0;
        Game.Tap(Game.Panel<BtnControlMain>(EnumUIType.PanelMain).btnStart, 5);
        Game.Tap(Game.Panel<BtnControlSelectAoteman>(EnumUIType.PanelSelectAoteman).btnStart, 20);
        Game.Tap(Game.Panel<PanelGift>(EnumUIType.PanelGift).btnClose[3], 20); // the pet bundle, offered once a session
        return Game.Panel<BtnControlSelectPet>(EnumUIType.PanelSelectPet);
    }

    /// <summary>
    /// Shortage and other messages appear as the title of PanelTanChu, and this returns that title.
    /// </summary>
    static string PopUp() => Game.Panel<PanelTanChu>(EnumUIType.PanelTanChu).textTitle.text;

    [Fact]
    public void HeroStartOpensPetScreenOnLastPetWithItsModel()
    {
        Open(pet: 2);
        Assert.Equal(2, D.curPetI);
        Assert.True(Model(2).gameObject.activeSelf);
        Assert.True(SelectManager.self.tai.activeSelf);
        // The model of the last selected pet, 2, is shown at normal scale, with the stage object
        // tai active.
        Assert.Equal(Vector3.one, Model(2).transform.localScale);
    }

    [Fact]
    public void OpeningGrantsPetZeroAfterFirstChapterAndThreePetModeShowsPetOne()
    {
        Game.NewScene(start: true);
        // With savePassChapterI at 1 and three-pet mode on, opening the screens directly grants
        // pet 0 at level 1 and starts the screen on pet 1.
        D.savePassChapterI = 1;
        D.isThreePetChoose = true;
        Game.Open<PanelSelectAoteman>(EnumUIType.PanelSelectAoteman);
        Game.Open<PanelSelectPet>(EnumUIType.PanelSelectPet);
        Assert.Equal(1, D.curPetI);
        Assert.True(Pet(0).isHave);
        Assert.Equal(1, Pet(0).petLevel);
    }

    [Fact]
    public void NextAndBeforeBrowsePetsWrappingAndIgnoringQuickTaps()
    {
        BtnControlSelectPet b = Open();
        // Only one of these two taps counts: after the first, the short count 3 lets the second
        // arrive too soon, so curPetI moves from 0 to 1 rather than to 2.
        Game.Tap(b.btnNext, 3);
        Game.Tap(b.btnNext, 20);
        Assert.Equal(1, D.curPetI);
        Assert.True(Model(1).gameObject.activeSelf);
        Assert.False(Model(0).gameObject.activeSelf);
        // Browsing wraps: two steps back from pet 1 go 1, 0, 4, so the pets are numbered 0 through
        // 4, and only the shown pet's model is active.
        Game.Tap(b.btnBefore, 20);
        Game.Tap(b.btnBefore, 20);
        Assert.Equal(4, D.curPetI);
        Assert.True(Model(4).gameObject.activeSelf && !Model(0).gameObject.activeSelf);
    }

    [Fact]
    public void StartWithOwnedPetLoadsDataAndOpensChapterSelection()
    {
        BtnControlSelectPet b = Open(owned: true);
        Game.Tap(b.btnStart);
        // With the pet owned, start goes through: eight seconds cover the data load, after which
        // chapter selection opens with chapter 0 selected.
        Host.Seconds(8);
        Assert.False(Game.IsOpen(EnumUIType.PanelSelectPet));
        Assert.True(Game.IsOpen(EnumUIType.PanelSelectChapter));
        Assert.Equal(0, D.selectChapterI);
    }

    [Fact]
    public void StartWithUnownedPetFallsBackToPetZeroOrOffersItInThreePetMode()
    {
        BtnControlSelectPet b = Open();
        // Stepping back from pet 0 wraps to pet 4, which is not owned.
        Game.Tap(b.btnBefore);
        D.isThreePetChoose = true;
        // In three-pet mode an unowned pet is offered for purchase through PanelIsBuy.
        Game.Tap(b.btnStart);
        Assert.True(Game.IsOpen(EnumUIType.PanelIsBuy));
        // Outside that mode the same start goes ahead with pet 0 instead.
        D.isThreePetChoose = false;
        Game.Tap(b.btnStart);
        Host.Seconds(8);
        Assert.Equal(0, D.curPetI);
        Assert.True(Game.IsOpen(EnumUIType.PanelSelectChapter));
    }

    [Fact]
    public void BuyPetWithDiamondsOrShowDiamondShortage()
    {
        BtnControlSelectPet b = Open();
        Game.Tap(b.btnBuy);
        // The starting 50 diamonds are too few; at 120 the buy succeeds and leaves 20, so pet 0
        // costs 100 and comes at level 1 with the new-item panel.
        Assert.Equal("钻石不足", PopUp());
        Assert.False(Pet(0).isHave);
        Game.Set(ItemIdEnum.ZuanShi, 120);
        Game.Tap(b.btnBuy);
        Assert.True(Pet(0).isHave);
        Assert.Equal(1, Pet(0).petLevel);
        Assert.Equal(20, Game.Count(ItemIdEnum.ZuanShi));
        Assert.True(Game.IsOpen(EnumUIType.PanelGetNew));
    }

    [Fact]
    public void PetOneUnlocksForItsDiamondsOnceItsChapterIsReached()
    {
        // With savePassChapterI at 4, pet 1 can be bought, and the purchase takes all 500
        // diamonds.
        BtnControlSelectPet b = Open(chapter: 4, pet: 1);
        Game.Set(ItemIdEnum.ZuanShi, 500);
        Game.Tap(b.btnBuy);
        Assert.True(Pet(1).isHave);
        Assert.Equal(0, Game.Count(ItemIdEnum.ZuanShi));
    }

    [Fact]
    public void MoneyPetIsGrantedOnlyWhenPaid()
    {
        BtnControlSelectPet b = Open(pet: 3);
        Game.Tap(b.btnBuy);
        // With no pay answer set, the confirmation grants nothing; after SetAnswerForTest(Success)
        // the same two taps grant pet 3 at level 1.
        Game.Tap(Game.Panel<PanelIsBuy>(EnumUIType.PanelIsBuy).btnSure);
        Assert.False(Pet(3).isHave);
        LPayCenter.SetAnswerForTest(PayResultCode.Success);
        Game.Tap(b.btnBuy);
        Game.Tap(Game.Panel<PanelIsBuy>(EnumUIType.PanelIsBuy).btnSure);
        Assert.True(Pet(3).isHave);
        Assert.Equal(1, Pet(3).petLevel);
    }

    [Fact]
    public void ComposeFromFragmentsOrShowFragmentShortage()
    {
        BtnControlSelectPet b = Open(pet: 4);
        // Fragment item ids are DianZiGeMoLaSuiPian plus the pet index; 29 is one short of what
        // pet 4 needs.
        Game.Set(ItemIdEnum.DianZiGeMoLaSuiPian + 4, 29);
        Game.Tap(b.btnPieceCompose);
        Assert.Equal("碎片不足", PopUp());
        Assert.False(Pet(4).isHave);
        Game.Set(ItemIdEnum.DianZiGeMoLaSuiPian + 4, 30);
        // Thirty fragments compose pet 4 at level 1, are all used up, and hide the compose button.
        Game.Tap(b.btnPieceCompose);
        Assert.True(Pet(4).isHave && !b.btnPieceCompose.gameObject.activeSelf);
        Assert.Equal(1, Pet(4).petLevel);
        Assert.Equal(0, Game.Count(ItemIdEnum.DianZiGeMoLaSuiPian + 4));
    }

    [Fact]
    public void LevelUpSpendsGoldAndOpensUpgradeView()
    {
        BtnControlSelectPet b = Open(owned: true);
        // Going from level 1 to 2 takes 500 of the starting 1000 coins and switches to the upgrade
        // view, whose label shows the new level.
        Game.Tap(b.btnLevelUp, 15);
        Assert.Equal(2, Cur.petLevel);
        Assert.Equal(500, Game.Count(ItemIdEnum.JinBi));
        Assert.True(SelectManager.self.isUpdate);
        Assert.True(b.panelPetUpdate.gameObject.activeSelf);
        Assert.Equal("等级:2", b.panelPetUpdate.textLevel.text);
        // With 800 coins one more level is reached, up to 3; the next tap cannot be paid for and
        // shows the coin-shortage pop-up.
        Game.Set(ItemIdEnum.JinBi, 800);
        Game.Tap(b.btnLevelUp2);
        Game.Tap(b.btnLevelUp2, 15);
        Assert.Equal(3, Cur.petLevel);
        Game.Tap(b.btnLevelUp2);
        Assert.Equal("金币不足", PopUp());
        Assert.Equal(3, Cur.petLevel);
        LPayCenter.SetAnswerForTest(PayResultCode.Success);
        // A paid coin purchase from that pop-up is expected to complete the pending level-up as
        // well, reaching level 4.
        Game.Tap(Game.Panel<PanelTanChu>(EnumUIType.PanelTanChu).btnBuyCoin);
        Assert.Equal(4, Cur.petLevel);
        Assert.Equal(65000 - 1100, Game.Count(ItemIdEnum.JinBi));
        Game.Tap(b.btnNext2, 20);
        // btnNext2 moves to pet 1, which is not owned, so btnLevelUp2 leaves its level at 0.
        Game.Tap(b.btnLevelUp2);
        Assert.Equal(0, Pet(1).petLevel);
    }

    [Fact]
    public void FragmentLevelAdvancesStageAndCapStopsLevelUp()
    {
        BtnControlSelectPet b = Open(owned: true, level: 4);
        // Level 4 to 5 needs fragments: with none, the pop-up shows the fragment-shortage title
        // and is then dismissed.
        Game.Tap(b.btnLevelUp, 10);
        Assert.Equal("碎片不足", PopUp());
        Game.Tap(Game.Panel<PanelTanChu>(EnumUIType.PanelTanChu).btnBack, 10);
        // Ten of pet 0's fragments, at offset 0 from DianZiGeMoLaSuiPian, bring it to level 5,
        // raise petStageI to 2 and open the new-item panel.
        Game.Set(ItemIdEnum.DianZiGeMoLaSuiPian, 10);
        Game.Tap(b.btnLevelUp2);
        Assert.Equal(5, Cur.petLevel);
        Assert.Equal(2, Cur.petStageI);
        Assert.True(Game.IsOpen(EnumUIType.PanelGetNew));
        // At level 20 the level-up does nothing, and the coins stay at 1000.
        Cur.petLevel = 20;
        Game.Tap(b.btnLevelUp2, 15);
        Assert.Equal(20, Cur.petLevel);
        Assert.Equal(1000, Game.Count(ItemIdEnum.JinBi));
    }

    [Fact]
    public void OneTapMaxIsGrantedOnlyWhenPaid()
    {
        BtnControlSelectPet b = Open(owned: true);
        // The one-tap max needs payment: unpaid it leaves level 1, paid it sets level 20 and stage
        // 5.
        Game.Tap(b.btnLevel_Max);
        Assert.Equal(1, Cur.petLevel);
        LPayCenter.SetAnswerForTest(PayResultCode.Success);
        Game.Tap(b.btnLevel_Max);
        Assert.Equal(20, Cur.petLevel);
        Assert.Equal(5, Cur.petStageI);
        Assert.True(Game.IsOpen(EnumUIType.PanelGetNew));
    }

    [Fact]
    public void UpgradeViewOneTapMaxIsGrantedOnlyWhenPaid()
    {
        BtnControlSelectPet b = Open(owned: true);
        Game.Tap(b.btnLevelUp, 10);
        // The same rule holds inside the upgrade view: unpaid it keeps level 2, paid it reaches
        // 20.
        Game.Tap(b.btnLevelMax);
        Assert.Equal(2, Cur.petLevel);
        LPayCenter.SetAnswerForTest(PayResultCode.Success);
        Game.Tap(b.btnLevelMax);
        Assert.Equal(20, Cur.petLevel);
    }

    [Fact]
    public void BackLeavesUpgradeViewThenReturnsToHeroScreen()
    {
        BtnControlSelectPet b = Open(owned: true);
        Game.Tap(b.btnLevelUp, 10);
        // The first back closes only the upgrade view and returns to the pet list; the second
        // leaves for the hero screen and hides the pet model.
        Game.Tap(b.btnBack, 15);
        Assert.False(SelectManager.self.isUpdate);
        Assert.False(b.panelPetUpdate.gameObject.activeSelf);
        Assert.True(b.panelSelectPet.self.activeSelf);
        Game.Tap(b.btnBack);
        Assert.False(Game.IsOpen(EnumUIType.PanelSelectPet));
        Assert.True(Game.IsOpen(EnumUIType.PanelSelectAoteman));
        Assert.False(Model(0).gameObject.activeSelf);
    }

    [Fact]
    public void BackFromUpgradeViewRestoresOpenFailureScreen()
    {
        BtnControlSelectPet b = Open(owned: true);
        // The failure panel is shrunk to zero as if covered; going back from the upgrade view
        // closes the pet screen and scales the failure panel back to one.
        Game.Open<PanelFailure>(EnumUIType.PanelFailure).transform.localScale = Vector3.zero;
        Game.Tap(b.btnLevelUp, 10);
        Game.Tap(b.btnBack);
        Assert.False(Game.IsOpen(EnumUIType.PanelSelectPet));
        Assert.Equal(Vector3.one, Game.Panel<PanelFailure>(EnumUIType.PanelFailure).transform.localScale);
    }

    [Fact]
    public void PetScreenButtonsOpenTheirScreens()
    {
        BtnControlSelectPet b = Open();
        // Each of these buttons opens its own panel; btnHoly also closes the pet screen and sets
        // SelectManager's page to Skill.
        foreach (var t in new (Button, EnumUIType)[] { (b.btnVip, EnumUIType.PanelGift), (b.btnDraw, EnumUIType.PanelDraw), (b.btnAchievement, EnumUIType.PanelAchieve) })
        {
            Game.Tap(t.Item1);
            Assert.True(Game.IsOpen(t.Item2));
        }
        Game.Tap(b.btnHoly);
        Assert.True(Game.IsOpen(EnumUIType.PanelHoly));
        Assert.False(Game.IsOpen(EnumUIType.PanelSelectPet));
        Assert.Equal((int)DataManager.NowPage.Skill, SelectManager.self.nowPage);
    }

    [Fact]
    public void AppointVideoGivesDiamondsUntilDailyLimit()
    {
        BtnControlSelectPet b = Open();
        // One video adds 15 diamonds to the starting 50; once curAppointPanelShowCnt reaches
        // appointVideoCntConfig, further taps add nothing.
        Game.Tap(b.btnAppointVideo, 5);
        Assert.Equal(65, Game.Count(ItemIdEnum.ZuanShi));
        D.curAppointPanelShowCnt = D.appointVideoCntConfig;
        Game.Tap(b.btnAppointVideo, 5);
        Assert.Equal(65, Game.Count(ItemIdEnum.ZuanShi));
    }

    [Fact]
    public void LockedPetShowsItsUnlockChapterAndPowerWithIt()
    {
        BtnControlSelectPet b = Open();
        // While locked, pet 1 shows its unlock text together with objUpPower, and browsing to it
        // does not grant it.
        Game.Tap(b.btnNext, 2);
        Assert.Equal("通过第5关,即可解锁", b.panelSelectPet.unlockConditon.text);
        Assert.True(b.panelSelectPet.objUpPower.activeSelf);
        Assert.False(Pet(1).isHave);
    }

    // The in-game pet upgrade, opened from the failure screen's pet button.
    static BtnControlPetUpdate2 Update2(bool owned = true)
    {
        // Pet 0's ownership is set before the failure panel opens, so the upgrade panel reached
        // through btnPet starts on that state.
        Game.NewScene(start: true);
        Pet(0).isHave = owned;
        Pet(0).petLevel = owned ? 1 : 0;
        Host.Seconds(1);
        Game.Tap(Game.Open<PanelFailure>(EnumUIType.PanelFailure).btnPet);
        return Game.Panel<BtnControlPetUpdate2>(EnumUIType.PanelPetUpdate2);
    }

    [Fact]
    public void FailurePetUpgradeLevelsUpBrowsesAndReturns()
    {
        BtnControlPetUpdate2 b = Update2();
        // The cost matches the pet screen: 500 coins take pet 0 from level 1 to 2.
        Game.Tap(b.btnLevelUp, 15);
        Assert.Equal(2, Pet(0).petLevel);
        Assert.Equal(500, Game.Count(ItemIdEnum.JinBi));
        // slectRight moves to pet 1, which is not owned, so level-up leaves it at 0; two
        // selectLeft taps then wrap 1, 0, 4.
        Game.Tap(b.slectRight);
        Game.Tap(b.btnLevelUp);
        Assert.Equal((1, 0), (D.curPetI, Pet(1).petLevel));
        Game.Tap(b.selectLeft);
        Game.Tap(b.selectLeft);
        Assert.Equal(4, D.curPetI);
        // exitBtn closes the panel and scales the failure screen back to one.
        Game.Tap(b.exitBtn);
        Assert.False(Game.IsOpen(EnumUIType.PanelPetUpdate2));
        Assert.Equal(Vector3.one, Game.Panel<PanelFailure>(EnumUIType.PanelFailure).transform.localScale);
    }

    [Fact]
    public void FailurePetUpgradeOneTapMaxOnlyWhenPaidAndShortageOpensPopUp()
    {
        BtnControlPetUpdate2 b = Update2();
        // With no coins, level-up opens the shortage pop-up; the one-tap max is granted only after
        // a Success pay answer, reaching level 20 and stage 5.
        Game.Set(ItemIdEnum.JinBi, 0);
        Game.Tap(b.btnLevelUp);
        Assert.Equal("金币不足", PopUp());
        Game.Tap(b.btnLevelMax);
        Assert.Equal(1, Pet(0).petLevel);
        LPayCenter.SetAnswerForTest(PayResultCode.Success);
        Game.Tap(b.btnLevelMax);
        Assert.Equal(20, Pet(0).petLevel);
        Assert.Equal(5, Pet(0).petStageI);
    }

    [Fact]
    public void FailurePetUpgradeBuysWithDiamondsAndComposesFromFragments()
    {
        BtnControlPetUpdate2 b = Update2(owned: false);
        // 100 diamonds buy pet 0 exactly; pet 1 then composes only once 30 of its fragments, at
        // offset 1, are held.
        Game.Set(ItemIdEnum.ZuanShi, 100);
        Game.Tap(b.btnBuy);
        Assert.True(Pet(0).isHave);
        Assert.Equal(0, Game.Count(ItemIdEnum.ZuanShi));
        Game.Tap(b.slectRight);
        Game.Tap(b.btnCompuse);
        Assert.Equal("碎片不足", PopUp());
        Game.Set(ItemIdEnum.DianZiGeMoLaSuiPian + 1, 30);
        Game.Tap(b.btnCompuse);
        Assert.True(Pet(1).isHave);
        Assert.Equal(1, Pet(1).petLevel);
    }

    [Fact]
    public void PetSkillShowGrowsShowsSkillThenTurnsBackToSmallForm()
    {
        Open();
        GameObject big = Model(0).objPetBig;
        UiPetSkill s = big.GetComponent<UiPetSkill>();
        // After 2.5 seconds the big form is up in its Show state, with the skill shown and the
        // form scaled past 1.9.
        Host.Seconds(2.5f);
        Assert.True(big.activeSelf);
        Assert.True(s.petBigAni.GetCurrentAnimatorStateInfo(0).IsName("Show"));
        Assert.True(s.ShowSkill.gameObject.activeSelf);
        Assert.True(s.petBigAni.transform.localScale.x > 1.9f);
        Game.Key(KeyCode.Escape); // left during Show, the big form grows and shows again on the next visit
        // Back on the pet screen the Show plays again; 1.5 seconds later the small form returns,
        // the skill hides, the big form's scale is back to one and its first child object is
        // hidden.
        Game.Tap(Game.Panel<BtnControlSelectAoteman>(EnumUIType.PanelSelectAoteman).btnStart, 20);
        Host.Seconds(2.5f);
        Assert.True(s.petBigAni.GetCurrentAnimatorStateInfo(0).IsName("Show") && s.ShowSkill.gameObject.activeSelf);
        Host.Seconds(1.5f);
        Assert.False(big.activeSelf);
        Assert.True(Model(0).objPetQ.activeSelf);
        Assert.False(s.ShowSkill.gameObject.activeSelf);
        Assert.Equal(Vector3.one, s.petBigAni.transform.localScale);
        Assert.False(big.GetComponent<UiPetSkillHideSon>().sonTfs[0].gameObject.activeSelf);
    }
}
