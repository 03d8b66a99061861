/*
 * Reuses GameObjects loaded from Resources, keyed by name. Get takes a pooled instance or
 * instantiates the cached or newly loaded prefab, and Put deactivates an object and files it under
 * its name.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool : SharedInstance<ObjectPool> 
{
    private Dictionary<string, List<GameObject>> pool = new Dictionary<string, List<GameObject>>();
    private Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

    public GameObject Get(string objName)
    {
        GameObject obj = null;
        if (pool.ContainsKey(objName) && pool[objName].Count > 0)
        {
            obj = pool[objName][0];
            obj.SetActive(true);
            pool[objName].Remove(obj);
            return obj;
        }

        GameObject prefab = null;
        if(prefabs.ContainsKey(objName))
        {
            prefab = prefabs[objName];
        }else{
            prefab = Resources.Load<GameObject>(objName);
            prefabs.Add(objName, prefab);
        }

        obj = GameObject.Instantiate(prefab);
        // Naming the instance after its path is what lets Put file it under the same key; renaming
        // it later sends it to another list.
        obj.name = objName;
        return obj;
    }

    public void Put(GameObject obj)
    {
        obj.SetActive(false);
        if (pool.ContainsKey(obj.name))
        {
            pool[obj.name].Add(obj);
        }
        else
        {
            pool.Add(obj.name, new List<GameObject>() { obj });
        }
    }

    public void Clear()
    {
        // Only pooled objects are destroyed; instances handed out by Get and the prefab cache are
        // left alone.
        foreach (var pair in pool)
        {
            foreach (var obj in pair.Value)
            {
                GameObject.Destroy(obj);
            }
        }
        pool.Clear();
    }
}
