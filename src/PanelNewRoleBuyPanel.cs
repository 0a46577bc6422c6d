/*
 * Single-character purchase prompt. Init maps a charge id to a page index, shows only the title
 * and role image at that index with a matching localized price line, and stores a callback. Buy
 * reports true without closing; cancel, or the back action pushed onto UIManager's PanelAction
 * while enabled, reports false and closes the panel. Both buttons route through one handler that
 * tells them apart by GameObject.
 */
using System;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class PanelNewRoleBuyPanel : MonoBehaviour
{
    public GameObject[] titleImages;
    public GameObject[] roleImages;

    public Text textDescription;

    public Button btnBuy;
    public Button btnCancel;

    /// <summary>
    /// Index into titleImages and roleImages and the case in Init's switch; both arrays need at
    /// least six entries for the ids GetIndex knows.
    /// </summary>
    int pageKind;

    System.Action<bool> Callback;

    void Start()
    {
        // Both buttons share OnButtonClick, which compares the clicked object with each button to
        // tell them apart.
        EventTriggerListener.Get(btnBuy.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnCancel.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    public void Init(int ChargeId, System.Action<bool> callback)
    {
        // Example: charge id 12 gives index 0, which shows the first title and role image and the
        // first description.
        pageKind = GetIndex(ChargeId);
        Callback = callback;

        foreach (var item in titleImages)
        {
            item.SetActive(false);
        }
        titleImages[pageKind].SetActive(true);

        foreach (var item in roleImages)
        {
            item.SetActive(false);
        }
        roleImages[pageKind].SetActive(true);

        switch (pageKind)
        {
            case 0:
                textDescription.text = LanguageManager.instance.GetString("花费十元购买艾克斯·超越");
                break;
            case 1:
                textDescription.text = LanguageManager.instance.GetString("花费十四元购买欧布·闪电");
                break;
            case 2:
                textDescription.text = LanguageManager.instance.GetString("花费十六元购买迪迦·闪耀");
                break;
            case 3:
                textDescription.text = LanguageManager.instance.GetString("花费八元购买圣兽谢帕顿");
                break;
            case 4:
                textDescription.text = LanguageManager.instance.GetString("花费十二元购买海帕杰顿");
                break;
            case 5:
                textDescription.text = LanguageManager.instance.GetString("花费二十元购买赛罗");
                break;
            default:
                break;
        }
    }

    private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == btnBuy.gameObject)
        {
            OnClickBuy();
        }
        else if (go == btnCancel.gameObject)
        {
            OnClickBack();
        }
    }

    void OnClickBuy()
    {
        // Buy only notifies the callback and does not close the panel itself.
        if (Callback != null)
        {
            Callback(true);
        }
        //统计
        Logment.Instance.SetPageLog(false, "单个角色礼包", "购买按钮", Singleton<UIManager>.mInstance.beforePanelName);
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
    }
    void OnClickBack()
    {
        if (Callback != null)
        {
            Callback(false);
        }
        //统计
        Logment.Instance.SetPageLog(false, "单个角色礼包", "返回按钮", Singleton<UIManager>.mInstance.beforePanelName);
        SoundManager.self.SetEffectAC(SoundManager.self.exit);

        ClosePanel();
    }

    public void ClosePanel()
    {

        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelNewRoleBuyPanel);
    }

    private void OnEnable()
    {
        Singleton<UIManager>.mInstance.PanelAction.Add(() =>
        {
            OnClickBack();
        });
    }
    private void OnDisable()
    {
        // Pops the newest PanelAction entry, pairing with the one OnEnable pushed.
        if (Singleton<UIManager>.mInstance.PanelAction.Count >= 1)
        {
            Singleton<UIManager>.mInstance.PanelAction.RemoveAt(Singleton<UIManager>.mInstance.PanelAction.Count - 1);
        }
    }
    private int GetIndex(int chargeId)
    {
        // Ids not listed keep -1, which makes the array lookups in Init throw, so callers must
        // pass one of these six ids.
        int index = -1;
        switch (chargeId)
        {
            case 10:
                index = 1;
                break;
            case 11:
                index = 2;
                break;
            case 12:
                index = 0;
                break;
            case 13:
                index = 4;
                break;
            case 14:
                index = 3;
                break;
            case 17:
                index = 5;
                break;
        }

        return index;
    }
}
