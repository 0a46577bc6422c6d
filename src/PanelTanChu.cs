/*
 * Runs a pausing popup whose pages are picked by Init; page 4 is the buy dialog that InitBuy fills
 * for a buyKind. Confirm either starts a store purchase or opens the shop, or it runs local grant
 * and caller callbacks. The watch-video button grants a fixed reward under daily limits. While
 * enabled, the panel adds a back handler to the UI manager's PanelAction list, and every close
 * path unpauses the game through TimeScale.
 */
using UnityEngine;
using UnityEngine.UI;
using LSDK;


public class PanelTanChu : MonoBehaviour {
	/// <summary>
	/// Popup pages; Init(n) shows only element n - 1.
	/// </summary>
	public	GameObject[]	gObjPopUp;
	public	Button			btnBack;
	public	Button			btnBuyEnergy;
	public	Text			textEnergyTime;
	public	Text			textTitle;
	public	Text			textContent;
	public	Button			btnBuyCoin;
	public	Text			textBtnBuy;
	public	GameObject 		objAdd;

	public	Button			btnWatchVideo;
	public GameObject FreeGold;
	public GameObject FreeDiamond;
	public GameObject FreeFragment;

	/// <summary>
	/// Chooses the InitBuy branch and also decides the video reward and the confirm behaviour.
	/// </summary>
	int		pageKind;
	int 	buyKind;
	ItemIdEnum ItemId;
	/// <summary>
	/// action holds the grant built in InitBuy and runs first; endAction holds the caller's
	/// callback for kinds 1, 4 and 6 and runs after the panel closes.
	/// </summary>
	System.Action action;
	System.Action endAction;
	itemGet[] itemGetNews;
	ItemIdEnum fragmentItemId;

	public	GameObject					goumai15yuan;

	void Start () 
	{
		EventTriggerListener.Get(btnBuyEnergy.gameObject).SetEventHandle( EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(btnBack.gameObject).SetEventHandle( EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(btnBuyCoin.gameObject).SetEventHandle( EnumTouchEventType.OnClick, OnButtonClick);
		EventTriggerListener.Get(btnWatchVideo.gameObject).SetEventHandle( EnumTouchEventType.OnClick, OnButtonClick);
		textEnergyTime.text = EnargyManager.self.getSubTime ();
		// Pauses the game while the popup is open; OnClickBack and GetVideoAward undo it.
		TimeScale.SetPause (true);
	}
	private void OnEnable()
	{
		// Adds a back handler on enable. OnDisable removes the last entry, which is this handler
		// only if nothing was added after it.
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

	void Update()
	{
		textEnergyTime.text = EnargyManager.self.getSubTime ();
		// The add marker shows only while energy is below the maximum.
		if (EnargyManager.self.CurEnargy >= EnargyManager.self.MAX_NUM) {
			objAdd.SetActive (false);
		} else {
			objAdd.SetActive (true);
		}
	}

	void OnButtonClick( GameObject go, object _args, params object[] _params )
	{
		if (go == btnBuyEnergy.gameObject) {
			OnClickBuyEnergy ();
		} 
		else if (go == btnBack.gameObject) {
			OnClickBack ();
		} 
		else if (go == btnBuyCoin.gameObject) {
			OnClickBuy ();
		}
		else if(go == btnWatchVideo.gameObject) {
			OnClickWatchVideo ();
		}
	}


	void OnClickWatchVideo()
	{
		// Each reward family has its own daily counter and limit, and its own code (-3 gold, -4
		// diamonds, -5 fragments) passed with GetVideoAward as the reward callback.
		if (buyKind == 2) {
			if (DataManager.Instance.curJinBiTanChuangVideoShowCnt < DataManager.Instance.JinBiTanChuangVideoShowCntConfig)
				DataManager.Instance.OnVideoGiftPackgeClick (-3,transform, GetVideoAward);
			else 
				DataManager.Instance.panelShowTips.ShowWordTips(LanguageManager.instance.GetString("DayCntNotEnough"));
		}
		else if ( buyKind == 1 || buyKind == 3 || buyKind == 4|| buyKind == 6 ) {
			if (DataManager.Instance.curZuanShiTanChuangVideoShowCnt < DataManager.Instance.ZuanShiTanChuangVideoShowCntConfig)
				DataManager.Instance.OnVideoGiftPackgeClick (-4,transform, GetVideoAward);
			else 
				DataManager.Instance.panelShowTips.ShowWordTips(LanguageManager.instance.GetString("DayCntNotEnough"));
		}
		else if(buyKind == 5)
		{
			if (DataManager.Instance.curFragmentTanChuangVideoShowCnt < DataManager.Instance.FragmentTanChuangVideoShowCntConfig)
				DataManager.Instance.OnVideoGiftPackgeClick (-5,transform, GetVideoAward);
			else 
				DataManager.Instance.panelShowTips.ShowWordTips(LanguageManager.instance.GetString("DayCntNotEnough"));
		}
	}
	void GetVideoAward()
	{
		// A one-element list, which is the form PanelGetNew expects.
		itemGetNews = new itemGet[1];
		for (int i = 0; i < 1; i++) {
			itemGetNews [i] = new itemGet ();
		}
		switch (buyKind) 
		{
			case 2:
				Payment.Instance.AddItem(ItemIdEnum.JinBi, 2000);
				itemGetNews [0].itemEnum = ItemIdEnum.JinBi;
				itemGetNews [0].cnt = 2000;
				// The counter is raised and written to PlayerPrefs under its own key so the limit
				// check in OnClickWatchVideo sees it.
				DataManager.Instance.curJinBiTanChuangVideoShowCnt = DataManager.Instance.curJinBiTanChuangVideoShowCnt + 1;
				PlayerPrefs.SetInt ("curJinBiTanChuangVideoShowCnt", DataManager.Instance.curJinBiTanChuangVideoShowCnt);
				break;
			case 1:
			case 3:
			case 4:
			case 6:
				Payment.Instance.AddItem(ItemIdEnum.ZuanShi, 15);
				itemGetNews [0].itemEnum = ItemIdEnum.ZuanShi;
				itemGetNews [0].cnt = 15;
				DataManager.Instance.curZuanShiTanChuangVideoShowCnt = DataManager.Instance.curZuanShiTanChuangVideoShowCnt + 1;
				PlayerPrefs.SetInt ("curZuanShiTanChuangVideoShowCnt", DataManager.Instance.curZuanShiTanChuangVideoShowCnt);
				break;
			case 5:
				Payment.Instance.AddItem(fragmentItemId, 3);
				itemGetNews [0].itemEnum = fragmentItemId;
				itemGetNews [0].cnt = 3;
				DataManager.Instance.curFragmentTanChuangVideoShowCnt = DataManager.Instance.curFragmentTanChuangVideoShowCnt + 1;
				PlayerPrefs.SetInt ("curFragmentTanChuangVideoShowCnt", DataManager.Instance.curFragmentTanChuangVideoShowCnt);
			{
				// Refreshes any open pet panels so the new fragment count shows.
				if (Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelSelectPet) != null)
				{
					Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelSelectPet).GetComponent<PanelSelectPet>().UpdateDisplay();
				}
				if (Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelPetUpdate) != null)
				{
					Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelPetUpdate).GetComponent<PanelPetUpdate>().UpdateDisplay();
				}
				if (Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelPetUpdate2) != null)
				{
					Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelPetUpdate2).GetComponent<PanelPetUpdate2>().UpdateDisplay();
				}
			}
				break;
		}
		// Unpauses, closes this popup, then opens the award display with itemGetNews.
		TimeScale.SetPause (false);
		Singleton<UIManager>.mInstance.CloseUI (EnumUIType.PanelTanChu);
		ShowAwardGet ();
	}

	private void ShowAwardGet()
	{
		Singleton<UIManager>.mInstance.OpenUI (EnumUIType.PanelGetNew);
		Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelGetNew).GetComponent<PanelGetNew> ().InitGetNewObj (itemGetNews);
	}
	public void OnClickBuyEnergy()
	{
		// Trades 100 diamonds for 20 energy, then closes after 200/1000 = 0.2 seconds.
		if (Payment.Instance.GetItem (ItemIdEnum.ZuanShi).Count >= 100) {
			Payment.Instance.UseItem (ItemIdEnum.ZuanShi, 100, ItemIdEnum.TiLi);
			EnargyManager.self.AddEnargy(20);
			DataManager.Instance.SetSaveData ();
			Tool.SetCoroutine (this, OnClickBack, 200/1000f, true);
		} else {
			// Passes the shortfall as num: holding 30 gives 70, which picks the 165-diamond offer.
			// The callback checks the balance again before trading.
			InitBuy(3,100 - Payment.Instance.GetItem (ItemIdEnum.ZuanShi).Count,() => {
				// 验证是否钻石到达100
				if (Payment.Instance.GetItem (ItemIdEnum.ZuanShi).Count >= 100) {
					Payment.Instance.UseItem (ItemIdEnum.ZuanShi, 100, ItemIdEnum.TiLi);
					EnargyManager.self.AddEnargy(20);
					DataManager.Instance.SetSaveData ();
					Tool.SetCoroutine (this, OnClickBack, 200/1000f, true);
				}
			});
		}
	}

	public void OnClickBuy()
	{
		if (buyKind == 2 || buyKind == 3) {
			// On the CU channel, or in the editor with isCUChannel set, the player goes to the
			// shop instead: tab 0 for gold and tab 1 for diamonds.
			if ((LChannelID.IsCU || Application.platform == RuntimePlatform.WindowsEditor && InitSet.instance.isCUChannel) ) {
				OnClickBack ();
				Singleton<UIManager>.mInstance.OpenUI (EnumUIType.PanelShop);
				Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelShop).GetComponent<PanelShop> ().OnClickMenu (buyKind == 2 ? 0 : 1);
				Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelShop).GetComponent<PanelShop> ().SetTime (true);
			} else {
				// The panel closes when the payment result arrives, and action runs only on
				// Success.
				Payment.Instance.StartBuyItem(ItemId, (payResult, num, payType) =>
					{
						// 关闭当前面板
						OnClickBack();
						// 成功购买  并且 执行操作
						if (payResult.code == PayResultCode.Success && action != null){
							action();
						}
					}, true);
			}
				
		} 
		else {
			// Other kinds run action (the local grant), close, then run endAction. For kinds 1, 4
			// and 6 action is null, so only endAction runs.
			if (action != null) {
				action ();
			}
			OnClickBack ();
			if (endAction != null) {
				endAction ();
			}
		}
	}

	public void OnClickBack()
	{
		TimeScale.SetPause (false);
		SoundManager.self.SetEffectAC(SoundManager.self.exit);
		Singleton<UIManager>.mInstance.CloseUI (EnumUIType.PanelTanChu);
	}

	public void Init(int pageKind)
	{
		this.pageKind = pageKind;
		foreach (var item in gObjPopUp) {
			item.SetActive (false);
		}
		// pageKind is 1-based; 0, or a value past the array length, throws.
		gObjPopUp [pageKind - 1].SetActive (true);
		textBtnBuy.text = LanguageManager.instance.GetString ("购买");
		goumai15yuan.SetActive (false);
	}
	/// <summary>
	/// 初始化 购买面板
	/// </summary>
	/// <param name="buyKind">Buy kind. 1==是 钻石购买.2==是金币购买， 3==钻石不足.4==奥特水晶不足.5==碎片不足.6==下载4399体验卡</param>
	/// <param name="num">Number.</param>
	/// <param name="action">Action.</param>
	public void InitBuy(int buyKind, int num, System.Action action, params object[] _params)
	{
		// Page 4 is the buy dialog.
		Init (4);
		this.buyKind = buyKind;
		// Cleared so a callback or an action from a previous kind never fires.
		endAction = null;
		this.action = null;
		
		FreeGold.SetActive(false);
		FreeDiamond.SetActive(false);
		FreeFragment.SetActive(false);
		switch (buyKind) {
		case 1:
			textTitle.text = LanguageManager.instance.GetString ("星之尘不足");
			textContent.text = string.Format (LanguageManager.instance.GetString ("星之尘不足，是否花费<color='orange'>{0}</color>钻石升级？"), num);
			FreeDiamond.SetActive(true);
			endAction = action;
			break;
		case 2:
			textTitle.text = LanguageManager.instance.GetString ("金币不足");
			ItemId = ItemIdEnum.JinBi50000;
			 FreeGold.SetActive(true);
			// The price shown comes from the pay config entry for ItemId, read with needCheck
			// false.
			var itemMoney = Payment.Instance.GetPayConfigItem (ItemId, 1, DealPayReason.Buy, needCheck: false);
			textContent.text = string.Format (LanguageManager.instance.GetString ("金币不足，是否花费{0}元购买65000金币？"), itemMoney.priceInRMB);
			this.action = () => 
			{
				Payment.Instance.AddItem(ItemIdEnum.JinBi, 65000);
				DataManager.Instance.SetSaveData ();
				if (action != null) {
					action ();
				}
			};
			break;
		case 3:
			textTitle.text = LanguageManager.instance.GetString ("钻石不足");
			FreeDiamond.SetActive(true);
			// A shortfall of 165 or less picks the pack granting 165 diamonds, anything larger the
			// 715 pack; a shortfall of 200 picks 715.
			if (num <= 165) {
				ItemId = ItemIdEnum.ZuanShi288;
				var itemMoney1 = Payment.Instance.GetPayConfigItem (ItemId, 1, DealPayReason.Buy, needCheck: false);
				textContent.text = string.Format (LanguageManager.instance.GetString ("钻石不足，是否花费{0}元购买165钻石？"), itemMoney1.priceInRMB);
				this.action = () => 
				{
					Payment.Instance.AddItem(ItemIdEnum.ZuanShi, 165);
					DataManager.Instance.SetSaveData ();
					if (action != null) {
						action ();
					}
				};
			} else {
				ItemId = ItemIdEnum.ZuanShi888;
				var itemMoney2 = Payment.Instance.GetPayConfigItem (ItemId, 1, DealPayReason.Buy, needCheck: false);
				textContent.text = string.Format (LanguageManager.instance.GetString ("钻石不足，是否花费{0}元购买715钻石？"), itemMoney2.priceInRMB);
				this.action = () => 
				{
					Payment.Instance.AddItem(ItemIdEnum.ZuanShi, 715);
					DataManager.Instance.SetSaveData ();
					if (action != null) {
						action ();
					}
				};
			}
			break;
		case 4:
			textTitle.text = LanguageManager.instance.GetString ("奥特水晶不足");
			// Costs 50 diamonds per crystal, so num 3 reads 150 diamonds for 3 crystals.
			textContent.text = string.Format (LanguageManager.instance.GetString ("奥特水晶不足，是否花费<color='orange'>{0}</color>钻石购买<color='orange'>{1}</color>奥特水晶？"), num * 50, num);
			FreeDiamond.SetActive(true);
			endAction = action;
			break;
		case 5:
			// Kind 5 needs a TempUse as the first extra argument. Without one it logs and returns
			// after Init(4), with action and endAction null and every Free marker hidden.
			if (_params.Length == 0 || !(_params[0] is TempUse)) {
				Debug.Log ("参数错误");
				return;
			}
			FreeFragment.SetActive(true);
			fragmentItemId = (_params [0] as TempUse).itemIdEnum;
			// No fragments held for a pet that is already owned leads to the one-click max level
			// offer.
			if (Payment.Instance.GetItem (fragmentItemId).Count <= 0 &&DataManager.Instance._savePets [(_params [0] as TempUse).curSelect].isHave) {
				textTitle.text = LanguageManager.instance.GetString ("碎片不足");
				textContent.text = LanguageManager.instance.GetString ("碎片不足，是否购买一键满级？");
				goumai15yuan.SetActive (true);
				textBtnBuy.text = LanguageManager.instance.GetString ("一键满级");
				ItemId = ItemIdEnum.YiJianManJi;
				// A Failed game state routes to PanelPetUpdate2, any other to the update panel
				// under PanelSelectPet; that panel must be open when the action runs.
				if (GameManager.Instance.gamestate == GameState.Failed) {
					this.action = () => 
					{
						GameObject gob = Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelPetUpdate2);
						gob.GetComponent<PanelPetUpdate2> ().OnClickLevelMax ();
					};
				} else {
					this.action = () => 
					{
						GameObject gob = Singleton<UIManager>.mInstance.GetUIObject (EnumUIType.PanelSelectPet);
						gob.GetComponent<PanelSelectPet> ().panelPetUpdate.OnClickLevelMax ();
					};
				}
			} else if (Payment.Instance.GetItem (ItemIdEnum.AoTeShuiJing).Count < num) {
				textTitle.text = LanguageManager.instance.GetString ("碎片不足");
				textContent.text = LanguageManager.instance.GetString ("碎片不足,碎片可在关卡中获得,也可直接购买此宠物");
				this.action = null;
				textBtnBuy.text = LanguageManager.instance.GetString ("确认");
			} else {
				textTitle.text = LanguageManager.instance.GetString ("碎片不足");
				// One crystal buys one fragment, so num fills both amounts.
				textContent.text = string.Format (LanguageManager.instance.GetString ("碎片不足，是否花费<color='orange'>{0}</color>奥特水晶兑换<color='orange'>{1}</color>{2}？"), num, num, GetName (fragmentItemId));
				this.action = () => 
				{
					Payment.Instance.UseItem (ItemIdEnum.AoTeShuiJing, num, fragmentItemId);
					Payment.Instance.AddItem(fragmentItemId, num);
					DataManager.Instance.SetSaveData ();
					if (action != null) {
						action ();
					}
				};
			}
			break;
		case 6:
			FreeDiamond.SetActive(true);
			textTitle.text = LanguageManager.instance.GetString ("友情提醒");
			textContent.text = LanguageManager.instance.GetString ("检测到您未安装4399游戏盒，是否立即前往安装并获取4399专属礼包，海量奖励等你来拿！");
			endAction = action;
			textBtnBuy.text = LanguageManager.instance.GetString ("确定");	
			break;
		}

		// When isShowSecondPopup is false, kinds 2 and 3 skip the dialog and go straight to
		// payment through CloseBuy.
		if (buyKind == 2 || buyKind == 3) {
			if (!DataManager.Instance.isShowSecondPopup) {
				CloseBuy ();
			}
		}
	}

	void CloseBuy()
	{
		OnClickBack ();
		// Closes first, then starts the purchase; action runs only on a Success result.
		Payment.Instance.StartBuyItem(ItemId, (payResult, num, payType) =>
			{
				if (payResult.code == PayResultCode.Success && action != null){
					action();
				}
			}, true);
	}

	string GetName(ItemIdEnum fragmentItemId)
	{
		// Fragment ids not listed return an empty string.
		string value = string.Empty;
		switch (fragmentItemId) {
		case ItemIdEnum.DianZiGeMoLaSuiPian:
			value = LanguageManager.instance.GetString ("电子哥莫拉碎片");
			break;
		case ItemIdEnum.ShengShouXiePaDunSuiPian:
			value = LanguageManager.instance.GetString ("圣兽谢帕顿碎片");
			break;
		case ItemIdEnum.JiFengBaLaiLuSuiPian:
			value = LanguageManager.instance.GetString ("海帕杰顿碎片");
			break;
		case ItemIdEnum.ShiZiXingJiaLuMuSuiPian:
			value = LanguageManager.instance.GetString ("十字星伽鲁姆碎片");
			break;
		}
		return value;
	}
}
