/*
 * Main menu panel: each time it is enabled it hides its buttons and plays an intro Spine
 * animation, but only until the first start press. It then switches to a looping animation, shows
 * the menu, and either requests an ad page or shows an offline notice. Awake fills the user ID
 * label and ties the mail badge to the mail count. Button handlers log page events, play sounds
 * and switch panels through the UIManager singleton. OnEnable pushes an exit handler onto
 * UIManager's PanelAction list and OnDisable pops the last entry, so enables and disables must
 * stay paired.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using Spine;
using Spine.Unity;
public class PanelMain : MonoBehaviour
{

    public Button btnShowButton;
    public SkeletonAnimation spineAnim;
    public GameObject obj_Others;
    public GameObject[] allButton;
    /// <summary>
    /// Seconds the intro animation plays before the menu appears; set to 0 on enable once
    /// hadPassMain is true.
    /// </summary>
    public float waitTime;
    public Text mainmenu_ID;  //ID
    /// <summary>
    /// Reset only in Awake, so the ad page is requested at most once per instance of this panel,
    /// not once per enable.
    /// </summary>
    bool isShowAdPage = false;

    public Transform panelOnline;
    public Transform panelCode;
    public Transform panelCode4399;
    public Transform mailTips;

    public AudioClip baDaoAudio;
    public float baDaoDelayTime = 0.5f;

    public Text activityText;
    public RectTransform activityRect;


    // Use this for initialization
    void Awake()
    {
        mainmenu_ID.text = String.Format(LanguageManager.instance.GetString("用户编号:{0}"), LAldenia.Instance.UID);

        // The badge shows for any count above zero and hides for zero or below.
        LAldenia.Instance.SetMailCountListener((num) =>
        {
            if (num > 0)
            {
                mailTips.gameObject.SetActive(true);
            }
            else
            {
                mailTips.gameObject.SetActive(false);
            }
        });

        isShowAdPage = false;

        DataManager.Instance.OpenScreenAdvertisement(1);
    }
    private void OnEnable()
    {
        obj_Others.SetActive(false);
        spineAnim.gameObject.SetActive(false);
        // hadPassMain is set by OnClickStart, so after the first start press later enables skip
        // the intro wait.
        if (Singleton<Version>.mInstance.hadPassMain)
        {
            waitTime = 0;
        }

        StartCoroutine(Init());

        Singleton<UIManager>.mInstance.PanelAction.Add(() =>
        {
            OnClickExit();
        });

        if (DataManager.Instance.isPassStartCG)
        {
            DataManager.Instance.selectChapterI = 0;
        }
    }
    // Use this for initialization
    void Start()
    {
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelLoading);
    }

    IEnumerator Init()
    {

        for (int i = 0; i < allButton.Length; i++)
        {
            allButton[i].SetActive(false);
        }
        spineAnim.gameObject.SetActive(true);
        // First visit: play the entrance animation, schedule the sound baDaoDelayTime seconds in,
        // and wait waitTime before showing the menu.
        if (!Singleton<Version>.mInstance.hadPassMain)
        {
            spineAnim.AnimationName = "chuchang";

            Tool.SetCoroutine(this, () =>
            {
                // No sound is played when no clip is assigned.
                if (baDaoAudio)
                {
                    SoundManager.self.SetEffectAC(baDaoAudio);
                }

            }, baDaoDelayTime);

            yield return new WaitForSeconds(waitTime);
        }
        spineAnim.AnimationName = "xunhuan";

        UnityEngine.Debug.LogError("*****显示按钮Order=" + obj_Others.GetComponent<Canvas>().sortingOrder + "*****");

        obj_Others.SetActive(true);

        if (LAldenia.Instance.IsHaveInternet)
        {
            if (!isShowAdPage)
            {
                isShowAdPage = true;
                LAldenia.Instance.GetAdPage();
            }
        }
        else
        {
            // The offline flag lives on DataManager, not on this panel, so re-enabling the panel
            // does not show the offline notice again while the flag stays set.
            if (!DataManager.Instance.isShowOnLine)
            {
                DataManager.Instance.isShowOnLine = true;
                panelOnline.gameObject.SetActive(true);
            }
        }

        // Buttons are shown last, after the ad request or offline panel has been triggered.
        for (int i = 0; i < allButton.Length; i++)
        {
            allButton[i].SetActive(true);
        }
    }

    public void OnClickStart()
    {

        Logment.Instance.SetPageLog(false, "开始界面", "开始游戏", Singleton<UIManager>.mInstance.beforePanelName);

        SoundManager.self.SetEffectAC(SoundManager.self.start);
        // Both branches open the selection panel; only the first press also marks the start CG as
        // passed and saves.
        if (!DataManager.Instance.isPassStartCG)
        {
            DataManager.Instance.isPassStartCG = true;
            DataManager.Instance.SetSaveData();
            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelMain);
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSelectAoteman);
        }
        else
        {

            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelMain);
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSelectAoteman);
        }
        Singleton<Version>.mInstance.hadPassMain = true;
    }

    public void OnClickShowButton(bool isShow)
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        btnShowButton.gameObject.SetActive(isShow);
    }
    public void OnClickSetting()
    {
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGameSetting);
    }
    public void OnClickExit()
    {

        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        Payment.Instance.ExitGame();
    }
    private void OnDisable()
    {
        // Pops the newest entry, which is this panel's if no other panel pushed one since
        // OnEnable; an empty list is left alone.
        if (Singleton<UIManager>.mInstance.PanelAction.Count >= 1)
        {
            Singleton<UIManager>.mInstance.PanelAction.RemoveAt(Singleton<UIManager>.mInstance.PanelAction.Count - 1);
        }
    }

    public void OnClickService()
    {
        LAldenia.Instance.OpenKefu();
    }

    public void OnClickConvert()
    {
        panelCode.gameObject.SetActive(true);
    }

    public void OnClickConvert4399()
    {
        Logment.Instance.SetPageLog(false, "开始界面", "兑换4399", Singleton<UIManager>.mInstance.beforePanelName);

        panelCode4399.gameObject.SetActive(true);
    }

    public void OnClickEmail()
    {
        LAldenia.Instance.ShowMailDialog("normal");
    }

    public void OnClickActivity()
    {
        // When ShowActivityPage returns false, a local message is shown instead, chosen by whether
        // there is internet.
        if (!LAldenia.Instance.ShowActivityPage(false))
        {
            if (LAldenia.Instance.IsHaveInternet)
            {
                activityRect.gameObject.SetActive(true);
                activityText.text = LanguageManager.instance.GetString("活动暂未开启，敬请期待");
            }
            else
            {
                activityRect.gameObject.SetActive(true);
                activityText.text = LanguageManager.instance.GetString("数据异常，请检查你的网络");
            }
        }
    }

    public void OnClickLogin()
    {
        Logment.Instance.SetPageLog(false, "开始界面", "登录按钮", Singleton<UIManager>.mInstance.beforePanelName);

        Canvas3DManager.Instance.ChangeCamera(1);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelMain);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSevenLogin);
    }
}
