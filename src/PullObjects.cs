/*
 * Scene-wide pool of instantiated prefabs keyed by object name. Get reuses an inactive pooled
 * instance, or loads and instantiates a new one. Return parks the object under a holder for its
 * name and deactivates it. The static helpers go through one PullObjects instance, found in the
 * scene on first use.
 */
using UnityEngine;
using System.Collections.Generic;


public class PullObjects : MonoBehaviour
{
    /// <summary>
    /// Cached on first access by searching the scene; Get and Return need a PullObjects present in
    /// the scene.
    /// </summary>
    private static PullObjects _instance;

    public static PullObjects instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<PullObjects>();
            }
            return _instance;
        }
    }

    public static GameObject Get(string name)
    {
        return instance.GetObject(name);
    }

    public static void  Return(GameObject obj)
    {
        instance.ReturnObject(obj);
    }

    private List<GameObject> loadPrefab = new List<GameObject>();
    private List<Transform> parents     = new List<Transform>();
    /// <summary>
    /// Holds every instance ever created for a name, whether handed out or idle; an inactive one
    /// counts as free.
    /// </summary>
    private Dictionary<string, List<GameObject>> child = new Dictionary<string, List<GameObject>>();

    public GameObject GetObject(string name)
    {
        if (!child.ContainsKey(name))
        {
            return AddObject(name);
        }

        // Destroyed entries compare equal to null and are skipped, as are active ones still in
        // use.
        GameObject found = child[name].Find(delegate(GameObject item){ return item != null && item.activeSelf == false; });

        return found != null ? found : AddObject(name);
    }

    public void ReturnObject(GameObject obj)
    {
        // The holder is chosen by obj.name, so a returned object must keep the name AddObject gave
        // it.
        obj.transform.parent = GetParent(obj.name);
        obj.SetActive(false);
    }

    private GameObject AddObject(string name)
    {
        GameObject prefab = GetPrefab(name);

        if (prefab == null)
        {
            return null;
        }

        // New instances start inactive and are named exactly after the key, which matches how
        // GetObject detects free ones; callers activate them.
        GameObject obj = GameObject.Instantiate(prefab);
        
        obj.SetActive(false);
        obj.name            = name;
        obj.transform.parent= GetParent(name);

        List<GameObject> list;

        if (child.ContainsKey(obj.name))
        {
            list = child[obj.name];
        }
        else
        {
            list = new List<GameObject>(); 
            child.Add(name, list);
        }

        list.Add(obj);
        child[name] = list;

        return obj;
    }

    private GameObject GetPrefab(string name)
    {
        // Loaded prefabs are cached by asset name, so later misses only need to instantiate.
        GameObject prefab = loadPrefab.Find(delegate(GameObject item) { return item.name == name; });

        if (prefab == null)
        {
            if (prefab == null)
            {
                // Folders are tried in this fixed order and the first match wins, so a name
                // present in two folders resolves to the earlier one. A miss in all of them logs
                // and returns null.
                prefab = Resources.Load("prefab/Static/" + name) as GameObject;
            }
            if (prefab == null)
            {
                prefab = Resources.Load("prefab/Resources/" + name) as GameObject;
            }
            if (prefab == null)
            {
                prefab = Resources.Load("prefab/Buildings/" + name) as GameObject;
            }
            if (prefab == null)
            {
                prefab = Resources.Load("prefab/Animals/" + name) as GameObject;
            }
            if (prefab == null)
            {
                prefab = Resources.Load("prefab/Animals/Bosses/" + name) as GameObject;
            }

            if (prefab == null)
            {
                Debug.Log("Can't load " + name);
                return null;
            }
            loadPrefab.Add(prefab);
        }

        return prefab;
    }

    private Transform GetParent(string name)
    {
        // Each name gets one holder child, named with a leading underscore and created under the
        // pool object the first time it is needed.
        Transform parent = parents.Find(delegate(Transform item) { return item.name == "_" + name; });

        if (parent == null)
        {
            GameObject obj = new GameObject();

            obj.transform.parent = transform;
            obj.name = "_" + name;

            parent = obj.transform;
            parents.Add(parent);
        }

        return parent;
    }
}
