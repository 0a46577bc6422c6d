using UnityEngine;

// The pool of world objects (effects, attack colliders, selection models), made on first use and kept across scenes.
public class ResourcePool : Pool
{
    private static ResourcePool instance;

    public static ResourcePool Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("ResourcePool");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<ResourcePool>();
            }
            return instance;
        }
    }

    public GameObject Spawn(GameObject prefab, Vector3 pos, Quaternion rot)
    {
        return SetSpawn(prefab, pos, rot, null, true);
    }
}
