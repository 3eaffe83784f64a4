/*
 * Exposes one shared instance per type T. Awake registers the object and keeps its root across
 * scene loads, and Instance otherwise finds an active T.
 */
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }
            return instance;
        }
    }

    protected virtual void Awake()
    {
        instance = this as T;
        // The managers live through stage loads.
        DontDestroyOnLoad(transform.root.gameObject);
    }
}
