/*
 * Displays a string in a Text either all at once or a few characters at a time. SetDialogStr
 * stores the text and toggles the object off and on, so OnEnable clears the Text and the started
 * flag. The next Update then starts the display once. In word mode a coroutine reveals dialogIndex
 * more characters after each intervalTime wait until the whole string shows, and SetDialogOver
 * cuts this short.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class DoDialogAni : MonoBehaviour 
{
    [System.Serializable]
    public enum DialogEnum
    {
        Dialog_All,
        Dialog_Word
    }

    public Text dialogTX;
    public DialogEnum dialogEnum;

    public bool ignoreTime;
    [VisibilityWithEnumAttribute("dialogEnum", true, (int)DialogEnum.Dialog_Word)]
    public float intervalTime;
    [VisibilityWithEnumAttribute("dialogEnum", true, (int)DialogEnum.Dialog_Word)]
    public int dialogIndex;

    private string dialogStr;
    [System.NonSerialized]
    public bool showDialogAni;

    /// <summary>
    /// 对话文本逐字显示时 防止多次执行while过程
    /// </summary>
    private bool isDialogStarted;
    private int showWordIndex;

    void OnEnable()
    {
        dialogTX.text = string.Empty;
        isDialogStarted = false;
    }

    void Update()
    {
        if (!isDialogStarted)
        {
            isDialogStarted = true;
            this.ShowDialog();
        }
    }

    public void SetDialogStr(string str)
    {
        // Deactivating first makes OnEnable run on reactivation even if the object was already
        // active, which restarts the display with the new string.
        this.gameObject.SetActive(false);
        this.dialogStr = str;
        this.gameObject.SetActive(true);
    }

    public void SetDialogOver()
    {
        dialogTX.text = this.dialogStr;
        showWordIndex = 0;
        showDialogAni = false;
    }

    private void ShowDialog()
    {
        if (dialogEnum == DialogEnum.Dialog_All)
        {
            dialogTX.text = dialogStr;
            showDialogAni = false;
        }
        else
        {
            showWordIndex = 0;
            showDialogAni = true;
            StartCoroutine(ShowDialogWord());
        }
    }

    IEnumerator ShowDialogWord()
    {
        if (ignoreTime)
        {
            yield return StartCoroutine(GameDelayTime(intervalTime));
        }
        else
        {
            yield return new WaitForSeconds(intervalTime);
        }
        // SetDialogOver sets this false during the wait, which ends the chain without changing the
        // text it already set.
        if (!showDialogAni)
        {
            yield return null;
        }
        else
        {
            // E.g. a 10-character string with dialogIndex 3 shows 3, 6 and 9 characters; the next
            // step gives 12, which reaches the length, so the full text shows and showDialogAni
            // turns false.
            showWordIndex += dialogIndex;
            if (showWordIndex >= dialogStr.Length)
            {
                showDialogAni = false;
                dialogTX.text = dialogStr;
                yield break;
            }
            dialogTX.text = dialogStr.Substring(0, showWordIndex);
            // Each step starts a fresh coroutine instead of looping, so the reveal continues only
            // while showDialogAni stays true.
            StartCoroutine(ShowDialogWord());
        }
    }

    /// <summary>
    /// 定时器自定义
    /// </summary>
    public IEnumerator GameDelayTime(float delaytime)
    {
        // WaitForSeconds uses scaled time and would not finish while timeScale is 0, so real time
        // is polled each frame instead.
        if (Time.timeScale == 0)
        {
            float starttime = Time.realtimeSinceStartup;
            while (Time.realtimeSinceStartup < starttime + delaytime)
            {
                yield return null;
            }
        }
        else
        {
            yield return new WaitForSeconds(delaytime);
        }
    }
}
