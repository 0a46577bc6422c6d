/*
 * The first trigger entry sets every OrganTfs object active or inactive according to isShow; later
 * entries are ignored.
 */
using UnityEngine;

public class ShowOrHideOrgan : MonoBehaviour
{
    public bool isShow;
    public Transform[] OrganTfs;
    bool isTriggered;
    private void OnTriggerEnter(Collider other)
    {
        if (!isTriggered)
        {
            for (int i = 0; i < OrganTfs.Length; i++)
            {
                OrganTfs[i].gameObject.SetActive(isShow);
            }
            isTriggered = true;
        }
    }
}
