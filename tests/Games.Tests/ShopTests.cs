/*
 * Drives the shortage pop-up, the shop, the gift pages and the smaller purchase dialogs through
 * their buttons, then checks item counts, open panels, time scale and saved data. Each test starts
 * from Game.NewScene, and the counts below show that a plain scene starts with 50 ZuanShi and 1000
 * JinBi. In these tests a tap made before LPayCenter.SetAnswerForTest(PayResultCode.Success)
 * grants nothing. So most tests tap once unpaid, then set success and tap again. The helpers open
 * a panel through UIManager, initialise it and run one frame before the test reads it.
 */
using System;
using LSDK;
using UnityEngine;
using Xunit;

public class ShopTests
{
    /// <summary>
    /// Opens the pop-up on the given page. One frame runs after Init, so the caller reads the panel
    /// as it stands after an update.
    /// </summary>
    static PanelTanChu Page(int page)
    {
        UIManager.Instance.OpenUI(EnumUIType.PanelTanChu);
        PanelTanChu t = Game.Panel<PanelTanChu>(EnumUIType.PanelTanChu);
        t.Init(page);
        Host.Frame();
        return t;
    }

    /// <summary>
    /// Opens the pop-up for a shortfall of num, with done as its callback and p passed on to
    /// InitBuy. In these tests kind 2 grants JinBi, kind 3 grants ZuanShi, and kind 5, given a
    /// TempUse in p, trades AoTeShuiJing for fragments.
    /// </summary>
    static PanelTanChu Buy(int kind, int num, Action done, params object[] p)
    {
        UIManager.Instance.OpenUI(EnumUIType.PanelTanChu);
        PanelTanChu t = Game.Panel<PanelTanChu>(EnumUIType.PanelTanChu);
        t.InitBuy(kind, num, done, p);
        Host.Frame();
        return t;
    }

    // The shop's item of that id, the shop opened if it is not.
    static ShopItem Item(ItemIdEnum id)
    {
        // Searching with includeInactive true also finds offers the shop has hidden, which
        // SoldOutOffersAreHidden needs. Array.Find gives null when no item has the id.
        PanelShop shop = Game.Panel<PanelShop>(EnumUIType.PanelShop) ?? Game.Open<PanelShop>(EnumUIType.PanelShop);
        return Array.Find(shop.GetComponentsInChildren<ShopItem>(true), i => i.itemId == id);
    }

    /// <summary>
    /// Opens the gift panel on page kind with p passed to Init, then runs one frame, as Page does.
    /// </summary>
    static PanelGift Gift(int kind, params object[] p)
    {
        UIManager.Instance.OpenUI(EnumUIType.PanelGift);
        PanelGift g = Game.Panel<PanelGift>(EnumUIType.PanelGift);
        g.Init(kind, p);
        Host.Frame();
        return g;
    }

    static bool Tipped(string text)
    {
        // Waits two frames for the tip to appear. GetComponentsInChildren without the flag then
        // sees only active ShowWordTips under panelShowTips.
        Host.Frames(2);
        return Array.Exists(Game.Data.panelShowTips.GetComponentsInChildren<ShowWordTips>(), w => w.wordTip.text == text);
    }

    [Fact]
    public void EnergyPageShowsPausedAndBackCloses()
    {
        Game.NewScene();
        PanelTanChu t = Page(3);
        // Page 3 shows pop-up 2 and pauses the game. Back closes it and restores time scale 1.
        Assert.True(t.gObjPopUp[2].activeSelf);
        Assert.False(t.gObjPopUp[3].activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Game.Tap(t.btnBack);
        Assert.False(Game.IsOpen(EnumUIType.PanelTanChu));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void BuyEnergySpendsHundredDiamondsAndCloses()
    {
        Game.NewScene();
        Game.Set(ItemIdEnum.ZuanShi, 150);
        EnargyManager.self.CurEnargy = 5;
        // From 150 ZuanShi and 5 energy, one purchase leaves 50 and 25, so it costs 100 ZuanShi
        // and gives 20 energy.
        Game.Tap(Page(3).btnBuyEnergy, 10);
        Assert.Equal(50, Game.Count(ItemIdEnum.ZuanShi));
        Assert.Equal(25, EnargyManager.self.CurEnargy);
        Assert.False(Game.IsOpen(EnumUIType.PanelTanChu));
    }

    [Fact]
    public void EnergyShortOfDiamondsOffersPackThatOnlyPaidBuysEnergy()
    {
        Game.NewScene();
        Game.Set(ItemIdEnum.ZuanShi, 40);
        EnargyManager.self.CurEnargy = 5;
        PanelTanChu t = Page(3);
        // With only 40 ZuanShi, the energy buy turns the panel into the shortage offer on pop-up
        // 3. Declined while unpaid, the panel closes and the 40 stay.
        Game.Tap(t.btnBuyEnergy);
        Assert.Equal("钻石不足", t.textTitle.text);
        Assert.True(t.gObjPopUp[3].activeSelf);
        Game.Tap(t.btnBuyCoin);
        Assert.False(Game.IsOpen(EnumUIType.PanelTanChu));
        Assert.Equal(40, Game.Count(ItemIdEnum.ZuanShi));
        LPayCenter.SetAnswerForTest(PayResultCode.Success);
        // Paid, the pack's 165 ZuanShi land and the energy is bought at once: 40 + 165 − 100 =
        // 105, and energy goes from 5 to 25.
        t = Page(3);
        Game.Tap(t.btnBuyEnergy);
        Game.Tap(t.btnBuyCoin, 10);
        Assert.Equal(105, Game.Count(ItemIdEnum.ZuanShi));
        Assert.Equal(25, EnargyManager.self.CurEnargy);
    }

    [Fact]
    public void GoldShortageGrantsGoldAndRunsCallbackOnlyWhenPaid()
    {
        Game.NewScene();
        int done = 0;
        PanelTanChu t = Buy(2, 500, () => done++);
        // Unpaid, JinBi stays at the starting 1000 and done stays 0. Paid, 1000 + 65000 = 66000
        // and done runs once, so the callback fires only for the paid run.
        Assert.Equal("金币不足，是否花费6元购买65000金币？", t.textContent.text);
        Game.Tap(t.btnBuyCoin);
        Assert.Equal(1000, Game.Count(ItemIdEnum.JinBi));
        Assert.False(Game.IsOpen(EnumUIType.PanelTanChu));
        LPayCenter.SetAnswerForTest(PayResultCode.Success);
        Game.Tap(Buy(2, 500, () => done++).btnBuyCoin);
        Assert.Equal(66000, Game.Count(ItemIdEnum.JinBi));
        Assert.Equal(1, done);
    }

    [Fact]
    public void DiamondShortageOffersPackBySizeOfShortfall()
    {
        Game.NewScene();
        // A shortfall of 165 offers the 165 pack, while one of 166 offers the 715 pack. Buying
        // that one gives 50 + 715 = 765.
        Assert.Contains("165钻石", Buy(3, 165, null).textContent.text);
        LPayCenter.SetAnswerForTest(PayResultCode.Success);
        PanelTanChu t = Buy(3, 166, null);
        Assert.Contains("715钻石", t.textContent.text);
        Game.Tap(t.btnBuyCoin);
        Assert.Equal(765, Game.Count(ItemIdEnum.ZuanShi));
    }

    [Fact]
    public void WithoutSecondPopupShortageGoesStraightToPurchase()
    {
        Game.NewScene();
        // With isShowSecondPopup false, InitBuy reaches the purchase with no tap. Unpaid nothing
        // changes; paid, the 165 pack lands (50 + 165 = 215) and the panel is already closed.
        Game.Data.isShowSecondPopup = false;
        Buy(3, 10, null);
        Assert.Equal(50, Game.Count(ItemIdEnum.ZuanShi));
        LPayCenter.SetAnswerForTest(PayResultCode.Success);
        Buy(3, 10, null);
        Assert.False(Game.IsOpen(EnumUIType.PanelTanChu));
        Assert.Equal(215, Game.Count(ItemIdEnum.ZuanShi));
    }

    [Fact]
    public void CrystalShortageConfirmRunsCallerAfterClosing()
    {
        Game.NewScene();
        // Starts true, so it turns false only if the callback runs while the pop-up is already
        // closed.
        bool openAtCall = true;
        Buy(3, 10, null); // the pop-up offered diamonds first
        PanelTanChu t = Buy(4, 3, () => openAtCall = Game.IsOpen(EnumUIType.PanelTanChu));
        Assert.Contains(">150<", t.textContent.text);
        Game.Tap(t.btnBuyCoin);
        Assert.False(openAtCall);
        Assert.Equal(50, Game.Count(ItemIdEnum.ZuanShi)); // no diamonds from the earlier offer
        Assert.False(Game.IsOpen(EnumUIType.PanelTanChu));
    }

    [Fact]
    public void FragmentShortageExchangesCrystalsOrInformsOrOffersMax()
    {
        Game.NewScene(start: true);
        TempUse use = new TempUse { itemIdEnum = ItemIdEnum.ShengShouXiePaDunSuiPian, curSelect = 1 };
        Game.Set(ItemIdEnum.AoTeShuiJing, 5);
        Game.Set(ItemIdEnum.ShengShouXiePaDunSuiPian, 2);
        int done = 0;
        // With 5 AoTeShuiJing and 2 fragments, a need of 4 trades 4 crystals for 4 fragments,
        // leaving 1 and 6, and runs done.
        Game.Tap(Buy(5, 4, () => done++, use).btnBuyCoin);
        Assert.Equal(1, Game.Count(ItemIdEnum.AoTeShuiJing));
        Assert.Equal(6, Game.Count(ItemIdEnum.ShengShouXiePaDunSuiPian));
        Assert.Equal(1, done);
        // One crystal cannot cover 4, so the button only confirms and done stays at 1.
        PanelTanChu t = Buy(5, 4, () => done++, use);
        Assert.Equal("确认", t.textBtnBuy.text);
        Game.Tap(t.btnBuyCoin);
        Assert.Equal(1, done);
        // With no fragments and pet 1 owned, the button takes its other label and goumai15yuan is
        // shown.
        Game.Set(ItemIdEnum.ShengShouXiePaDunSuiPian, 0);
        Game.Data._savePets[1].isHave = true;
        t = Buy(5, 4, null, use);
        Assert.Equal("一键满级", t.textBtnBuy.text);
        Assert.True(t.goumai15yuan.activeSelf);
    }

    [Fact]
    public void CarrierChannelSendsShortageToShopTab()
    {
        Game.NewScene();
        LChannelID.IsCU = true;
        Game.Tap(Buy(3, 10, null).btnBuyCoin);
        // IsCU is a static flag, so it is turned off right after the tap to keep it from later
        // tests. The tap has already sent the shortage to shop tab 1.
        LChannelID.IsCU = false;
        PanelShop shop = Game.Panel<PanelShop>(EnumUIType.PanelShop);
        Assert.Equal(1, shop.currentIndex);
        // The shop keeps the game paused until its close button restores time scale 1.
        Assert.Equal(0f, Time.timeScale);
        Game.Tap(shop.btnClose);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void VideoGrantsGoldUntilDailyCap()
    {
        Game.NewScene();
        // One video adds 2000 JinBi (1000 to 3000), raises the saved counter to 1 and swaps the
        // pop-up for PanelGetNew.
        Game.Tap(Buy(2, 500, null).btnWatchVideo);
        Assert.Equal(3000, Game.Count(ItemIdEnum.JinBi));
        Assert.Equal(1, PlayerPrefs.GetInt("curJinBiTanChuangVideoShowCnt"));
        Assert.True(Game.IsOpen(EnumUIType.PanelGetNew));
        Assert.False(Game.IsOpen(EnumUIType.PanelTanChu));
        // Once the count equals JinBiTanChuangVideoShowCntConfig, the video grants nothing and
        // shows the used-up tip instead.
        Game.Data.curJinBiTanChuangVideoShowCnt = Game.Data.JinBiTanChuangVideoShowCntConfig;
        Game.Tap(Buy(2, 500, null).btnWatchVideo);
        Assert.Equal(3000, Game.Count(ItemIdEnum.JinBi));
        Assert.True(Tipped("今日次数已用完"));
        UnityEngine.Object.Instantiate(Resources.Load<GameObject>("DataManager")); // the next start reads the save
        // The count is still 3000 after a new DataManager reads the save, so the video's grant was
        // written to the save.
        Assert.Equal(3000, Game.Count(ItemIdEnum.JinBi));
    }

    [Fact]
    public void VideoGrantsFragmentsOfTheShortPet()
    {
        Game.NewScene();
        Game.Set(ItemIdEnum.AoTeShuiJing, 9);
        TempUse use = new TempUse { itemIdEnum = ItemIdEnum.JiFengBaLaiLuSuiPian, curSelect = 2 };
        // For curSelect 2 the video grants 3 JiFengBaLaiLuSuiPian and counts itself in
        // curFragmentTanChuangVideoShowCnt.
        Game.Tap(Buy(5, 4, null, use).btnWatchVideo);
        Assert.Equal(3, Game.Count(ItemIdEnum.JiFengBaLaiLuSuiPian));
        Assert.Equal(1, Game.Data.curFragmentTanChuangVideoShowCnt);
    }

    [Fact]
    public void ShopTabsSwitchAndCloseCloses()
    {
        Game.NewScene();
        PanelShop shop = Game.Open<PanelShop>(EnumUIType.PanelShop);
        Game.Tap(shop.btnMenu[2]);
        // Tab 2 shows its sell list and selection mark and hides lists 0 and 1.
        Assert.True(shop.SellKind[2].activeSelf && shop.menuSelect[2].activeSelf);
        Assert.False(shop.SellKind[0].activeSelf || shop.SellKind[1].activeSelf);
        Game.Tap(shop.btnClose);
        Assert.False(Game.IsOpen(EnumUIType.PanelShop));
    }

    [Fact]
    public void PaidPackGrantsOnlyWhenPaid()
    {
        Game.NewScene();
        ShopItem item = Item(ItemIdEnum.ZuanShi1500);
        // Item only opens the shop; tab 1 must be shown before the pack's button can be found by
        // name.
        Game.Tap(Game.Panel<PanelShop>(EnumUIType.PanelShop).btnMenu[1]);
        GameObject buy = Host.Find("btnBuy_ZuanShi1500"); // its own button, as the start's tap finds it
        Game.Tap(buy);
        // Unpaid, ZuanShi stays at 50 with no reward panel. Paid, 50 + 1500 = 1550, PanelGetNew
        // opens and the item shows objBuyEffect.
        Assert.Equal(50, Game.Count(ItemIdEnum.ZuanShi));
        Assert.False(Game.IsOpen(EnumUIType.PanelGetNew));
        LPayCenter.SetAnswerForTest(PayResultCode.Success);
        Game.Tap(buy);
        Assert.Equal(1550, Game.Count(ItemIdEnum.ZuanShi));
        Assert.True(Game.IsOpen(EnumUIType.PanelGetNew));
        Assert.True(item.objBuyEffect.activeSelf);
    }

    [Fact]
    public void OneCentPackInShopGrantsAndHidesWhenPaid()
    {
        Game.NewScene();
        LPayCenter.SetAnswerForTest(PayResultCode.Success);
        ShopItem item = Item(ItemIdEnum.OnePercentLiBao);
        Game.Tap(item.btnBuy);
        // Paid, the offer sets isBuyOnePercent, adds 50 ZuanShi (50 to 100) and hides its own
        // item.
        Assert.True(Game.Data.isBuyOnePercent);
        Assert.Equal(100, Game.Count(ItemIdEnum.ZuanShi));
        Assert.False(item.gameObject.activeSelf);
    }

    [Fact]
    public void BundleOpensGiftPageWhosePurchaseHidesTheOffer()
    {
        Game.NewScene();
        LPayCenter.SetAnswerForTest(PayResultCode.Success);
        ShopItem item = Item(ItemIdEnum.HuangJinVIP);
        Game.Tap(item.btnBuy);
        PanelGift gift = Game.Panel<PanelGift>(EnumUIType.PanelGift);
        // HuangJinVIP opens gift page 4 instead of buying. Receiving there sets isVipzz, adds 1000
        // ZuanShi, closes the gift and hides the shop's offer.
        Assert.True(gift.gObjGift[4].activeSelf);
        Game.Tap(gift.btnReceive[4], 12);
        Assert.True(Game.Data.isVipzz);
        Assert.Equal(1050, Game.Count(ItemIdEnum.ZuanShi));
        Assert.False(Game.IsOpen(EnumUIType.PanelGift));
        Assert.False(item.gameObject.activeSelf);
    }

    [Fact]
    public void ShopVideoGrantsDiamondsUntilDailyCap()
    {
        Game.NewScene();
        ShopItem item = Item(ItemIdEnum.ShopVideoDiamond);
        Game.Tap(Game.Panel<PanelShop>(EnumUIType.PanelShop).btnMenu[1]);
        // Four taps against a cap of three: each video adds 15 ZuanShi (50 + 3 × 15 = 95), the
        // counter stops at 3 and the fourth tap only shows the tip.
        for (int i = 0; i < 4; i++)
        {
            Game.Tap(item.btnBuy);
        }
        Assert.Equal(95, Game.Count(ItemIdEnum.ZuanShi));
        Assert.Equal(3, PlayerPrefs.GetInt("curShopZuanShiVideoCnt"));
        Assert.True(Tipped("今日次数已用完"));
    }

    [Fact]
    public void SoldOutOffersAreHidden()
    {
        Game.NewScene();
        // hasCharge hides ShouChongLiBao. Owning players 2, 3 and 4 hides QuanJueSeLiBao and saves
        // isBuyQuanJueSeLiBao. MonthForCM is hidden too, while BaiYinVIP and ChongWuDaLiBao stay
        // shown.
        Game.Data.hasCharge = true;
        foreach (int i in new[] { 2, 3, 4 })
        {
            Game.Data._savePlayers[i].isHave = true;
        }
        Assert.False(Item(ItemIdEnum.ShouChongLiBao).gameObject.activeSelf);
        Assert.False(Item(ItemIdEnum.QuanJueSeLiBao).gameObject.activeSelf);
        Assert.Contains("\"isBuyQuanJueSeLiBao\":true", PlayerPrefs.GetString("SaveData"));
        Assert.False(Item(ItemIdEnum.MonthForCM).gameObject.activeSelf);
        Assert.True(Item(ItemIdEnum.BaiYinVIP).gameObject.activeSelf);
        Assert.True(Item(ItemIdEnum.ChongWuDaLiBao).gameObject.activeSelf);
    }

    [Fact]
    public void TutorialGiftStepOneShowsAndClaimReturnsToHeroes()
    {
        Game.NewScene(start: true);
        Host.Seconds(3);
        // After the start has run three seconds, step 1 of gift page 0 shows its panel and sets
        // isPassStartCG. Receiving grants the counts below, closes the gift and opens
        // PanelSelectAoteman.
        PanelGift gift = Gift(0, 1);
        Assert.True(gift.gObjGift[0].activeSelf && gift.gObjTan[0].activeSelf);
        Assert.True(Game.Data.isPassStartCG);
        Assert.Equal("领 取", gift.textButton[0].text);
        Game.Tap(gift.btnReceive[0], 200);
        Assert.Equal(1500, Game.Count(ItemIdEnum.JinBi));
        Assert.Equal(75, Game.Count(ItemIdEnum.ZuanShi));
        Assert.Equal(5, Game.Count(ItemIdEnum.XingZhiChen));
        Assert.False(Game.IsOpen(EnumUIType.PanelGift));
        Assert.True(Game.IsOpen(EnumUIType.PanelSelectAoteman));
    }

    [Fact]
    public void TutorialGiftStepTwoGivesPetOrFragments()
    {
        Game.NewScene();
        PanelGift gift = Gift(0, 2);
        // The first receive gives pet 0 and switches the page to gObjTan[3] with a new button
        // label. Opened again with the pet owned, receiving gives 20 DianZiGeMoLaSuiPian instead.
        Game.Tap(gift.btnReceive[0]);
        Assert.True(Game.Data._savePets[0].isHave);
        Assert.True(gift.gObjTan[3].activeSelf);
        Assert.Equal("20元购买", gift.textButton[0].text);
        Gift(0, 2);
        Game.Tap(gift.btnReceive[0]);
        Assert.Equal(20, Game.Count(ItemIdEnum.DianZiGeMoLaSuiPian));
    }

    [Fact]
    public void FirstChargeBundleGrantsOnlyWhenPaidAndOnce()
    {
        Game.NewScene();
        PanelGift gift = Gift(1);
        // Unpaid, the page stays open and hasCharge stays false. Paid, it sets hasCharge, gives 10
        // XingZhiChen and closes.
        Game.Tap(gift.btnReceive[1], 12);
        Assert.False(Game.Data.hasCharge);
        Assert.True(Game.IsOpen(EnumUIType.PanelGift));
        LPayCenter.SetAnswerForTest(PayResultCode.Success);
        Game.Tap(gift.btnReceive[1], 12);
        Assert.True(Game.Data.hasCharge);
        Assert.Equal(10, Game.Count(ItemIdEnum.XingZhiChen));
        Assert.False(Game.IsOpen(EnumUIType.PanelGift));
        // A tap on a freshly opened page leaves 10, so the bundle grants only once.
        Game.Tap(Gift(1).btnReceive[1]);
        Assert.Equal(10, Game.Count(ItemIdEnum.XingZhiChen));
    }

    [Fact]
    public void GiftPageWithCallbackAnswersInsteadOfBuying()
    {
        Game.NewScene();
        LPayCenter.SetAnswerForTest(PayResultCode.Success);
        UIManager.Instance.OpenUI(EnumUIType.PanelGift);
        PanelGift gift = Game.Panel<PanelGift>(EnumUIType.PanelGift);
        string answers = "";
        // With a callback, receive answers true and close answers false in that order. isVipby
        // stays false even with payment set to succeed, so the page leaves buying to the caller.
        gift.Init(6, null, b => answers += b, null);
        Host.Frame();
        Game.Tap(gift.btnReceive[6]);
        Game.Tap(gift.btnClose[6]);
        Assert.Equal("TrueFalse", answers);
        Assert.False(Game.Data.isVipby);
        Assert.False(Game.IsOpen(EnumUIType.PanelGift));
    }

    [Fact]
    public void OneCentPopupBuysOnlyWhenPaid()
    {
        Game.NewScene();
        PanelXiaoTanChuang p = Game.Open<PanelXiaoTanChuang>(EnumUIType.PanelXiaoTanChuang);
        Assert.Equal("确认", p.btnText.text);
        // Unpaid, the popup stays open. Paid, it sets isBuyOnePercent, adds 5000 JinBi to the
        // starting 1000 and closes. Cancel closes without buying.
        Game.Tap(p.sureBtn);
        Assert.False(Game.Data.isBuyOnePercent);
        Assert.True(Game.IsOpen(EnumUIType.PanelXiaoTanChuang));
        LPayCenter.SetAnswerForTest(PayResultCode.Success);
        Game.Tap(p.sureBtn);
        Assert.True(Game.Data.isBuyOnePercent);
        Assert.Equal(5000 + 1000, Game.Count(ItemIdEnum.JinBi));
        Assert.False(Game.IsOpen(EnumUIType.PanelXiaoTanChuang));
        Game.Tap(Game.Open<PanelXiaoTanChuang>(EnumUIType.PanelXiaoTanChuang).cancelBtn);
        Assert.False(Game.IsOpen(EnumUIType.PanelXiaoTanChuang));
    }

    [Fact]
    public void RolePackDialogAnswersBuyAndCancel()
    {
        Game.NewScene();
        PanelNewRoleBuyPanel p = Game.Open<PanelNewRoleBuyPanel>(EnumUIType.PanelNewRoleBuyPanel);
        string answers = "";
        // Kind 17 shows role and title images 5. Buy and then cancel answer true and then false,
        // giving "TrueFalse", and the dialog closes.
        p.Init(17, b => answers += b);
        Assert.True(p.roleImages[5].activeSelf && p.titleImages[5].activeSelf);
        Assert.Equal("花费二十元购买赛罗", p.textDescription.text);
        Game.Tap(p.btnBuy);
        Game.Tap(p.btnCancel);
        Assert.Equal("TrueFalse", answers);
        Assert.False(Game.IsOpen(EnumUIType.PanelNewRoleBuyPanel));
    }

    [Fact]
    public void SecondGiftDialogShowsMonthOfferAndItsDescription()
    {
        Game.NewScene();
        PanelNewSecondGiftPanel p = Game.Open<PanelNewSecondGiftPanel>(EnumUIType.PanelNewSecondGiftPanel);
        // A MonthGiftCallbackParam shows title 5 and the month text, and the description button
        // opens PackageDsc with that title.
        p.Init(new MonthGiftCallbackParam { title = "月卡" });
        Assert.True(p.titleIma[5].activeSelf && p.monthText.gameObject.activeSelf);
        Game.Tap(p.btnDsc);
        Assert.Equal("月卡", Game.Panel<PackageDsc>(EnumUIType.PackageDsc).textTitle.text);
        bool? answer = null;
        // Reinitialised with 9 and a callback, it shows title 4 and hides the description button.
        // Cancel answers false and closes.
        p.Init(9, b => answer = b);
        Assert.True(p.titleIma[4].activeSelf);
        Assert.False(p.btnDsc.activeSelf);
        Game.Tap(p.btnCancel);
        Assert.False(answer);
        Assert.False(Game.IsOpen(EnumUIType.PanelNewSecondGiftPanel));
    }

    [Fact]
    public void PriceUiVariantFollowsFlags()
    {
        Game.NewScene();
        ShowBtUIControl c = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("ShowBtUIControl")).GetComponent<ShowBtUIControl>();
        // Default flags show the strict price UI. ShowBtUI plus a monthDel call switches to the
        // easy one, and isForBag with IsSpecialUser brings strict back on Refresh.
        Assert.True(c.StrictUITfs[0].gameObject.activeSelf);
        Assert.False(c.EasyUITfs[0].gameObject.activeSelf || c.Month_UITF[0].gameObject.activeSelf);
        Game.Data.ShowBtUI = true;
        Game.Data.monthDel();
        Assert.True(c.EasyUITfs[0].gameObject.activeSelf);
        c.isForBag = true;
        Game.Data.IsSpecialUser = true;
        c.Refresh();
        Assert.True(c.StrictUITfs[0].gameObject.activeSelf);
        // Set before the object is created, so the new ShowGiftNewImage shows its new UI and hides
        // the old one after one frame.
        Game.Data.isjsGiftShowNewImage = true;
        ShowGiftNewImage g = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("ShowGiftNewImage")).GetComponent<ShowGiftNewImage>();
        Host.Frame();
        Assert.True(g.newUITfs[0].gameObject.activeSelf);
        Assert.False(g.oldUITfs[0].gameObject.activeSelf);
    }
}
