using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows what the player just got: a hero (sort 1), pet (2) or weapon (3), or a list of rewards.
/// Closing runs the callback given to Init.
/// </summary>
public class PanelGetNew : MonoBehaviour
{
    public Button btnClose;
    public Text textTitle;
    public Text textName;
    // 0 the reward list, 1 hero, 2 pet, 3 weapon.
    public GameObject[] objSort;
    public Item[] items;

    Action callback;

    void Start()
    {
        EventTriggerListener.Get(btnClose.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    void OnEnable()
    {
        UIManager.Instance.PanelAction.Add(() => { OnClickClose(); });
    }

    void OnDisable()
    {
        if (UIManager.Instance.PanelAction.Count >= 1)
        {
            UIManager.Instance.PanelAction.RemoveAt(UIManager.Instance.PanelAction.Count - 1);
        }
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == btnClose.gameObject)
        {
            OnClickClose();
        }
    }

    /// <summary>
    /// kind: 0 advanced (a new stage or a one-tap max on its own screen), 1 newly owned, 2 maxed.
    /// index: the hero, pet or weapon shown; below 0 the current one.
    /// </summary>
    public void Init(int sort, Action callback = null, int kind = 0, int index = -1)
    {
        this.callback = callback;
        ShowSort(sort);
        string[] titles = { "进阶成功", "恭喜获得", "满级成功" };
        textTitle.text = LanguageManager.instance.GetString(titles[kind]);
        DataManager dm = DataManager.Instance;
        if (sort == 1)
        {
            int playerI = index < 0 ? dm.curPlayerI : index;
            textName.text = string.Format("{0}", ConfigData.Instance().roleConfigData[playerI][dm._savePlayers[playerI].level].name);
        }
        else if (sort == 2)
        {
            int petI = index < 0 ? dm.curPetI : index;
            textName.text = string.Format("{0}", ConfigData.Instance().petConfigData[petI][dm._savePets[petI].petLevel].name);
        }
        else
        {
            int weaponI = index < 0 ? dm._savePlayers[dm.curPlayerI].weaponI : index;
            var weapon = dm._savePlayers[dm.curPlayerI].saveWeapons[weaponI];
            textName.text = string.Format("{0}", ConfigData.Instance().equipConfigData[dm.curPlayerI * 3 + weaponI][weapon.weaponStageI][weapon.weaponLevel].name);
        }
    }

    public void InitGetNewObj(itemGet[] rewards)
    {
        callback = null;
        ShowSort(0);
        textTitle.text = LanguageManager.instance.GetString("恭喜获得");
        textName.text = string.Empty;
        for (int i = 0; i < items.Length; i++)
        {
            items[i].gameObject.SetActive(i < rewards.Length);
            if (i < rewards.Length)
            {
                items[i].SetInit(rewards[i].itemEnum, rewards[i].cnt);
            }
        }
    }

    void ShowSort(int sort)
    {
        for (int i = 0; i < objSort.Length; i++)
        {
            objSort[i].SetActive(i == sort);
        }
    }

    void OnClickClose()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.exit);
        UIManager.Instance.CloseUI(EnumUIType.PanelGetNew);
        if (callback != null)
        {
            callback();
        }
    }
}
