using System;
using UnityEngine;

/// <summary>
/// The camera of the hero/pet select stage, moved by the models' fly shots. Made on first use.
/// </summary>
public class SelectGroundCamera : MonoBehaviour
{
    static SelectGroundCamera instance;

    public static SelectGroundCamera Instance
    {
        get
        {
            if (!instance)
            {
                instance = new GameObject("SelectGroundCamera").AddComponent<SelectGroundCamera>();
            }
            return instance;
        }
    }

    [NonSerialized]
    public Transform myTF;

    void Awake()
    {
        instance = this;
        myTF = transform;
    }
}
