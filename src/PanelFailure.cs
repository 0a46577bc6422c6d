/*
 * Drives the level-failed screen. Start routes all six buttons to one OnButtonClick, which tells
 * them apart by comparing the sender with each button's GameObject. The upgrade buttons shrink
 * this panel to zero scale instead of closing it, so it can still be found through
 * UIManager.GetUIObject; PanelPetUpdate2 later refreshes its power text and sets the scale back to
 * one. The entry pushed onto UIManager.PanelAction in OnEnable makes the shared back action run
 * OnClickBack.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level-failed screen: power, buttons to upgrade hero, pet, weapon or skills (this panel shrinks to
/// zero while they are open; they restore it), retry the level or leave it.
/// </summary>
public class PanelFailure : MonoBehaviour
{
    public Button btnHero;
    public Button btnPet;
    public Button btnWeapon;
    public Button btnSkill;
    public Button btnAgain;
    public Button btnBack;
    public Text textPower;

    void Start()
    {
        foreach (Button btn in new Button[] { btnHero, btnPet, btnWeapon, btnSkill, btnAgain, btnBack })
        {
            EventTriggerListener.Get(btn.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        }
        // Start runs once per component, so the failed state is set when the panel first shows,
        // not on every re-enable.
        GameManager.Instance.gamestate = GameState.Failed;
        UpdateDisplay();
    }

    void OnEnable()
    {
        UIManager.Instance.PanelAction.Add(() => { OnClickBack(); });
    }

    void OnDisable()
    {
        // Removes the last entry, which need not be this panel's own, so back actions stay matched
        // only when panels close in the reverse order they opened.
        if (UIManager.Instance.PanelAction.Count >= 1)
        {
            UIManager.Instance.PanelAction.RemoveAt(UIManager.Instance.PanelAction.Count - 1);
        }
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == btnHero.gameObject)
        {
            OpenUpgrade(EnumUIType.PanelAotemanUpdate2);
        }
        else if (go == btnPet.gameObject)
        {
            OpenUpgrade(EnumUIType.PanelPetUpdate2);
        }
        else if (go == btnWeapon.gameObject)
        {
            // The weapon models need the select camera; PanelWeapon hides it again on close.
            SelectManager.self.cameraTf.gameObject.SetActive(true);
            OpenUpgrade(EnumUIType.PanelWeapon);
        }
        else if (go == btnSkill.gameObject)
        {
            OpenUpgrade(EnumUIType.PanelSkill);
        }
        else if (go == btnAgain.gameObject)
        {
            OnClickAgain();
        }
        else if (go == btnBack.gameObject)
        {
            OnClickBack();
        }
    }

    public void UpdateDisplay()
    {
        DataManager.Instance.GetPower();
        textPower.text = DataManager.fighterPower[DataManager.Instance.curPlayerI].ToString();
    }

    void OpenUpgrade(EnumUIType type)
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        transform.localScale = Vector3.zero;
        UIManager.Instance.OpenUI(type);
    }

    /// <summary>
    /// Same energy rule as starting a level from the chapter goal.
    /// </summary>
    void OnClickAgain()
    {
        // updateEnargy(-1) is evaluated first, so it runs on every tap. Only when it returns false
        // and IsApply is off does the pop-up open with kind 3, and then the level is not reloaded.
        if (!EnargyManager.self.updateEnargy(-1) && !Singleton<Version>.mInstance.IsApply)
        {
            UIManager.Instance.OpenUI(EnumUIType.PanelTanChu);
            UIManager.Instance.GetUIObject(EnumUIType.PanelTanChu).GetComponent<PanelTanChu>().Init(3);
            return;
        }
        TimeScale.SetPause(false);
        UIManager.Instance.CloseUI(EnumUIType.PanelFailure);
        UIManager.Instance.CloseUI(EnumUIType.GamePanel);
        LevelManger.Instance.loadGameLevel(DataManager.Instance.selectChapterI);
    }

    void OnClickBack()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        UIManager.Instance.CloseUI(EnumUIType.PanelFailure);
        UIManager.Instance.panelGame.OnClickExitSure();
    }
}
