/*
 * Shows newUITfs and hides oldUITfs when DataManager.isjsGiftShowNewImage is set, and does the
 * reverse otherwise; the flag is read once, in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowGiftNewImage : MonoBehaviour
{
    public Transform[] newUITfs;
    public Transform[] oldUITfs;

    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < newUITfs.Length; i++)
        {
            newUITfs[i].gameObject.SetActive(DataManager.Instance.isjsGiftShowNewImage);
        }

        for (int i = 0; i < oldUITfs.Length; i++)
        {
            oldUITfs[i].gameObject.SetActive(!DataManager.Instance.isjsGiftShowNewImage);
        }
    }

}
