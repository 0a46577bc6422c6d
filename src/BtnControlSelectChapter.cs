/*
 * Forwards clicks on the chapter-select screen's buttons to PanelSelectChapter. When the saved
 * savePassChapterI is negative, it starts the selectStar tutorial step. OnEnable binds the named
 * buttons and each star button in btnStar to one OnButtonClick handler. Star buttons also carry
 * their array index, which the handler passes on to OnClickStar.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnControlSelectChapter : MonoBehaviour 
{
    public PanelSelectChapter panelSelectChapter;
    public Button btnStart;
    public Button btnBefore;
    public Button btnNext;
    public Button btnBack;
    public Button btnBossChallenge;
    public Button btnParadiseLost;
    public Button btnVip;
    public Button btnDraw;
    public Button btnAchievement;
    public Button[] btnStar;
    public GameObject leftDown;
    public Image imgBossChallenge;
    public Image imgParadiseLost;

    public TeachStep selectStar;
	
    void OnEnable()
    {
        EventTriggerListener.Get(btnStart.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBefore.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnNext.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBack.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBossChallenge.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnParadiseLost.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnVip.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnDraw.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnAchievement.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

        for (int i = 0; i < btnStar.Length; i++)
        {
            // i is stored as an extra parameter and arrives in _params[0]; e.g. the third star
            // button reports index 2.
            EventTriggerListener.Get(btnStar[i].gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick, i);
        }
    }

    void Start()
    {
        if (DataManager.Instance.savePassChapterI < 0)
        {
            DataManager.Instance.SetStartTeach(selectStar);
        }
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        // Named buttons are registered without a parameter, so starIndex defaults to 0 for them;
        // the index is only used in the last branch, after every named button has been ruled out.
        int starIndex = _params.Length == 0 ? 0 : (int)_params[0];
        if (go == btnStart.gameObject)
        {
            // The start button passes the plane currently selected in DataManager rather than any
            // value from the click.
            panelSelectChapter.OnClickStart(DataManager.Instance.curSelectPlane);
        }
        else if (go == btnBefore.gameObject)
        {
            panelSelectChapter.OnClickBefore();
        }
        else if (go == btnNext.gameObject)
        {
            panelSelectChapter.OnClickNext();
        }
        else if (go == btnBack.gameObject)
        {
            panelSelectChapter.OnClickBack();
        }
        else if (go == btnBossChallenge.gameObject)
        {
            panelSelectChapter.OnClickBossChallenge();
        }
        else if (go == btnParadiseLost.gameObject)
        {
            panelSelectChapter.OnClickParadiseLost();
        }
        else if (go == btnVip.gameObject)
        {
            panelSelectChapter.OnClickVip();
        }
        else if (go == btnDraw.gameObject)
        {
            panelSelectChapter.OnClickDraw();
        }
        else if (go == btnAchievement.gameObject)
        {
            panelSelectChapter.OnClickAchievement();
        }
        else if (go == btnStar[starIndex].gameObject)
        {
            // Matches only the star button whose registered index came with the click, so each
            // star reports its own position.
            panelSelectChapter.OnClickStar(starIndex);
        }
    }

}
