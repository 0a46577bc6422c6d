/*
 * Builds story objects without a level and checks how PanelDialog and StoryDialogMgr pause, play
 * and end chapter dialogs, and which dialog is chosen and remembered. It also covers the
 * typewriter text, the tutorial masks, trigger hints and the control-mode choice. Several tests
 * change a prefab loaded through Resources before instantiating it, so the copy starts with the
 * test's settings.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoryTests
{
    // The level scene's story objects, built here without the level: the dialog manager with its dialogs (the start's, or
    // those given for a case it lacks), the camera and the dialog panel.
    static PanelDialog Story(params StroyDialog[] dialogs)
    {
        Game.NewScene();
        Game.Open<GamePanel>(EnumUIType.GamePanel);
        GameObject mgr = Resources.Load<GameObject>("StoryDialogMgr");
        // An empty call keeps the prefab's own dialogs. Otherwise they are set on the loaded
        // prefab before Instantiate, so the copy starts with them.
        if (dialogs.Length > 0)
        {
            mgr.GetComponent<StoryDialogMgr>().storyDialog = dialogs;
        }
        Object.Instantiate(mgr);
        Object.Instantiate(Resources.Load<GameObject>("CameraManager"));
        return Object.Instantiate(Resources.Load<GameObject>("PanelDialog")).GetComponent<PanelDialog>();
    }

    static StroyDialog Lines(int chapterI, DialogPath path, params string[] texts)
    {
        // Lines alternate sides starting on the left, with role 0 on even lines and role 1 on odd
        // ones. For example "a", "b" gives a left role-0 line and a right role-1 line, each with a
        // 2 s delay.
        var d = new StroyDialog { chapterI = chapterI, dialogPath = path, dialogList = new DialogDetails[texts.Length] };
        for (int i = 0; i < texts.Length; i++)
        {
            d.dialogList[i] = new DialogDetails { isLeft = i % 2 == 0, roleType = (DialogRole)(i % 2), dialogTx = texts[i], delaytime = 2f };
        }
        return d;
    }

    [Fact]
    public void ChapterStartDialogPausesAndShowsLinesAdvancedByTap()
    {
        PanelDialog d = Story();
        d.Init(0, DialogPath.Path_ChapterStart);
        Host.Seconds(1.1f);
        // After 1.1 s the first line is shown, the game is paused and PanelJuqing is open.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Game.IsOpen(EnumUIType.PanelJuqing));
        Assert.Equal("怪兽出现了！", d.textDialog.text);
        Assert.Equal("迪迦", d.textAtmName[0].text);
        Assert.Equal("赛罗", d.textAtmName[2].text);
        Assert.False(d.player[1].activeSelf);
        // NextWord moves on at once, and one frame lets the panel show the next line.
        d.NextWord();
        Host.Frame();
        Assert.Equal("一起上吧！", d.textDialog.text);
        Assert.True(d.gObjChooseRight[0].activeSelf);
        d.NextWord();
        Host.Frame();
        Assert.Equal("贝利亚", d.textAtmName[2].text); // her portrait animates
        // This portrait cycles its sprites, from 3 to 4 within a quarter second.
        Assert.Same(d.spProtrait[3], d.imgRight.sprite);
        Host.Seconds(0.25f);
        Assert.Same(d.spProtrait[4], d.imgRight.sprite);
    }

    [Fact]
    public void PreviewedAnimatedPortraitRunsOnIntoItsLine()
    {
        // Both lines wait 5 s, so nothing moves on by itself during the 1.3 s below.
        PanelDialog d = Story(new StroyDialog { chapterI = 0, dialogPath = DialogPath.Path_ChapterStart, dialogList = new[]
        {
            new DialogDetails { isLeft = true, roleType = DialogRole.DiJia, dialogTx = "a", delaytime = 5 },
            new DialogDetails { isLeft = false, roleType = DialogRole.BeiLiYa, dialogTx = "b", delaytime = 5 },
        } });
        d.Init(0, DialogPath.Path_ChapterStart);
        Host.Seconds(1.3f); // line a since 1 s, with line b's portrait animating on the right
        d.NextWord();
        Host.Frame();
        Assert.Equal("b", d.textDialog.text);
        Assert.Same(d.spProtrait[4], d.imgRight.sprite); // one frame loop goes on, no second from frame 3
    }

    [Fact]
    public void LevelStartShowsTheChapterStartDialog()
    {
        Game.NewScene(true);
        Application.LoadLevelAsync("Data");
        // Loads level 0 for real; nine seconds covers the load and the dialog's opening.
        LevelManger.Instance.loadGameLevel(0);
        Host.Seconds(9);
        Assert.True(Game.IsOpen(EnumUIType.PanelJuqing));
        Assert.Equal("怪兽出现了！", PanelDialog.self.textDialog.text);
        Assert.False(UIManager.Instance.panelGame.objAllUI.activeSelf); // the battle UI hides under the story
        Assert.False(FirstScene.Send("btnAttack", "OnClickButtonEnter", null)); // and takes no press
        Game.Key(KeyCode.Escape); // nor the back key, which stands for its pause button
        Assert.False(UIManager.Instance.panelGame.objPause.activeSelf);
        // Fifteen more seconds let the dialog finish, after which the battle UI returns and the
        // story closes.
        Host.Seconds(15);
        Assert.True(UIManager.Instance.panelGame.objAllUI.activeSelf && !Game.IsOpen(EnumUIType.PanelJuqing));
    }

    [Fact]
    public void ChapterStartDialogEndResumesAndOffersControlModeOnce()
    {
        PanelDialog d = Story();
        // The UI is hidden first, so seeing objAllUI active afterwards shows the dialog's end
        // restored it.
        UIManager.Instance.panelGame.HideAllUI(true);
        d.Init(0, DialogPath.Path_ChapterStart);
        // After 16.2 s the start dialog has ended: the game runs again, the UI is back and
        // PanelChangeMode is offered.
        Host.Seconds(16.2f);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Game.IsOpen(EnumUIType.PanelJuqing));
        Assert.True(UIManager.Instance.panelGame.objAllUI.activeSelf);
        Assert.True(Game.IsOpen(EnumUIType.PanelChangeMode));
        UIManager.Instance.CloseUI(EnumUIType.PanelChangeMode);
        // After SetInit the same dialog plays again, but the end of this second run offers no
        // PanelChangeMode.
        StoryDialogMgr.self.SetInit();
        d.Init(0, DialogPath.Path_ChapterStart);
        Host.Seconds(16.2f);
        Assert.False(Game.IsOpen(EnumUIType.PanelChangeMode));
    }

    [Fact]
    public void ChapterEndDialogSwapsGamePanelForSuccess()
    {
        // A single 2 s line, so 3.2 s covers its whole run.
        PanelDialog d = Story(Lines(0, DialogPath.Path_ChapterEnd, "胜利"));
        SoundManager.self.SetPlayBgAC(SoundManager.self.bg_fight);
        d.Init(0, DialogPath.Path_ChapterEnd);
        // The end dialog closes GamePanel, opens PanelSuccess, stops the fight music and leaves
        // time scale at 1.
        Host.Seconds(3.2f);
        Assert.False(Game.IsOpen(EnumUIType.GamePanel));
        Assert.True(Game.IsOpen(EnumUIType.PanelSuccess));
        Assert.False(SoundManager.self.bgAS.isPlaying);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void DialogShownOncePerSessionAndRememberedOnceChapterPassed()
    {
        Story(Lines(1, DialogPath.Path_ChapterStart, "甲"), Lines(1, DialogPath.Path_ChapterStart, "乙"));
        StoryDialogMgr m = StoryDialogMgr.self;
        // Chapter 1 has no end dialog, so the lookup gives null.
        Assert.Null(m.beShowDialog(1, DialogPath.Path_ChapterEnd));
        // Marking the first start dialog as shown makes the lookup return the second one.
        m.beShowDialog(1, DialogPath.Path_ChapterStart).beShow = true;
        Assert.Equal("乙", m.beShowDialog(1, DialogPath.Path_ChapterStart).dialogList[0].dialogTx);
        m.SetShowDialogFlag(0);
        m.SetInit();
        Object.Destroy(m.gameObject);
        // The copy comes from the same prefab, which still holds both dialogs. A fresh manager
        // returns the first again until GetDialogFlag has run, and after that the second.
        Object.Instantiate(Resources.Load<GameObject>("StoryDialogMgr"));
        Assert.Equal("甲", StoryDialogMgr.self.beShowDialog(1, DialogPath.Path_ChapterStart).dialogList[0].dialogTx);
        StoryDialogMgr.GetDialogFlag();
        Assert.Equal("乙", StoryDialogMgr.self.beShowDialog(1, DialogPath.Path_ChapterStart).dialogList[0].dialogTx);
    }

    [Fact]
    public void TypewriterShowsTextStepByStepAlsoWhilePaused()
    {
        Game.NewScene();
        DoDialogAni ani = Object.Instantiate(Resources.Load<GameObject>("DoDialogAni")).GetComponent<DoDialogAni>();
        ani.dialogEnum = DoDialogAni.DialogEnum.Dialog_Word;
        ani.intervalTime = 0.1f;
        ani.dialogIndex = 2;
        // With ignoreTime the text advances while paused: after three frames the first dialogIndex
        // characters are shown.
        ani.ignoreTime = true;
        TimeScale.SetPause(true);
        ani.SetDialogStr("奥特之光");
        Host.Frames(3);
        Assert.Equal("奥特", ani.dialogTX.text);
        // SetDialogOver shows the whole string at once.
        ani.SetDialogOver();
        Assert.Equal("奥特之光", ani.dialogTX.text);
        ani.ignoreTime = false;
        // Without ignoreTime nothing appears while paused, even after five frames.
        ani.SetDialogStr("再见");
        Host.Frames(5);
        Assert.Equal("", ani.dialogTX.text);
        // Dialog_All shows the whole string after one frame.
        ani.dialogEnum = DoDialogAni.DialogEnum.Dialog_All;
        ani.SetDialogStr("全部");
        Host.Frame();
        Assert.Equal("全部", ani.dialogTX.text);
    }

    [Fact]
    public void FirstRunHeroScreenShowsFingerTipAndVoiceUntilLeft()
    {
        Game.NewScene(start: true);
        // Set on the prefab before the start so the first visit uses this tip and light.
        TipInfo info = Resources.Load<GameObject>("UIPrefab/PanelSelectAoteman").GetComponent<PanelSelectAoteman>().tipInfoStart;
        info.tip = "点击开始";
        info.showLight = true;
        Host.Seconds(3);
        Game.Tap(Host.Find("btnStart"), 10); // during the first visit's entry
        PanelSelectAoteman panel = Game.Panel<PanelSelectAoteman>(EnumUIType.PanelSelectAoteman);
        // The first visit shows the finger light, the tip text and the voice, and the voice stops
        // once the screen is left.
        Assert.True(panel.tipInfoStart.FingerParent.GetComponentInChildren<FingerTip>().teachLightTF.gameObject.activeSelf);
        Assert.Equal("点击开始", panel.tipInfoStart.TipParent.GetComponentInChildren<Text>().text);
        Assert.True(SoundManager.self.speakAS.isPlaying);
        Game.Tap(panel.GetComponent<BtnControlSelectAoteman>().btnBack, 5);
        Assert.True(Game.IsOpen(EnumUIType.PanelMain));
        Assert.False(SoundManager.self.speakAS.isPlaying);
        // With an empty tip, the second visit shows the finger but no tip text.
        info.tip = "";
        Game.Tap(Host.Find("btnStart"), 20);
        panel = Game.Panel<PanelSelectAoteman>(EnumUIType.PanelSelectAoteman);
        Assert.NotNull(panel.tipInfoStart.FingerParent.GetComponentInChildren<FingerTip>());
        Assert.Null(panel.tipInfoStart.TipParent.GetComponentInChildren<Text>());
        // The voice clip was played only on the first visit.
        Assert.Single(SoundManager.self.speakAS.played, info.audioClip); // the first visit's only
    }

    [Fact]
    public void FirstRunChapterMaskShowsStepLightAndTipAndPassesTapToPlanetWhichEndsTutorial()
    {
        Game.NewScene();
        BtnControlSelectChapter prefab = Resources.Load<BtnControlSelectChapter>("UIPrefab/PanelSelectChapter");
        TeachStep step = prefab.selectStar;
        // Sets the prefab's selectStar step to show a light on star 0, placed at (3, 4, 5), and a
        // tip.
        step.isShowLight = step.isShowTip = true;
        step.lightPos = prefab.btnStar[0].transform;
        step.lightPos.position = new Vector3(3, 4, 5);
        step.tip = "点击星球";
        Game.Open<PanelSelectChapter>(EnumUIType.PanelSelectChapter);
        PanelTip tip = Game.Panel<PanelTip>(EnumUIType.PanelTutorial);
        Assert.Equal("点击星球", tip.tipText.text);
        // The light takes the target's x and y and keeps its own z, over a background at alpha
        // 0.7.
        Assert.Equal(new Vector3(3, 4, tip.lightTf.position.z), tip.lightTf.position);
        Assert.Equal(0.7f, tip.bg.GetComponent<Image>().color.a);
        // A tap at the light's spot goes through to the planet, which ends the tutorial.
        Host.SetInput(null, new[] { tip.gameObject }, new Vector3(3, 4, 0)); // a tap in the light
        Host.Frame();
        Assert.False(Game.IsOpen(EnumUIType.PanelTutorial));
    }

    [Fact]
    public void AutoHideStepIgnoresTapsAndClosesAfterItsTime()
    {
        Game.NewScene();
        Game.Open<PanelSelectChapter>(EnumUIType.PanelSelectChapter);
        // A step with isHideAuto ignores taps. With isTransparent the background is hidden at
        // alpha 0, and the panel closes after hideTime, here 2 s.
        Game.Data.SetStartTeach(new TeachStep { isHideAuto = true, hideTime = 2f, isTransparent = true });
        PanelTip tip = Game.Panel<PanelTip>(EnumUIType.PanelTutorial);
        Game.Tap(tip);
        Assert.True(Game.IsOpen(EnumUIType.PanelTutorial));
        Assert.False(tip.lightTf.gameObject.activeSelf || tip.tipTF.gameObject.activeSelf); // a step with neither
        Assert.False(tip.bg.activeSelf);
        Assert.Equal(0f, tip.bg.GetComponent<Image>().color.a);
        Host.Seconds(2);
        Assert.False(Game.IsOpen(EnumUIType.PanelTutorial));
    }

    [Fact]
    public void PlayerEnteringZoneShowsItsBattleHintOnce()
    {
        Game.NewScene();
        GamePanel game = Game.Open<GamePanel>(EnumUIType.GamePanel);
        TriggerTeach zone = new GameObject("zone").AddComponent<TriggerTeach>();
        zone.triggerTeachEnum = TriggerTeachEnum.KO;
        BoxCollider other = new GameObject("enemy").AddComponent<BoxCollider>();
        // The collider is not on PlayerLayer, so nothing is shown.
        Host.Trigger(zone, other);
        Host.Frame();
        Assert.False(game.objTeach[2].activeSelf);
        // On PlayerLayer, the KO zone shows hint 2, pauses the game and destroys itself. A
        // destroyed UnityEngine.Object compares as false, so Assert.False(zone) holds.
        other.gameObject.layer = ConstData.PlayerLayer;
        Host.Trigger(zone, other);
        Host.Frame();
        Assert.True(game.objTeach[2].activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Assert.False(zone);
    }

    [Fact]
    public void CrossModeChosenShowsCrossPadSavesAndStartsTutorial()
    {
        Game.NewScene();
        GamePanel game = Game.Open<GamePanel>(EnumUIType.GamePanel);
        PanelChangeMode mode = Game.Open<PanelChangeMode>(EnumUIType.PanelChangeMode);
        // Choosing cross mode shows pad 1, hides pad 0 and saves controlKind 2, then opens the
        // tutorial, which closes after 3 s.
        Game.Tap(mode.togCross);
        Game.Tap(mode.btnSure);
        Assert.True(game.controlPad[1].activeSelf);
        Assert.False(game.controlPad[0].activeSelf);
        Assert.Contains("\"controlKind\":2", PlayerPrefs.GetString("SaveData"));
        Assert.False(Game.IsOpen(EnumUIType.PanelChangeMode));
        Assert.True(Game.IsOpen(EnumUIType.PanelTutorial));
        Host.Seconds(3);
        Assert.False(Game.IsOpen(EnumUIType.PanelTutorial));
        // Once the tutorial is gone, the back key opens the pause UI.
        Game.Key(KeyCode.Escape);
        Assert.True(game.objPause.activeSelf);
    }

    [Fact]
    public void ModeClosedAfterFirstChapterStartsNoTutorial()
    {
        Game.NewScene();
        Game.Open<GamePanel>(EnumUIType.GamePanel);
        // With chapter 1 passed, leaving the mode dialog starts no tutorial.
        Game.Data.savePassChapterI = 1;
        Game.Tap(Game.Open<PanelChangeMode>(EnumUIType.PanelChangeMode).btnExit);
        Assert.False(Game.IsOpen(EnumUIType.PanelChangeMode));
        Assert.False(Game.IsOpen(EnumUIType.PanelTutorial));
    }

    [Fact]
    public void SkippingOpeningCGLeadsToHeroSelection()
    {
        Game.NewScene(start: true);
        Host.Seconds(1);
        CinemaMgr cg = new GameObject("cinema").AddComponent<CinemaMgr>();
        UIManager.Instance.OpenUI(EnumUIType.PanelLoading);
        PanelPassCG pass = Game.Open<PanelPassCG>(EnumUIType.PanelPassCG);
        // Opening the skip panel closes the loading panel.
        Assert.False(Game.IsOpen(EnumUIType.PanelLoading));
        // Skipping hides the cinema object; eight seconds later the game is on hero selection with
        // bg_miracal as the music.
        Game.Tap(pass.btnPassCG);
        Assert.False(cg.gameObject.activeSelf);
        Host.Seconds(8);
        Assert.False(Game.IsOpen(EnumUIType.PanelPassCG));
        Assert.True(Game.IsOpen(EnumUIType.PanelSelectAoteman));
        Assert.Equal(SoundManager.self.bg_miracal, SoundManager.self.bgAS.clip);
    }
}
