/*
 * Shows an owned or locked marker for each of the first five hallows, read from DataManager's
 * saved hallows. On back, it reopens the select screen that matches SelectManager's current page.
 * objHave and objLock must each hold at least five entries, because the loop indexes them
 * directly.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hallows screen: marks which of the five hallows are owned; back returns to the hero or pet screen.
/// </summary>
public class PanelHoly : MonoBehaviour
{
    public Button btnBack;
    public GameObject[] objHave;
    public GameObject[] objLock;

    void Start()
    {
        EventTriggerListener.Get(btnBack.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        UpdateDisPlay();
    }

    void OnEnable()
    {
        UIManager.Instance.PanelAction.Add(() => { OnClickBack(); });
    }

    void OnDisable()
    {
        // Pops the last back action and leaves an empty list alone.
        if (UIManager.Instance.PanelAction.Count >= 1)
        {
            UIManager.Instance.PanelAction.RemoveAt(UIManager.Instance.PanelAction.Count - 1);
        }
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == btnBack.gameObject)
        {
            OnClickBack();
        }
    }

    public void UpdateDisPlay()
    {
        for (int i = 0; i < 5; i++)
        {
            objHave[i].SetActive(DataManager.Instance._saveHallows[i].isHave);
            objLock[i].SetActive(!DataManager.Instance._saveHallows[i].isHave);
        }
    }

    void OnClickBack()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        UIManager.Instance.CloseUI(EnumUIType.PanelHoly);
        // When nowPage matches neither branch, the panel closes and no screen is reopened.
        if (SelectManager.self.nowPage == 1)
        {
            UIManager.Instance.OpenUI(EnumUIType.PanelSelectAoteman);
        }
        else if (SelectManager.self.nowPage == (int)DataManager.NowPage.Skill)
        {
            UIManager.Instance.OpenUI(EnumUIType.PanelSelectPet);
        }
    }
}
