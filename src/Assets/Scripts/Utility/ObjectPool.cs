using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Pool keyed by prototype name. Objects never leave the lists; one counts as free again once its
/// particle system is no longer alive.
/// </summary>
public class ObjectPool {
	public int maxPoolObjects = 300;
	
	// used internally by the object pool system
	private int entryCount = 0; // how many spawn types we currently have
	public ObjectPoolEntry[] entries;
	[HideInInspector]
	public List<ObjectContainer>[] objects;
	public class ObjectPoolEntry
	{
		public GameObject eProto;
		public int count;
	} 
	public class ObjectContainer
	{
		public GameObject Obj;
		public ParticleSystem ValidParticle;
	}
	
	/// <summary>
	/// Arrays get a fixed maxPoolObjects (300) slots here. Calling Start again reallocates and
	/// drops everything pooled.
	/// </summary>
	public  ObjectPool()
	{
		Start ();
	}
	// setup some initial values
	public void Start () {
		objects = new List<ObjectContainer>[maxPoolObjects];
		entries = new ObjectPoolEntry[maxPoolObjects];
		
		for (int i = 0; i < maxPoolObjects; i++) {
			objects[i] = new List<ObjectContainer>();
			entries[i] = new ObjectPoolEntry();
		}
	}
	
	// return the game object if we have one loaded.
	public GameObject GetRecycleObject(GameObject obj) {
		// loop thru each of our entries and find the one we want
		for (int entryidx= 0; entryidx < entryCount; entryidx++) {
			// see if the names of the object matchs the entry
			if ( entries[entryidx].eProto.name == obj.name) {
				// loop thru the objects looking for one we can recycle
				for (int objidx = 0; objidx < objects[entryidx].Count; objidx++) {
					ObjectContainer objc = objects[entryidx][objidx];
					
					// Objects with no particle system are never recycled, so each request for them
					// instantiates a new copy.
					ParticleSystem sys = objc.ValidParticle;
					// Without a particle system we can't tell when it's finished - skip it
					if (sys == null) {
						continue;
					}
					
					if (sys.IsAlive()) {
						// Skip this one until its finished
					} else {
						// Play makes IsAlive true again, which stops the same object being handed
						// out twice before it finishes.
						sys.Play();
						return objc.Obj;
					}
				}	
			}
		}
		// couldn't find an object in teh pool create a new one (ran out)
		return null;
	}
	
	// check if it's a valid pool object
	public bool IsPooledObject(GameObject obj) {
		// loop thru each of our entries and find the one we want
		for (int entryidx= 0; entryidx < entryCount; entryidx++) {
			// see if the names of the object matchs the entry
			if ( entries[entryidx].eProto.name == obj.name) {
				return true;					
			}	
		}
		return false;
	}
	
	private int GetEntryIndex(GameObject obj) {
		for (int entryidx= 0; entryidx < entryCount; entryidx++) {
			if ( entries[entryidx].eProto.name == obj.name) {
				return entryidx;
			}
		}
		return -1;
	}
	
	private void PoolEntry(GameObject obj) {
		// store the prototype for this entry		
		entries[entryCount].eProto = obj;
		entryCount++;
	}
	
	// allocate a new object and add it to the pool
	private GameObject PoolObject(GameObject obj) {
		// find the object entry
		int idx = GetEntryIndex(obj);
		
		if (idx == -1)
		{
			Debug.Log("pool wrongObject");
			return null;
		}
		
		GameObject newcache = null;
		
		// Create a new object.
		newcache = GameObject.Instantiate(obj) as GameObject;
		// Create the object so it can be tracked by Game Object Cache
		ObjectContainer obj_container = new ObjectContainer();
		obj_container.Obj = newcache;
		// Sometimes we need to resume firing/emission on the particle. So cache the particle so
		// we dont have to use getComponent later.
		obj_container.ValidParticle = newcache.GetComponent<ParticleSystem>();

		// Failed to find fx in the root! (usually an issue when we modified some prefabs)
		if ( obj_container.ValidParticle == null ) {
			// Fallback for this one prefab, whose particle system sits on the child "Coin_Take".
			if ( obj.name == "Item_Take_Fx" ) {
				if ( newcache.transform.FindChild ( "Coin_Take" ) != null )
				{
					GameObject child = newcache.transform.FindChild("Coin_Take").gameObject;
					obj_container.ValidParticle = child.GetComponent<ParticleSystem>();
				}
			}
		}
		
		// We're not per say removing it from the pool we are just checking later
		// if its out or not!
		objects[idx].Insert( objects[idx].Count, obj_container );
		
		// store the object count for that entry
		entries[idx].count = objects[idx].Count;
		// return the new object
		return newcache;
	}
	
	public GameObject GetObject(GameObject obj, Vector3 position, Quaternion rotation) {
		GameObject returnedGameObject = GetObject(obj);
		returnedGameObject.transform.position=position;
		returnedGameObject.transform.rotation=rotation;
		return returnedGameObject;
	}
	
	// See if we have one already created, if not, create one and add it to the pool
	public GameObject GetObject(GameObject obj) {
		GameObject returnedGameObject = null;
		// The first request for a name registers it and always instantiates. Later requests try to
		// recycle first and instantiate only when every copy is still alive.
		if (!IsPooledObject(obj)) {
			PoolEntry(obj);
		} 
		else 
		{
			returnedGameObject = GetRecycleObject(obj);
		}
		
		if (returnedGameObject != null)
			return returnedGameObject;
		else {
			return PoolObject(obj);
		}
	}
	
	// Add an existing object to the pool
	public void AddObject(GameObject obj)
	{
		// A new name makes obj itself the prototype, so the stored object is both prototype and
		// pooled member.
		if ( IsPooledObject( obj ) == false ) PoolEntry( obj );
		
		int i = GetEntryIndex( obj );
		
		if (i == -1)
			return;
		
		ObjectContainer obj_container = new ObjectContainer();
		obj_container.Obj = obj;
		obj_container.ValidParticle = obj.GetComponent<ParticleSystem>();
		objects[i].Add(obj_container);
	}
}
