/*
 * Tests of the battle screen, the level scene's set-up, hero and pet swapping, and the attack,
 * camera and trap components. Each test sets save data on Game.Data, builds objects, advances time
 * only through Host.Frame or Host.Seconds, then checks panels, animator states, saved data and
 * positions, so every timing assert counts from those calls. Most tests begin with
 * Game.NewScene(true), directly or through Hero; Play also loads the level by running frames until
 * the "Game" level is loaded. Components come from Resources prefabs through Make and Asset, or as
 * inactive children through Part, so their fields are filled before they first run.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class BattleTests
{
    /// <summary>
    /// Opens the battle panel and returns its button controller; tests that depend on save data set
    /// it before calling this.
    /// </summary>
    static BtnControlGame Buttons() => Game.Open<GamePanel>(EnumUIType.GamePanel).GetComponent<BtnControlGame>();

    // A live copy of the placeholder prefab at that path, with the values the prefab would hold.
    static T Make<T>(string path = null, System.Action<T> set = null) where T : Component => Object.Instantiate(Asset(path, set));

    /// <summary>
    /// Loads the prefab at path, or at the component type's name when path is null
    /// (Make&lt;Enemy&gt;() loads "Enemy"), and runs set on that loaded component before anything
    /// copies it. The result is the asset's component, not a scene object: Make instantiates it,
    /// while CgEffectFliesThenHidesWithDestroyEffect passes it to the resource pool instead.
    /// </summary>
    static T Asset<T>(string path, System.Action<T> set) where T : Component
    {
        T c = Resources.Load<GameObject>(path ?? typeof(T).Name).GetComponent<T>();
        set?.Invoke(c);
        return c;
    }

    /// <summary>
    /// A distance under 0.01 counts as equal, which absorbs float error from movement over frames;
    /// the failure message is the actual vector. Assert.Equal on Vector3 instead goes through
    /// Equals, which compares components exactly.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.01f, actual.ToString());

    // The level started as the chapter screen does once the "Data" scene has loaded (the start builds both scenes' objects);
    // when "Game" has loaded, the level's birth point moved to x 2 and the racing vehicle added.
    static SceneManager Play(int chapter)
    {
        Application.LoadLevelAsync("Data");
        LevelManger.Instance.loadGameLevel(chapter);
        // At most 200 frames are run while waiting for "Game", so a load that never finishes ends
        // the loop and the test fails on a later assert instead of hanging.
        for (int i = 0; i < 200 && Application.loadedLevelName != "Game"; i++)
        {
            Host.Frame();
        }
        SceneManager.Instance.playerBitthPoint.position = new Vector3(2, 0, 0);
        Make<Vehicle>();
        // Five seconds of play pass before the caller inspects SceneManager.Instance.
        Host.Seconds(5);
        return SceneManager.Instance;
    }

    // A hero as the role prefab holds it, in control.
    static Player Hero()
    {
        Game.NewScene(true);
        return Make<Player>("Heroes/Player");
    }

    [Fact]
    public void PauseSwitchPadJumpSkillBuffAndSkyButtonsAct()
    {
        Player hero = Hero();
        Game.Data.selectChapterI = 0;
        Game.Data._savePlayers[0].level = 3;
        BtnControlGame b = Buttons();
        // Pausing is expected to show the pause view and stop game time (timeScale 0); the close
        // tap only has to hide the view again.
        Game.Tap(b.btnPause);
        Assert.True(b.gamePanel.objPause.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        Game.Tap(b.btnPauseClose);
        Assert.False(b.gamePanel.objPause.activeSelf);
        // btnAutomatic is expected to switch the control kind to 2 and show the second control
        // pad.
        Game.Tap(b.btnAutomatic);
        Assert.Equal(2, Game.Data.controlKind);
        Assert.True(b.gamePanel.controlPad[1].activeSelf);
        // No frames run between these taps and their asserts, so each assert reads the animator
        // state that the tap itself just set: Jump, Skill1, Buff1, then Sky.
        Game.Tap(b.btnJump);
        Assert.True(hero.animator.GetCurrentAnimatorStateInfo(0).IsName("Jump"));
        Game.Tap(b.btnSkill[1]);
        Assert.True(hero.animator.GetCurrentAnimatorStateInfo(0).IsName("Skill1"));
        Game.Tap(b.btnBuff[1]);
        Assert.True(hero.animator.GetCurrentAnimatorStateInfo(0).IsName("Buff1"));
        Game.Tap(b.btnSky);
        Assert.True(hero.animator.GetCurrentAnimatorStateInfo(0).IsName("Sky"));
    }

    [Fact]
    public void NewPlayerInPracticeSeesNoLockedSkillsNorPause()
    {
        Game.NewScene(true);
        BtnControlGame b = Buttons();
        // Nothing is set on the save data, so these asserts describe a fresh save: all three skill
        // buttons, pause and the third switch button hidden, the second switch button shown.
        Assert.False(b.btnSkill[0].gameObject.activeSelf);
        Assert.False(b.btnSkill[1].gameObject.activeSelf);
        Assert.False(b.btnSkill[2].gameObject.activeSelf);
        Assert.False(b.btnPause.gameObject.activeSelf);
        Assert.False(b.btnSwitch[2].gameObject.activeSelf);
        Assert.True(b.btnSwitch[1].gameObject.activeSelf);
    }

    [Fact]
    public void UnlockedSkillsShowInNormalLevel()
    {
        Game.NewScene(true);
        // Chapter 0 passed with chapter 1 selected, pet 0 owned and hero level 3 is the save state
        // under which all three skill buttons, pause and the third switch button are expected to
        // show.
        Game.Data.savePassChapterI = 0;
        Game.Data.selectChapterI = 1;
        Game.Data._savePets[0].isHave = true;
        Game.Data._savePlayers[0].level = 3;
        BtnControlGame b = Buttons();
        Assert.True(b.btnSkill[0].gameObject.activeSelf && b.btnSkill[1].gameObject.activeSelf && b.btnSkill[2].gameObject.activeSelf);
        Assert.True(b.btnPause.gameObject.activeSelf && b.btnSwitch[2].gameObject.activeSelf);
    }

    [Fact]
    public void ExitSureGoesBackToHeroScreen()
    {
        Game.NewScene(true);
        BtnControlGame b = Buttons();
        Game.Key(KeyCode.Escape); // the pause view
        // Exit from the pause view only asks for confirmation through objExit; the sure tap is
        // what leaves the level.
        Game.Tap(b.btnPauseExit);
        Assert.True(b.gamePanel.objExit.activeSelf);
        Game.Tap(b.btnExitSure);
        // Eight seconds cover the change back to the hero screen; the timeScale check then shows
        // that leaving undoes the 0 that pausing set.
        Host.Seconds(8);
        Assert.False(Game.IsOpen(EnumUIType.GamePanel));
        Assert.True(Game.IsOpen(EnumUIType.PanelSelectAoteman));
        Assert.Equal(1f, Time.timeScale);
        Game.Key(KeyCode.Escape); // the hero screen's back action, as its back button
        Assert.True(Game.IsOpen(EnumUIType.PanelMain) && Time.timeScale == 1f);
    }

    [Fact]
    public void ReviveCostsDiamondsOrOpensShortage()
    {
        Player hero = Hero();
        BtnControlGame b = Buttons();
        hero.HP = 0;
        // Dead() is called directly with HP at 0, which raises the death view without running a
        // fight.
        b.gamePanel.Dead();
        // With 60 diamonds one revive is expected to leave 10, so it costs 50; the second death
        // then finds only 10, opens the shortage pop-up (PanelTanChu) and takes nothing.
        Game.Set(ItemIdEnum.ZuanShi, 60);
        Game.Tap(b.btnRevive);
        Assert.Equal(10, Game.Count(ItemIdEnum.ZuanShi));
        Assert.Equal(hero.maxHP, hero.HP);
        Assert.False(b.gamePanel.tfRevive.gameObject.activeSelf);
        b.gamePanel.Dead();
        Game.Tap(b.btnRevive);
        Assert.True(Game.IsOpen(EnumUIType.PanelTanChu));
        Assert.Equal(10, Game.Count(ItemIdEnum.ZuanShi));
    }

    [Fact]
    public void DeathViewRevivesByVideoOrOpensUpgradeOrFailure()
    {
        Player hero = Hero();
        BtnControlGame b = Buttons();
        hero.HP = 0;
        b.gamePanel.Dead();
        // A video revive needs no diamonds: it is expected to refill HP to maxHP and set timeScale
        // back to 1.
        Game.Tap(b.btnReviveVideo);
        Assert.Equal(hero.maxHP, hero.HP);
        Assert.Equal(1f, Time.timeScale);
        b.gamePanel.Dead();
        // Upgrade leaves the death view for the hero upgrade screen and hides the revive view.
        Game.Tap(b.btnUpgrade);
        Assert.True(Game.IsOpen(EnumUIType.PanelAotemanUpdate2));
        Assert.False(b.gamePanel.tfRevive.gameObject.activeSelf);
        b.gamePanel.Dead();
        // Giving up opens the failure panel; its again button is expected to reload the level
        // within eight seconds, close that panel and leave timeScale at 1.
        Game.Tap(b.btnExitGiveUp);
        Application.LoadLevelAsync("Data"); // as the chapter screen had it loaded
        Game.Tap(Game.Panel<PanelFailure>(EnumUIType.PanelFailure).btnAgain);
        Host.Seconds(8);
        Assert.True(Game.IsOpen(EnumUIType.GamePanel) && !Game.IsOpen(EnumUIType.PanelFailure));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void AttackTapPlaysOnceAndHoldRepeats()
    {
        Player hero = Hero();
        BtnControlGame b = Buttons();
        // Enter then Up with no frames between is a tap: one Attack that has gone back to Idle 1.1
        // s later.
        b.OnClickButtonEnter();
        b.OnClickButtonUp();
        Assert.True(hero.animator.GetCurrentAnimatorStateInfo(0).IsName("Attack"));
        Host.Seconds(1.1f);
        Assert.True(hero.animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"));
        // Holding for 1.2 s is expected to find Attack playing with normalizedTime under 0.5, so
        // the attack has started over while held; after release it returns to Idle within a
        // second.
        b.OnClickButtonEnter();
        Host.Seconds(1.2f);
        AnimatorStateInfo state = hero.animator.GetCurrentAnimatorStateInfo(0);
        Assert.True(state.IsName("Attack") && state.normalizedTime < 0.5f);
        b.OnClickButtonUp();
        Host.Seconds(1);
        Assert.True(hero.animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"));
    }

    [Fact]
    public void FirstAttackEndsStartTutorialAndBittenOne()
    {
        Player hero = Hero();
        BtnControlGame b = Buttons();
        // The tutorial finger is placed on the attack button, so the test can check whether an
        // attack press hides it.
        Game.Data.ShowFinger(new TipInfo { FingerParent = b.btnAttack.transform });
        GameObject finger = b.btnAttack.GetComponentInChildren<FingerTip>().gameObject;
        // While isPassStartCG is true the press leaves the finger shown; once it is false the same
        // press hides it.
        Game.Data.isPassStartCG = true;
        b.OnClickButtonEnter();
        Assert.True(finger.activeSelf);
        Game.Data.isPassStartCG = false;
        b.OnClickButtonEnter();
        Assert.False(finger.activeSelf);
        // An attack press in the BeBitten state is expected to set isBeBite, leave isBeSwallow
        // false and at once write the change into the "SaveData" JSON in PlayerPrefs.
        hero.stateType = PlayerStateType.BeBitten;
        b.OnClickButtonEnter();
        Assert.True(Game.Data.isBeBite);
        Assert.False(Game.Data.isBeSwallow);
        Assert.Contains("\"isBeBite\":true", PlayerPrefs.GetString("SaveData"));
    }

    [Fact]
    public void EnlargeScalesOneButtonUntilAllReturn()
    {
        Game.NewScene(true);
        BtnControlGame b = Buttons();
        // Enlarge(1) is expected to scale button 1 to 1.2 on x and y with z kept at 1; since
        // Assert.Equal compares exactly, the stored scale must be exactly those floats.
        // ReturnSizeAll puts it back to one.
        b.Enlarge(1);
        Assert.Equal(new Vector3(1.2f, 1.2f, 1), b.btnEnlarge[1].transform.localScale);
        b.ReturnSizeAll();
        Assert.Equal(Vector3.one, b.btnEnlarge[1].transform.localScale);
    }

    [Fact]
    public void LevelSceneShowsOnlyItsBuildingAndOpeningCinemaOnce()
    {
        Game.NewScene(true);
        SceneManager sm = Play(1);
        // With level 1 loaded, each building's active state must match whether its levelId is 1.
        Assert.All(sm.sceneBuildings, b => Assert.Equal(b.levelId == 1, b.building.activeSelf));
        // Building 2 gets a hidden cinema object and a one-slot door array, then the scene manager
        // is switched off and on, so the asserts after it see what activation does with them.
        sm.sceneBuildings[2].cinemaMgr = new GameObject("cinema");
        sm.sceneBuildings[2].cinemaMgr.SetActive(false);
        sm.sceneBuildings[2].DoorTFs = new Transform[1];
        sm.gameObject.SetActive(false);
        sm.gameObject.SetActive(true);
        // Assert.Same shows that the level manager holds the very door array of building 2, and
        // the scene manager's own cinema object is shown.
        Assert.Same(sm.sceneBuildings[2].DoorTFs, LevelManger.Instance.doorTFs);
        Assert.True(sm.cinemaMgr.activeSelf);
        sm.cinemaMgr.SetActive(false);
        // GameStart is expected to hide the cinema again and put the hero at the birth point that
        // Play moved to x 2.
        sm.GameStart();
        Assert.False(sm.cinemaMgr.activeSelf);
        Assert.Equal(new Vector3(2, 0, 0), Player.Instance.transform.position);
        // With isTest set, levelId 3 is expected to show building 4 and hide building 2 on the
        // next activation.
        sm.isTest = true;
        sm.levelId = 3;
        sm.gameObject.SetActive(false);
        sm.gameObject.SetActive(true);
        Assert.True(sm.sceneBuildings[4].building.activeSelf && !sm.sceneBuildings[2].building.activeSelf);
    }

    [Fact]
    public void LevelSpawnsChosenHeroWithOwnedPetOnly()
    {
        Game.NewScene(true);
        // Hero index 2 gives a hero named Hero2; with no pet owned, no follower is spawned.
        Game.Data.curPlayerI = 2;
        Play(1);
        Assert.StartsWith("Hero2", Player.Instance.name);
        Assert.Null(Host.Find("Follower0(Clone)"));
        Game.NewScene(true);
        // Owning pet 0 makes the level spawn a pet at the birth point (2, 0, 0).
        Game.Data._savePets[0].isHave = true;
        Play(1);
        Assert.Equal(new Vector3(2, 0, 0), Pet.Instance.transform.position);
    }

    [Fact]
    public void PracticeSpawnsHeroZeroAndFollower()
    {
        Game.NewScene(true);
        Game.Data.curPlayerI = 2;
        // Play(-1) starts practice, which is expected to reset the chosen hero to 0 and spawn a
        // pet, though none is owned; Assert.True on Pet.Instance uses UnityEngine.Object's bool
        // conversion, which is true while the object exists.
        Play(-1);
        Assert.Equal(0, Game.Data.curPlayerI);
        Assert.StartsWith("Hero0", Player.Instance.name);
        Assert.True(Pet.Instance);
    }

    [Fact]
    public void RideLevelSpawnsPetOnlyAndRacingLevelDrivesIn()
    {
        Game.NewScene(true);
        // A ride level makes the controlled role the pet (Pet0), placed at the birth point with z
        // -1.
        LevelManger.Instance.levelInfors[1].bePlayerOnPet = true;
        Play(1);
        Assert.StartsWith("Pet0", Player.Instance.name);
        Assert.Equal(new Vector3(2, 0, -1), Player.Instance.transform.position);
        Game.NewScene(true);
        // In racing mode no Player is expected, as Assert.False on an Object is true for null or
        // destroyed, and the vehicle that Play created plays ComeIn.
        LevelManger.Instance.levelInfors[1].IsRacingMode = true;
        Play(1);
        Assert.False(Player.Instance);
        Assert.True(Vehicle.Instance.animator.GetCurrentAnimatorStateInfo(0).IsName("ComeIn"));
    }

    [Fact]
    public void HeroFourTrialIsOfferedOnceOnChapterFour()
    {
        Game.NewScene(true);
        // With chapter index 2 passed and hero 4 at level 7, Play(3) is expected to offer the hero
        // 4 trial (isShiYongX), set and save isOpenChapter4, and keep 7 in OriOuBuLevel.
        Game.Data.savePassChapterI = 2;
        Game.Data._savePlayers[4].level = 7;
        SceneManager sm = Play(3);
        Assert.True(sm.isShiYongX && Game.Data.isOpenChapter4);
        Assert.Equal(7, sm.OriOuBuLevel);
        Assert.Contains("\"isOpenChapter4\":true", PlayerPrefs.GetString("SaveData"));
        // With the flag cleared, calling InitPlayer again must not offer the trial a second time.
        sm.isShiYongX = false;
        sm.InitPlayer();
        Assert.False(sm.isShiYongX);
        Game.NewScene(true);
        Game.Data.savePassChapterI = 2;
        // With isBuyQuanJueSeLiBao set, the trial is not offered at all.
        Game.Data.isBuyQuanJueSeLiBao = true;
        Assert.False(Play(3).isShiYongX);
    }

    [Fact]
    public void SwitchButtonSwapsHeroAndPet()
    {
        Game.NewScene(true);
        Game.Data._savePets[0].isHave = true;
        Play(1);
        Player hero = Player.Instance;
        Enemy enemy = Make<Enemy>();
        BtnControlGame b = Game.Panel<BtnControlGame>(EnumUIType.GamePanel);
        // The hero is moved to (5, 1, 0) before the swap; the pet is expected at (2, 1, 0), which
        // keeps the hero's height 1 but not its x 5.
        hero.transform.position = new Vector3(5, 1, 0);
        Game.Tap(b.btnSwitch[0]);
        Player pet = Player.Instance;
        Assert.StartsWith("Pet0", pet.name);
        Assert.Equal(new Vector3(2, 1, 0), pet.transform.position);
        // While the pet is in control, the hero object and the follower body are hidden, enemies
        // target the pet, and the background source plays the pet's arrival clip.
        Assert.True(LevelManger.Instance.CurIsUsePet && !hero.gameObject.activeSelf && !Pet.Instance.bodyTF.gameObject.activeSelf);
        Assert.Same(pet, enemy.target);
        Assert.Same(SoundManager.self.petComeAudioClip[0], SoundManager.self.bgAS.clip);
        // Swapping back reuses the same hero object at the pet's position; a third tap brings back
        // the same pet object, so swaps show and hide roles rather than create new ones.
        Game.Tap(b.btnSwitch[0]);
        Assert.Same(hero, Player.Instance);
        Assert.Equal(new Vector3(2, 1, 0), hero.transform.position);
        Assert.True(!pet.gameObject.activeSelf && hero.gameObject.activeSelf && Pet.Instance.bodyTF.gameObject.activeSelf);
        Assert.Same(hero, enemy.target);
        Game.Tap(b.btnSwitch[0]);
        Assert.Same(pet, Player.Instance);
    }

    [Fact]
    public void NoSwapWithoutPetOrWhenHeldOrPetDead()
    {
        Game.NewScene(true);
        Play(1);
        BtnControlGame b = Game.Panel<BtnControlGame>(EnumUIType.GamePanel);
        // Three refusals in turn: no pet owned, the hero held in BeBitten, then a dead pet; in the
        // last case ChangePlayerOrPet returns false and Hero0 stays in control.
        Game.Tap(b.btnSwitch[0]);
        Assert.False(LevelManger.Instance.CurIsUsePet);
        Game.Data._savePets[0].isHave = true;
        Player.Instance.stateType = PlayerStateType.BeBitten;
        Game.Tap(b.btnSwitch[0]);
        Assert.False(LevelManger.Instance.CurIsUsePet);
        Player.Instance.stateType = PlayerStateType.Idle;
        LevelManger.Instance.isPetDead = true;
        Assert.False(SceneManager.Instance.ChangePlayerOrPet());
        Assert.StartsWith("Hero0", Player.Instance.name);
    }

    [Fact]
    public void KoAndQteBringHeroBackFromPet()
    {
        Game.NewScene(true);
        Game.Data._savePets[0].isHave = true;
        SceneManager sm = Play(1);
        Player hero = Player.Instance;
        BtnControlGame b = Game.Panel<BtnControlGame>(EnumUIType.GamePanel);
        Game.Tap(b.btnSwitch[0]);
        // Taken on the pet, KO is expected to bring the hero back in its FatalSkill state and set
        // isMustRecoverToPet.
        Game.Tap(b.btnKO);
        Assert.Same(hero, Player.Instance);
        Assert.True(sm.isMustRecoverToPet && hero.animator.GetCurrentAnimatorStateInfo(0).IsName("FatalSkill"));
        Game.Tap(b.btnSwitch[0]);
        // Back on the pet, the flag is cleared by hand, so the next assert shows that QTE sets it
        // again on its own.
        sm.isMustRecoverToPet = false;
        Game.Tap(b.btnQte);
        Assert.Same(hero, Player.Instance);
        Assert.True(sm.isMustRecoverToPet);
    }

    [Fact]
    public void AppointedHeroReplacesHero()
    {
        Game.NewScene(true);
        Play(1);
        Player old = Player.Instance;
        old.transform.position = new Vector3(4, 1, 0);
        // The five arguments land in AppointRolePropertys as RoleID 3, level 10, weaponID 1,
        // weaponStageI 2 and weaponLv 5, as the array compared below shows.
        SceneManager.Instance.ChangePlayer(3, 10, 1, 2, 5);
        // One frame is run because Unity destroys objects at the end of a frame; Assert.False(old)
        // then finds the old hero gone.
        Host.Frame();
        Assert.StartsWith("Hero3", Player.Instance.name);
        Assert.Equal(new Vector3(4, 1, 0), Player.Instance.transform.position);
        Assert.False(old);
        AppointRoleProperty p = LevelManger.Instance.AppointRolePropertys;
        Assert.Equal(new[] { 3, 10, 1, 2, 5 }, new[] { p.RoleID, p.level, p.weaponID, p.weaponStageI, p.weaponLv });
        Assert.True(LevelManger.Instance.isUseAppointRole);
        Assert.Equal(3, Game.Data.curPlayerI);
    }

    // An inactive child of the role carrying that component (an attack or effect object of its prefab), set, then shown.
    static T Part<T>(Component role, System.Action<T> set) where T : Component
    {
        var go = new GameObject(typeof(T).Name);
        // The object is inactive when the component is added, so the component's Awake and
        // OnEnable wait until set has filled its fields and SetActive(true) runs.
        go.SetActive(false);
        go.transform.SetParent(role.transform);
        T c = go.AddComponent<T>();
        set(c);
        go.SetActive(true);
        return c;
    }

    [Fact]
    public void AttackSpawnsPooledHitBoxesAndReusesOwn()
    {
        Player hero = Hero();
        Enemy enemy = Make<Enemy>();
        enemy.transform.position = new Vector3(3, 0, 0);
        // own is a hit box the attack already holds: it starts inactive and carries RoleSpawn, and
        // the attack is expected to switch it on and move it under the enemy.
        var own = new GameObject("hitBox");
        own.AddComponent<RoleSpawn>();
        own.SetActive(false);
        ColliderAttack a = Part<ColliderAttack>(enemy, c =>
        {
            // attackCollidersIns holds prefabs to spawn from the pool; hitACType 1 is expected to
            // pick entry 1 of Game.Data.hitAcs.
            c.attackCollidersIns = new[] { Resources.Load<GameObject>("CGEffectCollider") };
            c.attackColliders = new[] { own };
            c.damagePoint = new AnimaPoint { hitACType = 1 };
        });
        // The pooled clone is expected at the enemy's position (3, 0, 0).
        Assert.Equal(new Vector3(3, 0, 0), Host.Find("CGEffectCollider(Clone)").transform.position);
        Assert.True(own.activeSelf);
        Assert.Same(enemy.transform, own.transform.parent);
        Assert.Same(Game.Data.hitAcs[1], a.damagePoint.hitAC);
    }

    [Fact]
    public void CatchGrabsNearestLiveGrabbableEnemyInFront()
    {
        Player hero = Hero();
        Enemy[] e = new Enemy[6];
        // z -1 puts e[0] behind the hero; e[1] is killed, e[2] made not grabbable through
        // SetAdsorption, e[3] and e[4] tie at z 2 with only e[3] given Priority 1, and e[5] at z 4
        // lies past catchRadius 3, so e[3] is the one expected grabbed.
        float[] z = { -1, 1, 1, 2, 2, 4 };
        for (int i = 0; i < 6; i++)
        {
            e[i] = Make<Enemy>();
            e[i].transform.position = new Vector3(0, 0, z[i]);
        }
        e[1].HP = 0;
        e[2].SetAdsorption(false, null, true);
        e[3].Priority = 1;
        Make<CatchSkillAttack>(null, c => c.catchRadius = 3);
        Assert.Same(e[3], hero.catchEnemy);
        // A grab parents the enemy to the hero and clears its isGround.
        Assert.Same(hero.transform, e[3].transform.parent);
        Assert.False(e[3].isGround);
        // An airborne hero grabs nothing, even with the same enemies in reach.
        hero.isGround = false;
        Make<CatchSkillAttack>(null, c => c.catchRadius = 3);
        Assert.Null(hero.catchEnemy);
    }

    [Fact]
    public void ClimbMovesHeroUpOrAlongWall()
    {
        Player hero = Hero();
        Part<ClimbWall>(hero, c => c.isUp = true);
        Host.Seconds(1);
        // Climbing up is expected to lift the hero to y 2 within a second and turn its gravity
        // off.
        Assert.Equal(2f, hero.transform.position.y, 3);
        Assert.False(hero.isGravity);
        // The first climb object is destroyed, so only the sideways one acts; starting from y 2,
        // it is expected to carry the hero 3 along z in a second.
        Object.Destroy(hero.GetComponentInChildren<ClimbWall>().gameObject);
        Part<ClimbWall>(hero, c => c.isUp = false);
        Host.Seconds(1);
        Near(new Vector3(0, 2, 3), hero.transform.position);
    }

    [Fact]
    public void HealEffectAddsShareOfMaxHpUpToMax()
    {
        Player hero = Hero();
        hero.HP = 20;
        // From HP 20, addHp 0.5 adds half of maxHP, so 70 means maxHP is 100. Reactivating the
        // effect applies it again, and 70 + 50 is capped at 100.
        AddHp heal = Part<AddHp>(hero, c => c.addHp = 0.5f);
        Assert.Equal(70f, hero.HP);
        heal.gameObject.SetActive(false);
        heal.gameObject.SetActive(true);
        Assert.Equal(100f, hero.HP);
    }

    [Fact]
    public void CgEffectFliesThenHidesWithDestroyEffect()
    {
        Player hero = Hero();
        // Asset sets the fields on the prefab, the pool spawns a copy at the origin, and SetInit
        // with the hero starts it.
        GameObject go = ResourcePool.Instance.Spawn(Asset<CGEffectCollider>(null, c =>
        {
            c.isAutoDestroy = true;
            c.autoDestroyDelayTime = 1;
            c.speed = 2;
            c.destroyEffectObj = Resources.Load<GameObject>("Explosion");
        }).gameObject, Vector3.zero, Quaternion.identity);
        go.GetComponent<RoleSpawn>().SetInit(hero, null, null, null);
        Host.Seconds(0.5f);
        // Speed 2 for 0.5 s gives 1 unit along z. By 1.1 s, autoDestroyDelayTime 1 has passed, so
        // the effect is hidden and the explosion prefab is spawned where it stopped.
        Near(new Vector3(0, 0, 1), go.transform.position);
        Host.Seconds(0.6f);
        Assert.False(go.activeSelf);
        Assert.Equal(go.transform.position, Host.Find("Explosion(Clone)").transform.position);
    }

    [Fact]
    public void BulletFollowsFlyingCamera()
    {
        Game.NewScene(true);
        Make<CameraManager>(null, c => c.flyShootSpeed = 4);
        BulletMoveWithCamera bullet = Make<BulletMoveWithCamera>();
        // The bullet is turned 90 degrees about y, yet after a second at flyShootSpeed 4 it is
        // expected at (0, 0, 4): it moves with the camera along z, not along its own facing.
        bullet.transform.eulerAngles = new Vector3(0, 90, 0);
        Host.Seconds(1);
        Near(new Vector3(0, 0, 4), bullet.transform.position);
    }

    [Fact]
    public void CameraLooksAtTargetNowOrLaterThenFollowsHero()
    {
        Player hero = Hero();
        CameraManager cam = Make<CameraManager>();
        var target = new GameObject("target").transform;
        target.position = new Vector3(10, 0, 0);
        // The look point is the target plus addPos, (10, 1, 0), reached within 2 s with rotation
        // (0, 30, 0); after stayTm 3 the camera is back on the hero at (0, 2, -8).
        Make<SetCameraLook>(null, c => { c.target = target; c.addPos = Vector3.up; c.stayTm = 3; c.targetRot = new Vector3(0, 30, 0); });
        Host.Seconds(2);
        Near(new Vector3(10, 1, 0), cam.transform.position);
        Near(new Vector3(0, 30, 0), cam.transform.eulerAngles);
        Host.Seconds(3);
        Near(new Vector3(0, 2, -8), cam.transform.position);
        // The second look sets only delayTm 1, yet it is expected at the same (10, 1, 0): at 0.9 s
        // it still follows the hero, and by 3 s it is on the look point.
        Make<SetCameraLook>(null, c => c.delayTm = 1);
        Host.Seconds(0.9f);
        Near(new Vector3(0, 2, -8), cam.transform.position);
        Host.Seconds(2.1f);
        Near(new Vector3(10, 1, 0), cam.transform.position);
    }

    [Fact]
    public void CameraOffsetStopsThenChangesSpeedForASecond()
    {
        Player hero = Hero();
        CameraManager cam = Make<CameraManager>();
        Make<SetCameraOffset>(null, c => { c.speed = 1; c.delay = 1; });
        // During the 1 s delay the camera stays at the origin; after it, tempSpeed is 1 and the
        // camera moves, and one second later tempSpeed is back to 5.
        Host.Seconds(0.9f);
        Near(Vector3.zero, cam.transform.position);
        Host.Seconds(0.5f);
        Assert.Equal(1f, cam.tempSpeed);
        Assert.NotEqual(Vector3.zero, cam.transform.position);
        Host.Seconds(1);
        Assert.Equal(5f, cam.tempSpeed);
    }

    [Fact]
    public void SpecialAttackCameraStaysOnAttacker()
    {
        Player hero = Hero();
        CameraManager cam = Make<CameraManager>();
        Enemy enemy = Make<Enemy>();
        enemy.transform.position = new Vector3(6, 0, 0);
        // The enemy at (6, 0, 0) plus addv3 (0, 1, -3) gives (6, 1, -3), where the camera is
        // expected to be by 5 s.
        Part<SpecialAttackCameraLook>(enemy, c => { c.addv3 = new Vector3(0, 1, -3); c.goTm = 1; });
        Host.Seconds(5);
        Near(new Vector3(6, 1, -3), cam.transform.position);
    }

    [Fact]
    public void TrapZoneHidesOrgansOnFirstEntryOnly()
    {
        Game.NewScene(true);
        ShowOrHideOrgan zone = Make<ShowOrHideOrgan>();
        Collider hero = new GameObject("hero").AddComponent<BoxCollider>();
        // The first trigger hides every organ; an organ shown again stays shown after a second
        // trigger, so hiding happens on first entry only.
        Host.Trigger(zone, hero);
        Assert.DoesNotContain(zone.OrganTfs, t => t.gameObject.activeSelf);
        zone.OrganTfs[0].gameObject.SetActive(true);
        Host.Trigger(zone, hero);
        Assert.True(zone.OrganTfs[0].gameObject.activeSelf);
    }

    [Fact]
    public void TrapSoundRepeatsAndParticlesRunWhilePaused()
    {
        Game.NewScene(true);
        SetOrganAudioLoop trap = Make<SetOrganAudioLoop>();
        Host.Seconds(2.5f);
        // Over 2.5 s the trap clip is expected three times among the clips played by the effect
        // source.
        Assert.Equal(3, SoundManager.self.effectAS.played.FindAll(c => c == trap.organAudio).Count);
        var fx = new GameObject("fx");
        ParticleSystem ps = fx.AddComponent<ParticleSystem>();
        fx.AddComponent<ParticleIgnoreTimeScale>();
        // With ParticleIgnoreTimeScale on it, the particle system is expected to be playing after
        // one paused frame and one unpaused frame.
        TimeScale.SetPause(true);
        Host.Frame();
        TimeScale.SetPause(false);
        Host.Frame();
        Assert.True(ps.isPlaying);
    }

    // Calls a drag handler in the coming frame, with one touch (and the mouse) at x, as the event system does.
    static void Drag(System.Action<BaseEventData> handler, float x)
    {
        Host.SetInput(null, null, new Vector3(x, 0, 0), () => handler(new PointerEventData(EventSystem.current)));
        Host.Frame();
    }

    [Fact]
    public void SwipesOfFiftyPixelsAndClickCallTheirActions()
    {
        Game.NewScene();
        var slide = new GameObject("slide").AddComponent<SlideEventTrigger>();
        string got = "";
        // The three actions append L, R and C. From 100 to 160 is +60, past the 50-pixel swipe, so
        // L; 190 is only 30 past 160 and adds nothing; the return to 100 is a move past 50 the
        // other way, so R; the click adds C.
        slide.setMoveAction(() => got += "L", () => got += "R", () => got += "C");
        Drag(slide.SetBeginDrag, 100);
        Drag(slide.SetDrag, 160);
        Drag(slide.SetDrag, 190);
        Drag(slide.SetDrag, 100);
        slide.PointClick(null);
        // With the platform set to the Windows editor, a drag from 100 to 40 (-60) is expected to
        // give R again, which makes the final string LRCR.
        Host.Platform = RuntimePlatform.WindowsEditor;
        Drag(slide.SetBeginDrag, 100);
        Drag(slide.SetDrag, 40);
        Assert.Equal("LRCR", got);
    }

    [Fact]
    public void UiRolePlaysStateAndFlyingExitResetsSelectCamera()
    {
        Game.NewScene();
        UpdateRole role = Make<UpdateRole>();
        // SetAnima is expected to put the UI role's animator straight into the named state.
        role.SetAnima("Win");
        Assert.True(role.myAnimator.GetCurrentAnimatorStateInfo(0).IsName("Win"));
        SelectGroundCamera.Instance.myTF.localPosition = new Vector3(1, 2, 3);
        // Leaving the flying state through UIPlayerFlying.OnStateExit is expected to move the
        // select camera back to local zero.
        new UIPlayerFlying().OnStateExit(role.myAnimator, default(AnimatorStateInfo), 0);
        Assert.Equal(Vector3.zero, SelectGroundCamera.Instance.myTF.localPosition);
    }
}
