/*
 * Gift purchase prompt with two modes, set by overloaded Init. In charge-id mode it picks one of
 * five titles and reports through a bool callback. In monthly mode it shows the sixth title, a
 * formatted price line and a details button, and reports through a MonthGiftCallbackParam. Each
 * Init clears the other mode's field, so only one path is notified. Buy notifies without closing;
 * cancel or the back action closes first, then notifies with false.
 */
using System;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class PanelNewSecondGiftPanel : MonoBehaviour
{
    public GameObject[] titleIma;

    public Button btnBuy;
    public Button btnCancel;
    public GameObject btnDsc;
    public Text monthText;

    System.Action<bool> Callback;

    MonthGiftCallbackParam giftParam;

    void Start()
    {
        EventTriggerListener.Get(btnBuy.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnCancel.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnDsc.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    public void Init(int ChargeId, System.Action<bool> callback)
    {
        Callback = callback;
        // Clearing giftParam keeps a previous monthly Init from also being notified.
        giftParam = null;

        foreach (var item in titleIma)
        {
            item.SetActive(false);
        }
        // The charge id must be one GetIndex maps; -1 would throw here.
        titleIma[GetIndex(ChargeId)].SetActive(true);

        // The details button and month text belong to monthly mode only.
        btnDsc.gameObject.SetActive(false);
        monthText.gameObject.SetActive(false);
    }
    public void Init(MonthGiftCallbackParam param)
    {
        Callback = null;
        giftParam = param;

        foreach (var item in titleIma)
        {
            item.SetActive(false);
        }
        // Index 5 is kept for the monthly gift; GetIndex returns at most 4.
        titleIma[5].SetActive(true);

        monthText.gameObject.SetActive(true);
        btnDsc.gameObject.SetActive(true);
        // Placeholders in order: InitSet's title, the gift's title, then InitSet's money.
        monthText.text = string.Format(LanguageManager.instance.GetString("购买{0}即可获赠{1}，费用{2}元每月，每天可领取大量道具奖励，点击确认立即购买"),InitSet.instance.title, param.title,InitSet.instance.money);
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
        else if (go == btnDsc.gameObject)
        {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PackageDsc);
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PackageDsc).GetComponent<PackageDsc>().Init(giftParam.title);
        }
    }

    void OnClickBuy()
    {
        //统计
        Logment.Instance.SetPageLog(false, "金币钻石一键满级礼包", "购买按钮", Singleton<UIManager>.mInstance.beforePanelName);
        if (Callback != null)
        {
            Callback(true);
        }
        if (giftParam != null)
        {
            giftParam.OnPlayerCallback(true);
        }
    }
    void OnClickBack()
    {
        // The close is requested before the callbacks run, so they are notified with the panel
        // already closing.
        ClosePanel();

        if (giftParam != null)
        {
            giftParam.OnPlayerCallback(false);
        }
        if (Callback != null)
        {
            Callback(false);
        }

        //统计
        Logment.Instance.SetPageLog(false, "金币钻石一键满级礼包", "返回按钮", Singleton<UIManager>.mInstance.beforePanelName);
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
    }

    public void ClosePanel()
    {

        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelNewSecondGiftPanel);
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
        if (Singleton<UIManager>.mInstance.PanelAction.Count >= 1)
        {
            Singleton<UIManager>.mInstance.PanelAction.RemoveAt(Singleton<UIManager>.mInstance.PanelAction.Count - 1);
        }
    }
    private int GetIndex(int chargeId)
    {
        int index = -1;
        switch (chargeId)
        {
            // Ids 1 to 4 map to 0 to 3 and id 9 maps to 4; any other id gives -1.
            case 1:
                index = 0;
                break;
            case 2:
                index = 1;
                break;
            case 3:
                index = 2;
                break;
            case 4:
                index = 3;
                break;
            case 9:
                index = 4;
                break;
        }

        return index;
    }
}
