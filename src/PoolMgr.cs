/*
 * One Pool per prefab, created on the first Spawn. Spawn reuses the oldest despawned object or
 * instantiates a new one, then places it and activates it. DespawnAll deactivates every live
 * object of that prefab for later reuse; for an unknown prefab it does nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using Poolings;

public class PoolMgr
{
    Dictionary<GameObject, Pool> pools = new Dictionary<GameObject, Pool>();

    public GameObject Spawn(GameObject prefab, Vector3 localPosition, Quaternion localRotation)
    {
        Pool pool;
        if (!pools.TryGetValue(prefab, out pool))
        {
            pool = new Pool(prefab);
            pools.Add(prefab, pool);
        }
        return pool.Spawn(localPosition, localRotation);
    }

    public void DespawnAll(GameObject prefab)
    {
        Pool pool;
        if (pools.TryGetValue(prefab, out pool))
        {
            pool.DespawnAll();
        }
    }
}

namespace Poolings
{
    //一个预制体的对象池
    public class Pool
    {
        GameObject prefab;
        List<GameObject> spawned = new List<GameObject>();
        List<GameObject> despawned = new List<GameObject>();

        public Pool(GameObject prefab)
        {
            this.prefab = prefab;
        }

        public GameObject Spawn(Vector3 localPosition, Quaternion localRotation)
        {
            GameObject obj;
            if (despawned.Count > 0)
            {
                // The oldest despawned object is reused first.
                obj = despawned[0];
                despawned.RemoveAt(0);
            }
            else
            {
                obj = Object.Instantiate(prefab);
                // A new instance sits under the prefab's own parent, with its local coordinates
                // kept.
                obj.transform.SetParent(prefab.transform.parent, false);
            }
            // The position and rotation are set on every spawn, reused objects included.
            obj.transform.localPosition = localPosition;
            obj.transform.localRotation = localRotation;
            obj.SetActive(true);
            spawned.Add(obj);
            return obj;
        }

        public void DespawnAll()
        {
            for (int i = 0; i < spawned.Count; i++)
            {
                spawned[i].SetActive(false);
                // Keeps despawn order, so Spawn reuses objects in the order they were freed.
                despawned.Add(spawned[i]);
            }
            spawned.Clear();
        }
    }
}
