/*
 * Shows a seven-day login reward track and grants one reward per claim. Progress lives on
 * GameManager: saveGetLoginRewardNum counts claimed rewards (0–7), saveGetLoginRewardDay holds the
 * day-of-year of the last claim, and a curRewardDayNum that differs from the count marks a pending
 * reward. A claim saves the new state, redraws, highlights the claimed slot and closes to the main
 * panel after half a second. When there is nothing to claim, the button closes through
 * PanelSevenDayBack.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GMGSDK;

public class PanelSevenLogin : MonoBehaviour {

	public static PanelSevenLogin self;
	public Button btnRecieve;
	public Image[] imgDay;
	public Image[] imgDay2;
	public Text[] textDayNum;
	public Image[] imgItem;
	public Sprite[] spItem;
	public Image[] imgTick;
	public Text[] textItemNum;
	public Image[] imgBlue;
	public Image[] imgYellow;
	public Text btnReceiveText;
	public Transform btnLight;
	public Image[] btnReceive;
	public Sprite[] btnReceiveSprite;
	public Animator[] aniBox;
	public Text textSevenName;
	public Transform sevenDayGou;
	public Transform sevenDayLight;
	public GameObject[] goGleame;
	public GameObject[] goEffectLight;

	[Serializable]
	public class RewardDatas{
		public ItemIdEnum itemType;
		public int rewardNums;
	}

	/// <summary>
	/// Indexed by the claimed count: BtnReceive reads entries 0–6, so seven are needed.
	/// </summary>
	public RewardDatas[] rewardDatas;
	/// <summary>
	/// UpdateDisplay sets this true when a reward is pending, and only BtnReceive clears it, so a
	/// refresh never resets it.
	/// </summary>
	private bool isNoReceive;

	// Use this for initialization
	void Awake () {
		EventTriggerListener.Get(btnRecieve.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
		self = this;

	}
	void OnEnable(){
		UpdateDisplay();
	}
	public void OnButtonClick(GameObject go, object _args, params System.Object[] _params){
		BtnReceive();
	}

	public void BtnReceive()
    {
        // Nothing can be claimed once seven rewards are taken or a claim was already made on
        // today's day-of-year; a count of zero skips the day check.
        if (GameManager.Instance.saveGetLoginRewardNum >= 7 || (GameManager.Instance.saveGetLoginRewardDay == DateTime.Now.DayOfYear && GameManager.Instance.saveGetLoginRewardNum != 0))
        {
            PanelSevenDayBack.self.OnClickBack();
            return;
        }

        // The count is the index of the next reward: with two claimed, rewardDatas[2] is granted
        // and the count becomes 3.
        DataManager.Instance.AddGameItem(rewardDatas[GameManager.Instance.saveGetLoginRewardNum].itemType, rewardDatas[GameManager.Instance.saveGetLoginRewardNum].rewardNums);
        if (GameManager.Instance.saveGetLoginRewardNum == 6)
        {
            sevenDayLight.gameObject.SetActive(true);
        }
        GameManager.Instance.saveGetLoginRewardNum++;
        GameManager.Instance.saveGetLoginRewardDay = DateTime.Now.DayOfYear;
        // Matching curRewardDayNum to the count makes UpdateDisplay see nothing pending.
        GameManager.Instance.curRewardDayNum = GameManager.Instance.saveGetLoginRewardNum;
        DataManager.Instance.SetSaveData();
        GameManager.Instance.saveSevenLoginData();
        isNoReceive = false;
        UpdateDisplay();
        StartCoroutine(OpenMainCoroutine());
        // After the increment, count - 1 is the slot just claimed; the seventh claim skips these
        // per-slot effects.
        if(GameManager.Instance.saveGetLoginRewardNum < 7){
        	Gleame(GameManager.Instance.saveGetLoginRewardNum - 1);
        	goEffectLight[GameManager.Instance.saveGetLoginRewardNum - 1].SetActive(false);
        }

	}
	private void Gleame(int i){
		goGleame[i].SetActive(true);
	}
    public void UpdateDisplay()
    {
        // Only six day tiles are labelled and greyed here; day seven is marked by sevenDayGou once
        // the count reaches 7.
        for (int i = 0; i < 6; i++)
        {
            textDayNum[i].text = string.Format(LanguageManager.instance.GetString("第{0}天"), i + 1);
            if (i < GameManager.Instance.saveGetLoginRewardNum)
            {
                imgDay[i].color = Color.gray;
                imgDay2[i].color = Color.gray;
            }
        }
		for (int i = 0; i < 7; i++)
        {
            // Slot curRewardDayNum - 1 is the pending one. Index 6 breaks in both branches and
            // only sets the flag when pending, so the per-slot arrays need six entries.
            if (GameManager.Instance.curRewardDayNum != GameManager.Instance.saveGetLoginRewardNum && i == GameManager.Instance.curRewardDayNum - 1)
            {
                isNoReceive = true;
                if (i == 6) break;
                imgYellow[i].gameObject.SetActive(true);
                goEffectLight[i].gameObject.SetActive(true);
            	textItemNum[i].text = string.Format("x{0}", rewardDatas[i].rewardNums);
            }
            else
            {
				if (i == 6) break;
                textItemNum[i].text = string.Format("x{0}", rewardDatas[i].rewardNums);
                imgYellow[i].gameObject.SetActive(false);
                if (i < GameManager.Instance.saveGetLoginRewardNum)
                {
                    imgBlue[i].color = Color.gray;
                    imgYellow[i].color = Color.gray;
                }
            }
            imgItem[i].overrideSprite = spItem[i];
            if (i < GameManager.Instance.saveGetLoginRewardNum)
            {
                imgTick[i].gameObject.SetActive(true);
                imgItem[i].color = Color.gray;
            }
       	}

        // The flag picks sprite 0 with the light and box animations, or sprite 1 without them.
        if (isNoReceive)
        {
            for(int i = 0;i< aniBox.Length;i++){
                aniBox[i].enabled = true;
            }
            for (int i = 0; i < btnReceive.Length; i++)
            {
                btnReceive[i].sprite = btnReceiveSprite[0];
            }
            btnReceiveText.text = LanguageManager.instance.GetString("领取");
            btnLight.gameObject.SetActive(true);
        }
        else
        {
            for(int i = 0;i< aniBox.Length;i++){
                aniBox[i].enabled = false;
            }
            for (int i = 0; i < btnReceive.Length; i++)
            {
                btnReceive[i].sprite = btnReceiveSprite[1];
            }
            btnReceiveText.text = LanguageManager.instance.GetString("已领取");
            btnLight.gameObject.SetActive(false);
        }
        if(GameManager.Instance.saveGetLoginRewardNum == 7)
        {
            sevenDayGou.gameObject.SetActive(true);
        }
    }
    private IEnumerator OpenMainCoroutine(){
    	// WaitForSeconds uses scaled time, so a paused time scale delays the close.
    	yield return new WaitForSeconds(0.5f);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSevenLogin);
    	Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelMain);
        Canvas3DManager.Instance.ChangeCamera(0);

    }
}
