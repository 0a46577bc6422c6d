using UnityEngine;

/// <summary>
/// The battle prefabs of the "Data" scene (heroes, pets, follower pets); kept across scene loads once there.
/// </summary>
public class PlayerManager : MonoBehaviour
{
    public static PlayerManager Instance;
    public GameObject[] rolePrefabs;
    public GameObject[] petPrefabs;
    public FollowPet[] FollowPets;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }
}
