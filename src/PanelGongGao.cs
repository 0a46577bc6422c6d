/*
 * A notice popup that closes itself through `UIManager`, either from its close button or from the
 * back action it pushes onto `PanelAction` while enabled and pops when disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelGongGao : MonoBehaviour
{
    public Button btnClose;

    // Start is called before the first frame update
    void Start()
    {
        EventTriggerListener.Get(btnClose.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    private void OnButtonClick(GameObject go, object _args, params object[] _params)
    {

        if (go == btnClose.gameObject)
        {
            OnClickBack();
        }
    }

    //打开弹窗的时候
    private void OnEnable()
    {
        // Pushed on enable and popped as the last entry on disable, so it relies on last-in,
        // first-out order.
        UIManager.mInstance.PanelAction.Add(() =>
        {
            OnClickBack();
        });
    }

    //关闭弹窗的时候
    private void OnDisable()
    {
        if (UIManager.mInstance.PanelAction.Count >= 1)
        {
            UIManager.mInstance.PanelAction.RemoveAt(UIManager.mInstance.PanelAction.Count - 1);
        }
    }

    private void OnClickBack()
    {
        UIManager.mInstance.CloseUI(EnumUIType.PanelGongGao);
    }
}
