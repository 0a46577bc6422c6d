using UnityEngine;

public class ShowOrHideOrgan : MonoBehaviour
{
    public bool isShow;
    public Transform[] OrganTfs;
    bool isTriggle;
    private void OnTriggerEnter(Collider other)
    {
        // Fires on the first trigger entry only; later entries do nothing.
        if (!isTriggle)
        {
            for (int i = 0; i < OrganTfs.Length; i++)
            {
                OrganTfs[i].gameObject.SetActive(isShow);
            }
            isTriggle = true;
        }
    }
}
