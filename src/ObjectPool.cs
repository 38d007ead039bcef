using UnityEngine;
using System.Collections.Generic;

/// <summary> General use object pool for storing and reusing objects </summary>
public class ObjectPool : MonoBehaviour
{
    public FlailRider.ItemTypes type;
	
    // a list of the objects that we pool
    private List<Collectable> pooledObjects;
	
    // index of the last used object
    private int lastUsedIndex;
	
    /// <summary>
    /// Every direct child must hold a Collectable somewhere in its hierarchy. Otherwise null is
    /// added and setting pooled throws.
    /// </summary>
    private void Awake()
    {
        pooledObjects = new List<Collectable>();
        lastUsedIndex = 0;
		
        // go through all children
        foreach (Transform pooled in transform)
        {
            // add any collectable objects found
            Collectable collectable = pooled.GetComponentInChildren<Collectable>(); 
    					
            pooledObjects.Add(collectable);
            // set as pooled so it will not be re-activated anywhere else
            collectable.pooled = true;
            // start it off disabled
            collectable.Reset();
        }
    }
    
    public void Reset()
    {
        // Marks every object free again, including ones still handed out, and resets each to its
        // starting state.
        for (int i = 0; i < pooledObjects.Count; i++)
        {        
            // set back to initialised state
            pooledObjects[i].pooled = true;
            pooledObjects[i].Reset();
        }
    }
	
    /// <summary> Retrieves the next available object for use </summary>
    public Collectable GetObject()
    {									
        // object that we'll use
        Collectable nextObj = null;
        // Find scans in child order and returns the first free object, or null when all are in
        // use.
        // go through all items until we find one available
        nextObj = pooledObjects.Find(cpo => cpo.pooled == true);
					
        // check that the result is valid
        if (nextObj == null)
        {
            Debug.Log("[ObjectPool] " + type.ToString() + " GetObject - No available objects");
            return nextObj;
        }
		
        // Claiming the object here keeps later calls from handing it out again until ReturnObject
        // runs.
        nextObj.pooled = false;
        return nextObj;
    }
	
    /// <summary> Returns the object to the pool </summary>
    public void ReturnObject(Collectable c)
    {
        // make available again
        c.pooled = true;
    }
}
