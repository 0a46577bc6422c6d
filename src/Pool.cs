/*
 * Reuses instances of prefabs. SetSpawn hands back the most recently recycled copy of a prefab, or
 * instantiates a new one, and Recycle deactivates a copy and queues it again. The static owners
 * map lets SetRecycleOrDestroy find the pool that made any object, and anything no live pool made
 * is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

// Object pool: spawns copies of prefabs, takes them back hidden for reuse, hides all it spawned.
public class Pool : MonoBehaviour
{
    private static readonly Dictionary<GameObject, Pool> owners = new Dictionary<GameObject, Pool>();
    /// <summary>
    /// Every copy this pool ever made, mapped to its prefab. Entries stay after a copy is
    /// destroyed, which SetHideAll's null check covers.
    /// </summary>
    private readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();
    private readonly Dictionary<GameObject, List<GameObject>> free = new Dictionary<GameObject, List<GameObject>>();

    public GameObject SetSpawn(GameObject prefab, Vector3 pos, Quaternion rot, Transform parent, bool active)
    {
        List<GameObject> list;
        if (!free.TryGetValue(prefab, out list))
        {
            list = new List<GameObject>();
            free[prefab] = list;
        }
        // Destroyed copies compare equal to null in Unity and are dropped before reuse.
        list.RemoveAll(g => g == null);
        GameObject go;
        if (list.Count > 0)
        {
            go = list[list.Count - 1];
            list.RemoveAt(list.Count - 1);
        }
        else
        {
            go = Instantiate(prefab, pos, rot);
            prefabOf[go] = prefab;
            owners[go] = this;
        }
        go.transform.SetParent(parent);
        go.transform.position = pos;
        go.transform.rotation = rot;
        go.SetActive(active);
        return go;
    }

    public void SetHideAll()
    {
        foreach (GameObject go in new List<GameObject>(prefabOf.Keys))
        {
            if (go != null)
            {
                Recycle(go);
            }
        }
    }

    public static void SetRecycleOrDestroy(GameObject go)
    {
        Pool pool;
        if (owners.TryGetValue(go, out pool) && pool != null)
        {
            pool.Recycle(go);
        }
        else
        {
            Destroy(go);
        }
    }

    private void Recycle(GameObject go)
    {
        go.SetActive(false);
        List<GameObject> list = free[prefabOf[go]];
        // Without this check, recycling twice would queue one copy twice and later hand it to two
        // callers.
        if (!list.Contains(go))
        {
            list.Add(go);
        }
    }
}
