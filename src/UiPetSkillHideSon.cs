/*
 * When disabled, deactivates every object in sonTfs; each entry must be assigned.
 */
using UnityEngine;

public class UiPetSkillHideSon : MonoBehaviour
{
    //当大招的时候，隐藏UI上所有
    public Transform[] sonTfs;//隐藏对象

    void OnDisable()
    {
        for (int i = 0; i < sonTfs.Length; i++)
        {
            sonTfs[i].gameObject.SetActive(false);
        }
    }
}
