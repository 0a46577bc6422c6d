/*
 * Routes the screen's start, previous, next and back buttons and its pet cards to
 * PanelParadiseLost. Start registers one handler for all of them and gives each card its array
 * position. OnButtonClick forwards card clicks to the panel with that index.
 */
using UnityEngine.UI;
using UnityEngine;


public class BtnControlParadiseLost : MonoBehaviour {
    public PanelParadiseLost panelParadiseLost;

    public Button btnStart;
    public Button btnBefore;
    public Button btnNext;
    public Button btnBack;
    public Button[] btnPetCard;

    void Start () {
        EventTriggerListener.Get(btnStart.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBefore.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnNext.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBack.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

        for (int i = 0; i < btnPetCard.Length; i++)
        {
            EventTriggerListener.Get(btnPetCard[i].gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick, i);
        }
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        // Non-card buttons carry no index, so i is 0 for them; their own branches match before the
        // card test is reached.
        int i = _params.Length == 0 ? 0 : (int)_params[0];

        if (go == btnStart.gameObject)
        {
            panelParadiseLost.OnClickStart();
        }
        else if (go == btnBefore.gameObject)
        {
            panelParadiseLost.OnClickBefore();
        }
        else if (go == btnNext.gameObject)
        {
            panelParadiseLost.OnClickNext();
        }
        else if (go == btnBack.gameObject)
        {
            panelParadiseLost.OnClickBack();
        }
        else if (go == btnPetCard[i].gameObject)
        {
            panelParadiseLost.OnClickCard(i);
        }
    }
}
