/*
 * Persistent object holding the UI camera, spawning pooled tip popups and handling the Home and
 * Escape keys. Home opens a screen advertisement in any state; Escape runs the last entry of
 * UIManager's PanelAction list, but only when no loading or tutorial panel is open, mobile back is
 * not blocked and LPayment reports it can pay.
 */
using UnityEngine;

public class UIStart : MonoBehaviour
{

    public static UIStart instance;
    public Camera UICamera;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(this.gameObject);
    }

    public void WaitTips(Transform father, int kind = 0)
    {
        WaitTipsShow(father, kind);
    }
    public void WaitTipsShow(Transform father, int kind)
    {
        // The tip spawns at father's world position; UiTips.Init then reparents it and chooses its
        // sprite by kind.
        DataManager.Instance.UIPool.SetSpawn(DataManager.Instance.upTips, father.position, Quaternion.identity, null, true).GetComponent<UiTips>().Init(father, kind);
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Home))
        {
            DataManager.Instance.OpenScreenAdvertisement(0);
        }
        if (UIManager.mInstance.GetUIObject(EnumUIType.PanelLoading) != null || UIManager.mInstance.GetUIObject(EnumUIType.PanelTutorial) != null || DataManager.Instance.isStopEnterMobileBack || !LPayment.Instance.IsCanPay)
        {
            return;
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (UIManager.mInstance.PanelAction.Count > 0)
            {
                // The last entry is the most recently added action; the list itself is not changed
                // here.
                UIManager.mInstance.PanelAction[UIManager.mInstance.PanelAction.Count - 1]();
            }
        }
    }
}
