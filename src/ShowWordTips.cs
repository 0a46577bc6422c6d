/*
 * Plays one floating tip. ShowWordTip sets the text, resets opacity and stores the end action;
 * wordAni then raises the tip, fades it and deactivates it before invoking that action.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShowWordTips : MonoBehaviour
{
    public RectTransform thisTF;

    public Text wordTip;

    Action endAction;

    public void ShowWordTip(string tip, Action action)
    {
        gameObject.SetActive(true);
        // Net movement: the tip drops 100 here, then rises 400 in wordAni, so it finishes 300
        // above where it was placed.
        thisTF.anchoredPosition3D = new Vector3(thisTF.anchoredPosition3D.x, thisTF.anchoredPosition3D.y - 100, thisTF.anchoredPosition3D.z);
        wordTip.text = tip;
        endAction = action;
        transform.GetComponent<CanvasGroup>().alpha = 1f;
        StartCoroutine(wordAni());
    }

    IEnumerator wordAni()
    {
        thisTF.DOAnchorPos3D(thisTF.anchoredPosition3D + new Vector3(0, 400, 0), 1f);
        yield return StartCoroutine(DataManager.Instance.GameDelayTime(1f));
        transform.GetComponent<CanvasGroup>().alpha = 1f;
        while (transform.GetComponent<CanvasGroup>().alpha > 0f)
        {
            // At 0.05 per frame, the fade from 1 takes about 20 frames to reach 0.
            transform.GetComponent<CanvasGroup>().alpha -= 0.05f;
            yield return null;
        }
        yield return StartCoroutine(DataManager.Instance.GameDelayTime(0.3f));
        thisTF.gameObject.SetActive(false);
        if(endAction != null)
        {
            endAction();
        }
    }
}
