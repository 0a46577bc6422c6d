/*
 * Lets the player choose a control layout, forward or cross, stored in
 * DataManager.Instance.controlKind as 1 or 2. Start routes clicks on both toggles and both buttons
 * through one handler that dispatches on the clicked object. Confirming enables the matching
 * control pad in the game panel, saves, and closes. While savePassChapterI is 0 or below, closing
 * also starts the tutorial for the chosen layout.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelChangeMode : MonoBehaviour {
    public Toggle togForward, togCross;
    public Button btnSure;
    public Button btnExit;

    void Start()
    {
        EventTriggerListener.Get(togForward.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(togCross.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnSure.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnExit.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        // Any value other than 2, including 0, preselects forward.
        if (DataManager.Instance.controlKind == 2)
        {
            togCross.isOn = true;
        }
        else
        {
            togForward.isOn = true;
        }
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }


    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == togForward.gameObject)
        {
            OnClickForward();
        }
        else if (go == togCross.gameObject)
        {
            OnClickCross();
        }
        else if (go == btnSure.gameObject)
        {
            OnClickSure();
        }
        else if (go == btnExit.gameObject)
        {
            OnClickExit();
        }
    }

    public void OnClickForward()
    {
        togForward.isOn = true;
    }

    public void OnClickCross()
    {
        togCross.isOn = true;
    }

    public void OnClickSure()
    {
        // Forward is checked first. If neither toggle is on, only saving and closing run.
        if (togForward.isOn)
        {
            UIManager.Instance.panelGame.controlPad[0].SetActive(true);
            UIManager.Instance.panelGame.controlPad[1].SetActive(false);
            DataManager.Instance.controlKind = 1;
        }
        else if (togCross.isOn)
        {
            UIManager.Instance.panelGame.controlPad[0].SetActive(false);
            UIManager.Instance.panelGame.controlPad[1].SetActive(true);
            DataManager.Instance.controlKind = 2;
        }
        DataManager.Instance.SetSaveData();
        OnClickExit();
    }

    public void OnClickExit()
    {
        UIManager.Instance.CloseUI(EnumUIType.PanelChangeMode);
        // The tutorial starts only when the GamePanel UI object exists.
        if (DataManager.Instance.savePassChapterI <= 0)
        {
            GameObject gamePanelObject = UIManager.Instance.GetUIObject(EnumUIType.GamePanel);
            if (gamePanelObject != null)
            {
                GamePanel gamePanel = gamePanelObject.GetComponent<GamePanel>();
                // A kind of 0 gets the forward tutorial, the same as 1.
                if (DataManager.Instance.controlKind == 0 || DataManager.Instance.controlKind == 1)
                {
                    DataManager.Instance.SetStartTeach(gamePanel.tutorialForward);
                }
                else if (DataManager.Instance.controlKind == 2)
                {
                    DataManager.Instance.SetStartTeach(gamePanel.tutorialCorss);
                }
            }
        }
    }
}
