// The game's own framework as the scripts use it: taps with extra parameters, the panel stack and
// back key, the save, the wallet and the config tables.
using UnityEngine;
using Xunit;

public class FrameworkTests
{
    [Fact]
    public void TapPassesTheButtonsIndexToTheScriptsHandler()
    {
        Game.NewScene();
        PanelShop shop = Game.Open<PanelShop>(EnumUIType.PanelShop);
        Game.Tap(shop.btnMenu[2]);
        Assert.Equal(2, shop.currentIndex);
        Assert.True(shop.SellKind[2].activeSelf && !shop.SellKind[0].activeSelf);
        Game.Tap(shop.btnClose);
        Assert.False(Game.IsOpen(EnumUIType.PanelShop));
    }

    [Fact]
    public void PanelsOpenOnceStackBackActionsAndClose()
    {
        Game.NewScene(start: true);
        Host.Frame();
        GameObject notice = Game.Open<PanelGongGao>(EnumUIType.PanelGongGao).gameObject;
        UIManager.Instance.OpenUI(EnumUIType.PanelGongGao);
        Assert.Same(notice, UIManager.Instance.GetUIObject(EnumUIType.PanelGongGao));
        Assert.Equal(2, UIManager.Instance.PanelAction.Count);
        Game.Key(KeyCode.Escape);
        Assert.False(Game.IsOpen(EnumUIType.PanelGongGao));
        Assert.Single(UIManager.Instance.PanelAction);
        Assert.True(Game.IsOpen(EnumUIType.PanelMain) && !Host.QuitRequested);
    }

    [Fact]
    public void BackKeyIsIgnoredWhileLoadingOrBlocked()
    {
        Game.NewScene(start: true);
        Host.Frame();
        Game.Open<PanelGongGao>(EnumUIType.PanelGongGao);
        Game.Data.isStopEnterMobileBack = true;
        Game.Key(KeyCode.Escape);
        Game.Data.isStopEnterMobileBack = false;
        Game.Open<PanelLoading>(EnumUIType.PanelLoading);
        Game.Key(KeyCode.Escape);
        Assert.True(Game.IsOpen(EnumUIType.PanelGongGao));
    }

    [Fact]
    public void SaveIsReadBackByTheNextStart()
    {
        Game.NewScene();
        Game.Data.isVipby = true;
        Game.Data._savePlayers[3].isHave = true;
        Game.Data.chapterStars[4] = 3;
        Game.Set(ItemIdEnum.JinBi, 1234);
        Game.Data.SetSaveData();
        Object.Instantiate(Resources.Load<GameObject>("DataManager"));
        Assert.True(Game.Data.isVipby && Game.Data._savePlayers[3].isHave);
        Assert.Equal(3, Game.Data.chapterStars[4]);
        Assert.Equal(1234, Game.Count(ItemIdEnum.JinBi));
    }

    [Fact]
    public void EnergyBuySpendsDiamondsAndAShortageSpendsNothing()
    {
        Game.NewScene();
        EnargyManager.self.CurEnargy = 5;
        Game.Set(ItemIdEnum.ZuanShi, 150);
        Game.Tap(Game.Open<PanelTanChu>(EnumUIType.PanelTanChu).btnBuyEnergy);
        Assert.Equal(50, Game.Count(ItemIdEnum.ZuanShi));
        Assert.Equal(25, EnargyManager.self.CurEnargy);
        Host.Seconds(1);
        Game.Tap(Game.Open<PanelTanChu>(EnumUIType.PanelTanChu).btnBuyEnergy);
        Assert.Equal(50, Game.Count(ItemIdEnum.ZuanShi));
        Assert.Equal(25, EnargyManager.self.CurEnargy);
        Assert.True(Game.IsOpen(EnumUIType.PanelTanChu));
    }

    [Fact]
    public void HeroRowAtThePlayersLevelGivesCostAndCap()
    {
        Game.NewScene();
        DataManager dm = Game.Data;
        Hero_Data heroData = ConfigData.Instance().roleConfigData[dm.curPlayerI][(int)dm._savePlayers[dm.curPlayerI].level];
        Assert.True(heroData.costCoin > 0 && dm._savePlayers[dm.curPlayerI].level < heroData.levelLimit);
        Hero_Data cap = ConfigData.Instance().roleConfigData[4][heroData.levelLimit];
        Assert.Equal(heroData.levelLimit, cap.levelLimit);
    }
}
