using System;
using System.Collections.Generic;
using LitJson;
using LSDK;
using UnityEngine;

/// <summary>
/// The game's item wallet (kept with DataManager's save) and its purchase front end: prices come
/// from Resources/PayConfig.json, purchases go to the LSDK billing call, and the callers grant what
/// was bought.
/// </summary>
public class Payment
{
    public static readonly Payment Instance = new Payment();

    // Count per item, keyed by the ItemIdEnum name.
    public Dictionary<string, int> wallet = new Dictionary<string, int>();

    private Dictionary<string, LPayItem> prices;

    public PayItemCount GetItem(ItemIdEnum id)
    {
        PayItemCount item = new PayItemCount();
        wallet.TryGetValue(id.ToString(), out item.Count);
        return item;
    }

    public void AddItem(ItemIdEnum id, int num)
    {
        wallet[id.ToString()] = GetItem(id).Count + num;
        DataManager.Instance.SetSaveData();
        UIManager.Instance.ShowTopData();
    }

    /// <summary>
    /// Spends num of id; forItem names what it was spent on.
    /// </summary>
    public void UseItem(ItemIdEnum id, int num, ItemIdEnum forItem)
    {
        AddItem(id, -num);
    }

    /// <summary>
    /// The price of count of id; an item missing from the config costs nothing.
    /// </summary>
    public LPayItem GetPayConfigItem(ItemIdEnum id, int count = 1, DealPayReason reason = DealPayReason.Buy, bool needCheck = true)
    {
        if (prices == null)
        {
            prices = new Dictionary<string, LPayItem>();
            foreach (LPayItem row in JsonMapper.ToObject<LPayItem[]>(Resources.Load<TextAsset>("PayConfig").text))
            {
                prices[row.itemId] = row;
            }
        }
        LPayItem item = new LPayItem();
        item.itemId = id.ToString();
        LPayItem price;
        if (prices.TryGetValue(item.itemId, out price))
        {
            item.priceInRMB = price.priceInRMB * count;
            item.priceInDiamond = price.priceInDiamond * count;
        }
        return item;
    }

    /// <summary>
    /// Hands the purchase to the billing SDK and calls back with its result, a count of 1 and pay
    /// type 0. With showTip, a purchase that did not go through shows a tip.
    /// </summary>
    public void StartBuyItem(ItemIdEnum id, Action<PayResult, int, int> callback, bool showTip = true)
    {
        LPayCenter.Pay(GetPayConfigItem(id), result =>
        {
            if (showTip && result.code != PayResultCode.Success)
            {
                DataManager.Instance.panelShowTips.ShowWordTips(LanguageManager.instance.GetString("购买失败"));
            }
            callback(result, 1, 0);
        });
    }

    public void ExitGame()
    {
        Application.Quit();
    }
}
