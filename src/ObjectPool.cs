using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses clones of prefabs: idle clones wait inactive under the pool, handed-out ones are
/// re-parented and activated, and Restore puts them back in their prefab's pool.
/// </summary>
public class ObjectPool : MonoBehaviour
{
    public static ObjectPool Instance;

    private Dictionary<GameObject, Stack<GameObject>> m_Pools = new Dictionary<GameObject, Stack<GameObject>>();
    /// <summary>Each clone's prefab.</summary>
    private Dictionary<GameObject, GameObject> m_Prefabs = new Dictionary<GameObject, GameObject>();
    private List<GameObject> m_InUse = new List<GameObject>();

    void Awake()
    {
        Instance = this;
    }

    private Stack<GameObject> Pool(GameObject prefab)
    {
        Stack<GameObject> pool;
        if (!m_Pools.TryGetValue(prefab, out pool))
        {
            pool = new Stack<GameObject>();
            m_Pools.Add(prefab, pool);
        }
        return pool;
    }

    private GameObject Create(GameObject prefab)
    {
        GameObject obj = Instantiate(prefab, transform);
        obj.SetActive(false);
        m_Prefabs[obj] = prefab;
        return obj;
    }

    public void CreatePool(GameObject prefab, int count)
    {
        Stack<GameObject> pool = Pool(prefab);
        for (int i = 0; i < count; i++)
        {
            pool.Push(Create(prefab));
        }
    }

    public GameObject GetObject(GameObject prefab, Transform parent)
    {
        Stack<GameObject> pool = Pool(prefab);
        GameObject obj = null;
        // A clone destroyed with its last parent is dropped.
        while (obj == null && pool.Count > 0)
        {
            obj = pool.Pop();
        }
        if (obj == null)
        {
            obj = Create(prefab);
        }
        obj.transform.SetParent(parent, false);
        obj.SetActive(true);
        m_InUse.Add(obj);
        return obj;
    }

    public T GetObject<T>(GameObject prefab, Transform parent) where T : Component
    {
        return GetObject(prefab, parent).GetComponent<T>();
    }

    /// <summary>Deactivates the object and returns it to its prefab's pool if it has one.</summary>
    public void Restore(GameObject obj)
    {
        obj.SetActive(false);
        GameObject prefab;
        if (!m_Prefabs.TryGetValue(obj, out prefab) || !m_InUse.Remove(obj))
        {
            return;
        }
        obj.transform.SetParent(transform, false);
        Pool(prefab).Push(obj);
    }

    public void Restore_All()
    {
        foreach (GameObject obj in m_InUse.ToArray())
        {
            if (obj != null)
            {
                Restore(obj);
            }
        }
        m_InUse.Clear();
    }
}
