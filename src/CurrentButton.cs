/*
 * Holds one button's id, x/y position, click flag and scene object as public fields.
 */
using UnityEngine;

public class CurrentButton
{
    public int id;
    public float x;
    public float y;
    public bool hadClick;
    public GameObject btnObj;
}
