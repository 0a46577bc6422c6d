/*
 * Shows the player's diamond and coin counts from Payment. Lets the player load a level by index
 * or return to chapter selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelBossChallenge : MonoBehaviour {

    public Text textDiamond;
    public Text textCoin;

    void Start()
    {
        DataManager.Instance.GetPower();
        textDiamond.text = Payment.Instance.GetItem(ItemIdEnum.ZuanShi).Count.ToString();
        textCoin.text = Payment.Instance.GetItem(ItemIdEnum.JinBi).Count.ToString();
    }

    public void OnClickBack()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        UIManager.Instance.OpenUI(EnumUIType.PanelSelectChapter);
        UIManager.Instance.CloseUI(EnumUIType.PanelBossChallenge);
    }

    public void OnClickCharacter(int i)
    {
        // Loads the chosen level, then closes this panel.
        LevelManger.Instance.loadGameLevel(i);
        UIManager.Instance.CloseUI(EnumUIType.PanelBossChallenge);
        // Chapter selection is closed along with this panel.
        UIManager.Instance.CloseUI(EnumUIType.PanelSelectChapter);
    }
}
