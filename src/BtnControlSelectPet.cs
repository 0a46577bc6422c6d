/*
 * Forwards clicks on the pet-select screen's buttons to PanelSelectPet or, for btnLevelUp2 and
 * btnLevelMax, to PanelPetUpdate. Start binds all 22 controls to the single OnButtonClick handler.
 * That handler ignores the event arguments and finds the sender by comparing it with each button
 * field in turn. Unlike the character-select controller, binding happens in Start rather than
 * OnEnable, and no animation flag blocks any button.
 */
using UnityEngine;
using UnityEngine.UI;

public class BtnControlSelectPet : MonoBehaviour
{
    public PanelSelectPet panelSelectPet;
    public PanelPetUpdate panelPetUpdate;
    public Button btnStart;
    public Button btnBefore;
    public Button btnNext;
    public Button btnBack;
    public Button btnLevelUp;
    public Button btnIsMax;
    public Button btnPieceCompose;
    public Button btnBuy;
    public Button btnVip;
    public Button btnDraw;
    public Button btnAchievement;
    public Button btnSkill;
    public Button btnHoly;
    public Button btnWeapon;
    public Button btnBefore2;
    public Button btnNext2;
    public Button btnBuy2;
    public Button btnPieceCompose2;
    public Button btnLevelUp2;
    public Button btnLevelMax;
    public Button btnLevel_Max;
    public GameObject gObjLeftDown;
    public Button btnAppointVideo;

    /// <summary>
    /// Start runs once per component lifetime, so the bindings are made a single time; disabling
    /// and re-enabling the object does not repeat them.
    /// </summary>
    void Start()
    {
        EventTriggerListener.Get(btnStart.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBefore.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnNext.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBack.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnLevelUp.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnIsMax.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnPieceCompose.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBuy.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnVip.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnDraw.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnAchievement.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnSkill.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnHoly.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnWeapon.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBefore2.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnNext2.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnBuy2.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnPieceCompose2.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnLevelUp2.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnLevelMax.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnLevel_Max.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
        EventTriggerListener.Get(btnAppointVideo.gameObject).SetEventHandle(EnumTouchEventType.OnClick, OnButtonClick);
    }

    void OnButtonClick(GameObject go, object _args, params object[] _params)
    {
        // Branches compare by GameObject identity and the first match wins, so each field should
        // reference a distinct object.
        if (go == btnStart.gameObject)
        {
            panelSelectPet.OnClickStart();
        }
        else if (go == btnBefore.gameObject)
        {
            panelSelectPet.OnClickBefore();
        }
        else if (go == btnNext.gameObject)
        {
            panelSelectPet.OnClickNext();
        }
        else if (go == btnBack.gameObject)
        {
            panelSelectPet.OnClickBack();
        }
        else if (go == btnLevelUp.gameObject)
        {
            panelSelectPet.OnClickLevelUp();
        }
        else if (go == btnIsMax.gameObject)
        {
            // btnIsMax reuses OnClickLevelUp, the same call as btnLevelUp.
            panelSelectPet.OnClickLevelUp();
        }
        else if (go == btnPieceCompose.gameObject)
        {
            panelSelectPet.OnClickPieceCompose();
        }
        else if (go == btnBuy.gameObject)
        {
            panelSelectPet.OnClickBuy();
        }
        else if (go == btnVip.gameObject)
        {
            panelSelectPet.OnclickVip();
        }
        else if (go == btnDraw.gameObject)
        {
            panelSelectPet.OnclickDraw();
        }
        else if (go == btnAchievement.gameObject)
        {
            panelSelectPet.OnClickAchievement();
        }
        else if (go == btnSkill.gameObject)
        {
            panelSelectPet.OnClickSkill();
        }
        else if (go == btnHoly.gameObject)
        {
            panelSelectPet.OnclickHoly();
        }
        else if (go == btnWeapon.gameObject)
        {
            panelSelectPet.OnClickWeapon();
        }
        else if (go == btnBefore2.gameObject)
        {
            // The second set of before, next, buy and piece-compose buttons reuses the calls of
            // the first set, so either set performs the same panel action.
            panelSelectPet.OnClickBefore();
        }
        else if (go == btnNext2.gameObject)
        {
            panelSelectPet.OnClickNext();
        }
        else if (go == btnBuy2.gameObject)
        {
            panelSelectPet.OnClickBuy();
        }
        else if (go == btnPieceCompose2.gameObject)
        {
            panelSelectPet.OnClickPieceCompose();
        }
        else if (go == btnLevelUp2.gameObject)
        {
            // btnLevelUp2 and btnLevelMax are the only branches that go to panelPetUpdate.
            panelPetUpdate.OnClickLevelUp();
        }
        else if (go == btnLevelMax.gameObject)
        {
            panelPetUpdate.OnClickLevelMax();
        }
        else if (go == btnLevel_Max.gameObject)
        {
            // btnLevel_Max stays on the select panel and calls its OnClickLevelMax, unlike
            // btnLevelMax, which goes to the upgrade panel.
            panelSelectPet.OnClickLevelMax();
        }
        else if (go == btnAppointVideo.gameObject)
        {
            panelSelectPet.onClickAppoint();
        }
    }
}
