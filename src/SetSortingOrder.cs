/*
 * Holds a sortingOrder set in the Inspector; its Awake does nothing with it.
 */
using UnityEngine;

public class SetSortingOrder : MonoBehaviour {

    public int sortingOrder;
     
    void Awake()
    {
    }
}
