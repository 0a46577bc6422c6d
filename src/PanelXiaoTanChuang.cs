/*
 * Small popup that offers a gift bought through the payment SDK: confirm starts the purchase and
 * cancel closes the popup. On a successful payment the rewards listed in giftDataConfig[5] are
 * added, isBuyOnePercent is set and saved, and the popup closes. Each time the popup is enabled,
 * UpdateDisplay relabels the confirm button from that flag (already claimed or confirm) and pushes
 * the close action onto PanelAction.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LSDK;

public class PanelXiaoTanChuang : MonoBehaviour
{
    public GameObject sureBtn;
    public GameObject cancelBtn;
    public Text btnText;

    void Start()
    {
        EventTriggerListener.Get(sureBtn).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(cancelBtn).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    private void OnEnable()
    {
        UpdateDisplay();
        UIManager.Instance.PanelAction.Add(() => { OnClickClose(); });
    }

    private void OnDisable()
    {
        // The count check keeps RemoveAt from throwing on an empty list; the entry removed is the
        // most recent one, paired with the push in OnEnable.
        if (UIManager.Instance.PanelAction.Count >= 1)
        {
            UIManager.Instance.PanelAction.RemoveAt(UIManager.Instance.PanelAction.Count - 1);
        }
    }

    private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == sureBtn)
        {
           BuySmall();
        }
        else if (go == cancelBtn)
        {
            OnClickClose();
        }
    }

    private void BuySmall()
    {
        Payment.Instance.StartBuyItem(ItemIdEnum.OnePercentLiBao, (payResult, num, payType) =>
         {
             if (payResult.code == PayResultCode.Success)
             {
                 // Every reward item in entry 5 is credited before the flag is set and the reward
                 // display opens.
                 List<itemGet> award = DataManager.Instance.giftDataConfig[5];
                 for (int i = 0; i < award.Count; i++)
                 {
                     DataManager.Instance.AddGameItem(award[i].itemEnum, award[i].cnt);
                 }
                 DataManager.Instance.isBuyOnePercent = true;
                 DataManager.Instance.AwardGetShow(award);
                 DataManager.Instance.SetSaveData();
                 UpdateDisplay();
                 OnClickClose();
             }
         }, true);
    }

    private void OnClickClose()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        UIManager.Instance.CloseUI(EnumUIType.PanelXiaoTanChuang);
    }

    private void UpdateDisplay()
    {
        if (DataManager.Instance.isBuyOnePercent)
        {
            btnText.text = LanguageManager.instance.GetString("已领取");
        }
        else
        {
            btnText.text =  LanguageManager.instance.GetString("确认");
        }
    }
}
