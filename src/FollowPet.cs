using System;
using UnityEngine;

/// <summary>
/// The follower prefab that walks beside the hero for a pet.
/// </summary>
[Serializable]
public class FollowPet
{
    public int petId;
    public GameObject followPet;
}
