/*
 * Gives each listed panel canvas and the renderers under it sorting orders that stack in array
 * order, and lets other code move renderers onto a panel's layer. Panel i gets canvas order 2*i
 * and its renderers 2*i+1; for example index 2 gives canvas 4 and renderers 5, above panel 1's
 * renderers at 3.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIDepth : MonoBehaviour {

    public static UIDepth self;

    public RectTransform[] panelRTFs;
    public  Dictionary<RectTransform, int> panelRenderOrderDic = new Dictionary<RectTransform, int>();

    void Awake()
    {
        self = this;
    }

    void Start()
    {
        for (int i = 0; i < panelRTFs.Length; i++)
        {
            // Each entry needs a Canvas component, since its sortingOrder is set below.
            Canvas canvas = panelRTFs[i].GetComponent<Canvas>();

            // The raycaster is added only when missing so the canvas can receive UI clicks.
            if (panelRTFs[i].GetComponent<UnityEngine.UI.GraphicRaycaster>() == null)
            {
                panelRTFs[i].gameObject.AddComponent<UnityEngine.UI.GraphicRaycaster>();
            }
            canvas.sortingOrder = 2 * i;
            Renderer[] renders = panelRTFs[i].GetComponentsInChildren<Renderer>(true);
            int depth = 2 * i + 1;
            for (int j = 0; j < renders.Length; j++)
            {
                renders[j].sortingOrder = depth;
            }

            // Dictionary.Add throws if the same RectTransform is listed twice in panelRTFs.
            panelRenderOrderDic.Add(panelRTFs[i], depth);
        }
    }

    public void SetChangeRendersDepth(RectTransform panelRTF, Renderer[] renders)
    {
        // The panel must be in panelRTFs and Start must have run, otherwise the indexer throws
        // KeyNotFoundException.
        int panelOrder = panelRenderOrderDic[panelRTF];
        for (int i = 0; i < renders.Length; i++)
        {
            renders[i].sortingOrder = panelOrder;
        }
    }
}
