/*
 * Forwards clicks from the pet upgrade screen's seven buttons to PanelPetUpdate2. Start registers
 * one shared handler for each of them. OnButtonClick identifies the touched button by its
 * GameObject and calls the matching panel method; no button carries an index, so _params is never
 * read.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnControlPetUpdate2 : MonoBehaviour {
    public PanelPetUpdate2 panelPetUpdate2;

    public Button btnLevelUp, btnLevelMax, btnBuy, btnCompuse;
    /// <summary>
    /// selectLeft and slectRight both call ChangePet on the panel, passing true for left and false
    /// for right.
    /// </summary>
    public Button selectLeft;
    public Button slectRight;
    public Button exitBtn;


	// Use this for initialization
	void Start () {
        EventTriggerListener.Get(btnLevelUp.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnLevelMax.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBuy.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnCompuse.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(selectLeft.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(slectRight.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(exitBtn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        // The chain stops at the first match, so a click on one of these buttons leads to exactly
        // one panel call, and any other object leads to none.
        if (go == btnLevelUp.gameObject)
        {
            panelPetUpdate2.OnClickLevelUp();
        }
        else if (go == btnLevelMax.gameObject)
        {
            panelPetUpdate2.OnClickLevelMax();
        }
        else if (go == btnBuy.gameObject)
        {
            panelPetUpdate2.OnClickBuy();
        }
        else if (go == btnCompuse.gameObject)
        {
            panelPetUpdate2.OnClickPieceCompose();
        }
        else if (go == selectLeft.gameObject)
        {
            panelPetUpdate2.ChangePet(true);
        }
        else if (go == slectRight.gameObject)
        {
            panelPetUpdate2.ChangePet(false);
        }
        else if (go == exitBtn.gameObject)
        {
            panelPetUpdate2.OnClickBack();
        }
    }
}
