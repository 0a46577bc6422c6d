using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Describes a gift package under its title; closes from its button or the back key.
/// </summary>
public class PackageDsc : MonoBehaviour
{
    public Button btnClose;
    public Text textTitle;

    void Start()
    {
        EventTriggerListener.Get(btnClose.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    void OnEnable()
    {
        UIManager.Instance.PanelAction.Add(() => { OnClickBack(); });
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
            OnClickBack();
        }
    }

    public void Init(string title)
    {
        textTitle.text = title;
    }

    void OnClickBack()
    {
        UIManager.Instance.CloseUI(EnumUIType.PackageDsc);
    }
}
