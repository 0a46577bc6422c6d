using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The levels (goals, star goals, recommended power) and the running level's state: loading, enemies,
/// doors, depth layers, hero/pet swap flags. Made on first use and kept across scene loads.
/// </summary>
public class LevelManger : DDOLSingleton<LevelManger>
{
    const int LevelCount = 30;
    static readonly string[] enemyNames = { "小怪", "精英怪", "领主" };

    public static LevelManger Instance
    {
        get { return mInstance; }
    }

    public LevelInfor[] levelInfors;
    public LevelInfor[] levelStarsInfors;
    public List<Enemy> LevelEnemys = new List<Enemy>();
    public Transform[] doorTFs;
    public float[] layerXs;
    public AppointRoleProperty AppointRolePropertys;
    public CinemaMgr cinemaMgrPlaying;
    public bool isGameOver;
    public bool isPetDead;
    public bool CurIsUsePet;
    public bool HaveUsePetAttack;
    public bool isUseAppointRole;

    void Awake()
    {
        // Five levels a planet, the fifth a boss; each has the same three star goals.
        levelInfors = new LevelInfor[LevelCount];
        levelStarsInfors = new LevelInfor[LevelCount];
        for (int i = 0; i < LevelCount; i++)
        {
            bool isBoss = i % 5 == 4;
            levelInfors[i] = new LevelInfor();
            levelInfors[i].chapterType = isBoss ? ChapterType.Boss : ChapterType.Normal;
            levelInfors[i].RecommendPower = 1000 * (i + 1);
            levelInfors[i].levelGoals = new LevelGoal[] { new LevelGoal { chapterGoalType = isBoss ? ChapterGoalType.BossMutiple : ChapterGoalType.EnemyMutiple } };
            levelInfors[i].levelGoals[0].enemyGoal = new EnemyGoal[] { isBoss ? new EnemyGoal { enmeyType = 2, enemyMount = 1 } : new EnemyGoal { enmeyType = 0, enemyMount = 10 + i } };
            levelStarsInfors[i] = new LevelInfor();
            levelStarsInfors[i].levelGoals = new LevelGoal[]
            {
                new LevelGoal { chapterGoalType = ChapterGoalType.NoDead },
                new LevelGoal { chapterGoalType = ChapterGoalType.HpHave },
                new LevelGoal { chapterGoalType = ChapterGoalType.TimeLimit }
            };
        }
    }

    public string EnemyName(int enmeyType)
    {
        return LanguageManager.instance.GetString(enemyNames[enmeyType]);
    }

    /// <summary>
    /// Starts a level: resets its state, loads the game scene behind the loading panel, then opens the
    /// game panel, places the hero and plays the level's music.
    /// </summary>
    public void loadGameLevel(int levelI)
    {
        DataManager.Instance.selectChapterI = levelI;
        isGameOver = false;
        isPetDead = false;
        CurIsUsePet = false;
        HaveUsePetAttack = false;
        isUseAppointRole = false;
        LevelEnemys.Clear();
        StartCoroutine(LoadGameScene());
    }

    IEnumerator LoadGameScene()
    {
        UIManager.Instance.OpenUI(EnumUIType.PanelLoading);
        GameManager.Instance.gamestate = GameState.GameRun;
        yield return StartCoroutine(UIManager.Instance.GetUIObject(EnumUIType.PanelLoading).GetComponent<PanelLoading>().StartLoadScene("Game"));
        UIManager.Instance.CloseUI(EnumUIType.PanelLoading);
        UIManager.Instance.OpenUI(EnumUIType.GamePanel);
        if (SceneManager.Instance)
        {
            SceneManager.Instance.InitPlayer();
        }
        if (PanelDialog.self)
        {
            // The battle UI hides under the opening story; the dialog's end shows it again.
            if (StoryDialogMgr.self.beShowDialog(DataManager.Instance.selectChapterI, DialogPath.Path_ChapterStart) != null)
            {
                UIManager.Instance.panelGame.HideAllUI(true);
            }
            PanelDialog.self.Init(DataManager.Instance.selectChapterI, DialogPath.Path_ChapterStart);
        }
        SoundManager.self.PlayBgAudioClip();
    }

    /// <summary>
    /// The depth layers the roles stand on, from the birth point's x.
    /// </summary>
    public void InitLayerX(float x)
    {
        layerXs = new float[] { x };
    }

    public void LookAllEnemy()
    {
        NoticeEnemy(true);
    }

    /// <summary>
    /// Points every enemy at the role in control, or makes them lose it.
    /// </summary>
    public void NoticeEnemy(bool isNotice)
    {
        foreach (Enemy enemy in LevelEnemys)
        {
            enemy.target = isNotice ? Player.Instance : null;
        }
    }

    public void SetEnemyBlock(bool isBlock)
    {
        foreach (Enemy enemy in LevelEnemys)
        {
            enemy.isBlock = isBlock;
        }
    }
}
