/*
 * Forwards clicks on the main screen's buttons to PanelMain. Start registers the same handler,
 * OnButtonClick, for all ten buttons. The handler finds the touched button by comparing
 * GameObjects and calls the matching panel method. None of these buttons carries an index, so the
 * handler never reads _params.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 主界面按钮控制
/// </summary>
public class BtnControlMain : MonoBehaviour {
    public PanelMain panelMain;
    /// <summary>
    /// btnShowButton and btnHiddenButton share one panel method and differ only in the flag they
    /// pass to it.
    /// </summary>
    public Button btnStart, btnExit, btnShowButton, btnHiddenButton;
    /// <summary>
    /// *************************** 临时右下角显示
    /// </summary>
    public Button btnSetting, btnService, btnConvert, btnEmail, btnActivity, btnLogin;

    // Use this for initialization
    void Start () {
        EventTriggerListener.Get(btnStart.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnExit.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnShowButton.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnHiddenButton.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnSetting.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnService.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnConvert.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnEmail.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnActivity.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnLogin.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        // Each touched object matches at most one branch, and a GameObject that is none of these
        // buttons causes no call.
        if (go == btnStart.gameObject)
        {
            panelMain.OnClickStart();
        }
        else if(go == btnExit.gameObject)
        {
            panelMain.OnClickExit();
        }
        else if(go == btnShowButton.gameObject)
        {
            // The show button passes false and the hidden button passes true to OnClickShowButton;
            // swapping these values swaps what the two buttons do.
            panelMain.OnClickShowButton(false);
        }
        else if(go == btnHiddenButton.gameObject)
        {
            panelMain.OnClickShowButton(true);
        }
        else if(go == btnSetting.gameObject)
        {
            panelMain.OnClickSetting();
        }
        else if(go == btnService.gameObject)
        {
            panelMain.OnClickService();
        }
        else if(go == btnConvert.gameObject)
        {
            panelMain.OnClickConvert();
        }
        else if(go == btnEmail.gameObject)
        {
            panelMain.OnClickEmail();
        }
        else if(go == btnActivity.gameObject)
        {
            panelMain.OnClickActivity();
        }
        else if(go == btnLogin.gameObject)
        {
            panelMain.OnClickLogin();
        }
    }
}
