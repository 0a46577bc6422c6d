/*
 * Holds the scripted conversations and decides which one may play. beShowDialog returns an entry
 * matching chapter and path that is neither marked shown this session (beShow) nor flagged in
 * beShowDialogFlag. SetShowDialogFlag turns session marks into flags and saves them to
 * PlayerPrefs, and GetDialogFlag loads them back.
 */
using UnityEngine;

[System.Serializable]
public class DialogDetails
{
    //是否在左边 出现
    public bool isLeft;

    public DialogRole roleType;

    public string dialogTx;
    //延迟时间
    public float delaytime = 5f;
}

/// <summary>
/// 剧情对白
/// </summary>
[System.Serializable]
public class StroyDialog
{
    //第几关
    public int chapterI;
    //对白动作
    public DialogPath dialogPath;
    //对白内容
    public DialogDetails[] dialogList;

    //是否出现
    [System.NonSerialized]
    public bool beShow;
}


public class StoryDialogMgr : MonoBehaviour
{
    public static StoryDialogMgr self;
   //剧情
    public StroyDialog[] storyDialog;
   //剧情是否出现
    public static int[] beShowDialogFlag;
    /// <summary>
    /// The flag array is sized to storyDialog here, so SaveDialogFlag and GetDialogFlag need this
    /// Awake to have run. Flags are stored by array position, so reordering storyDialog pairs saved
    /// flags with other conversations.
    /// </summary>
    void Awake()
    {
        self = this;
        beShowDialogFlag = new int[storyDialog.Length];
    }

    /// <summary>
    /// Returns null when no entry qualifies; when several do, the first in array order is returned.
    /// </summary>
    public StroyDialog beShowDialog(int chapterI, DialogPath dialogPath)
    {
        for (int i = 0; i < storyDialog.Length; i++)
        {
            
            if (chapterI == storyDialog[i].chapterI && dialogPath == storyDialog[i].dialogPath && beShowDialogFlag[i] == 0 && !storyDialog[i].beShow)
            {
                return storyDialog[i];
            }
        }
        return null;
    }

    public void SetInit()
    {
        for (int i = 0; i < storyDialog.Length; i++)
        {
            storyDialog[i].beShow = false;
        }
    }

    /// <summary>
    /// Flags the shown conversations of the next chapter: SetShowDialogFlag(2) flags shown entries
    /// whose chapterI is 3.
    /// </summary>
    public void SetShowDialogFlag(int chapterI)
    {
        for (int i = 0; i < storyDialog.Length; i++)
        {
            if (chapterI + 1 == storyDialog[i].chapterI && storyDialog[i].beShow)
            {
                beShowDialogFlag[i] = 1;
            }
        }
        SaveDialogFlag();
    }

    public static void SaveDialogFlag()
    {
        for (int i = 0; i < beShowDialogFlag.Length; i++)
        {
            PlayerPrefs.SetInt("beShowDialogFlag" + i, beShowDialogFlag[i]);
        }
    }

    public static void GetDialogFlag()
    {
        for (int i = 0; i < beShowDialogFlag.Length; i++)
        {
            // A missing key reads as 0, which counts as not yet shown.
            beShowDialogFlag[i] = PlayerPrefs.GetInt("beShowDialogFlag" + i);
        }
    }
}
