/*
 * Queues floating text tips and releases them one at a time, spawning each from a pool under this
 * panel. ShowWordTips appends to the queue and activates the panel. Update spawns the head of the
 * queue once Tool.time reaches showWordTm, then calls CheckHide. Each spawned tip is tracked in
 * specialAniList until its animation callback or a hide pass recycles it. The panel deactivates
 * itself whenever that list is empty.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class PanelShowTips : MonoBehaviour
{
    public RectTransform rectTrans;
    public GameObject showWordTips; //漂浮信息

    List<GameObject> specialAniList = new List<GameObject>(); //屏幕展示的动画
    List<string> words = new List<string>();    //漂浮信息

    float showWordTm;   //下次刷新时间
    public float showWordCD = 0.2f; //刷新时间间隔

    void Update()
    {
        //管理 待产生的漂浮信息
        if (words.Count > 0 && Tool.time >= showWordTm)
        {
            // Spacing example: with showWordCD 0.2 and a spawn at time 5.0, the next queued tip
            // may spawn at 5.2, so a burst of three words spreads over 0.4.
            showWordTm = showWordCD + Tool.time;
            SpawnWordTips(words[0]);
            words.RemoveAt(0);
        }

        CheckHide();
    }

    private void OnDisable()
    {
        // Any deactivation, including the one CheckHide triggers when no tip is on screen,
        // discards queued words and zeroes the timer, so the next word shows on the first Update
        // after re-enabling.
        showWordTm = 0;
        words.Clear();
    }

    /// <summary>
    /// 展示漂浮信息
    /// </summary>
    /// <param name="word"></param>
    public void ShowWordTips(string word)
    {
        if (!gameObject.activeSelf)
            gameObject.SetActive(true);
        words.Add(word);
    }

    /// <summary>
    /// 产生漂浮信息
    /// </summary>
    /// <param name="word"></param>
    void SpawnWordTips(string word)
    {
        var go = DataManager.Instance.UIPool.SetSpawn(showWordTips, Vector3.zero, Quaternion.identity, transform, true);
        // The tip takes rectTrans's anchored x and y, with z forced to 0.
        go.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(rectTrans.anchoredPosition3D.x, rectTrans.anchoredPosition3D.y, 0);

        specialAniList.Add(go);
        gameObject.SetActive(true);

        go.GetComponent<ShowWordTips>().ShowWordTip(word, () =>
        {
            specialAniList.Remove(go);
            Pool.SetRecycleOrDestroy(go);
        });
    }

    /// <summary>
    /// 检测展示隐藏
    /// </summary>
    void CheckHide()
    {
        for (int i = specialAniList.Count - 1; i >= 0; i--)
        {
            var now = specialAniList[i];
            // Tips under an inactive parent are recycled here without waiting for their animation
            // callback, and are dropped from the list at the same time.
            if (!now.transform.parent.gameObject.activeSelf)
            {
                specialAniList.Remove(now);
                Pool.SetRecycleOrDestroy(now);
                continue;
            }
        }
        if (specialAniList.Count <= 0)
        {
            gameObject.SetActive(false);
        }
    }

    //隐藏
    public void HideAll()
    {
        // Every tracked tip is removed and recycled, so the count check that follows deactivates
        // the panel.
        for (int i = specialAniList.Count - 1; i >= 0; i--)
        {
            var now = specialAniList[i];
            specialAniList.Remove(now);
            Pool.SetRecycleOrDestroy(now);
        }
        if (specialAniList.Count <= 0)
        {
            gameObject.SetActive(false);
        }
    }
}
