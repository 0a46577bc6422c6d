// The game's own framework as the scripts use it: the back key and the save.
using UnityEngine;
using Xunit;

public class FrameworkTests
{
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
}
