using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PanelPassCG : MonoBehaviour
{
    public Button btnPassCG;
    private void Start()
    {
        EventTriggerListener.Get(btnPassCG.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        // Closes a loading panel that is still open from the scene load that led here.
        if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelLoading))
        {
            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelLoading);
        }
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        if (go == btnPassCG.gameObject)
        {
            OnClickPassCG();
        }
    }

    public void OnClickPassCG()
    {
        // This only asks the cinema manager to quit. The return to hero selection happens in
        // PassCG.
        LevelManger.Instance.cinemaMgrPlaying.QuitCG();
    }

    public void PassCG()
    {

        StartCoroutine(StartGoBackCapter());
    }

    IEnumerator StartGoBackCapter()
    {
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelLoading);
        DataManager.Instance.UIPool.SetHideAll();//UI节点
        // The load runs as a coroutine on this object and is awaited, so this panel must stay
        // active until loading completes.
        var LoadCoroutine = StartCoroutine(Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelLoading).GetComponent<PanelLoading>().StartLoadScene("Clear"));
        yield return LoadCoroutine;

        if (Singleton<UIManager>.mInstance.GetUIObject(EnumUIType.PanelLoading))
        {
            Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelLoading);
        }


        // No yield follows, so the remaining lines still run even if closing this panel
        // deactivates the object running the coroutine.
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelPassCG);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelSelectAoteman);
        SoundManager.self.SetPlayBgAC(SoundManager.self.bg_miracal);

        
    }
}
