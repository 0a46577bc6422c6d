/*
 * Closes the seven-day login panel and returns to the main panel with camera 0, either from its
 * back button or from the shared back-action list on UIManager, which it joins while enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using GMGSDK;

public class PanelSevenDayBack : MonoBehaviour {

    public static PanelSevenDayBack self;
    public Button btnBack;

    // Use this for initialization
    void Start () {
        self = this;
        EventTriggerListener.Get(btnBack.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }
    void OnEnable()
    {
        // Pushes a back handler onto the shared list; OnDisable pops the last entry, so the pair
        // stays balanced only while panels disable in reverse order of enabling.
        Singleton<UIManager>.mInstance.PanelAction.Add(delegate()
        {
            OnClickBack();
        });
    }
    public void OnButtonClick(GameObject go, object _args, params System.Object[] _params)
    {
        OnClickBack();
    }
    public void OnClickBack()
    {
        SoundManager.self.SetEffectAC(SoundManager.self.recieve);
        Singleton<UIManager>.mInstance.CloseUI(EnumUIType.PanelSevenLogin);
        Singleton<UIManager>.mInstance.OpenUI(EnumUIType.PanelMain);
        Canvas3DManager.Instance.ChangeCamera(0);
    }
    void OnDisable()
    {
        if (Singleton<UIManager>.mInstance.PanelAction.Count >= 1)
        {
            Singleton<UIManager>.mInstance.PanelAction.RemoveAt(Singleton<UIManager>.mInstance.PanelAction.Count - 1);
        }
    }
}
