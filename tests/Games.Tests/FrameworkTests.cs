// The game's own framework as the scripts use it: the back key.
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
}
