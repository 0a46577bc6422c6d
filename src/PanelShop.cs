/*
 * Runs a three-tab shop panel. Switching tabs sets currentIndex and redraws: the chosen tab's
 * marker and content are shown and the other two hidden, the shop items in the third grid are
 * refreshed, and all grids scroll back to x = 0. While enabled, the panel hides the pet preview,
 * stops speech and registers a back action on UIManager; OnDisable undoes these. Closing also
 * tells several other open panels to redraw.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using GMGSDK;

public class PanelShop : MonoBehaviour {

	public Button[] btnMenu;
    public GameObject[] menuSelect;
    public GameObject[] SellKind;
    public Button btnClose;

	public RectTransform[] rectGrid;
	public int currentIndex;
    private bool isNeedSetTime;

	// Use this for initialization
	void Start () {
		for (var i = 0; i < btnMenu.Length; i++)
        {
          
            // Each menu button passes its index as the first extra parameter, which OnButtonClick
            // reads back.
            EventTriggerListener.Get(btnMenu[i].gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick, i);

        }
        EventTriggerListener.Get(btnClose.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
	}
	void OnEnable(){
        if(SelectManager.self != null && Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelSelectPet)!=null)
        {
            SelectManager.self.ClosePet();
        }
        SoundManager.self.SetStopSpeakAC();
        Singleton<UIManager>.mInstance.PanelAction.Add(delegate()
        {
            OnClickClose();
        });
	}
	private void OnButtonClick(GameObject go, object _args, params System.Object[] _params)
    {
        // The close button is registered without parameters, so it must be tested before
        // _params[0] is read.
        if (go == btnClose.gameObject)
        {
            OnClickClose();
            return;
        }
        int i = (int)_params[0];
        if (go == btnMenu[i].gameObject)
        {
            OnClickMenu(i);
            return;
        }
    }
    public void OnClickMenu(int index)
    {
        currentIndex = index;
        menuSelect[index].SetActive(true);
        // The modulo pair names the two other tabs, so exactly three tabs are assumed: index 2
        // hides tabs 0 and 1.
        menuSelect[(index+1)%3].SetActive(false);
        menuSelect[(index + 2) % 3].SetActive(false);

        SellKind[index].SetActive(true);
        SellKind[(index + 1) % 3].SetActive(false);
        SellKind[(index + 2) % 3].SetActive(false);
        
        UpdateDisplay();

    }
    public void OnClickClose()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelShop);
        // Each of these panels that GetUIObject reports as open is told to redraw; the others are
        // skipped.
        if(Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelSelectAoteman)!=null)
        {
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelSelectAoteman).GetComponent<PanelSelectAoteman>().UpdateDisplay();
        }
        if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelSelectPet) != null)
        {
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelSelectPet).GetComponent<PanelSelectPet>().UpdateDisplay();
        }
        if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelWeapon) != null)
        {
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelWeapon).GetComponent<PanelWeapon>().UpdateDisplay();
        }
        if(Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelSkill)!=null)
        {
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelSkill).GetComponent<PanelSkill>().UpdateShow();
        }
        if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelHoly) != null)
        {
            Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelHoly).GetComponent<PanelHoly>().UpdateDisPlay();
        }

    }

	public void UpdateDisplay(){
        menuSelect[currentIndex].SetActive(true);
        menuSelect[(currentIndex + 1) % 3].SetActive(false);
        menuSelect[(currentIndex + 2) % 3].SetActive(false);

        SellKind[currentIndex].SetActive(true);
        SellKind[(currentIndex + 1) % 3].SetActive(false);
        SellKind[(currentIndex + 2) % 3].SetActive(false);


        // Only the children of the third grid are refreshed, and each child there must carry a
        // ShopItem.
        for (int i = 0; i < rectGrid[2].childCount; i++)
        {
            rectGrid[2].GetChild(i).GetComponent<ShopItem>().UpdateDisplay();
        }
        // Resets each grid's horizontal position to 0, so a tab always opens scrolled to its
        // start.
        Tool.SetLocalPositionX(rectGrid[0], 0);
        Tool.SetLocalPositionX(rectGrid[1], 0);
        Tool.SetLocalPositionX(rectGrid[2], 0);
    }
    void OnDisable()
    {
        if (SelectManager.self != null && Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelSelectPet) != null)
        {
            SelectManager.self.ShowPet();
        }
        if (Singleton<UIManager>.mInstance.PanelAction.Count >= 1)
        {
            Singleton<UIManager>.mInstance.PanelAction.RemoveAt(Singleton<UIManager>.mInstance.PanelAction.Count - 1);
        }
        // Undoes a pause set through SetTime(true), so the game is not left paused after the shop
        // closes.
        if (isNeedSetTime)
        {
            SetTime(false);
        }
    }
    public void SetTime(bool pause)
    {
        // Remembers whether this panel paused time, so OnDisable can unpause it.
        isNeedSetTime = pause;
        TimeScale.SetPause(pause);
    }
}
