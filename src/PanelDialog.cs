/*
 * Runs a scripted story conversation as a UI sequence. Init asks StoryDialogMgr for a conversation
 * matching a chapter and path; if one is found it pauses, opens the story panel and starts the
 * Dialog coroutine. Dialog plays two half-second light steps, then goes through each line: it
 * highlights the speaker's side, starts a ScanLight sweep, sets portraits and name texts through
 * DisplayProtrait, and waits the line's delaytime in unscaled time. NextWord sets shared flags
 * that cut the current wait and sweep short, and DialogEnd restores UI, camera and pause state
 * after the last line.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelDialog : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last instance to wake is the one reached through it.
    /// </summary>
    public static PanelDialog self;
    //判断是谁说话  
    public Image imgLeft;
    public Image imgRight;
    public Image imgBgLeft;
    public Image imgBgRight;
    //选中效果
    public GameObject[] gObjChooseLeft;
    public GameObject[] gObjChooseRight;
    /// <summary>
    /// 对白文字
    /// </summary>	
    public Text textDialog;
    /// <summary>
    /// 角色的立绘
    /// </summary>	
    public Sprite[] spProtrait;
    /// <summary>
    /// Index 0 sweeps for left speakers and 1 for right ones; ScanLight moves them between local y
    /// -150 and 120.
    /// </summary>
    public Image[] scanLight;
    public GameObject[] player;
    public Text[] textAtmName;//显示名字的文本 
    public GameObject[] gObjLight;//动效
    public GameObject gObjPanel;
    public Color gray;
    //说话的模式
    public float[] blyTime;
    private StroyDialog stroyDialog;
    /// <summary>
    /// 对接中的哪句对话
    /// </summary>
    private int dialogIndex = 0;
    /// <summary>
    /// True while a BlyImg loop drives that side's sprite; showing any other role on that side sets
    /// it false, which ends the loop after its current wait.
    /// </summary>
    private bool isLeftBly = false;
    private bool isRightBly = false;
    /// <summary>
    /// Three skip flags, all set together by NextWord: 0 ends the current scan sweep, 1 ends the
    /// wait on the current line, 2 stops the ScanLight loop after its sweep. Each flag is cleared
    /// only by the code that reads it.
    /// </summary>
    private bool[] isGoingNext = new bool[3];
    private void Awake()
    {
        self = this;
    }
    /// <summary>
    /// 初始化 判断是否加载童声 
    /// </summary>
    /// <param name="chapterI"></param>
    ///  <param name="dialogPath"></param>
    public void Init(int chapterI, DialogPath dialogPath)
    {
        // Only the current hero's object stays active, and the Animator on its child 0 is forced
        // into Stand if it is in another state.
        for (int i = 0; i < player.Length; i++)
        {
            player[i].gameObject.SetActive(i == DataManager.Instance.curPlayerI);
        }
        if (!player[DataManager.Instance.curPlayerI].transform.GetChild(0).GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Stand"))
        {
            player[DataManager.Instance.curPlayerI].transform.GetChild(0).GetComponent<Animator>().Play("Stand");
        }
        textDialog.text = string.Empty;
        // Null when no unshown conversation matches, in which case nothing is paused, opened or
        // started.
        stroyDialog = StoryDialogMgr.self.beShowDialog(chapterI, dialogPath);
        if (stroyDialog != null)
        {
            TimeScale.SetPause(true);
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelJuqing);
            // Marks it shown for this session, so beShowDialog will not return it again until
            // StoryDialogMgr.SetInit clears the mark.
            stroyDialog.beShow = true;
            // Reset before the coroutine starts because a previous conversation leaves the index
            // past its end; clearing the BeiLiYa flags also ends any BlyImg loop still running at
            // its next check.
            dialogIndex = 0;
            isLeftBly = false;
            isRightBly = false;
            StartCoroutine(Dialog());

            CameraManager.Instance.ShowCameraBlur(true);
        }
    }

    IEnumerator Dialog()
    {
        foreach (GameObject obj in gObjLight)
            obj.SetActive(false);
        gObjPanel.SetActive(false);
        //前置光束延时
        float endTime = Time.unscaledTime + 0.5f;
        while (Time.unscaledTime < endTime)
            yield return null;
        foreach (GameObject obj in gObjLight)
            obj.SetActive(true);
        endTime = Time.unscaledTime + 0.5f;
        while (Time.unscaledTime < endTime)
            yield return null;
        gObjPanel.SetActive(true);
        //下边出现
        while (dialogIndex < stroyDialog.dialogList.Length)
        {
            //选中效果
            if (stroyDialog.dialogList[dialogIndex].isLeft)
            {
                foreach (GameObject obj in gObjChooseLeft)
                    obj.SetActive(true);
                foreach (GameObject obj in gObjChooseRight)
                    obj.SetActive(false);
                StartCoroutine(ScanLight(0, stroyDialog.dialogList[dialogIndex].delaytime));
            }
            else
            {
                foreach (GameObject obj in gObjChooseLeft)
                    obj.SetActive(false);
                foreach (GameObject obj in gObjChooseRight)
                    obj.SetActive(true);
                StartCoroutine(ScanLight(1, stroyDialog.dialogList[dialogIndex].delaytime));
            }
            // On the first line of a conversation with more than one line, the second line's role
            // is placed on the side opposite the first speaker, so a portrait is set there too. It
            // runs before the line-0 call, so the background state ends up set for the line-0
            // speaker.
            if (dialogIndex == 0 && stroyDialog.dialogList.Length > 1)
            {
                DisplayProtrait(1, !stroyDialog.dialogList[0].isLeft);
            }
            DisplayProtrait(dialogIndex, stroyDialog.dialogList[dialogIndex].isLeft);
            textDialog.text = stroyDialog.dialogList[dialogIndex].dialogTx;
            // Example: delaytime 5 keeps the line up for 5 real seconds unless NextWord sets
            // isGoingNext[1], which ends the wait on the next frame.
            endTime = Time.unscaledTime + stroyDialog.dialogList[dialogIndex].delaytime;
            while (Time.unscaledTime < endTime)
            {
                if (isGoingNext[1])
                {
                    isGoingNext[1] = false;
                    break;
                }
                yield return null;
            }
            
            dialogIndex++;
        }
        DialogEnd();
    }

    /// <summary>
    /// Sets one side's portrait and both of its name texts for the role of dialogList[index]:
    /// textAtmName 0 and 1 belong to the left side, 2 and 3 to the right. The three fixed roles use
    /// spProtrait 0 to 2 and clear that side's BeiLiYa flag; a role outside the switch changes only
    /// the backgrounds.
    /// </summary>
    private void DisplayProtrait(int index, bool isLeft)
    {
        switch (stroyDialog.dialogList[index].roleType)
        {
            case DialogRole.DiJia:
                if (isLeft)
                {
                    imgLeft.sprite = spProtrait[0];
                    isLeftBly = false;
                    textAtmName[0].text = LanguageManager.instance.GetString("迪迦") ;
                    textAtmName[1].text = LanguageManager.instance.GetString("迪迦");
                }
                else
                {
                    imgRight.sprite = spProtrait[0];
                    isRightBly = false;
                    textAtmName[2].text = LanguageManager.instance.GetString("迪迦");
                    textAtmName[3].text = LanguageManager.instance.GetString("迪迦");
                }
                break;
            case DialogRole.SaiLuo:
                if (isLeft)
                {
                    imgLeft.sprite = spProtrait[1];
                    isLeftBly = false;
                    textAtmName[0].text = LanguageManager.instance.GetString("赛罗");
                    textAtmName[1].text = LanguageManager.instance.GetString("赛罗");
                }
                else
                {
                    imgRight.sprite = spProtrait[1];
                    isRightBly = false;
                    textAtmName[2].text = LanguageManager.instance.GetString("赛罗");
                    textAtmName[3].text = LanguageManager.instance.GetString("赛罗");
                }
                break;
            case DialogRole.Aikesi:
                if (isLeft)
                {
                    imgLeft.sprite = spProtrait[2];
                    isLeftBly = false;
                    textAtmName[0].text = LanguageManager.instance.GetString("艾克斯");
                    textAtmName[1].text = LanguageManager.instance.GetString("艾克斯");
                }
                else
                {
                    imgRight.sprite = spProtrait[2];
                    isRightBly = false;
                    textAtmName[2].text = LanguageManager.instance.GetString("艾克斯");
                    textAtmName[3].text = LanguageManager.instance.GetString("艾克斯");
                }
                break;
            case DialogRole.BeiLiYa:
                if (isLeft)
                {
                    // This side's sprite is driven by the BlyImg coroutine, not set here. A loop
                    // already running on this side goes on, so only one drives the sprite.
                    if (!isLeftBly)
                    {
                        isLeftBly = true;
                        StartBlyLoop(true);
                    }
                    textAtmName[0].text = LanguageManager.instance.GetString("贝利亚");
                    textAtmName[1].text = LanguageManager.instance.GetString("贝利亚");
                }
                else
                {
                    if (!isRightBly)
                    {
                        isRightBly = true;
                        StartBlyLoop(false);
                    }
                    textAtmName[2].text = LanguageManager.instance.GetString("贝利亚");
                    textAtmName[3].text = LanguageManager.instance.GetString("贝利亚");
                }
                break;
        }

        // The background of the side opposite the speaker is shown and the speaker's own is
        // hidden.
        if (isLeft)
        {
            imgBgLeft.gameObject.SetActive(false);
            imgBgRight.gameObject.SetActive(true);
        }
        else
        {
            imgBgLeft.gameObject.SetActive(true);
            imgBgRight.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 是否转向下一个对话，每个段落结束自动重置，isGoingNext1是对话进行中控制用
    /// 2是scanlight的语言
    /// </summary>
    public void NextWord()
    {
        isGoingNext[0] = true;
        isGoingNext[1] = true;
        isGoingNext[2] = true;
    }
    //对话结束
    public void DialogEnd()
    {
        // Called by Dialog after the last line. Chapter-end conversations swap the game panel for
        // the success panel and call SetPlayBgAC(false); chapter-start ones do their extra work
        // further down.
        switch (stroyDialog.dialogPath)
        {
            case DialogPath.Path_ChapterStart:
                break;
            case DialogPath.Path_ChapterEnd:
                Singleton<UIManager>.mInstance.CloseUI(EnumUIType.GamePanel);
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSuccess);
                SoundManager.self.SetPlayBgAC(false);
                break;
        }
        TimeScale.SetPause(false);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelJuqing);
        Canvas3DManager.Instance.ChangeCamera(0);
        //如果是关卡开始
        if (stroyDialog.dialogPath == DialogPath.Path_ChapterStart)//游戏刚开始
        {   
            Singleton<UIManager>.mInstance.panelGame.HideAllUI(false);

            // controlKind is changed from 0 to 1 before PanelChangeMode opens, so this branch
            // opens that panel only while controlKind is still 0.
            if (DataManager.Instance.controlKind == 0)
            {
                DataManager.Instance.controlKind = 1;
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelChangeMode);
            }
        }
       
        CameraManager.Instance.ShowCameraBlur(false);
    }

    //判断那个进行贝利说话
    private void StartBlyLoop(bool isLeft)
    {
        if (isLeft)
        {
            StartCoroutine(BlyImgLeft());
        }
        else
        {
            StartCoroutine(BlyImgRight());
        }
    }

    /// <summary>
    /// Cycles imgLeft through spProtrait 3 to 7 while isLeftBly stays true; the flag is checked
    /// only between waits. After it shows frame 3 the index is 4 and the wait is blyTime[1]; after
    /// frame 7 the index wraps to 3 and the wait is blyTime[0], so blyTime needs at least five
    /// entries.
    /// </summary>
    IEnumerator BlyImgLeft()
    {
        int index = 3;
        while (isLeftBly)
        {
            imgLeft.sprite = spProtrait[index];
            index++;
            if (index >= 8)
            {
                index = 3;
            }
            float endTime = Time.unscaledTime + blyTime[index - 3];
            while (Time.unscaledTime < endTime)
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// Same cycle as BlyImgLeft, driving imgRight while isRightBly is true.
    /// </summary>
    IEnumerator BlyImgRight()
    {
        int index = 3;
        while (isRightBly)
        {
            imgRight.sprite = spProtrait[index];
            index++;
            if (index >= 8)
            {
                index = 3;
            }
            float endTime = Time.unscaledTime + blyTime[index - 3];
            while (Time.unscaledTime < endTime)
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// Hides every scan light, then sweeps light index up from local y -150 to 120 again and again
    /// until time seconds of unscaled time pass. One sweep covers 270 units at 270/1.2 per second,
    /// so it lasts 1.2 s; the end time is checked only between sweeps, so with time 5 the sweep
    /// that starts near 4.8 s runs on to about 6 s.
    /// </summary>
    IEnumerator ScanLight(int index, float time)
    {
        foreach (Image img in scanLight)
        {
            img.gameObject.SetActive(false);
        }
        float endTime = Time.unscaledTime + time;
        while (Time.unscaledTime < endTime)
        {
            scanLight[index].transform.SetLocalPositionY(-150f);
            scanLight[index].gameObject.SetActive(true);
            float beforeTime = Time.unscaledTime;
            while (scanLight[index].transform.localPosition.y < 120f)
            {
                scanLight[index].transform.SetLocalPositionY(scanLight[index].transform.localPosition.y + 270f * (Time.unscaledTime - beforeTime) / 1.2f);
                beforeTime = Time.unscaledTime;
                // A skip ends only this sweep; the outer loop starts a new one unless
                // isGoingNext[2] is also set.
                if (isGoingNext[0])
                {
                    isGoingNext[0] = false;
                    break;
                }
                yield return null;
            }
            if (isGoingNext[2])
            {
                isGoingNext[2] = false;
                break;
            }
        }
    }
}
