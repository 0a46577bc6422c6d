/*
 * Routes clicks from the character-select screen's buttons to the select panel, the upgrade panel
 * or the UI manager, and picks a guidance step when the screen starts. OnEnable binds every
 * control to the single OnButtonClick handler. That handler tells the controls apart by comparing
 * the clicked GameObject with each field in turn, so every field must be assigned before the
 * object is enabled. Start reads saved progress from DataManager once to choose a pointing finger,
 * the level-up tutorial or a gift box. While GameManager's AnimaPlayStopBtn flag is set, only the
 * start, before and next buttons still respond.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnControlSelectAoteman : MonoBehaviour 
{
    public PanelSelectAoteman panelSelectAoteman;
    public PanelAotemanUpdate panelAotemanUpdate;
    public Button btnStart;
    public Button btnBefore;
    public Button btnNext;
    public Button btnBack;
    public Button btnLevelUp;
    public Button btnIsMax;
    public Button btnWeapon;
    public Button btnHoly;
    public Button btnDraw;
    public Button btnVip;
    public Button btnAchievement;
    public Button btnSkill;
    public Button btnBuy;
    public Button btnBuy2;
    public Button btnBefore2;
    public Button btnNext2;
    public Button btnLevelUp2;
    public Button btnLevelMax;
    public Button btnLevel_Max;
    public Button togProseprity;
    public Button togTeam;
    public Button btnWeaponHoly;
    public GameObject goLeftDown;
    /// <summary>
    /// Unlike the other controls this is a GameObject rather than a Button; its gameObject property
    /// returns itself, so it binds and compares the same way.
    /// </summary>
    public GameObject btnMonth;// 月卡
    public Button btnAppointVideo;

    public TeachStep startGameCG;
    public TeachStep startGameNormal;
    public TeachStep upgrade0;

    /// <summary>
    /// Runs on every activation, so the bindings are set again each time the object is enabled; all
    /// 24 controls share OnButtonClick.
    /// </summary>
    void OnEnable()
    {
        EventTriggerListener.Get(btnStart.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBefore.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnNext.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBack.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnLevelUp.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnIsMax.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnWeapon.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnHoly.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnDraw.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnVip.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnAchievement.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnSkill.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBuy.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBefore2.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnNext2.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBuy2.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnLevelUp2.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnLevelMax.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnLevel_Max.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(togProseprity.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(togTeam.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnWeaponHoly.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnMonth.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnAppointVideo.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    void Start()
    {
        // A negative savePassChapterI takes this branch alone: a finger is shown with
        // panelSelectAoteman.tipInfoStart and neither the tutorial nor the gift box runs.
        if (DataManager.Instance.savePassChapterI < 0)
        {
            DataManager.Instance.ShowFinger(panelSelectAoteman.tipInfoStart);
        }
        else if (DataManager.Instance.savePassChapterI == 2
            && DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level < 3
            && DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].isHave
            && !DataManager.Instance.isTeachLevelUp)
        {
            // Reached only when savePassChapterI is exactly 2 and the current player (_savePlayers
            // indexed by curPlayerI) is owned, below level 3, and isTeachLevelUp is false; e.g. an
            // owned level-1 player starts the upgrade0 step, while the same player at level 3 gets
            // the gift box instead.
            DataManager.Instance.SetStartTeach(upgrade0);   
        }
        else
        {
            // Fallback for every other state, such as savePassChapterI of 0, 1 or above 2, or a
            // current player not owned.
            ShowGiftBox.self.beShowGiftBox(GiftBoxPathEnum.Path_RoleChose);
        }
    }

    /// <summary>
    /// _args and _params are not read; the sender is found by GameObject identity, and the first
    /// matching branch wins.
    /// </summary>
    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == btnStart.gameObject)
        {
            panelSelectAoteman.OnClickStart();
        }
        else if (go == btnBefore.gameObject)
        {
            panelSelectAoteman.OnClickBefore();
        }
        else if (go == btnNext.gameObject)
        {
            panelSelectAoteman.OnClickNext();
        }
        else if (GameManager.Instance.AnimaPlayStopBtn)
        {
            return;
        }
        else if (go == btnBack.gameObject)
        {
            panelSelectAoteman.OnClickBack();
        }
        else if (go == btnLevelUp.gameObject)
        {
            panelSelectAoteman.OnClickLevelUp();
        }
        else if (go == btnIsMax.gameObject)
        {
            // btnIsMax shares OnClickLevelUp with btnLevelUp, just as btnBuy and btnBuy2 both call
            // OnclickBuy.
            panelSelectAoteman.OnClickLevelUp();
        }
        else if (go == btnWeapon.gameObject)
        {
            panelSelectAoteman.OnClickWeapon();
        }
        else if (go == btnHoly.gameObject)
        {
            panelSelectAoteman.OnclickHoly();
        }
        else if (go == btnDraw.gameObject)
        {
            panelSelectAoteman.OnclickDraw();
        }
        else if (go == btnVip.gameObject)
        {
            panelSelectAoteman.OnclickVip();
        }
        else if (go == btnAchievement.gameObject)
        {
            panelSelectAoteman.OnClickAchievement();
        }
        else if (go == btnSkill.gameObject)
        {
            panelSelectAoteman.OnclickSkill();
        }
        else if (go == btnBuy.gameObject)
        {
            panelSelectAoteman.OnclickBuy();
        }
        else if (go == btnBuy2.gameObject)
        {
            panelSelectAoteman.OnclickBuy();
        }
        else if (go == btnLevelUp2.gameObject)
        {
            // btnLevelUp2 and btnLevelMax go to the upgrade panel, whereas btnLevel_Max, despite
            // the similar name, calls the select panel's OnClickMax.
            panelAotemanUpdate.OnClickLevelUp();
        }
        else if (go == btnLevelMax.gameObject)
        {
            panelAotemanUpdate.OnClickLevelMax();
        }
        else if (go == btnLevel_Max.gameObject)
        {
            panelSelectAoteman.OnClickMax();
        }
        else if (go == togProseprity.gameObject)
        {
            // togProseprity and togTeam are plain Buttons bound by click like the rest, and both
            // forward to the upgrade panel.
            panelAotemanUpdate.OnclickProsperity();
        }
        else if (go == togTeam.gameObject)
        {
            panelAotemanUpdate.OnclickTeam();
        }
        else if (go == btnBefore2.gameObject)
        {
            // Same targets as btnBefore and btnNext, but these are only reached after the
            // animation guard.
            panelSelectAoteman.OnClickBefore();
        }
        else if (go == btnNext2.gameObject)
        {
            panelSelectAoteman.OnClickNext();
        }
        else if (go == btnWeaponHoly.gameObject)
        {
            panelSelectAoteman.OnClickWeaponHoly();
        }
        else if (go == btnMonth.gameObject)
        {
            // This is the only branch that opens a UI directly through UIManager instead of
            // calling a panel.
            UIManager.mInstance.OpenUI(EnumUIType.MonthlyPackage);
        }
        else if (go == btnAppointVideo.gameObject)
        {
            panelSelectAoteman.onClickAppoint();
        }
    }
}
