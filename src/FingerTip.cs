/*
 * Shows a tutorial highlight and an optional text tip described by a TipInfo, and tears both down
 * when disabled. SetFinger must be called while the object is active in the hierarchy. OnDisable
 * then destroys the tip clone and this finger object itself.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TipInfo
{
    public Transform FingerParent;
    public bool showLight;
    public string tip;
    public Transform TipParent;
    public Transform TipBrother;
    public Vector3 tipPos;
    public AudioClip audioClip;
    public float destoryTm = -1;
}

public class FingerTip : MonoBehaviour
{
    public Transform teachLightTF;// 指定位置 光环
    public GameObject tipObj;// 生成的预制控件-

    private GameObject tipClone;
    private TipInfo curTipInfo;

    public void SetFinger(TipInfo tipInfo)
    {
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }
        tipClone = null;
        curTipInfo = tipInfo;
        teachLightTF.gameObject.SetActive(curTipInfo.showLight);
        // A null or empty tip leaves only the light: no tip clone is made and no voice plays.
        if (string.IsNullOrEmpty(curTipInfo.tip))
        {
            return;
        }
        tipClone = Instantiate(tipObj, Vector3.zero, Quaternion.identity);
        tipClone.transform.SetParent(curTipInfo.TipParent);
        tipClone.transform.localPosition = curTipInfo.tipPos;
        tipClone.transform.localScale = Vector3.one;
        if (curTipInfo.TipBrother) // 指定位置
        {
            // Example: if TipBrother is at sibling index 2, the clone goes to index 3, right after
            // it, so it draws above it.
            tipClone.transform.SetSiblingIndex(curTipInfo.TipBrother.GetSiblingIndex() + 1); // 将指定的孩子元素放在index位置中
        }
        tipClone.GetComponentInChildren<Text>().text = curTipInfo.tip;

        SoundManager.self.SetPlaySpeakAC(curTipInfo.audioClip); // 语音部分
    }

    /// <summary>
    /// Stops the voice line whenever the tip has a voice clip, then removes the tip and this finger
    /// object itself.
    /// </summary>
    void OnDisable()
    {
        if (curTipInfo != null && curTipInfo.audioClip != null)
        {
            SoundManager.self.SetStopSpeakAC();
        }
        if (tipClone)
        {
            Destroy(tipClone);
        }
        Destroy(this.gameObject);
    }
}
