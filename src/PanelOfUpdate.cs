using UnityEngine;
using UnityEngine.UI;
using LSDK;

/// <summary>
/// Upgrade panel for the hero at DataManager.Instance.curPlayerI. heroData holds that hero's config
/// row for its current level. Only UpdateDisplay sets it, so every cost check reads the row that
/// was last shown.
/// </summary>
public class PanelOfUpdate : MonoBehaviour
{
	public Prosperity prosperity ;
	public Button btnBack ;
	public Button btnLevelUp ;
	public Button btnLevelMax ;
	public GameObject objMax ;
	public Image imgProtrait ;
	public Sprite[] spProtrait ;
	public Image imgKuang ;
	public Sprite[] spKuang ;
	public Image imgSabc ;
	public Sprite[] spSab ;
	public Text textName ;
	public Text textLevel ;

	public UpdateRole[] player ;
	
	public GameObject gObjCoin ;
	public GameObject gObjCrystal ;
	public GameObject gObjDiamond ;
	public Text textCoin ;
	public Text textCryStal ;
	public Text textDiamond ;
	public Text textLevelUp ;

	private Hero_Data heroData ;

	public TeachStep upgrade;
    public TipInfo tipInfoMax;
    
	private void Start()
	{
		EventTriggerListener.Get(btnBack.gameObject).SetEventHandle(EnumTouchEventType.OnClick,OnButtonClick);
		EventTriggerListener.Get(btnLevelUp.gameObject).SetEventHandle(EnumTouchEventType.OnClick,OnButtonClick);
		EventTriggerListener.Get(btnLevelMax.gameObject).SetEventHandle(EnumTouchEventType.OnClick,OnButtonClick);

        if (DataManager.Instance.curPlayerI == 0)
        {
            imgSabc.sprite = spSab[1];
        }
        else
        {
            imgSabc.sprite = spSab[2];
        }

        for(int i =0; i < player.Length;i++)
        {
			// Only the current hero's model stays active. player needs an entry for every hero
			// index, or the next line throws.
			player[i].gameObject.SetActive(DataManager.Instance.curPlayerI == i);
        }

		player[DataManager.Instance.curPlayerI].SetAnima("OnlyIdle");

		// This is the same condition as the check in OnClickLevelUp that ends the tutorial step,
		// so a step started here is closed by the first level-up taken at level 1 or below.
		if(Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.GamePanel)&&Singleton<UIManager>.mInstance.panelGame.isCanSetDeadTeach && DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level <= 1)
		{
            DataManager.Instance.SetStartTeach(upgrade);

        }

           // This must run before any click handler, because LevelUp reads heroData without
           // setting it.
           UpdateDisplay();
		
		
	}



	void OnEnable()
	{
        // Pushes this panel's back action. OnDisable pops whatever entry is last, so panels have
        // to be disabled in the reverse order they were enabled.
        Singleton<UIManager>.mInstance.PanelAction.Add(delegate ()
        {
            this.OnClickBack();
        });
	}
	void OnDisable() 
	{
        if (Singleton<UIManager>.mInstance.PanelAction.Count >= 1)
        {
            Singleton<UIManager>.mInstance.PanelAction.RemoveAt(Singleton<UIManager>.mInstance.PanelAction.Count - 1);
        }
    }

	private void OnButtonClick(GameObject go, object _args, params object[] _params)
	{
		if(go == btnBack.gameObject)
		{
			OnClickBack();
		}
		else if(go == btnLevelUp.gameObject)
		{
			OnClickLevelUp() ;
		}
		else if(go == btnLevelMax.gameObject)
		{
			OnClickLevelMax() ;
		}
	}

	/// <summary>
	/// An unowned hero opens the purchase panel instead of levelling. The page log is written in
	/// both cases.
	/// </summary>
	public void OnClickLevelUp()
	{
        if (!DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].isHave)
        {
            RoleBuy();
        }
        else
        {
            if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.GamePanel) != null && Singleton<UIManager>.mInstance.panelGame.isCanSetDeadTeach && DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level <= 1)
            {
                DataManager.Instance.SetEndTeach();
            }
            SoundManager.self.SetEffectAC(SoundManager.self.upgrade);
            LevelUp(1);
        }

        Logment.Instance.SetPageLog(false, "角色升级界面", "升级按钮", Singleton<UIManager>.mInstance.beforePanelName);
    }

    /// <summary>
    /// popupsLeft counts how many top-up prompts may still open. OnClickLevelUp passes 1, and retryLevelUp
    /// retries with 0, so after one top-up the costs are checked again but a second shortfall shows
    /// no prompt. Saving, power and the display refresh run whenever the hero is below levelLimit,
    /// even in branches that spend nothing.
    /// </summary>
    private void LevelUp(int popupsLeft)
    {
        System.Action retryLevelUp = delegate ()
        {
            popupsLeft--;
            LevelUp(popupsLeft);
        };

        var forItemID = DataManager.Instance.GetPlayerItemId(DataManager.Instance.curPlayerI);
        // At levelLimit nothing is spent and only the display refreshes.
        if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level < heroData.levelLimit)
        {
            // A row with a crystal cost goes through StageUp, which raises stageI as well as
            // level. When crystals and coins are enough, both are spent.
            if (heroData.costCrystal > 0)
            {
                if (Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing).Count < heroData.costCrystal)//水晶不够
                {
                    //进阶时的水晶不足
                    if (popupsLeft != 0)
                    {

                        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
                        var tanChu1 = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>();
                        System.Action buyCrystals = delegate()
                        {
                            // Each missing crystal is covered at 50 ZuanShi. Example: costCrystal
                            // 10 with 4 held needs (10 - 4) * 50 = 300.
                            if(Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count >= (heroData.costCrystal - Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing).Count) * 50)
                            {
                                Payment.Instance.UseItem(ItemIdEnum.ZuanShi,(heroData.costCrystal - Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing).Count) * 50,forItemID);
                                // Every crystal held is spent, because the ZuanShi payment covers
                                // the rest.
                                Payment.Instance.UseItem(ItemIdEnum.AoTeShuiJing,Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing).Count,forItemID);
                                StageUp(heroData,forItemID);
                            }else
                            {
                                System.Action retryBuyCrystals = delegate()
                                {
                                    // Checked again after the top-up prompt, because buying may
                                    // not raise the balance enough.
                                    if(((heroData.costCrystal - Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing).Count) * 50) <= Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count)
                                    {
                                        Payment.Instance.UseItem(ItemIdEnum.ZuanShi,(heroData.costCrystal - Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing).Count) * 50,forItemID);
                                        Payment.Instance.UseItem(ItemIdEnum.AoTeShuiJing,Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing).Count,forItemID);
                                        StageUp(heroData,forItemID);
                                    }
                                };

	                            Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
	                            var tanChu2 = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>();
                                // Offers only the ZuanShi still missing. With 300 needed and 120
                                // held, it asks for 180.
                                tanChu2.InitBuy(3,(heroData.costCrystal - Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing).Count) * 50 - Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count,retryBuyCrystals);

                            }

                        };
                        tanChu1.InitBuy(4,heroData.costCrystal - Payment.Instance.GetItem(ItemIdEnum.AoTeShuiJing).Count,buyCrystals);
                    }
                }
                else if(Payment.Instance.GetItem(ItemIdEnum.JinBi).Count < heroData.costCoin)//水晶够，金币不够
                {
                    // When crystals suffice but coins do not, the callback spends both directly
                    // once the top-up completes, instead of rechecking through LevelUp.
                    if (popupsLeft != 0)
                    {
                        System.Action buyMoney = delegate ()
                        {
                            Payment.Instance.UseItem(ItemIdEnum.AoTeShuiJing,heroData.costCrystal,forItemID);
                            Payment.Instance.UseItem(ItemIdEnum.JinBi,heroData.costCoin,forItemID);
                            StageUp(heroData,forItemID);
                        };

	                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
	                    var tanChu = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>();
                        tanChu.InitBuy(2,heroData.costCoin - Payment.Instance.GetItem(ItemIdEnum.JinBi).Count,buyMoney);
                    }
                }
				else
				{
					Payment.Instance.UseItem(ItemIdEnum.AoTeShuiJing,heroData.costCrystal,forItemID);
					Payment.Instance.UseItem(ItemIdEnum.JinBi,heroData.costCoin,forItemID);
					StageUp(heroData,forItemID);
				}
            }else if(Payment.Instance.GetItem(ItemIdEnum.JinBi).Count < heroData.costCoin)//金币不足
            {
                if (popupsLeft != 0)
                {
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
                    var tanChu = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>();
                    // retryLevelUp reruns the whole check with popupsLeft at 0 after the top-up.
                    tanChu.InitBuy(2, heroData.costCoin - Payment.Instance.GetItem(ItemIdEnum.JinBi).Count, retryLevelUp);
                }
            }
            else if(Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count < heroData.costDaimond)//钻石不足
            {
                if (popupsLeft != 0)
                {
                    Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelTanChu);
                    var tanChu = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>();
                    tanChu.InitBuy(3, heroData.costDaimond - Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count, retryLevelUp);
                }
            }else//可以升级
            {
                // Ordinary level: level rises by one and stageI is unchanged. The coin, diamond
                // and crystal amounts from the row are all spent.
                DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level++;
                Payment.Instance.UseItem(ItemIdEnum.JinBi,heroData.costCoin,forItemID);
                Payment.Instance.UseItem(ItemIdEnum.ZuanShi,heroData.costDaimond,forItemID);
                Payment.Instance.UseItem(ItemIdEnum.AoTeShuiJing,heroData.costCrystal,forItemID);
                UIStart.instance.WaitTips(transform);
            }

			DataManager.Instance.SetSaveData();
            DataManager.Instance.GetPower();
        }

        prosperity.isInLevelUp = true;

		// This also runs right after a prompt opens. Level has not changed then, so heroData keeps
		// the row the prompt callbacks read when they fire.
		UpdateDisplay() ;

    }

    /// <summary>
    /// Instant max is bought through StartBuyItem. All changes happen in the callback, and only on
    /// PayResultCode.Success.
    /// </summary>
    public void OnClickLevelMax()
    {
        if (!DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].isHave)
        {
            RoleBuy();
        }
        else
        {
		if(DataManager.Instance.isNoDead)
		{
			DataManager.Instance.HideFinger();
		}

        Payment.Instance.StartBuyItem(ItemIdEnum.YiJianManJi, delegate (PayResult payResult, int num, int payType)
        {
            if (payResult.code == PayResultCode.Success)
            {
                SoundManager.self.SetEffectAC(SoundManager.self.upgrade);
                if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level < ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit)
                {
                    // The stage before maxing, handed to MaxStar as its starting point.
                    var startStage = DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].stageI;

                    // Level must be set before the next line, so that stars are read from the
                    // row at levelLimit rather than from the starting level.
                    DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit;
                    DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].stageI = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].stars;
                    DataManager.Instance.SetSaveData();
                    DataManager.Instance.GetPower();

                    // The buttons are hidden at once rather than after the MaxStar animation,
                    // so they cannot be tapped while it plays.
                    btnLevelUp.gameObject.SetActive(false);
                    btnLevelMax.gameObject.SetActive(false);
                    objMax.SetActive(true);

                    PanelAotemanUpdate.beforeAtmI = DataManager.Instance.curPlayerI;
                    StartCoroutine(prosperity.MaxStar(startStage, () =>
                    {
                        UpdateDisplay();
                    }));
                }
                else
                {
                    // The hero was already at levelLimit when the purchase completed, so only
                    // the display is refreshed.
                    UpdateDisplay();
                }
            }
        }, true);
        }
		
        Logment.Instance.SetPageLog(false, "角色升级界面", "一键满级", Singleton<UIManager>.mInstance.beforePanelName);
    }

	/// <summary>
	/// Unpauses, then takes exactly one follow-up, in this order. First choice: refresh the failure
	/// panel and restore its scale to 1. Otherwise grant the free revive during the tutorial.
	/// Otherwise call Dead when the revive prompt is not showing.
	/// </summary>
	public void OnClickBack()
	{

		SoundManager.self.SetEffectAC(SoundManager.self.exit);
		TimeScale.SetPause(false);
            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelAotemanUpdate2);
		if(Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelFailure))
		{
			Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelFailure).GetComponent<PanelFailure>().UpdateDisplay();
			Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelFailure).transform.localScale = new Vector3(1,1,1);
		}else if(Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.GamePanel)!= null && Singleton<UIManager>.mInstance.panelGame.isCanSetDeadTeach)
		{
			Singleton<UIManager>.mInstance.panelGame.SetFreeRevive();
		}else if(Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.GamePanel)!= null && Singleton<UIManager>.mInstance.panelGame.tfRevive.gameObject.activeSelf == false)
		{

			Singleton<UIManager>.mInstance.panelGame.Dead();
		}

		

	}

    public void RoleBuy()
    {
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelIsBuy);
        var pib = Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelIsBuy).GetComponent<PanelIsBuy>();
        pib.SetBuy(1, DataManager.Instance.curPlayerI, delegate ()
        {
            UpdateDisplay();
        }, true,PanelType.PanelSelectAoteman);

    }

	private  void UpdateDisplay()
	{
		 // roleConfigData is indexed by hero, then by level. Each hero's table
		 // therefore needs a row for every level from 0 up to levelLimit.
		 heroData = ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level] ;

		if(DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level ==  ConfigData.Instance().roleConfigData[DataManager.Instance.curPlayerI][DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level].levelLimit)
		{
			btnLevelUp.gameObject.SetActive(false);
            btnLevelMax.gameObject.SetActive(false);
            objMax.SetActive(true);
		}else
		{
            btnLevelUp.gameObject.SetActive(true);
            btnLevelMax.gameObject.SetActive(true);
            objMax.SetActive(false);
			// Only one currency is shown, with priority crystal, then diamond, then coin, even
			// when a row sets several costs. LevelUp still checks coin and diamond together on
			// rows without a crystal cost.
			if(heroData.costCrystal > 0)
			{
				gObjCoin.SetActive(false);
				gObjCrystal.SetActive(true);
				gObjDiamond.SetActive(false);
				textLevelUp.text = LanguageManager.instance.GetString("进 阶");
				textCryStal.text =heroData.costCrystal.ToString();

			}else if(heroData.costDaimond > 0)
			{
				gObjCoin.SetActive(false);
				gObjCrystal.SetActive(false);
				gObjDiamond.SetActive(true);
				textLevelUp.text = LanguageManager.instance.GetString("升 级");
				textDiamond.text = heroData.costDaimond.ToString();

			}else
			{
				gObjCoin.SetActive(true);
				gObjCrystal.SetActive(false);
				gObjDiamond.SetActive(false);
				textLevelUp.text = LanguageManager.instance.GetString("升 级");
				// A coin cost of zero or below shows the localized free label.
				if(heroData.costCoin <= 0)
				{
					textCoin.text = LanguageManager.instance.GetString("免费");

				}else
				{
					textCoin.text = heroData.costCoin.ToString();
				}

			}
		}
		// Strips both the raw key and its localized text, whichever of the two appears in the
		// name.
		textName.text = heroData.name.Replace("奥特曼",string.Empty).Replace(LanguageManager.instance.GetString("奥特曼"),string.Empty);
		textLevel.text = string.Format(LanguageManager.instance.GetString("等级")+":{0}",DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level);
		prosperity.UpdataProsperity();
		imgProtrait.sprite = spProtrait[DataManager.Instance.curPlayerI];
        imgKuang.sprite = spKuang[DataManager.Instance.curPlayerI];

        // Keeps the skill panel in step when it is open.
        if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelSkill) != null)
        {
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelSkill).GetComponent<PanelSkill>().UpdateShow();
        }




	}

    /// <summary>
    /// Used for crystal rows: stage and level both rise by one. Data is saved before PanelGetNew
    /// opens, and the display refresh waits for that popup's callback.
    /// </summary>
    private void StageUp(Hero_Data hero_Data,ItemIdEnum forItemID)
    {
        DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].stageI++;

        DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level++;
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelGetNew);
        DataManager.Instance.SetSaveData();
        Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelGetNew).GetComponent<PanelGetNew>().Init(1, delegate ()
        {
            UpdateDisplay();
        });
    }

	
}
