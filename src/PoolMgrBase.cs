using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A manager that hands out copies of one prefab, reusing the inactive ones.
/// </summary>
public class PoolMgrBase<TObj, TMgr> : ManagerBase<TMgr> where TObj : Component where TMgr : MonoBehaviour
{
    [SerializeField]
    TObj prefab;
    [SerializeField]
    int poolSize;

    List<TObj> pool = new List<TObj>();

    public void CreatePool()
    {
        while (pool.Count < poolSize)
        {
            pool.Add(create());
        }
    }

    TObj create()
    {
        TObj obj = Instantiate(prefab);
        // Kept under the manager, which lives through stage loads.
        obj.transform.SetParent(transform);
        obj.gameObject.SetActive(false);
        return obj;
    }

    protected T Set<T>(Vector3 pos, Quaternion rot) where T : TObj
    {
        TObj obj = pool.Find(o => !o.gameObject.activeSelf);
        if (obj == null)
        {
            obj = create();
            pool.Add(obj);
        }
        obj.transform.position = pos;
        obj.transform.rotation = rot;
        obj.gameObject.SetActive(true);
        return (T)obj;
    }

    protected void Remove(TObj obj)
    {
        obj.gameObject.SetActive(false);
    }
}
