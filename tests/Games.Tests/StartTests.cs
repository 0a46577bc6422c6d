/*
 * Runs a full start and checks that after three seconds loading has closed and the main menu shows
 * the UID.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartOpensMainMenuWithUserId()
    {
        Game.NewScene(start: true);
        Host.Seconds(3);
        PanelMain main = Game.Panel<PanelMain>(EnumUIType.PanelMain);
        Assert.False(Game.IsOpen(EnumUIType.PanelLoading));
        Assert.Contains(LAldenia.Instance.UID, main.mainmenu_ID.text);
    }
}
