/*
 * Confirms and completes the purchase of a hero or a pet. SetBuy must run before Sure is pressed,
 * because it stores the kind, index, callback and caller type that OnClickSure and Bought read
 * later. OnClickSure closes the panel, then pays in money or in diamonds according to the pay
 * config. Only a successful payment reaches Bought, which saves ownership, shows the reward panel
 * and refreshes the caller.
 */
using System;
using LSDK;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Asks to buy a hero (kind 1) or pet (kind 2) at its pay-config price, in money through the
/// billing SDK or in diamonds, and marks it owned once paid.
/// </summary>
public class PanelIsBuy : MonoBehaviour
{
    public Button btnSure;
    public Button btnCancel;
    public Text textContent;
    // "Not owned yet" line, shown when the caller needed the hero or pet for something else.
    public GameObject objTips;

    int kind;
    int index;
    /// <summary>
    /// Runs after ownership is saved; may be null.
    /// </summary>
    Action callback;
    /// <summary>
    /// Names the calling screen, so Bought can refresh PanelSkill or PanelWeapon when no callback
    /// covers it.
    /// </summary>
    PanelType panelType;

    void Start()
    {
        EventTriggerListener.Get(btnSure.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnCancel.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    void OnEnable()
    {
        UIManager.Instance.PanelAction.Add(() => { OnClickBack(); });
    }

    void OnDisable()
    {
        if (UIManager.Instance.PanelAction.Count >= 1)
        {
            UIManager.Instance.PanelAction.RemoveAt(UIManager.Instance.PanelAction.Count - 1);
        }
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == btnSure.gameObject)
        {
            OnClickSure();
        }
        else if (go == btnCancel.gameObject)
        {
            OnClickBack();
        }
    }

    public void SetBuy(int kind, int index, Action callback, bool isTips, PanelType panelType)
    {
        this.kind = kind;
        this.index = index;
        this.callback = callback;
        this.panelType = panelType;
        objTips.SetActive(isTips);
        // Any kind other than 1 is treated as a pet. The name comes from the config row at the
        // item's current saved level.
        string itemName = kind == 1
            ? ConfigData.Instance().roleConfigData[index][DataManager.Instance._savePlayers[index].level].name
            : ConfigData.Instance().petConfigData[index][DataManager.Instance._savePets[index].petLevel].name;
        LPayItem payItem = Payment.Instance.GetPayConfigItem(ItemId(), 1, DealPayReason.Purchase, false);
        // The money price wins when it is above zero. Otherwise the diamond price is shown, even
        // if it is zero.
        textContent.text = payItem.priceInRMB > 0
            ? string.Format(LanguageManager.instance.GetString("是否花费{0}元购买{1}？"), payItem.priceInRMB, itemName)
            : string.Format(LanguageManager.instance.GetString("是否花费{0}钻石购买{1}？"), payItem.priceInDiamond, itemName);
    }

    ItemIdEnum ItemId()
    {
        return kind == 1 ? DataManager.Instance.GetPlayerItemId(index) : DataManager.Instance.GetPetItemId(index);
    }

    void OnClickSure()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        ItemIdEnum itemId = ItemId();
        LPayItem payItem = Payment.Instance.GetPayConfigItem(itemId, 1, DealPayReason.Purchase, false);
        // The panel closes before payment starts, so the payment and shortage callbacks finish
        // after it has closed. When neither price is above zero, nothing else happens.
        UIManager.Instance.CloseUI(EnumUIType.PanelIsBuy);
        if (payItem.priceInRMB > 0)
        {
            Payment.Instance.StartBuyItem(itemId, (payResult, num, payType) =>
            {
                // Only a Success result marks the item owned. Any other code leaves ownership as
                // it was, with the panel already closed.
                if (payResult.code == PayResultCode.Success)
                {
                    Bought();
                }
            }, true);
        }
        else if (payItem.priceInDiamond > 0)
        {
            // cost is captured for the closure. With cost 300 and 120 diamonds owned, the shortage
            // pop-up is asked for the missing 180 and then runs haveDiamond.
            int cost = payItem.priceInDiamond;
            Action haveDiamond = () =>
            {
                Payment.Instance.UseItem(ItemIdEnum.ZuanShi, cost, itemId);
                Bought();
            };
            // Short of diamonds: the shortage pop-up sells the rest, then the purchase runs.
            if (cost > Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count)
            {
                UIManager.Instance.OpenUI(EnumUIType.PanelTanChu);
                UIManager.Instance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>().InitBuy(3, cost - Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count, haveDiamond);
            }
            else
            {
                haveDiamond();
            }
        }
    }

    void Bought()
    {
        if (kind == 1)
        {
            DataManager.Instance._savePlayers[index].isHave = true;
        }
        else
        {
            DataManager.Instance._savePets[index].isHave = true;
            // A bought pet starts at level 1, while a bought hero keeps its saved level.
            DataManager.Instance._savePets[index].petLevel = 1;
        }
        DataManager.Instance.SetSaveData();
        DataManager.Instance.GetPower();
        UIManager.Instance.OpenUI(EnumUIType.PanelGetNew);
        UIManager.Instance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init(kind, null, 1, index);
        if (callback != null)
        {
            callback();
        }
        // Callers that pass no callback are refreshed here.
        if (panelType == PanelType.PanelSkill && UIManager.Instance.GetUIObject(EnumUIType.PanelSkill) != null)
        {
            UIManager.Instance.GetUIObject(EnumUIType.PanelSkill).GetComponent<PanelSkill>().UpdateShow();
        }
        else if (panelType == PanelType.PanelWeapon && UIManager.Instance.GetUIObject(EnumUIType.PanelWeapon) != null)
        {
            UIManager.Instance.GetUIObject(EnumUIType.PanelWeapon).GetComponent<PanelWeapon>().UpdateDisplay();
        }
    }

    void OnClickBack()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        UIManager.Instance.CloseUI(EnumUIType.PanelIsBuy);
    }
}
