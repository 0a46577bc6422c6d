using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A panel that only closes itself, from its button or from the back action. Each such panel is a subclass named like its
/// EnumUIType value (and prefab), which is what it closes.
/// </summary>
public abstract class PanelClose : MonoBehaviour
{
    public Button btnClose;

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

    void OnClickBack()
    {
        UIManager.Instance.CloseUI((EnumUIType)Enum.Parse(typeof(EnumUIType), GetType().Name));
    }
}
