/*
 * Switches between three groups of transforms according to month-gift state and DataManager flags,
 * and redraws whenever a DataManager delegate fires. OnEnable subscribes Refresh to monthDel,
 * monthDelForGold or monthDelForDiamond, chosen by isUnregister and isForGold. OnDisable
 * unsubscribes from the one the same flags select, so those flags must not change while the
 * component is enabled. Refresh first hides every group, then shows at most one.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ShowBtUIControl : MonoBehaviour
{
    public Transform[] StrictUITfs;
    public Transform[] EasyUITfs;
    public Transform[] Month_UITF; //春节好礼图

    public float money;
    bool isKuanSong;

    public bool isForBag;
    public bool isUnregister;

    /// <summary>
    /// The attribute names isUnregister as its controlling bool; in code, isForGold is read only
    /// when isUnregister is true.
    /// </summary>
    [VisibilityWithBool("isUnregister",true)]
    public bool isForGold;

    void OnEnable()
    {
        if (!isUnregister)
        {
            DataManager.Instance.monthDel += Refresh;
        }
        else
        {
            if (isForGold)
            {
                DataManager.Instance.monthDelForGold += Refresh;
            }
            else
            {
                DataManager.Instance.monthDelForDiamond += Refresh;
            }
        }
        Refresh();
    }
    void OnDisable()
    {
        if (!isUnregister)
        {
            DataManager.Instance.monthDel -= Refresh;
        }
        else
        {
            if (isForGold) DataManager.Instance.monthDelForGold -= Refresh;
            else DataManager.Instance.monthDelForDiamond -= Refresh;
        }
    }

    void HideTransform()
    {
        for (int i = 0; i < StrictUITfs.Length; i++)
        {
            if (StrictUITfs[i])
                StrictUITfs[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < EasyUITfs.Length; i++)
        {
            if (EasyUITfs[i])
                EasyUITfs[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < Month_UITF.Length; i++)
        {
            if (Month_UITF[i])
                Month_UITF[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 刷新
    /// </summary>
    public void Refresh()
    {
        HideTransform();

        // The month group takes precedence and ends the refresh. It needs an unbought month gift,
        // a true IsNeedShowMonthGiftUI result for money, and isHideMonth off.
        if (LMonthGiftManager.GetHasMonthGift() && !LMonthGiftManager.GetIsMonthGiftHasBuy() && LPayment.Instance.IsNeedShowMonthGiftUI(money) && !DataManager.Instance.isHideMonth)
        {
            for (int i = 0; i < Month_UITF.Length; i++)
            {
                if (Month_UITF[i])
                    Month_UITF[i].gameObject.SetActive(true);
            }
            return;
        }
        isKuanSong = DataManager.Instance.ShowBtUI;
        // For bag controls, a special user gets the strict group even when ShowBtUI is on.
        if (isForBag && isKuanSong)
        {
            if (DataManager.Instance.IsSpecialUser) isKuanSong = false;
        }
        if (!isKuanSong)
        {
            for (int i = 0; i < StrictUITfs.Length; i++)
            {
                if (StrictUITfs[i])
                    StrictUITfs[i].gameObject.SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < EasyUITfs.Length; i++)
            {
                if (EasyUITfs[i])
                    EasyUITfs[i].gameObject.SetActive(true);
            }
        }

    }

}
