/*
 * Routes touches on the chapter-goal screen's buttons to matching methods on a PanelChapterGoal.
 * OnEnable registers one shared handler, OnButtonClick, for every button, and each chapter button
 * also registers its array position so that one handler can tell the chapter buttons apart.
 * OnButtonClick compares the touched object against each button in turn and forwards to the panel,
 * passing an index only for chapter buttons. Start also asks DataManager to show a finger hint
 * while no chapter is recorded as passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnControlChapterGoal : MonoBehaviour {
    public PanelChapterGoal panelChapterGoal;

    public Button btnBack;
    public Button btnStart;
    public Button btnSweep;
    public Button btnBox;
    public Button btnBuy;
    public Button btnLevelUp;
    public Button[] btnChapter;
    public Button btnBoxBack;
    public Button btnBoxReceive;
    public Button btnGoGoGo;
    public Button btnlevelMax;
    public Button btnExit;

    public TeachStep next;
    /// <summary>
    /// Hint data handed to DataManager.ShowFinger in Start when the saved passed-chapter index is
    /// negative.
    /// </summary>
    public TipInfo tipInfoNext;

    /// <summary>
    /// Registration runs in OnEnable rather than Start, so SetEventHandle is called again each time
    /// the object is re-enabled.
    /// </summary>
    private void OnEnable()
    {
        EventTriggerListener.Get(btnBack.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnStart.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnSweep.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBox.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBuy.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnLevelUp.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBoxBack.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBoxReceive.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnGoGoGo.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnlevelMax.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnExit.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

        // Each chapter button registers its position i, which OnButtonClick reads back as
        // chapterIndex; for example, the third button reports 2 and is forwarded as
        // OnClickSetChapter(2).
        for (int i = 0; i < btnChapter.Length; i++)
        {
            EventTriggerListener.Get(btnChapter[i].gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick, i);
        }
    }

    // Use this for initialization
    void Start()
    {
        // A negative savePassChapterI means no chapter is recorded as passed, and only in that
        // case is the finger hint shown.
        if (DataManager.Instance.savePassChapterI < 0)
            DataManager.Instance.ShowFinger(tipInfoNext);
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        // Buttons registered without an index arrive with an empty _params, so chapterIndex falls back to 0.
        int chapterIndex = _params.Length == 0 ? 0 : (int)_params[0];

        if (go == btnBack.gameObject)
        {
            panelChapterGoal.OnClickBack();
        }
        else if (go == btnStart.gameObject)
        {
            panelChapterGoal.OnClickStart();
        }
        else if (go == btnSweep.gameObject)
        {
            panelChapterGoal.OnClickSweep();
        }
        else if (go == btnBox.gameObject)
        {
            panelChapterGoal.OnClickBox();
        }
        else if (go == btnBuy.gameObject)
        {
            panelChapterGoal.OnClickBuy();
        }
        else if (go == btnLevelUp.gameObject)
        {
            panelChapterGoal.OnClickLevelUp();
        }
        else if (go == btnChapter[chapterIndex].gameObject)
        {
            panelChapterGoal.OnClickSetChapter(chapterIndex);
        }
        else if (go == btnBoxBack.gameObject)
        {
            panelChapterGoal.OnClickBoxBack();
        }
        else if (go == btnBoxReceive.gameObject)
        {
            panelChapterGoal.OnClickReceive();
        }
        else if (go == btnGoGoGo.gameObject)
        {
            panelChapterGoal.OnClickToStartGame();
        }
        else if (go == btnlevelMax.gameObject)
        {
            panelChapterGoal.OnClickLevelMax();
        }
        else if (go == btnExit.gameObject)
        {
            panelChapterGoal.OnClickExitJudge();
        }
    }
}
