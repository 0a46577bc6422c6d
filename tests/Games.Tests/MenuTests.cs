// Main menu, seven-day login, top bar, loading, back and Home keys, sound and tips, as a player meets them.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each fact builds its own scene through Game.NewScene, advances it with taps, keys and Host time,
/// and then checks panels, audio sources, saved values and console output.
/// </summary>
public class MenuTests
{
    /// <summary>
    /// Starts a scene with the main menu and lets one second pass before returning the menu's
    /// BtnControlMain; the tests that tap menu buttons use it, and so does Login.
    /// </summary>
    static BtnControlMain Menu()
    {
        Game.NewScene(start: true);
        Host.Seconds(1);
        return Game.Panel<BtnControlMain>(EnumUIType.PanelMain);
    }

    // The console lines written while a runs (the SDK stand-ins log what they would show).
    static string Log(Action a)
    {
        TextWriter old = Console.Out;
        StringWriter w = new StringWriter();
        Console.SetOut(w);
        // The finally puts the previous writer back even when a throws, so a failing action cannot
        // leave later output going into w; the exception itself still reaches the test.
        try { a(); } finally { Console.SetOut(old); }
        return w.ToString();
    }

    /// <summary>
    /// GetComponentsInChildren without includeInactive returns only active objects, so tips already
    /// hidden are not counted; the Where drops the object held in tips.showWordTips, and the texts
    /// come back in hierarchy order, which lets the word-tip test expect "a" before "b".
    /// </summary>
    static string[] Shown(PanelShowTips tips)
    {
        return tips.GetComponentsInChildren<ShowWordTips>().Where(t => t.gameObject != tips.showWordTips).Select(t => t.wordTip.text).ToArray();
    }

    /// <summary>
    /// Taps the login button on a fresh menu and returns the seven-day login panel that the tap
    /// opens.
    /// </summary>
    static PanelSevenLogin Login()
    {
        Game.Tap(Menu().btnLogin);
        return Game.Panel<PanelSevenLogin>(EnumUIType.PanelSevenLogin);
    }

    [Fact]
    public void ButtonSoundAndVoicePlayOnTheirSources()
    {
        BtnControlMain m = Menu();
        SoundManager s = SoundManager.self;
        Game.Tap(m.btnShowButton);
        // The tap's sound goes through effectAS, the effects source, not the voice source.
        Assert.Contains(s.exit, s.effectAS.played);
        s.SetPlaySpeakAC(s.level);
        // A null clip is expected to leave the current voice alone: afterwards speakAS still holds
        // s.level and keeps playing it.
        s.SetPlaySpeakAC(null);
        Assert.Equal(s.level, s.speakAS.clip);
        Assert.True(s.speakAS.isPlaying);
    }

    [Fact]
    public void LevelMusicFallsBackToFightMusicAndPetMusicIsRestored()
    {
        Game.NewScene();
        SoundManager s = SoundManager.self;
        // With selectChapterI at -1 no level's music applies, and the background falls back to
        // bg_fight.
        Game.Data.selectChapterI = -1;
        s.PlayBgAudioClip();
        Assert.Equal(s.bg_fight, s.bgAS.clip);
        Game.Data.selectChapterI = 2;
        // Chapter 2 is given bg_boss as its own fight music, so the next call is expected to
        // choose it over the fallback.
        LevelManger.Instance.levelInfors[2].level_bgfight = s.bg_boss;
        s.PlayBgAudioClip();
        Assert.Equal(s.bg_boss, s.bgAS.clip);
        s.SetPlayPetRoleAudio(true);
        Assert.Equal(s.bg_PetRole, s.bgAS.clip);
        // Turning pet music off brings back the level's clip, bg_boss here, rather than the
        // generic fight music.
        s.SetPlayPetRoleAudio(false);
        Assert.Equal(s.bg_boss, s.bgAS.clip);
    }

    [Fact] // the back key is tested in FrameworkTests
    public void HomeKeyShowsScreenAdvert()
    {
        Menu();
        // The Home key is expected to write "screen ad 0" to the console, which Log captures.
        Assert.Contains("screen ad 0", Log(() => Game.Key(KeyCode.Home)));
    }

    [Fact]
    public void LevelUpTipSitsOverItsAnchorAndExpires()
    {
        Game.NewScene();
        // life = 1 on upTips lets the tip live one second; the 1.2 seconds waited below go past
        // that, so the tip must be inactive by then.
        Game.Data.upTips.GetComponent<UiTips>().life = 1;
        Transform anchor = new GameObject("anchor").transform;
        UIStart.instance.WaitTips(anchor);
        Host.Frame();
        UiTips tip = anchor.GetComponentInChildren<UiTips>();
        // WaitTips puts the tip under the anchor, so this position is relative to the anchor, not
        // to the world.
        Assert.Equal(new Vector3(0, 100, -500), tip.transform.localPosition);
        Assert.True(tip.gameObject.activeSelf);
        Host.Seconds(1.2f);
        Assert.False(tip.gameObject.activeSelf);
    }

    [Fact]
    public void PanelsGetCanvasAndRendererOrdersByPosition()
    {
        Game.NewScene();
        GameObject go = new GameObject("UIDepth");
        // The object stays inactive while panelRTFs is filled: Unity runs a component's startup
        // only once its object is active, so the ordering pass sees both panels and their
        // renderers.
        go.SetActive(false);
        UIDepth depth = go.AddComponent<UIDepth>();
        depth.panelRTFs = new RectTransform[2];
        for (int i = 0; i < 2; i++)
        {
            depth.panelRTFs[i] = new GameObject("p" + i).AddComponent<RectTransform>();
            depth.panelRTFs[i].gameObject.AddComponent<Canvas>();
            new GameObject("r").AddComponent<MeshRenderer>().transform.SetParent(depth.panelRTFs[i]);
        }
        go.SetActive(true);
        Host.Frame();
        // The expected values fit canvas order 2 * i with each renderer one above its canvas:
        // panel 1 gets 2 and 3, and a renderer added to panel 0 afterwards gets 1.
        Assert.Equal(2, depth.panelRTFs[1].GetComponent<Canvas>().sortingOrder);
        Assert.Equal(3, depth.panelRTFs[1].GetComponentInChildren<Renderer>().sortingOrder);
        // Panel 0 had only a Canvas, so UIDepth must have added the GraphicRaycaster.
        Assert.NotNull(depth.panelRTFs[0].GetComponent<GraphicRaycaster>());
        Renderer late = new GameObject("late").AddComponent<MeshRenderer>();
        // SetChangeRendersDepth gives renderers created after startup the order of the panel they
        // are passed with.
        depth.SetChangeRendersDepth(depth.panelRTFs[0], new[] { late });
        Assert.Equal(1, late.sortingOrder);
    }

    [Fact]
    public void LoadingBarFillsThenLoadsTheMenuScene()
    {
        Game.NewScene(start: true);
        Host.Frame();
        PanelLoading loading = Game.Open<PanelLoading>(EnumUIType.PanelLoading);
        loading.StartCoroutine(loading.StartLoadScene("Clear"));
        // The bar moves in two phases counted in frames: 52% after 25 frames of the first, then
        // 23% once the second phase has taken over.
        Host.Frames(25);
        Assert.Equal("52%", loading.progressNum.text);
        Host.Frames(50);
        Assert.Equal("23%", loading.progressNum.text); // the scene's own load, from its start
        // Six more seconds let the "Clear" scene finish, leaving the game state at ChooseRole and
        // the bar at 100%.
        Host.Seconds(6);
        Assert.Equal(GameState.ChooseRole, GameManager.Instance.gamestate);
        Assert.Equal("100%", loading.progressNum.text);
    }

    [Fact]
    public void PoolLoadHoldsTheBarThenOpensTheChapterPage()
    {
        Game.NewScene();
        PanelLoading loading = Game.Open<PanelLoading>(EnumUIType.PanelLoading);
        loading.SetLoadGamePool();
        // After 50 frames the "Data" level is already loaded, yet the loading panel stays open;
        // only after 60 more frames does it close and the chapter goal page appear.
        Host.Frames(50);
        Assert.Equal("Data", Application.loadedLevelName);
        Host.Frames(60);
        Assert.False(loading.gameObject.activeSelf);
        Assert.True(Game.IsOpen(EnumUIType.PanelChapterGoal));
    }

    [Fact]
    public void MenuPlaysIntroThenShowsButtonsOfflineNoticeAndNoMailBadge()
    {
        Game.NewScene();
        // waitTime is changed on the loaded PanelMain resource itself, so the panel opened next
        // plays its intro for one second.
        Resources.Load<GameObject>("UIPrefab/PanelMain").GetComponent<PanelMain>().waitTime = 1;
        PanelMain main = null;
        // Opening the menu is expected to log "screen ad 1", unlike the Home key's "screen ad 0".
        Assert.Contains("screen ad 1", Log(() => main = Game.Open<PanelMain>(EnumUIType.PanelMain)));
        Assert.Equal("chuchang", main.spineAnim.AnimationName);
        // During the "chuchang" intro the first button and the mail badge stay hidden.
        Assert.False(main.allButton[0].activeSelf || main.mailTips.gameObject.activeSelf);
        Host.Seconds(1);
        // Once waitTime has passed, the animation switches to "xunhuan" and baDaoAudio plays on
        // the effects source.
        Assert.Equal("xunhuan", main.spineAnim.AnimationName);
        Assert.Contains(main.baDaoAudio, SoundManager.self.effectAS.played);
        Assert.True(main.allButton[0].activeSelf && main.obj_Others.activeSelf && main.panelOnline.gameObject.activeSelf);
    }

    [Fact]
    public void StartOpensHeroScreenAndSavesThatTheIntroWasSeen()
    {
        // A single start tap is expected to open the hero screen in place of the menu, play the
        // start sound, save isPassStartCG as true in the "SaveData" string and set
        // Version.Instance.hadPassMain.
        Game.Tap(Menu().btnStart, 2);
        Assert.True(Game.IsOpen(EnumUIType.PanelSelectAoteman));
        Assert.False(Game.IsOpen(EnumUIType.PanelMain));
        Assert.Contains(SoundManager.self.start, SoundManager.self.effectAS.played);
        Assert.Contains("\"isPassStartCG\":true", PlayerPrefs.GetString("SaveData"));
        Assert.True(Version.Instance.hadPassMain);
    }

    [Fact]
    public void ExitButtonAndBackKeyQuitTheGame()
    {
        Game.Tap(Menu().btnExit);
        Assert.True(Host.QuitRequested);
        Menu();
        Game.Key(KeyCode.Escape);
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void SettingsFromMenuMutesAndUnmutesAndBackKeyClosesOnlySettings()
    {
        Game.Tap(Menu().btnSetting);
        PanelGameSetting setting = Game.Panel<PanelGameSetting>(EnumUIType.PanelGameSetting);
        SoundManager s = SoundManager.self;
        Game.Tap(setting.btnSound);
        // One tap mutes all five sources: background, effects, voice, loop and teach.
        Assert.All(new[] { s.bgAS, s.effectAS, s.speakAS, s.loopAS, s.teachAs }, a => Assert.Equal(0f, a.volume));
        Game.Tap(setting.btnSound);
        // A second tap sets beAllSoundPlay and brings every source back to volume 1.
        Assert.True(s.beAllSoundPlay);
        Assert.All(new[] { s.bgAS, s.effectAS, s.speakAS, s.loopAS, s.teachAs }, a => Assert.Equal(1f, a.volume));
        // A third tap mutes again, so the back key below can be seen to keep the mute while
        // closing only the settings panel, without quitting.
        Game.Tap(setting.btnSound);
        Game.Key(KeyCode.Escape);
        Assert.False(Game.IsOpen(EnumUIType.PanelGameSetting) || SoundManager.self.beAllSoundPlay || Host.QuitRequested);
        Assert.True(Game.IsOpen(EnumUIType.PanelMain));
    }

    [Fact]
    public void ServiceMailAndActivityButtonsReachThePlatform()
    {
        BtnControlMain m = Menu();
        // The service and mail taps reach the platform only as console lines, which Log captures.
        Assert.Contains("customer service", Log(() => Game.Tap(m.btnService)));
        Assert.Contains("no mail (normal)", Log(() => Game.Tap(m.btnEmail)));
        Game.Tap(m.btnActivity);
        Assert.True(m.panelMain.activityRect.gameObject.activeSelf);
        // With no network the activity text is the network-error message; with IsHaveInternet true
        // it becomes the not-yet-open message.
        Assert.Equal("数据异常，请检查你的网络", m.panelMain.activityText.text);
        LAldenia.Instance.IsHaveInternet = true;
        // The finally sets IsHaveInternet back to false even if the tap throws, so the no-network
        // state holds for later checks.
        try { Game.Tap(m.btnActivity); } finally { LAldenia.Instance.IsHaveInternet = false; }
        Assert.Equal("活动暂未开启，敬请期待", m.panelMain.activityText.text);
    }

    [Fact]
    public void ConvertButtonShowsTheCodePanel()
    {
        BtnControlMain m = Menu();
        Game.Tap(m.btnConvert);
        Assert.True(m.panelMain.panelCode.gameObject.activeSelf);
    }

    [Fact]
    public void LoginButtonSwapsMenuForSevenDayLoginAndItsCamera()
    {
        BtnControlMain m = Menu();
        Application.LoadLevelAsync("Data"); // as after a level
        Host.Frames(3);
        // The cameras are read after the level load; cams[0] is the one the menu shows and cams[1]
        // the one the login panel shows, so the tap must swap which is active.
        Camera[] cams = Canvas3DManager.Instance.cameras;
        Game.Tap(m.btnLogin);
        Assert.True(Game.IsOpen(EnumUIType.PanelSevenLogin) && cams[1].gameObject.activeSelf);
        Assert.False(Game.IsOpen(EnumUIType.PanelMain) || cams[0].gameObject.activeSelf);
    }

    [Fact]
    public void ShowAndHideButtonsToggleTheExtraButton()
    {
        BtnControlMain m = Menu();
        Game.Tap(m.btnShowButton);
        // btnShowButton hides itself when tapped, and btnHiddenButton brings it back.
        Assert.False(m.btnShowButton.gameObject.activeSelf);
        Game.Tap(m.btnHiddenButton);
        Assert.True(m.btnShowButton.gameObject.activeSelf);
    }

    [Fact]
    public void ClaimGrantsTheDaysRewardSavesAndReturnsToMenu()
    {
        PanelSevenLogin login = Login();
        // Day 0's reward is set to 100 diamonds; from the starting 50 the claim must leave 150.
        login.rewardDatas[0].itemType = ItemIdEnum.ZuanShi;
        login.rewardDatas[0].rewardNums = 100;
        Game.Tap(login.btnRecieve);
        Assert.Equal(150, Game.Count(ItemIdEnum.ZuanShi));
        // The claim count is saved under "saveGetLoginRewardNum", and the button switches to the
        // claimed text.
        Assert.Equal(1, PlayerPrefs.GetInt("saveGetLoginRewardNum"));
        Assert.Equal("已领取", login.btnReceiveText.text);
        // One second later the panel gives way to the menu, so the back key now reaches the menu
        // and quits.
        Host.Seconds(1);
        Assert.True(Game.IsOpen(EnumUIType.PanelMain));
        Assert.False(Game.IsOpen(EnumUIType.PanelSevenLogin));
        Game.Key(KeyCode.Escape);
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void SecondClaimOnTheSameDayOnlyLeaves()
    {
        PanelSevenLogin login = Login();
        // One reward is claimed and today's day of year is saved, so this tap counts as a second
        // claim today: it must grant nothing and only return to the menu, leaving coins at their
        // starting 1000.
        GameManager.Instance.saveGetLoginRewardNum = 1;
        GameManager.Instance.saveGetLoginRewardDay = DateTime.Now.DayOfYear;
        login.rewardDatas[1].rewardNums = 100;
        Game.Tap(login.btnRecieve);
        Assert.Equal(1000, Game.Count(ItemIdEnum.JinBi));
        Assert.False(Game.IsOpen(EnumUIType.PanelSevenLogin));
        Assert.True(Game.IsOpen(EnumUIType.PanelMain));
    }

    [Fact]
    public void CalendarGreysClaimedDaysAndLightsTheDayToClaim()
    {
        Menu();
        // Two rewards are claimed and day 3 is current: day index 1, already claimed, is grey
        // without the yellow mark, and index 2, the next to claim, is lit and not grey.
        GameManager.Instance.saveGetLoginRewardNum = 2;
        GameManager.Instance.curRewardDayNum = 3;
        PanelSevenLogin login = Game.Open<PanelSevenLogin>(EnumUIType.PanelSevenLogin);
        Assert.Equal(Color.gray, login.imgDay[1].color);
        Assert.NotEqual(Color.gray, login.imgDay[2].color);
        Assert.True(login.imgYellow[2].gameObject.activeSelf);
        Assert.False(login.imgYellow[1].gameObject.activeSelf);
        Assert.Equal("领取", login.btnReceiveText.text);
    }

    [Fact]
    public void BackButtonAndBackKeyLeaveLoginForMenu()
    {
        Game.Tap(Login().GetComponent<PanelSevenDayBack>().btnBack);
        Assert.True(Game.IsOpen(EnumUIType.PanelMain));
        Assert.False(Game.IsOpen(EnumUIType.PanelSevenLogin));
        // The login panel is reopened from the menu so the back key can be checked on its own: it
        // must close the panel without quitting.
        Game.Tap(Game.Panel<BtnControlMain>(EnumUIType.PanelMain).btnLogin);
        Game.Key(KeyCode.Escape);
        Assert.True(Game.IsOpen(EnumUIType.PanelMain));
        Assert.False(Game.IsOpen(EnumUIType.PanelSevenLogin) || Host.QuitRequested);
    }

    [Fact]
    public void TopBarShowsBalancesAndRewritesThemWhenChanged()
    {
        Game.NewScene();
        TopCompent top = Game.Open<TopCompent>(EnumUIType.Top);
        // Balances at a fresh start: 50 diamonds, 1000 coins and 20 of 20 energy.
        Assert.Equal("50", top.diamondTX.text);
        Assert.Equal("1000", top.coinsTX.text);
        Assert.Equal("20/20", top.enargyTX.text);
        Game.Set(ItemIdEnum.JinBi, 7);
        EnargyManager.self.CurEnargy = 1; // shown, then spent: the countdown takes the label
        EnargyManager.self.CurEnargy = 0;
        // After 1.1 seconds the bar has rewritten its labels: coins read 7, and energy shows a
        // countdown between 04:00 and 05:59.
        Host.Seconds(1.1f);
        Assert.Equal("7", top.coinsTX.text);
        Assert.Matches("^0[45]:[0-5][0-9]$", top.enargyTX.text);
        PlayerPrefs.SetInt("EnargyTime", PlayerPrefs.GetInt("EnargyTime") - 300); // a point due
        Host.Frame();
        // Once a point is due, the countdown gives way to the count again, 1 of 20.
        Assert.Equal("1/20", top.enargyTX.text);
    }

    [Fact]
    public void TopBarButtonsOpenShopTabsAndEnergyPopUp()
    {
        Game.NewScene();
        TopCompent top = Game.Open<TopCompent>(EnumUIType.Top);
        Game.Tap(top.btnDiamond);
        // The diamond button opens the shop on tab 1; the shop is then closed so the energy button
        // is tested from the same state.
        Assert.Equal(1, Game.Panel<PanelShop>(EnumUIType.PanelShop).currentIndex);
        UIManager.Instance.CloseUI(EnumUIType.PanelShop);
        Game.Tap(top.btnEnergy);
        Assert.True(Game.IsOpen(EnumUIType.PanelTanChu));
    }

    [Fact]
    public void EnergyButtonAtFullStoreShowsTipInstead()
    {
        Game.NewScene();
        TopCompent top = Game.Open<TopCompent>(EnumUIType.Top);
        // With energy at 999, above the 20 the bar shows as its cap, the energy button shows Tips
        // instead of opening the pop-up.
        EnargyManager.self.CurEnargy = 999;
        // Tips is hidden first, so only the tap can make it active afterwards.
        top.Tips.gameObject.SetActive(false);
        Game.Tap(top.btnEnergy);
        Assert.True(top.Tips.gameObject.activeSelf);
        Assert.False(Game.IsOpen(EnumUIType.PanelTanChu));
    }

    [Fact]
    public void NoticeClosesFromItsButton()
    {
        Game.NewScene();
        Game.Tap(Game.Open<PanelGongGao>(EnumUIType.PanelGongGao).btnClose);
        Assert.False(Game.IsOpen(EnumUIType.PanelGongGao));
    }

    [Fact]
    public void WordTipsShowOneByOneRiseAndAreRecycled()
    {
        Game.NewScene(start: true); // with the main menu, so that the screen prints
        PanelShowTips tips = Game.Data.panelShowTips;
        tips.ShowWordTips("a");
        tips.ShowWordTips("b");
        // Queued tips appear one at a time: after one frame only "a" is up, and "b" joins 0.2
        // seconds later.
        Host.Frame();
        Assert.Equal(new[] { "a" }, Shown(tips));
        Host.Seconds(0.2f);
        Assert.Equal(new[] { "a", "b" }, Shown(tips));
        Assert.Contains("[tips] a | b", FirstScene.Screen());
        // After three seconds the tips are gone and the panel itself is deactivated.
        Host.Seconds(3);
        Assert.False(tips.gameObject.activeSelf);
    }
}
