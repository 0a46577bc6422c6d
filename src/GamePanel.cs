using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Battle panel: control pads, pause and exit dialogs, the revive view on death, hero/pet switching,
/// zone hints and the control tutorials. Registers itself as UIManager.panelGame.
/// </summary>
public class GamePanel : MonoBehaviour
{
    // 0 the forward pad, 1 the cross pad.
    public GameObject[] controlPad;
    public Transform tfRevive;
    public GameObject objAllUI;
    public GameObject objPause;
    public GameObject objExit;
    // One hint per TriggerTeachEnum value.
    public GameObject[] objTeach;
    public TeachStep tutorialForward;
    public TeachStep tutorialCorss;

    // A new player's first death teaches the hero upgrade and then revives for free.
    [NonSerialized]
    public bool isCanSetDeadTeach;

    const int reviveDiamond = 50;
    int teachI = -1;

    void Awake()
    {
        UIManager.Instance.panelGame = this;
    }

    void Start()
    {
        ShowPad();
        tfRevive.gameObject.SetActive(false);
        objPause.SetActive(false);
        objExit.SetActive(false);
    }

    void OnEnable()
    {
        UIManager.Instance.PanelAction.Add(() => { OnClickPause(); });
    }

    void OnDisable()
    {
        if (UIManager.Instance.PanelAction.Count >= 1)
        {
            UIManager.Instance.PanelAction.RemoveAt(UIManager.Instance.PanelAction.Count - 1);
        }
    }

    void ShowPad()
    {
        bool isCross = DataManager.Instance.controlKind == 2;
        controlPad[0].SetActive(!isCross);
        controlPad[1].SetActive(isCross);
    }

    public void OnClickSwitchPad()
    {
        DataManager.Instance.controlKind = DataManager.Instance.controlKind == 2 ? 1 : 2;
        DataManager.Instance.SetSaveData();
        ShowPad();
    }

    public void HideAllUI(bool isHide)
    {
        objAllUI.SetActive(!isHide);
    }

    public void OnClickJump()
    {
        EndTeach(TriggerTeachEnum.Jump);
        if (Player.Instance)
        {
            Player.Instance.SetJump();
        }
    }

    public void OnClickSkill(int i)
    {
        EndTeach(TriggerTeachEnum.Skill);
        if (Player.Instance)
        {
            Player.Instance.SetSkill(i);
        }
    }

    public void OnClickBuff(int i)
    {
        if (Player.Instance)
        {
            Player.Instance.SetBuff(i);
        }
    }

    public void OnClickSky(PointerEventData data)
    {
        if (Player.Instance)
        {
            Player.Instance.SetSky();
        }
    }

    public void OnClickKO()
    {
        EndTeach(TriggerTeachEnum.KO);
        if (SceneManager.Instance)
        {
            SceneManager.Instance.setFatalSkill();
        }
    }

    public void SetQte()
    {
        if (SceneManager.Instance)
        {
            SceneManager.Instance.SetQte();
        }
    }

    public void OnClickSwitchRole()
    {
        if (!DataManager.Instance._savePets[DataManager.Instance.curPetI].isHave)
        {
            return;
        }
        EndTeach(TriggerTeachEnum.SwitchRole);
        SetChangePlayer(!LevelManger.Instance.CurIsUsePet);
    }

    /// <summary>
    /// Puts the pet (true) or the hero (false) in control.
    /// </summary>
    public void SetChangePlayer(bool isPet)
    {
        if (SceneManager.Instance && LevelManger.Instance.CurIsUsePet != isPet)
        {
            SceneManager.Instance.ChangePlayerOrPet();
        }
    }

    /// <summary>
    /// Shows the hint of a tutorial zone and holds the game until its button is tapped.
    /// </summary>
    public void SetTeach(TriggerTeachEnum teach)
    {
        teachI = (int)teach;
        objTeach[teachI].SetActive(true);
        TimeScale.SetPause(true);
    }

    void EndTeach(TriggerTeachEnum teach)
    {
        if (teachI != (int)teach)
        {
            return;
        }
        objTeach[teachI].SetActive(false);
        teachI = -1;
        TimeScale.SetPause(false);
    }

    public void OnClickPause()
    {
        // The back key stands for the pause button, which hides with the battle UI under a story.
        if (!objAllUI.activeSelf)
        {
            return;
        }
        objPause.SetActive(true);
        TimeScale.SetPause(true);
    }

    public void OnClickPauseContinue()
    {
        objPause.SetActive(false);
        objExit.SetActive(false);
        TimeScale.SetPause(false);
    }

    public void OnClickPauseExit()
    {
        objExit.SetActive(true);
    }

    /// <summary>
    /// Leaves the level for the hero screen through the "Clear" scene; the panel is hidden while
    /// the load runs on it.
    /// </summary>
    public void OnClickExitSure()
    {
        TimeScale.SetPause(false);
        transform.localScale = Vector3.zero;
        StartCoroutine(BackToSelect());
    }

    IEnumerator BackToSelect()
    {
        UIManager.Instance.OpenUI(EnumUIType.PanelLoading);
        ResourcePool.Instance.SetHideAll();
        DataManager.Instance.UIPool.SetHideAll();
        yield return StartCoroutine(UIManager.Instance.GetUIObject(EnumUIType.PanelLoading).GetComponent<PanelLoading>().StartLoadScene("Clear"));
        UIManager.Instance.CloseUI(EnumUIType.PanelLoading);
        // Closed before the hero screen opens, so that its OnDisable drops its own back action, not the hero screen's;
        // the rest of this step still runs.
        UIManager.Instance.CloseUI(EnumUIType.GamePanel);
        UIManager.Instance.OpenUI(EnumUIType.PanelSelectAoteman);
        SoundManager.self.SetPlayBgAC(SoundManager.self.bg_miracal);
    }

    /// <summary>
    /// Death: the game holds on the revive view (revive for diamonds or a video, upgrade, or give up).
    /// </summary>
    public void Dead()
    {
        TimeScale.SetPause(true);
        tfRevive.gameObject.SetActive(true);
        isCanSetDeadTeach = DataManager.Instance.isNoDead;
    }

    void Revive()
    {
        tfRevive.gameObject.SetActive(false);
        if (Player.Instance)
        {
            Player.Instance.AddHp(1f);
        }
        TimeScale.SetPause(false);
    }

    /// <summary>
    /// Revive for diamonds; when short, the shortage pop-up sells the rest and the revive follows.
    /// </summary>
    public void OnClickRevive()
    {
        Action pay = () =>
        {
            if (Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count >= reviveDiamond)
            {
                Payment.Instance.UseItem(ItemIdEnum.ZuanShi, reviveDiamond, ItemIdEnum.ZuanShi);
                DataManager.Instance.SetSaveData();
                Revive();
            }
        };
        int have = Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count;
        if (have < reviveDiamond)
        {
            UIManager.Instance.OpenUI(EnumUIType.PanelTanChu);
            UIManager.Instance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>().InitBuy(3, reviveDiamond - have, pay);
        }
        else
        {
            pay();
        }
    }

    public void ReviveVideo()
    {
        DataManager.Instance.OnVideoGiftPackgeClick(-6, transform, Revive);
    }

    /// <summary>
    /// End of the first-death tutorial: a free revive, and the tutorial is not offered again.
    /// </summary>
    public void SetFreeRevive()
    {
        isCanSetDeadTeach = false;
        DataManager.Instance.isNoDead = false;
        DataManager.Instance.SetSaveData();
        Revive();
    }

    /// <summary>
    /// Opens the in-game hero upgrade; closing it calls Dead again (or SetFreeRevive in the tutorial).
    /// </summary>
    public void OnClickUpgrade()
    {
        tfRevive.gameObject.SetActive(false);
        UIManager.Instance.OpenUI(EnumUIType.PanelAotemanUpdate2);
    }

    public void OnClickExitGiveUp()
    {
        tfRevive.gameObject.SetActive(false);
        UIManager.Instance.OpenUI(EnumUIType.PanelFailure);
    }
}
