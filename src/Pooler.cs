/*
 * An object pool. Start makes pooledAmount inactive copies of pooledObject, and GetPooledObject
 * hands out an inactive one. The pool grows when all copies are in use.
 */
using System.Collections.Generic;
using UnityEngine;

public class Pooler : MonoBehaviour
{
    public GameObject pooledObject;
    public int pooledAmount;

    List<GameObject> pooledObjects;

    // Start is called before the first frame update
    void Start()
    {
        pooledObjects = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject pl1 = Instantiate(pooledObject);
            pl1.SetActive(false);
            pooledObjects.Add(pl1);
        }
    }

    public GameObject GetPooledObject()
    {
        // Returns the first inactive copy. Activating it is up to the caller, so the same object
        // is returned until someone activates it.
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            if (!pooledObjects[i].activeInHierarchy)
            {
                return pooledObjects[i];
            }
        }

        // When every copy is active, a new inactive copy is created and kept. The list never
        // shrinks.
        GameObject pl1 = Instantiate(pooledObject);
        pl1.SetActive(false);
        pooledObjects.Add(pl1);
        return pl1;
    }
}
