/*
 * Wires the battle screen's buttons to GamePanel and drives the attack button's tap-versus-hold
 * behaviour. Start registers one shared handler for the buttons, attaching array positions to the
 * skill, buff and switch buttons. It also hides skill, pause and switch buttons according to saved
 * progress in DataManager. OnButtonClick matches the touched object against each button and
 * forwards the touch to the panel. OnClickButtonEnter, OnClickButtonUp and Update share
 * attackDownTime and isEnterAttack: a press starts an attack and records the time, Update keeps
 * calling SetAttack while the press lasts longer than 0.2 seconds, and a release after that point
 * clears Player.willAttack.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
/// <summary>
/// 战斗界面按钮控制
/// Battle-screen buttons; it also hides locked skills and repeats the attack while it is held.
/// </summary>
public class BtnControlGame : MonoBehaviour {
    public GamePanel gamePanel;

    public Button btnAutomatic;
    public Button[] btnSkill;
    public Button btnJump;
    public Button btnAttack;
    public Button btnKO;
    public Button btnPause;
    public Button btnPauseContinue;
    public Button btnPauseExit;
    public Button btnPauseClose;
    public Button btnExitGiveUp;
    public Button btnExitSure;
    public Button btnRevive;
    public Button btnQte;
    public Button[] btnSwitch;
    public Button[] btnBuff;
    public Button btnSky;
    public Button btnUpgrade;
    public Button btnReviveVideo;

    /// <summary>
    /// Unscaled time of the last attack press, so the 0.2 second hold threshold is unaffected by
    /// Time.timeScale.
    /// </summary>
    float attackDownTime;
    /// <summary>
    /// True between OnClickButtonEnter and OnClickButtonUp; Update repeats attacks only while it is
    /// set.
    /// </summary>
    bool isEnterAttack;

    // Use this for initialization
    void Start()
    {
        EventTriggerListener.Get(btnAutomatic.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnJump.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        // The attack, sky and buff buttons are registered for OnDown instead of OnClick, so they
        // react as soon as the touch starts.
        EventTriggerListener.Get(btnAttack.gameObject).SetEventHandle(EnumTouchEventType.OnDown, OnButtonClick);
        EventTriggerListener.Get(btnKO.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnPause.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnPauseExit.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnPauseClose.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnExitGiveUp.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnExitSure.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnRevive.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnQte.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnSky.gameObject).SetEventHandle(EnumTouchEventType.OnDown, OnButtonClick);
        EventTriggerListener.Get(btnUpgrade.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnReviveVideo.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);

        for (int i = 0; i < btnSkill.Length; i++)
            EventTriggerListener.Get(btnSkill[i].gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick, i);
        for (int i = 0; i < btnBuff.Length; i++)
            EventTriggerListener.Get(btnBuff[i].gameObject).SetEventHandle(EnumTouchEventType.OnDown, OnButtonClick, i);
        for (int i = 0; i < btnSwitch.Length; i++)
            EventTriggerListener.Get(btnSwitch[i].gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick, i);
        // Skill buttons are hidden by progress: index 0 while no chapter is passed, index 2 while
        // the current pet is not owned, and index 1 while the current character is below level 3.
        // btnSkill and btnSwitch therefore need at least three entries.
        if (DataManager.Instance.savePassChapterI < 0)
        {
            btnSkill[0].gameObject.SetActive(false);
        }
        if (!DataManager.Instance._savePets[DataManager.Instance.curPetI].isHave)
        {
            btnSkill[2].gameObject.SetActive(false);
        }
        if (DataManager.Instance._savePlayers[DataManager.Instance.curPlayerI].level < 3)
        {
            btnSkill[1].gameObject.SetActive(false);
        }
        // A negative selectChapterI hides the pause button and the third switch button.
        if (DataManager.Instance.selectChapterI < 0)
        {
            btnPause.gameObject.SetActive(false);
            btnSwitch[2].gameObject.SetActive(false);
        }
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        int i = _params.Length == 0 ? 0 : (int)_params[0];

        if (go == btnAutomatic.gameObject)
        {
            gamePanel.OnClickSwitchPad();           
        }
        else if (go == btnJump.gameObject)
        {
            gamePanel.OnClickJump();
        }
        else if (go == btnKO.gameObject)
        {
            gamePanel.OnClickKO();
        }
        else if (go == btnPause.gameObject)
        {
            gamePanel.OnClickPause();
        }
        else if (go == btnSwitch[i].gameObject)
        {
            gamePanel.OnClickSwitchRole();
        }
        else if (go == btnSkill[i].gameObject)
        {
            gamePanel.OnClickSkill(i);
        }
        else if (go == btnBuff[i].gameObject)
        {
            gamePanel.OnClickBuff(i);
        }
        else if (go == btnPauseExit.gameObject)
        {
            gamePanel.OnClickPauseExit();
        }
        else if (go == btnPauseClose.gameObject)
        {
            gamePanel.OnClickPauseContinue();
        }
        else if (go == btnExitGiveUp.gameObject)
        {
            gamePanel.OnClickExitGiveUp();
        }
        else if (go == btnExitSure.gameObject)
        {
            gamePanel.OnClickExitSure();
        }
        else if (go == btnRevive.gameObject)
        {
            gamePanel.OnClickRevive();
        }
        else if (go == btnQte.gameObject)
        {
            gamePanel.SetQte();
        }
        else if (go == btnSky.gameObject)
        {
            // The cast relies on the OnDown registration of btnSky delivering the pointer event as
            // _args.
            gamePanel.OnClickSky((PointerEventData)_args);
        }
        else if (go == btnUpgrade.gameObject)
        {
            gamePanel.OnClickUpgrade();
        }
        else if (go == btnReviveVideo.gameObject)
        {
            gamePanel.ReviveVideo();
        }
    }
    
    /// <summary>
    /// Attack press: the press time is recorded so Update and OnClickButtonUp can tell a tap from a hold.
    /// </summary>
    public void OnClickButtonEnter()
    {
        isEnterAttack = true;
        if(Player.Instance)
        Player.Instance.QuickClick();        
        // Recorded after QuickClick and before SetAttack; OnClickButtonUp and Update measure the
        // hold from this moment.
        attackDownTime = Time.unscaledTime;
        Player.Instance.SetAttack();

        if (!DataManager.Instance.isPassStartCG)
        DataManager.Instance.SetEndTeach();

        // Each tutorial flag is set at most once. The first press while the player is bitten (or
        // bound, below) sets the flag, ends the teaching step and saves, and later presses skip
        // the block because the flag is already true.
        if (!DataManager.Instance.isBeBite && Player.Instance.stateType == PlayerStateType.BeBitten)
        {
            DataManager.Instance.isBeBite = true;
            DataManager.Instance.SetEndTeach();
            DataManager.Instance.SetSaveData();
        }
        if (!DataManager.Instance.isBeSwallow && Player.Instance.stateType == PlayerStateType.Bind)
        {
            DataManager.Instance.isBeSwallow = true;
            DataManager.Instance.SetEndTeach();
            DataManager.Instance.SetSaveData();
        }
    }

    public void OnClickButtonUp()
    {
        isEnterAttack = false;
        // Only a hold longer than 0.2 s clears willAttack; for a press at 10.00 s released at
        // 10.15 s the difference is 0.15, so willAttack is left as SetAttack set it.
        if (Time.unscaledTime - attackDownTime > 0.2f)
        {
            Player.Instance.willAttack = false;
        }
    }

    private void Update()
    {
        if (isEnterAttack)
        {
            // While the button is held, every frame after the first 0.2 s calls SetAttack again,
            // so attacks continue; for a press at 10.00 s, frames from about 10.21 s onward repeat
            // the attack.
            if(Time.unscaledTime - attackDownTime > 0.2f)
            {
                if (Player.Instance)
                Player.Instance.SetAttack();
            }
        }
    }

    public Button[] btnEnlarge;
    public void Enlarge(int i)
    {
        // Only x and y grow to 1.2; ReturnSizeAll sets every btnEnlarge button back to 1,
        // whichever one was enlarged.
        btnEnlarge[i].transform.localScale = new Vector3(1.2f, 1.2f, 1);
    }

    public void ReturnSizeAll()
    {
        foreach (var item in btnEnlarge)
        {
            item.transform.localScale = new Vector3(1, 1, 1);
        }
    }
}
