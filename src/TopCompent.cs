/*
 * Shows the player's ZuanShi, JinBi and energy totals in a top bar and sends its four buttons to
 * the shop or the energy popup. Start fills the labels, hides the bar when Version's IsApply is
 * set, and registers one shared click handler on all four buttons. showTopData rewrites a label
 * only when its cached count differs from the live value. While energy is zero, Update replaces
 * the energy count with a countdown text once per second and resets the energy cache, so a later
 * showTopData with positive energy writes the count back.
 */
using UnityEngine;
using LSDK;
using UnityEngine.UI;

public class TopCompent : MonoBehaviour {

    public Text diamondTX, coinsTX, enargyTX;
    public Transform Tips;
    public Button btnShop;
    public Button btnDiamond;
    public Button btnGold;
    public Button btnEnergy;

    /// <summary>
    /// The caches start at -1 so the first showTopData writes any non-negative count; they hold the
    /// last value written to each label.
    /// </summary>
    private int diamondNum = -1;
    private int coinsNum = -1;
    /// <summary>
    /// Also set to 0 by Update while the countdown is shown, which forces the next positive count
    /// to be redrawn.
    /// </summary>
    private int enargynum = -1;
    /// <summary>
    /// updateTm is the next time the countdown text is redrawn; updateCD is the gap in seconds
    /// between redraws.
    /// </summary>
    private float updateTm;
    private float updateCD = 1;

    /// <summary>
    /// Passed as the page field of every shop log entry written by the click methods.
    /// </summary>
    public string nowType;



	void Start () {
        showTopData();
        // showTopData skips energy when it is zero, so the countdown text is written here instead.
        if (EnargyManager.self.CurEnargy <= 0)
        {
            enargyTX.text = EnargyManager.self.getSubTime();
        }
        if (Singleton<Version>.mInstance.IsApply)
        {
            gameObject.SetActive(false);
        }
        EventTriggerListener.Get(btnShop.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnDiamond.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnGold.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnEnergy.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        // Start has just written the text, so the first timed redraw comes one updateCD later.
        updateTm = Time.time + updateCD;
    }


    /// <summary>
    /// go tells which registered button fired; _args and _params are ignored, and an object
    /// matching no button does nothing.
    /// </summary>
    private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == btnShop.gameObject)
            OnClickShop();
        else if (go == btnDiamond.gameObject)
            OnClickDiamond();
        else if (go == btnGold.gameObject)
            OnClickGold();
        else if (go == btnEnergy.gameObject)
            OnClickEnergy();
    }

    void Update()
    {
        // Example: with updateTm 10.0, a frame at Time.time 10.2 redraws the countdown and sets
        // the next redraw to 11.2.
        if (EnargyManager.self.CurEnargy <= 0 && Time.time >= updateTm)
        {
            updateTm = Time.time + updateCD;
            enargyTX.text = EnargyManager.self.getSubTime();
            enargynum = 0; // the label shows no count now, so showTopData writes the next one

        }
    }
    public void showTopData()
    {
        if (diamondNum != Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count)
        {
            diamondNum = Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count;
            diamondTX.text = diamondNum.ToString();
        }
        if (coinsNum != Payment.Instance.GetItem(ItemIdEnum.JinBi).Count)
        {
            coinsNum = Payment.Instance.GetItem(ItemIdEnum.JinBi).Count;
            coinsTX.text = coinsNum.ToString();
        }
        // The count is drawn only for positive energy; at zero the label belongs to the countdown.
        // Example: CurEnargy 5 and MAX_NUM 30 give "5/30".
        if (EnargyManager.self.CurEnargy > 0 && enargynum != EnargyManager.self.CurEnargy)
        {
            enargynum = EnargyManager.self.CurEnargy;
            enargyTX.text = string.Format("{0}/{1}", EnargyManager.self.CurEnargy, EnargyManager.self.MAX_NUM);
        }
    }
    /// <summary>
    /// OpenUI must come before GetUIObject so the shop panel exists; the diamond button opens shop
    /// menu 1, while the gold and shop buttons open menu 0.
    /// </summary>
    public void OnClickDiamond()
    {
        Logment.Instance.SetPageLog(false, nowType, "商城按钮", UIManager.mInstance.beforePanelName);
        SoundManager.self.SetEffectAC(SoundManager.self.shop);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelShop);
        Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelShop).GetComponent<PanelShop>().OnClickMenu(1);
    }
    public void OnClickGold()
    {
        Logment.Instance.SetPageLog(false, nowType, "商城按钮", UIManager.mInstance.beforePanelName);
        SoundManager.self.SetEffectAC(SoundManager.self.shop);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelShop);
        Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelShop).GetComponent<PanelShop>().OnClickMenu(0);
    }
    /// <summary>
    /// Same branch as OnClickEnergy without the exit sound: below 999 energy it opens PanelTanChu
    /// with Init(3), otherwise it shows the Tips object.
    /// </summary>
    public void BtnEnargy()
    {
        if (EnargyManager.self.CurEnargy < 999)
        {
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>().Init(3);
        }
        else
        {
            Tips.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Does exactly what OnClickGold does, shop menu 0 included.
    /// </summary>
    public void OnClickShop()
    {
        Logment.Instance.SetPageLog(false, nowType, "商城按钮", UIManager.mInstance.beforePanelName);
        SoundManager.self.SetEffectAC(SoundManager.self.shop);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelShop);
        Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelShop).GetComponent<PanelShop>().OnClickMenu(0);
    }
    public void OnClickEnergy()
    {
        if (EnargyManager.self.CurEnargy < 999)
        {
            SoundManager.self.SetEffectAC(SoundManager.self.exit);
            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>().Init(3);
        }
        else
        {
            Tips.gameObject.SetActive(true);
        }
    }
}
