// Stand-in for the ObjectPool / Recycle extension used by the game scripts: Spawn reuses a
// recycled instance of the same prefab (or instantiates one); Recycle deactivates pooled
// instances for reuse and destroys objects that did not come from the pool.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPool
{
    // spawned instance -> its prefab; prefab -> recycled instances
    static readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();
    static readonly Dictionary<GameObject, List<GameObject>> free = new Dictionary<GameObject, List<GameObject>>();

    public static T Spawn<T>(T prefab, Vector3 position) where T : Component
    {
        T obj = null;
        if (free.TryGetValue(prefab.gameObject, out List<GameObject> list))
        {
            list.RemoveAll(g => !g);
            if (list.Count > 0)
            {
                obj = list[list.Count - 1].GetComponent<T>();
                list.RemoveAt(list.Count - 1);
            }
        }
        if (!obj)
        {
            obj = (T)UnityEngine.Object.Instantiate(prefab, position, prefab.transform.localRotation);
            prefabOf[obj.gameObject] = prefab.gameObject;
        }
        obj.transform.position = position;
        obj.gameObject.SetActive(true);
        return obj;
    }

    public static void Recycle<T>(this T obj) where T : Component
    {
        if (prefabOf.TryGetValue(obj.gameObject, out GameObject prefab))
        {
            obj.gameObject.SetActive(false);
            if (!free.ContainsKey(prefab))
            {
                free[prefab] = new List<GameObject>();
            }
            if (!free[prefab].Contains(obj.gameObject))
            {
                free[prefab].Add(obj.gameObject);
            }
        }
        else
        {
            UnityEngine.Object.Destroy(obj.gameObject);
        }
    }
}
