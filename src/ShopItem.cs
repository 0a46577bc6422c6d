/*
 * Drives one shop entry whose behaviour is chosen by itemId. A click on btnBuy reaches OnClickBuy,
 * which takes one of four paths. It may start a payment through Payment.Instance and, on a success
 * result, credit a fixed amount and show it through DataManager.AwardGetShow. It may instead open
 * PanelGift with a numeric id, hand off to LMonthGiftManager, or play a rewarded video limited by
 * a count cap. Successful grants call End, which refreshes this item and the whole PanelShop, and
 * most also call BuyEffect. UpdateDisplay hides the entry once its offer no longer applies and
 * runs on every enable and from End.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LSDK;

public class ShopItem : MonoBehaviour
{
    public Image imgItem;
    public ItemIdEnum itemId;
    /// <summary>
    /// Reused award list: the grant branches clear it and add one entry before passing it to
    /// AwardGetShow, except the OnePercentLiBao branch, which replaces it with a config list.
    /// </summary>
    List<itemGet> itemGetNews = new List<itemGet>();
    public Button btnBuy;
    public GameObject objBuyEffect;

    void Start()
    {
        // Registered in Start rather than OnEnable, so the click handler is set up once for this
        // component.
        EventTriggerListener.Get(btnBuy.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    void OnEnable()
    {
        // Visibility is re-checked each time the entry is enabled, because the ownership and
        // purchase flags it reads can change while it is hidden.
        UpdateDisplay();
    }

    void OnButtonClick(GameObject go, System.Object _args, params System.Object[] _params)
    {
        // Only clicks on the buy button are acted on; any other object passed to this handler is
        // ignored.
        if (go == btnBuy.gameObject)
        {
            OnClickBuy();
        }
    }

    public void OnClickBuy()
    {
        switch (itemId)
        {
            // The pack name and the credited amount differ: JinBi10000 credits 20000 JinBi, and
            // the award popup lists the same 20000.
            case ItemIdEnum.JinBi10000:
                {
                    Payment.Instance.StartBuyItem(ItemIdEnum.JinBi10000, (PayResult payResult, int num, int payType) =>
                    {
                        // Only PayResultCode.Success grants anything; any other result leaves both
                        // state and display unchanged.
                        if (payResult.code == PayResultCode.Success)
                        {
                            Payment.Instance.AddItem(ItemIdEnum.JinBi, 20000);
                            // Clearing first keeps the popup from also listing the entry left by a
                            // previous grant.
                            itemGetNews.Clear();
                            itemGet itemGet = new itemGet();
                            itemGet.itemEnum = ItemIdEnum.JinBi;
                            itemGet.cnt = 20000;
                            itemGetNews.Add(itemGet);
                            DataManager.Instance.AwardGetShow(itemGetNews);
                            End();
                            BuyEffect();
                        }
                    });
                }
                break;
            // On success this credits 65000 JinBi and shows 65000.
            case ItemIdEnum.JinBi50000:
                {
                    Payment.Instance.StartBuyItem(ItemIdEnum.JinBi50000, (PayResult payResult, int num, int payType) =>
                     {
                         if (payResult.code == PayResultCode.Success)
                         {
                             Payment.Instance.AddItem(ItemIdEnum.JinBi, 65000);
                             itemGetNews.Clear();
                             itemGet itemGet = new itemGet();
                             itemGet.itemEnum = ItemIdEnum.JinBi;
                             itemGet.cnt = 65000;
                             itemGetNews.Add(itemGet);
                             DataManager.Instance.AwardGetShow(itemGetNews);
                             End();
                             BuyEffect();
                         }
                     });
                }
                break;
            // On success this credits 150000 JinBi.
            case ItemIdEnum.JinBi150000:
                {
                    Payment.Instance.StartBuyItem(ItemIdEnum.JinBi150000, (PayResult payResult, int num, int payType) =>
                     {
                         if (payResult.code == PayResultCode.Success)
                         {
                             Payment.Instance.AddItem(ItemIdEnum.JinBi, 150000);
                             itemGetNews.Clear();
                             itemGet itemGet = new itemGet();
                             itemGet.itemEnum = ItemIdEnum.JinBi;
                             itemGet.cnt = 150000;
                             itemGetNews.Add(itemGet);
                             DataManager.Instance.AwardGetShow(itemGetNews);
                             End();
                             BuyEffect();
                         }
                     });
                }
                break;
            // On success this credits 165 ZuanShi.
            case ItemIdEnum.ZuanShi288:
                {
                    Payment.Instance.StartBuyItem(ItemIdEnum.ZuanShi288, (PayResult payResult, int num, int payType) =>
                     {
                         if (payResult.code == PayResultCode.Success)
                         {
                             Payment.Instance.AddItem(ItemIdEnum.ZuanShi, 165);
                             itemGetNews.Clear();
                             itemGet itemGet = new itemGet();
                             itemGet.itemEnum = ItemIdEnum.ZuanShi;
                             itemGet.cnt = 165;
                             itemGetNews.Add(itemGet);
                             DataManager.Instance.AwardGetShow(itemGetNews);
                             End();
                             BuyEffect();
                         }
                     });
                }
                break;
            // On success this credits 715 ZuanShi.
            case ItemIdEnum.ZuanShi888:
                {
                    Payment.Instance.StartBuyItem(ItemIdEnum.ZuanShi888, (PayResult payResult, int num, int payType) =>
                     {
                         if (payResult.code == PayResultCode.Success)
                         {
                             Payment.Instance.AddItem(ItemIdEnum.ZuanShi, 715);
                             itemGetNews.Clear();
                             itemGet itemGet = new itemGet();
                             itemGet.itemEnum = ItemIdEnum.ZuanShi;
                             itemGet.cnt = 715;
                             itemGetNews.Add(itemGet);
                             DataManager.Instance.AwardGetShow(itemGetNews);
                             End();
                             BuyEffect();
                         }
                     });
                }
                break;
            // On success this credits 1500 ZuanShi.
            case ItemIdEnum.ZuanShi1500:
                {
                    Payment.Instance.StartBuyItem(ItemIdEnum.ZuanShi1500, (PayResult payResult, int num, int payType) =>
                     {
                         if (payResult.code == PayResultCode.Success)
                         {
                             Payment.Instance.AddItem(ItemIdEnum.ZuanShi, 1500);
                             itemGetNews.Clear();
                             itemGet itemGet = new itemGet();
                             itemGet.itemEnum = ItemIdEnum.ZuanShi;
                             itemGet.cnt = 1500;
                             itemGetNews.Add(itemGet);
                             DataManager.Instance.AwardGetShow(itemGetNews);
                             End();
                             BuyEffect();
                         }
                     });
                }
                break;
            case ItemIdEnum.ShouChongLiBao:
                {
                    // The panel is opened before GetUIObject fetches it for Init, which receives
                    // id 1 and End as its callback.
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGift);
                    Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGift).GetComponent<PanelGift>().Init(1, End, null, null);
                }
                break;
            // This follows the same flow as ShouChongLiBao but with id 2. The ids per case are 2
            // here, 4 for HuangJinVIP, 3 for ChongWuDaLiBao, 5 for QuanJueSeLiBao and 12 for
            // SaiLuoGift, so they do not follow case order.
            case ItemIdEnum.BaiYinVIP:
                {
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGift);
                    Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGift).GetComponent<PanelGift>().Init(2, End, null, null);
                }
                break;
            case ItemIdEnum.HuangJinVIP:
                {
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGift);
                    Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGift).GetComponent<PanelGift>().Init(4, End, null, null);
                }
                break;
            case ItemIdEnum.ChongWuDaLiBao:
                {
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGift);
                    Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGift).GetComponent<PanelGift>().Init(3, End, null, null);
                }
                break;
            case ItemIdEnum.QuanJueSeLiBao:
                {
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGift);
                    Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGift).GetComponent<PanelGift>().Init(5, End, null, null);
                }
                break;
            case ItemIdEnum.OnePercentLiBao:
                {
                    Payment.Instance.StartBuyItem(ItemIdEnum.OnePercentLiBao, (PayResult payResult, int num, int payType) =>
                     {
                         if (payResult.code == PayResultCode.Success)
                         {
                             // This branch grants every entry of giftDataConfig[5] through
                             // AddGameItem rather than Payment.AddItem. It sets isBuyOnePercent,
                             // which UpdateDisplay later uses to hide this entry, and saves with
                             // SetSaveData before End refreshes. No BuyEffect plays on this path.
                             itemGetNews = DataManager.Instance.giftDataConfig[5];
                             for (int i = 0; i < itemGetNews.Count; i++)
                             {
                                 DataManager.Instance.AddGameItem(itemGetNews[i].itemEnum, itemGetNews[i].cnt);
                             }
                             DataManager.Instance.isBuyOnePercent = true;
                             DataManager.Instance.AwardGetShow(itemGetNews);
                             DataManager.Instance.SetSaveData();
                             End();
                         }
                     });
                }
                break;
            // All four month variants share one handler, and the variant itself is not passed on.
            case ItemIdEnum.MonthForCM:
            case ItemIdEnum.MonthForCUVIP:
            case ItemIdEnum.MonthForCUJinPai:
            case ItemIdEnum.MonthForCUBoJin:
                {
                    LMonthGiftManager.OnBuyMonthGiftButtonClick();
                }
                break;
            case ItemIdEnum.SaiLuoGift:
                Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGift);
                Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGift).GetComponent<PanelGift>().Init(12, End, null, null);
                break;
            case ItemIdEnum.ShopVideoCoin:
                {
                    // Cap example: with ShopVideoShowCntConfig 3 and curShopJinBiVideoCnt already
                    // 3, a tip is shown and no video starts; at 2 the video runs and the count
                    // becomes 3.
                    if (DataManager.Instance.curShopJinBiVideoCnt >= DataManager.Instance.ShopVideoShowCntConfig)
                    {
                        DataManager.Instance.panelShowTips.ShowWordTips(LanguageManager.instance.GetString("DayCntNotEnough"));
                        return;
                    }
                    // The reward callback credits 2000 JinBi, increments the counter and stores it
                    // in PlayerPrefs under the key curShopJinBiVideoCnt.
                    DataManager.Instance.OnVideoGiftPackgeClick(-1, Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelShop).transform,
                        () =>
                        {
                            Payment.Instance.AddItem(ItemIdEnum.JinBi, 2000);
                            DataManager.Instance.curShopJinBiVideoCnt++;
                            PlayerPrefs.SetInt("curShopJinBiVideoCnt", DataManager.Instance.curShopJinBiVideoCnt);
                            // Here End and BuyEffect run before the award list is rebuilt, the
                            // reverse of the payment branches; the popup still lists only this
                            // 2000.
                            End();
                            BuyEffect();
                            itemGetNews.Clear();
                            itemGet itemGet = new itemGet();
                            itemGet.itemEnum = ItemIdEnum.JinBi;
                            itemGet.cnt = 2000;
                            itemGetNews.Add(itemGet);
                            DataManager.Instance.AwardGetShow(itemGetNews);
                        });
                }
                break;
            case ItemIdEnum.ShopVideoDiamond:
                {
                    // This is the same cap check as the coin video, but it uses its own counter.
                    if (DataManager.Instance.curShopZuanShiVideoCnt >= DataManager.Instance.ShopVideoShowCntConfig)
                    {
                        DataManager.Instance.panelShowTips.ShowWordTips(LanguageManager.instance.GetString("DayCntNotEnough"));
                        return;
                    }
                    DataManager.Instance.OnVideoGiftPackgeClick(-1, Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelShop).transform,
                        () =>
                        {
                            // The reward callback credits 15 ZuanShi and stores its counter under
                            // curShopZuanShiVideoCnt.
                            Payment.Instance.AddItem(ItemIdEnum.ZuanShi, 15);
                            DataManager.Instance.curShopZuanShiVideoCnt++;
                            PlayerPrefs.SetInt("curShopZuanShiVideoCnt", DataManager.Instance.curShopZuanShiVideoCnt);
                            End();
                            BuyEffect();
                            itemGetNews.Clear();
                            itemGet itemGet = new itemGet();
                            itemGet.itemEnum = ItemIdEnum.ZuanShi;
                            itemGet.cnt = 15;
                            itemGetNews.Add(itemGet);
                            DataManager.Instance.AwardGetShow(itemGetNews);
                        });
                }
                break;
        }
    }


    /// <summary>
    /// This entry is refreshed first, which may hide it, and then PanelShop refreshes its own
    /// display.
    /// </summary>
    void End()
    {
        UpdateDisplay();
        PanelShop panelShop = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelShop).GetComponent<PanelShop>();
        panelShop.UpdateDisplay();
    }

    void BuyEffect()
    {
        // The effect is skipped when PanelShop's currentIndex is above 1, for example 2; at 0 or 1
        // it shows.
        PanelShop panelShop = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelShop).GetComponent<PanelShop>();
        if (panelShop.currentIndex > 1)
        {
            return;
        }

        objBuyEffect.gameObject.SetActive(true);

        // After the 1f delay, the effect is hidden only if this entry is still active in the
        // hierarchy.
        Tool.SetCoroutine(this, () =>
        {
            if (this.gameObject.activeInHierarchy)
            {
                objBuyEffect.gameObject.SetActive(false);
            }
        }, 1f);
    }

    /// <summary>
    /// Every case here only calls SetActive(false); nothing re-activates an entry. A hidden entry
    /// stays hidden until other code enables it, and that enable runs this check again.
    /// </summary>
    public void UpdateDisplay()
    {
        switch (itemId)
        {
            case ItemIdEnum.ShouChongLiBao:
                {
                    if (DataManager.Instance.hasCharge)
                    {
                        this.gameObject.SetActive(false);
                        return;
                    }
                }
                break;
            case ItemIdEnum.BaiYinVIP:
                {
                    if (DataManager.Instance.isVipby)
                    {
                        this.gameObject.SetActive(false);
                        return;
                    }
                }
                break;
            case ItemIdEnum.HuangJinVIP:
                {
                    if (DataManager.Instance.isVipzz)
                    {
                        this.gameObject.SetActive(false);
                        return;
                    }
                }
                break;
            case ItemIdEnum.ChongWuDaLiBao:
                {
                    // Hidden once pets 0, 1 and 2 are all owned.
                    if (DataManager.Instance._savePets[0].isHave && DataManager.Instance._savePets[1].isHave && DataManager.Instance._savePets[2].isHave)
                    {
                        this.gameObject.SetActive(false);
                        return;
                    }
                }
                break;
            case ItemIdEnum.QuanJueSeLiBao:
                {
                    // Index 1 is not part of this check; players 0, 2, 3 and 4 must all be owned.
                    bool ownsAllHeroes = DataManager.Instance._savePlayers[0].isHave && DataManager.Instance._savePlayers[2].isHave
                        && DataManager.Instance._savePlayers[3].isHave && DataManager.Instance._savePlayers[4].isHave;
                    if (DataManager.Instance.isBuyQuanJueSeLiBao || ownsAllHeroes)
                    {
                        // Owning all four heroes without buying records the offer as bought and
                        // saves once, so later checks pass on the flag alone.
                        if (!DataManager.Instance.isBuyQuanJueSeLiBao)
                        {
                            DataManager.Instance.isBuyQuanJueSeLiBao = true;
                            DataManager.Instance.SetSaveData();
                        }
                        this.gameObject.SetActive(false);
                        return;
                    }
                }
                break;
            case ItemIdEnum.OnePercentLiBao:
                {
                    // Hidden after purchase, and also whenever isShopShowOnePercent is off.
                    if (DataManager.Instance.isBuyOnePercent || !DataManager.Instance.isShopShowOnePercent)
                    {
                        this.gameObject.SetActive(false);
                        return;
                    }
                }
                break;
            case ItemIdEnum.MonthForCM:
            case ItemIdEnum.MonthForCUVIP:
            case ItemIdEnum.MonthForCUJinPai:
            case ItemIdEnum.MonthForCUBoJin:
                {
                    // Shown only while a month gift exists and has not been bought. Unlike the
                    // other cases this one reaches break instead of returning, with the same
                    // effect.
                    if (!LMonthGiftManager.GetHasMonthGift() || LMonthGiftManager.GetIsMonthGiftHasBuy())
                    {
                        this.gameObject.SetActive(false);
                    }
                }
                break;
            case ItemIdEnum.SaiLuoGift:
                // All three must hold: player 1 owned, hallow 4 owned, and player 1's weapon 1
                // owned. Owning the player and the hallow alone keeps the entry visible.
                if (DataManager.Instance._savePlayers[1].isHave && DataManager.Instance._saveHallows[4].isHave)
                {
                    if (DataManager.Instance._savePlayers[1].saveWeapons[1].isHave)
                    {
                        this.gameObject.SetActive(false);
                        return;
                    }
                }
                break;
            default:
                break;
        }
    }
}
