/*
 * Shows one gift or purchase page out of several, chosen by `kind`, while game time is paused. It
 * turns clicks on its close and receive buttons into tutorial rewards, paid purchases or caller
 * callbacks. `Init` must run first: it stores `kind`, up to three callbacks and an optional
 * tutorial step, turns on the matching page and sets button labels through `UpdateDisplay`. A
 * successful purchase copies a list from `giftDataConfig` into the shared `itemGetNews`, grants
 * and shows those items, sets a bought flag, saves and closes. Closing unpauses time and either
 * reloads a scene (tutorial) or reports false to callbacks or runs `CloseCheckMonth`, then
 * refreshes other open panels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using LitJson;
using LSDK;
using GMGSDK;

public class PanelGift : MonoBehaviour
{
    /// <summary>
    /// One page per `kind`. `Init` indexes this array directly with `kind`, so opening kind 12
    /// needs at least 13 entries here.
    /// </summary>
    public GameObject[] gObjGift;

    /// <summary>
    /// Tutorial sub-pages for kind 0. Tutorial step n shows `gObjTan[n-1]` (step 1 → index 0, step
    /// 4 → index 3), so four entries are expected.
    /// </summary>
    public GameObject[] gObjTan;

    /// <summary>
    /// A button's position in this array is registered as its click parameter, and that number is
    /// the case `OnClickReceive` switches on.
    /// </summary>
    public Button[] btnReceive;

    /// <summary>
    /// Registered the same way as `btnReceive`, and `OnButtonClick` reads `btnClose[btnIdx]` for
    /// every click. `UpdateDisplay` also shows or hides `btnClose[6]` on the tutorial page.
    /// </summary>
    public Button[] btnClose;

    /// <summary>
    /// Price or "bought" labels picked per kind in `UpdateDisplay`. Kinds 0–6 use the same index as
    /// the kind, kind 10 uses index 8 and kind 12 uses index 9.
    /// </summary>
    public Text[] textButton;

    /// <summary>
    /// Indexed by `tutorialStep`: only the entry whose index equals the step is left active on the
    /// kind 0 page.
    /// </summary>
    public GameObject[] objTextPass;

    /// <summary>
    /// Extra receive button registered with the fixed parameter 5, so its clicks go to purchase
    /// case 5.
    /// </summary>
    public GameObject btnReceiveOldJS;

    /// <summary>
    /// Extra close button, also registered with parameter 5.
    /// </summary>
    public GameObject btnCloseOldJS;

    /// <summary>
    /// Label of the extra receive button. It gets the same text as `textButton[5]` when kind is 5.
    /// </summary>
    public Text textButtonOblJS;

    /// <summary>
    /// Chooses the page, the label branch, the close behaviour and the `CloseCheckMonth` purchase.
    /// Hidden from serialization, so it is set only by `Init` at runtime.
    /// </summary>
    [NonSerialized]
    public int kind;

    /// <summary>
    /// Read from the first extra argument of `Init`; stays 0 when none is given. Values 1 to 4
    /// drive the kind 0 tutorial pages and receive branches.
    /// </summary>
    int tutorialStep = 0;

    /// <summary>
    /// Runs at the end of every `OnClickClose`, whichever close branch was taken and before any
    /// deferred close.
    /// </summary>
    private Action action;

    /// <summary>
    /// When set, receive passes true to it instead of buying anything, and close passes false to
    /// it. It takes priority over `Callback1` in both places.
    /// </summary>
    private Action<bool> Callback0;
    /// <summary>
    /// Used by receive cases 4 and 7 in place of the gold VIP purchase. On close it gets false only
    /// when kind is 6 or more and `Callback0` is null.
    /// </summary>
    private Action<bool> Callback1;

    /// <summary>
    /// Shared by every purchase success handler: each one overwrites it with one `giftDataConfig`
    /// list, then grants and shows that list.
    /// </summary>
    private List<itemGet> itemGetNews;

    /// <summary>
    /// Passed to `DataManager.SetStartTeach` the first time tutorial step 1 is opened.
    /// </summary>
    public TeachStep reward;

    /// <summary>
    /// Hooks every close and receive button to one handler, passing the button's array index as the
    /// extra parameter, and pauses time. `OnClickClose` is the matching unpause.
    /// </summary>
    void Start()
    {
        for (int bt = 0; bt < btnClose.Length; bt++)
        {
            var btn = btnClose[bt];
            if (btn != null)
            {
                // `bt` is the slot index. `OnButtonClick` reads it back to tell which page's
                // button was pressed.
                EventTriggerListener.Get(btn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick, bt);
            }
        }

        for (int bt = 0; bt < btnReceive.Length; bt++)
        {
            var btn = btnReceive[bt];
            if (btn != null)
            {
                EventTriggerListener.Get(btn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick, bt);
            }
        }

        // Both extra buttons pass 5, so they share slot 5's checks in `OnButtonClick`, and a
        // receive goes to case 5.
        EventTriggerListener.Get(btnReceiveOldJS).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick, 5);
        EventTriggerListener.Get(btnCloseOldJS).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick, 5);

        // Kept paused until `OnClickClose` calls `SetPause(false)`.
        TimeScale.SetPause(true);
    }

    /// <summary>
    /// Checks the sender against close buttons first, then receive buttons. `btnClose[btnIdx]` is
    /// read before the extra-button checks, so even an extra-button click (index 5) needs
    /// `btnClose` to have a sixth entry.
    /// </summary>
    private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        // With no registered parameter the index defaults to 0.
        int btnIdx = _params.Length == 0 ? 0 : (int)_params[0];
        if (go == btnClose[btnIdx].gameObject)
        {
            OnClickClose();
        }
        else if (go == btnCloseOldJS)
        {
            OnClickClose();
        }
        else if (go == btnReceive[btnIdx].gameObject)
        {
            OnClickReceive(btnIdx);
        }
        else if (go == btnReceiveOldJS)
        {
            // For the extra receive button, `btnIdx` is 5, so this calls `OnClickReceive(5)`.
            OnClickReceive(btnIdx);
        }
    }

    /// <summary>
    /// Unpauses first, then takes one of three paths: tutorial scene reload, immediate close (kind
    /// 6 and up), or close after a 0.5f wait. It then runs `action` and refreshes other open panels
    /// whatever the path.
    /// </summary>
    public void OnClickClose()
    {
        Logment.Instance.SetPageLog(false, "礼包界面", "返回按钮", UIManager.mInstance.beforePanelName);
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        TimeScale.SetPause(false);
        // Only tutorial steps 1 and 3 reload the chapter; steps 2 and 4 fall through to the final
        // branch. `DOScale(0, 0)` hides the panel at once. `SetUpdate(true)` makes the tween
        // ignore Unity's time scale. The panel object must stay alive because it runs the reload
        // coroutine.
        if (kind == 0 && (tutorialStep == 3 || tutorialStep == 1))
        {
            Tool.SetCoroutine(this, () =>
            {
                transform.DOScale(0, 0).SetUpdate(true);
                StartCoroutine(StartGoBackCapter());
            }, 0.5f, true);
            
        }
        else if (kind >= 6)
        {
            // Kind 6 and above close at once. Callbacks are checked in order `Callback0`, then
            // `Callback1`. `CloseCheckMonth` runs only when both are null.
            if (Callback0 != null)
            {
                Callback0(false);
            }
            else if (Callback1 != null)
            {
                Callback1(false);
            }
            else
            {
                CloseCheckMonth();
            }

            UIManager.mInstance.CloseUI(EnumUIType.PanelGift);
        }
        else
        {
            // Kinds 1–5, and kind 0 at steps 0, 2 or 4, close after a 0.5f wait through
            // `Tool.SetCoroutine`. Here `Callback1` is never consulted.
            Tool.SetCoroutine(this, () =>
            {
                if (Callback0 != null)
                {
                    Callback0(false);
                }
                else
                {
                    CloseCheckMonth();
                }

                UIManager.mInstance.CloseUI(EnumUIType.PanelGift);
            }, 0.5f, true);   
        }
        // Runs right away, so it comes before the deferred callback and close of the last branch.
        if (action != null)
        {
            action();
        }
        // Each panel that may be open below is looked up and refreshed, so it shows items or flags
        // changed by a purchase or reward.
        if (UIManager.mInstance.GetUIObject(EnumUIType.PanelSelectAoteman) != null)
        {
            UIManager.mInstance.GetUIObject(EnumUIType.PanelSelectAoteman).GetComponent<PanelSelectAoteman>().UpdateDisplay();
        }
        if (UIManager.mInstance.GetUIObject(EnumUIType.PanelSelectPet) != null)
        {
            UIManager.mInstance.GetUIObject(EnumUIType.PanelSelectPet).GetComponent<PanelSelectPet>().UpdateDisplay();
        }
        if (UIManager.mInstance.GetUIObject(EnumUIType.PanelWeapon) != null)
        {
            UIManager.mInstance.GetUIObject(EnumUIType.PanelWeapon).GetComponent<PanelWeapon>().UpdateDisplay();
        }
        if (UIManager.mInstance.GetUIObject(EnumUIType.PanelSkill) != null)
        {
            UIManager.mInstance.GetUIObject(EnumUIType.PanelSkill).GetComponent<PanelSkill>().UpdateShow();
        }
        if (UIManager.mInstance.GetUIObject(EnumUIType.PanelHoly) != null)
        {
            UIManager.mInstance.GetUIObject(EnumUIType.PanelHoly).GetComponent<PanelHoly>().UpdateDisPlay();
        }
    }

    /// <summary>
    /// `i` is the clicked button's slot index. A non-null `Callback0` replaces all purchase logic.
    /// Otherwise each case first checks whether the offer is already owned and returns early if so;
    /// the early return also skips the page log at the end. Purchases are asynchronous: nothing
    /// changes until the result callback reports `Success`, and on any other result the panel stays
    /// open.
    /// </summary>
    public void OnClickReceive(int i)
    {
        if (Callback0 != null)
        {
            Callback0(true);
        }
        else
        {
            switch (i)
            {
                case 0:
                    // On the tutorial page, the step rather than the button decides what happens.
                    if (tutorialStep == 0)
                    {
                        // Step 0 means `Init` got no step argument; it logs and returns with no
                        // reward and no page log.
                        Debug.Log("礼包参数错误");
                        return;
                    }
                    else if (tutorialStep == 1)
                    {
                        // The free claim grants fixed amounts directly, with no payment, then ends
                        // the tutorial and flags the level as over.
                        Payment.Instance.AddItem(ItemIdEnum.JinBi, 500);
                        Payment.Instance.AddItem(ItemIdEnum.ZuanShi, 25);
                        Payment.Instance.AddItem(ItemIdEnum.XingZhiChen, 5);
                        DataManager.Instance.SetEndTeach();
                        LevelManger.Instance.isGameOver = true;
                        // If `isCGGift` is false, the panel closes, and step 1 closing reloads the
                        // chapter. Otherwise it re-inits in place as step 3, which shows the paid
                        // offer.
                        if (DataManager.Instance.isCGGift == false)
                        {
                            OnClickClose();
                        }
                        else
                        {
                            Init(0, 3);
                        }
                    }
                    else if (tutorialStep == 2)
                    {
                        // Shows `gObjTan[3]` and grants pet 0; if pet 0 is already owned, grants
                        // 20 of the fragment item instead. `Init(0,4)` then moves the page to step
                        // 4.
                        foreach (GameObject tan in gObjTan)
                        {
                            tan.SetActive(false);
                        }
                        gObjTan[3].SetActive(true);
                        if (DataManager.Instance._savePets[0].isHave == true)
                        {
                            Payment.Instance.AddItem(ItemIdEnum.DianZiGeMoLaSuiPian, 20);
                        }
                        else
                        {
                            DataManager.Instance._savePets[0].isHave = true;
                        }
                        Init(0,4);
                    }
                    else if (tutorialStep == 3)
                    {
                        // Counts as all owned when players 0, 2, 3 and 4 have `isHave` set; player
                        // 1 is not checked.
                        bool ownsAllHeroes = false;

                        if (DataManager.Instance._savePlayers[0].isHave && DataManager.Instance._savePlayers[2].isHave && DataManager.Instance._savePlayers[3].isHave && DataManager.Instance._savePlayers[4].isHave)
                        {
                            ownsAllHeroes = true;
                        }

                        if (ownsAllHeroes)
                        {
                            return;
                        }

                        // On success it grants `giftDataConfig[2]`, sets `isBuyQuanJueSeLiBao`,
                        // shows the award, saves and closes. At step 3 the close reloads the
                        // chapter.
                        Payment.Instance.StartBuyItem(ItemIdEnum.QuanJueSeLiBao, (payResult, num, payType) =>
                        {
                            if (payResult.code == PayResultCode.Success)
                            {
                                itemGetNews = DataManager.Instance.giftDataConfig[2];
                                for (int j = 0; j < itemGetNews.Count; j++)
                                {
                                    DataManager.Instance.AddGameItem(itemGetNews[j].itemEnum, itemGetNews[j].cnt);
                                }
                                DataManager.Instance.isBuyQuanJueSeLiBao = true;
                                DataManager.Instance.AwardGetShow(itemGetNews);
                                DataManager.Instance.SetSaveData();
                                OnClickClose();

                            }
                        }, true);
                    }
                    else if(tutorialStep == 4)
                    {

                        // Same pet pack as case 3, but it does not call `UpdateDisplay` before
                        // closing.
                        if (DataManager.Instance.isBuyAllPet()) 
                        {
                            return;
                        }
                        Payment.Instance.StartBuyItem(ItemIdEnum.ChongWuDaLiBao, (payResult, num, payType) =>
                         {
                            if (payResult.code == PayResultCode.Success)
                            {
                               
                                itemGetNews = DataManager.Instance.giftDataConfig[3];
                                for (int j = 0; j < itemGetNews.Count; j++)
                                {
                                        DataManager.Instance.AddGameItem(itemGetNews[j].itemEnum, itemGetNews[j].cnt);
                                }
                                DataManager.Instance.AwardGetShow(itemGetNews);
                                DataManager.Instance.isAllPetBuy = true;
                                DataManager.Instance.SetSaveData();
                                OnClickClose();
                                
                            }
                         }, true);
                    }

                    break;
                case 1:
                    // `hasCharge` both blocks a second purchase and, in `UpdateDisplay`, switches
                    // the label to the bought text.
                    if (DataManager.Instance.hasCharge)
                    {
                        return;
                    }
                    Payment.Instance.StartBuyItem(ItemIdEnum.ShouChongLiBao, (payResult, num, payType) =>
                    {
                        if (payResult.code == PayResultCode.Success)
                        {
                            itemGetNews = DataManager.Instance.giftDataConfig[4];
                            for (int j = 0; j < itemGetNews.Count; j++)
                            {
                                DataManager.Instance.AddGameItem(itemGetNews[j].itemEnum, itemGetNews[j].cnt);
                            }
                            DataManager.Instance.hasCharge = true;
                            DataManager.Instance.AwardGetShow(itemGetNews);
                            DataManager.Instance.SetSaveData();
                            // Refreshes the label before closing because this kind's close waits
                            // 0.5f.
                            this.UpdateDisplay();
                            OnClickClose();
                            
                        }
                    }, true);
                    
                    break;
                case 2:
                // Slot 2 and slot 6 both sell silver VIP (`giftDataConfig[0]`), guarded by
                // `isVipby`.
                case 6:
                    if (DataManager.Instance.isVipby)
                    {
                        return;
                    }
                    Payment.Instance.StartBuyItem(ItemIdEnum.BaiYinVIP, (payResult, num, payType) =>
                    {
                        if (payResult.code == PayResultCode.Success)
                        {
                            itemGetNews = DataManager.Instance.giftDataConfig[0];
                            for (int j = 0; j < itemGetNews.Count; j++)
                            {
                                DataManager.Instance.AddGameItem(itemGetNews[j].itemEnum, itemGetNews[j].cnt);
                            }
                            DataManager.Instance.isVipby = true;
                            // Also reports the VIP state to the GMG SDK, besides saving it
                            // locally.
                            GMGSDK.GMGSDK.SetIsVIP(true);
                            DataManager.Instance.AwardGetShow(itemGetNews);
                            DataManager.Instance.SetSaveData();
                            this.UpdateDisplay();
                            OnClickClose();
                            
                        }
                    }, true);
                    break;
                case 3:
                    // The guard uses `isBuyAllPet()`, but the kind 3 label checks pets 0, 1 and 2
                    // directly.
                    if (DataManager.Instance.isBuyAllPet())
                    {
                        return;
                    }
                    Payment.Instance.StartBuyItem(ItemIdEnum.ChongWuDaLiBao, (payResult, num, payType) =>
                    {
                        if (payResult.code == PayResultCode.Success)
                        {
                            itemGetNews = DataManager.Instance.giftDataConfig[3];
                            for (int j = 0; j < itemGetNews.Count; j++)
                            {
                                DataManager.Instance.AddGameItem(itemGetNews[j].itemEnum, itemGetNews[j].cnt);
                            }
                            DataManager.Instance.AwardGetShow(itemGetNews);
                            DataManager.Instance.isAllPetBuy = true;
                            DataManager.Instance.SetSaveData();
                            this.UpdateDisplay();
                            OnClickClose();

                        }
                    }, true);
                    break;
                case 4:
                // A non-null `Callback1` takes over both slots. Otherwise gold VIP is bought.
                // After success only slot 4 closes; slot 7 stays open with its label refreshed.
                case 7:
                    if (Callback1 != null)
                    {
                        Callback1(true);
                    }
                    else
                    {
                        if (DataManager.Instance.isVipzz)
                        {
                            return;
                        }
                        Payment.Instance.StartBuyItem(ItemIdEnum.HuangJinVIP, (payResult, num, payType) =>
                        {
                            if (payResult.code == PayResultCode.Success)
                            {
                                itemGetNews = DataManager.Instance.giftDataConfig[1];
                                for (int j = 0; j < itemGetNews.Count; j++)
                                {
                                    DataManager.Instance.AddGameItem(itemGetNews[j].itemEnum, itemGetNews[j].cnt);
                                }
                                DataManager.Instance.isVipzz = true;
                                DataManager.Instance.AwardGetShow(itemGetNews);
                                DataManager.Instance.SetSaveData();
                                this.UpdateDisplay();
                                if(i == 4)
                                {
                                    OnClickClose();
                                }
                            }
                        }, true);
                    }
                    break;
                case 5:

                    // Uses the same players 0, 2, 3 and 4 ownership test as tutorial step 3 and
                    // the kind 5 label.
                    bool allBuy = false;

                    if (DataManager.Instance._savePlayers[0].isHave && DataManager.Instance._savePlayers[2].isHave && DataManager.Instance._savePlayers[3].isHave && DataManager.Instance._savePlayers[4].isHave)
                    {
                        allBuy = true;
                    }

                    if (allBuy)
                    {
                        return;
                    }

                    Payment.Instance.StartBuyItem(ItemIdEnum.QuanJueSeLiBao, (payResult, num, payType) =>
                    {
                        if (payResult.code == PayResultCode.Success)
                        {
                            itemGetNews = DataManager.Instance.giftDataConfig[2];
                            for (int j = 0; j < itemGetNews.Count; j++)
                            {
                                DataManager.Instance.AddGameItem(itemGetNews[j].itemEnum, itemGetNews[j].cnt);
                            }

                            DataManager.Instance.isBuyQuanJueSeLiBao = true;
                            DataManager.Instance.SetSaveData();
                            DataManager.Instance.AwardGetShow(itemGetNews);
                            this.UpdateDisplay();
                            OnClickClose();

                        }
                    }, true);
                    break;
                case 8:
                    // Grants `giftDataConfig[5]`. Its label is drawn only for kind 10, at
                    // `textButton[8]`.
                    if (DataManager.Instance.isBuyOnePercent)//购买过一分钱礼包
                        return;

                    Payment.Instance.StartBuyItem(ItemIdEnum.OnePercentLiBao, (payResult, num, payType) =>
                    {
                        if (payResult.code == PayResultCode.Success)
                        {
                            itemGetNews = DataManager.Instance.giftDataConfig[5];
                            for (int j = 0; j < itemGetNews.Count; j++)
                            {
                                DataManager.Instance.AddGameItem(itemGetNews[j].itemEnum, itemGetNews[j].cnt);
                            }
                            DataManager.Instance.AwardGetShow(itemGetNews);
                            DataManager.Instance.isBuyOnePercent = true;
                            DataManager.Instance.SetSaveData();
                            UpdateDisplay();
                            OnClickClose();

                        }
                    }, true);
                    break;
                case 9:
                    // Returns when player 1, hallow 4 and player 1's weapon 1 are all owned. No
                    // purchase flag is set; only that ownership state is checked.
                    if (DataManager.Instance._savePlayers[1].isHave && DataManager.Instance._saveHallows[4].isHave && DataManager.Instance._savePlayers[1].saveWeapons[1].isHave)
                        return;

                    Payment.Instance.StartBuyItem(ItemIdEnum.SaiLuoGift, (result, num, payType) =>
                    {
                        if (result.code == PayResultCode.Success)
                        {
                            itemGetNews = DataManager.Instance.giftDataConfig[6];
                            for (int j = 0; j < itemGetNews.Count; j++)
                            {
                                DataManager.Instance.AddGameItem(itemGetNews[j].itemEnum, itemGetNews[j].cnt);
                            }
                            DataManager.Instance.AwardGetShow(itemGetNews);
                            DataManager.Instance.SetSaveData();
                            UpdateDisplay();
                            OnClickClose();
                        }
                    }, true);

                    break;
            }
        }
        // Logged after `Callback0` or a purchase has been started, before any payment result
        // arrives.
        Logment.Instance.SetPageLog(false, "礼包界面", "购买按钮", UIManager.mInstance.beforePanelName);
    }
    //最后关闭检查周月卡
    void CloseCheckMonth()
    {
        // Runs only when a month gift exists, has not been bought, and the user is not special. It
        // then starts the offer matching `kind` (1–6, 10, 12); any other kind starts nothing.
        // These handlers only grant, flag, show and save, with no label refresh or close, because
        // the panel is already closing. They pass false as the last `StartBuyItem` argument,
        // except kind 12, which passes true.
        if (LMonthGiftManager.GetHasMonthGift() && !LMonthGiftManager.GetIsMonthGiftHasBuy() && !DataManager.Instance.IsSpecialUser)
        {
            switch (kind)
            {
                case 1:
                    if (DataManager.Instance.hasCharge)
                    {
                        return;
                    }
                    Payment.Instance.StartBuyItem(ItemIdEnum.ShouChongLiBao, (payResult, num, payType) =>
                    {
                        if (payResult.code == PayResultCode.Success)
                        {
                            itemGetNews = DataManager.Instance.giftDataConfig[4];
                            for (int i = 0; i < itemGetNews.Count; i++)
                            {
                                DataManager.Instance.AddGameItem(itemGetNews[i].itemEnum, itemGetNews[i].cnt);
                            }
                            DataManager.Instance.hasCharge = true;
                            DataManager.Instance.AwardGetShow(itemGetNews);
                            DataManager.Instance.SetSaveData();

                        }
                    }, false);

                    break;
                case 2:
                    if (DataManager.Instance.isVipby)
                    {
                        return;
                    }
                    Payment.Instance.StartBuyItem(ItemIdEnum.BaiYinVIP, (payResult, num, payType) =>
                    {
                        if (payResult.code == PayResultCode.Success)
                        {
                            itemGetNews = DataManager.Instance.giftDataConfig[0];
                            for (int i = 0; i < itemGetNews.Count; i++)
                            {
                                DataManager.Instance.AddGameItem(itemGetNews[i].itemEnum, itemGetNews[i].cnt);
                            }
                            DataManager.Instance.isVipby = true;
                            DataManager.Instance.AwardGetShow(DataManager.Instance.giftDataConfig[0]);
                            DataManager.Instance.SetSaveData();

                        }
                    }, false);

                    break;

                case 3:
                    if (DataManager.Instance.isBuyAllPet())
                    {
                        return;
                    }
                    Payment.Instance.StartBuyItem(ItemIdEnum.ChongWuDaLiBao, (payResult, num, payType) =>
                    {
                        if (payResult.code == PayResultCode.Success)
                        {
                            itemGetNews = DataManager.Instance.giftDataConfig[3];
                            for (int i = 0; i < itemGetNews.Count; i++)
                            {
                                DataManager.Instance.AddGameItem(itemGetNews[i].itemEnum, itemGetNews[i].cnt);
                            }
                            DataManager.Instance.AwardGetShow(itemGetNews);
                            DataManager.Instance.isAllPetBuy = true;
                            DataManager.Instance.SetSaveData();

                        }
                    }, false);
                    break;

                case 4:
                    if (DataManager.Instance.isVipzz)
                    {
                        return;
                    }
                    Payment.Instance.StartBuyItem(ItemIdEnum.HuangJinVIP, (payResult, num, payType) =>
                    {
                        if (payResult.code == PayResultCode.Success)
                        {
                            itemGetNews = DataManager.Instance.giftDataConfig[1];
                            for (int i = 0; i < itemGetNews.Count; i++)
                            {
                                DataManager.Instance.AddGameItem(itemGetNews[i].itemEnum, itemGetNews[i].cnt);
                            }
                            DataManager.Instance.isVipzz = true;
                            DataManager.Instance.AwardGetShow(itemGetNews);
                            DataManager.Instance.SetSaveData();

                        }
                    }, false);
                    break;

                case 5:

                    bool allBuy = false;

                    if (DataManager.Instance._savePlayers[0].isHave && DataManager.Instance._savePlayers[2].isHave && DataManager.Instance._savePlayers[3].isHave && DataManager.Instance._savePlayers[4].isHave)
                    {
                        allBuy = true;
                    }

                    if (allBuy)
                    {
                        return;
                    }

                    Payment.Instance.StartBuyItem(ItemIdEnum.QuanJueSeLiBao, (payResult, num, payType) =>
                    {
                        if (payResult.code == PayResultCode.Success)
                        {
                            itemGetNews = DataManager.Instance.giftDataConfig[2];
                            for (int j = 0; j < itemGetNews.Count; j++)
                            {
                                DataManager.Instance.AddGameItem(itemGetNews[j].itemEnum, itemGetNews[j].cnt);
                            }

                            DataManager.Instance.isBuyQuanJueSeLiBao = true;
                            DataManager.Instance.SetSaveData();
                            DataManager.Instance.AwardGetShow(itemGetNews);
                        }
                    }, false);
                    break;

                case 6:
                    // Kind 6 offers gold VIP first. Only when gold is already owned does it fall
                    // back to silver VIP, and it offers nothing if both are owned.
                    if (!DataManager.Instance.isVipzz)
                    {
                        Payment.Instance.StartBuyItem(ItemIdEnum.HuangJinVIP, (payResult, num, payType) =>
                        {
                            if (payResult.code == PayResultCode.Success)
                            {
                                itemGetNews = DataManager.Instance.giftDataConfig[1];
                                for (int i = 0; i < itemGetNews.Count; i++)
                                {
                                    DataManager.Instance.AddGameItem(itemGetNews[i].itemEnum, itemGetNews[i].cnt);
                                }
                                DataManager.Instance.isVipzz = true;
                                DataManager.Instance.AwardGetShow(itemGetNews);
                                DataManager.Instance.SetSaveData();
                            }
                        }, false);
                    }
                    else if (!DataManager.Instance.isVipby)
                    {
                        Payment.Instance.StartBuyItem(ItemIdEnum.BaiYinVIP, (payResult, num, payType) =>
                        {
                            if (payResult.code == PayResultCode.Success)
                            {
                                itemGetNews = DataManager.Instance.giftDataConfig[0];
                                for (int i = 0; i < itemGetNews.Count; i++)
                                {
                                    DataManager.Instance.AddGameItem(itemGetNews[i].itemEnum, itemGetNews[i].cnt);
                                }
                                DataManager.Instance.isVipby = true;
                                DataManager.Instance.AwardGetShow(DataManager.Instance.giftDataConfig[0]);
                                DataManager.Instance.SetSaveData();
                            }
                        }, false);
                    }
                    break;

                case 10:
                    if (DataManager.Instance.isBuyOnePercent)//购买过一分钱礼包
                        return;

                    Payment.Instance.StartBuyItem(ItemIdEnum.OnePercentLiBao, (payResult, num, payType) =>
                    {
                        if (payResult.code == PayResultCode.Success)
                        {
                            itemGetNews = DataManager.Instance.giftDataConfig[5];
                            for (int i = 0; i < itemGetNews.Count; i++)
                            {
                                DataManager.Instance.AddGameItem(itemGetNews[i].itemEnum, itemGetNews[i].cnt);
                            }
                            DataManager.Instance.AwardGetShow(itemGetNews);
                            DataManager.Instance.isBuyOnePercent = true;
                            DataManager.Instance.SetSaveData();

                        }
                    }, false);
                    break;
                case 12:
                    if (DataManager.Instance._savePlayers[1].isHave && DataManager.Instance._saveHallows[4].isHave && DataManager.Instance._savePlayers[1].saveWeapons[1].isHave)
                        return;

                    Payment.Instance.StartBuyItem(ItemIdEnum.SaiLuoGift, (result, num, payType) =>
                    {
                        if (result.code == PayResultCode.Success)
                        {
                            itemGetNews = DataManager.Instance.giftDataConfig[6];
                            for (int j = 0; j < itemGetNews.Count; j++)
                            {
                                DataManager.Instance.AddGameItem(itemGetNews[j].itemEnum, itemGetNews[j].cnt);
                            }
                            DataManager.Instance.AwardGetShow(itemGetNews);
                            DataManager.Instance.SetSaveData();

                        }
                    }, true);

                    break;
            }
        }
    }
    /// <summary>
    /// Convenience overload with no action or callbacks. For example, `Init(0, 3)` shows the
    /// tutorial page at step 3.
    /// </summary>
    public void Init(int kind, params object[] _params)
    {
        Init(kind, null, null, null, _params);
    }

    /// <summary>
    /// State must be stored before `UpdateDisplay`, which reads `kind` and `tutorialStep`. Every
    /// page is hidden before `gObjGift[kind]` is shown, so exactly one page is visible.
    /// </summary>
    public void Init(int kind, Action action, Action<bool> callback0, Action<bool> callback1, params object[] _params)
    {
        this.kind = kind;
        this.action = action;
        this.Callback0 = callback0;
        this.Callback1 = callback1;
        foreach (var item in gObjGift)
        {
            item.SetActive(false);
        }
        gObjGift[kind].SetActive(true);

        // The first extra argument is unboxed with a direct `(int)` cast, so anything other than a
        // boxed int throws `InvalidCastException`.
        tutorialStep = _params.Length == 0 ? 0 : (int)_params[0];

        // Only kind 0 uses step sub-pages. Step 1 also runs the first-time setup (teach reward,
        // `isPassStartCG`, chapter 0, save) just once, because `isPassStartCG` guards it.
        if (kind == 0)
        {
            if (tutorialStep == 1)
            {
                foreach (GameObject tan in gObjTan)
                {
                    tan.SetActive(false);
                }
                gObjTan[0].SetActive(true);
                if (DataManager.Instance.isPassStartCG == false)
                {
                    DataManager.Instance.SetStartTeach(reward);
                    DataManager.Instance.isPassStartCG = true;
                    DataManager.Instance.selectChapterI = 0;

                    DataManager.Instance.SetSaveData();
                }
            }
            else if (tutorialStep == 2)
            {
                foreach (GameObject tan in gObjTan)
                {
                    tan.SetActive(false);
                }
                gObjTan[1].SetActive(true);
            }
            else if (tutorialStep == 3)
            {
                foreach (GameObject tan in gObjTan)
                {
                    tan.SetActive(false);
                }
                gObjTan[2].SetActive(true);
            }
            else if(tutorialStep == 4)
            {
                foreach (GameObject tan in gObjTan)
                {
                    tan.SetActive(false);
                }
                gObjTan[3].SetActive(true);
            }
        }
        // Labels are set last because they depend on both kind and tutorialStep.
        UpdateDisplay();
    }

    /// <summary>
    /// Hides every gift page but leaves the panel object active, so coroutines started on it keep
    /// running.
    /// </summary>
    public void CloseAllPage()
    {
        foreach (var item in gObjGift)
        {
            item.SetActive(false);
        }
    }

    /// <summary>
    /// Used by tutorial close. It opens the loading panel, hides pooled objects, then runs
    /// `StartLoadScene("Clear")` as a nested coroutine and waits for it. Only after that does it
    /// close this panel and the loading panel, open hero selection and switch the background music.
    /// </summary>
    IEnumerator StartGoBackCapter()
    {
        CloseAllPage();
        UIManager.mInstance.OpenUI(EnumUIType.PanelLoading);
        ResourcePool.Instance.SetHideAll();
        DataManager.Instance.UIPool.SetHideAll();
        Coroutine LoadCoroutine = StartCoroutine(UIManager.mInstance.GetUIObject(EnumUIType.PanelLoading).GetComponent<PanelLoading>().StartLoadScene("Clear"));
        yield return LoadCoroutine;
        UIManager.mInstance.CloseUI(EnumUIType.PanelGift);

        // Closes the loading panel only if it still exists after the load.
        if (UIManager.mInstance.GetUIObject(EnumUIType.PanelLoading))
        {
            UIManager.mInstance.CloseUI(EnumUIType.PanelLoading);
        }
        UIManager.mInstance.OpenUI(EnumUIType.PanelSelectAoteman);
        SoundManager.self.SetPlayBgAC(SoundManager.self.bg_miracal);
    }

    /// <summary>
    /// Sets the buy button label for the current `kind`. Kinds 7, 8, 9, 11 and any others not
    /// listed change no text.
    /// </summary>
    private void UpdateDisplay()
    {
        switch (kind)
        {
            case 0:
                {
                    // Steps 1 and 2 are free claims and hide close button 6. Steps 3 and 4 are
                    // paid offers and show it.
                    if (tutorialStep == 1 || tutorialStep == 2)
                    {
                        textButton[0].text = LanguageManager.instance.GetString("领 取");
                        btnClose[6].gameObject.SetActive(false);
                    }
                    else if (tutorialStep == 3)
                    {
                        textButton[0].text = LanguageManager.instance.GetString("30元购买");
                        btnClose[6].gameObject.SetActive(true);
                    }
                    else if(tutorialStep == 4)
                    {
                        textButton[0].text = LanguageManager.instance.GetString("20元购买");
                        btnClose[6].gameObject.SetActive(true);
                    }
                    // The entry whose index equals the step stays active and all others are
                    // hidden. For example, step 3 shows `objTextPass[3]`, and step 0 would show
                    // `objTextPass[0]`.
                    for (int i = 0; i < objTextPass.Length; i++)
                    {
                        objTextPass[i].SetActive(false);
                        if (i == tutorialStep)
                        {
                            objTextPass[i].SetActive(true);
                        }
                    }
                    break;
                }

            case 1:
                {
                    if (DataManager.Instance.hasCharge)
                    {
                        textButton[1].text = LanguageManager.instance.GetString("已购买");
                    }
                    else
                    {
                        textButton[1].text = LanguageManager.instance.GetString("0.1元购买"); 
                    }
                    break;
                }
            case 2:
                {
                    if (DataManager.Instance.isVipby)
                    {
                        textButton[2].text = LanguageManager.instance.GetString("已购买");
                    }
                    else
                    {
                        textButton[2].text = LanguageManager.instance.GetString("10元购买");
                    }
                    break;
                }
            case 3:
                {
                    if (DataManager.Instance._savePets[0].isHave == true && DataManager.Instance._savePets[1].isHave == true && DataManager.Instance._savePets[2].isHave == true)
                    {
                        textButton[3].text = LanguageManager.instance.GetString("已购买");
                    }
                    else
                    {
                        textButton[3].text = LanguageManager.instance.GetString("20元购买");
                    }
                    break;
                }
            case 4:
                {
                    if (DataManager.Instance.isVipzz)
                    {
                        textButton[4].text = LanguageManager.instance.GetString("已购买");
                    }
                    else
                    {
                        textButton[4].text = LanguageManager.instance.GetString("30元购买");
                    }
                    break;
                }
            case 5:
                {
                    if (DataManager.Instance._savePlayers[0].isHave && DataManager.Instance._savePlayers[2].isHave && DataManager.Instance._savePlayers[3].isHave && DataManager.Instance._savePlayers[4].isHave)
                    {
                        textButton[5].text = LanguageManager.instance.GetString("已购买");
                        textButtonOblJS.text= LanguageManager.instance.GetString("已购买");

                    }
                    else
                    {
                        textButton[5].text = LanguageManager.instance.GetString("30元购买");
                        textButtonOblJS.text = LanguageManager.instance.GetString("30元购买");

                    }
                    break;
                }
            case 6:
                {
                    if (DataManager.Instance.isVipby)
                    {
                        textButton[6].text = LanguageManager.instance.GetString("已购买");
                    }
                    else
                    {
                        // Unlike the fixed-price labels, the kind 6 price comes from the pay
                        // config: `priceInRMB` fills `{0}` in the localized format string.
                        LPayItem payItem = Payment.Instance.GetPayConfigItem(ItemIdEnum.BaiYinVIP, 1, DealPayReason.BuyItem, false);
                        textButton[6].text = string.Format(LanguageManager.instance.GetString("{0}元购买"), payItem.priceInRMB);
                    }
                    break;
                }
            // Kind 10 writes `textButton[8]` and kind 12 writes `textButton[9]`, not the slot
            // matching the kind.
            case 10:
                {
                    if (DataManager.Instance.isBuyOnePercent)
                    {
                        textButton[8].text = LanguageManager.instance.GetString("已购买");
                    }
                    else
                    {
                        textButton[8].text = LanguageManager.instance.GetString("0.01元购买");
                    }
                }
                break;
            case 12:
                {
                    if (DataManager.Instance._savePlayers[1].isHave && DataManager.Instance._saveHallows[4].isHave && DataManager.Instance._savePlayers[1].saveWeapons[1].isHave)
                    {
                        textButton[9].text = LanguageManager.instance.GetString("已购买");
                    }
                    else
                    {
                        textButton[9].text = LanguageManager.instance.GetString("30元购买");
                    }
                }
                break;
        }
    }
    //打开弹窗的时候
    private void OnEnable()
    {
        // While the hero-select scene manager exists and the pet selection panel is open, the pet
        // is hidden for as long as this popup is shown.
        if (SelectManager.self != null)//选择界面
        {
            if (UIManager.mInstance.GetUIObject(EnumUIType.PanelSelectPet) != null)
            {
                SelectManager.self.ClosePet();
            }
        }
        // Pushes a back action that closes this popup. `OnDisable` pops the last entry, which
        // works only if popups are closed in reverse order of opening.
        UIManager.mInstance.PanelAction.Add(()=> 
        {
            OnClickClose();
        });
    }

    //关闭弹窗的时候
    private void OnDisable()
    {
        if (SelectManager.self != null)//选择界面
        {
            if (UIManager.mInstance.GetUIObject(EnumUIType.PanelSelectPet) != null)
            {
                SelectManager.self.ShowPet();
            }
        }
        // Removes the newest entry whichever panel added it. The count check avoids an exception
        // when the list is empty.
        if (UIManager.mInstance.PanelAction.Count >= 1)
        {
            UIManager.mInstance.PanelAction.RemoveAt(UIManager.mInstance.PanelAction.Count - 1); 
        }
       
    }


}
