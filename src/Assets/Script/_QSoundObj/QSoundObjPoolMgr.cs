/*
 * Maps sound requests to per-prefab pools and creates a pool on first use. objPoolDict holds every
 * pool, keyed by the source GameObject, and is what Update walks. namePoolDict only caches which
 * pool a resource path resolved to, so repeat name lookups skip Resources.Load. SetParentObj must
 * run before the first pool is made, because each new pool takes the parent held at that moment.
 */
using UnityEngine;
using System.Collections.Generic;

public class QSoundObjPoolMgr
{
	private GameObject _parentObj = null;
	
	// new the pool for resource
	public Dictionary<string, QSoundObjPool> namePoolDict = new Dictionary<string, QSoundObjPool>();
	
	// record the pool for used in game
	public Dictionary<GameObject, QSoundObjPool> objPoolDict = new Dictionary<GameObject, QSoundObjPool>();
	
	public void SetParentObj(GameObject parentObj)
	{
		_parentObj = parentObj;
	}
	
	public GameObject GetSound(string strSoundObjName)
	{
		QSoundObjPool soundObjPool = null;
		
		if(false == namePoolDict.TryGetValue(strSoundObjName, out soundObjPool))
		{
			GameObject soundObjResource = Resources.Load(strSoundObjName) as GameObject;
			if(null == soundObjResource)
			{
				Debug.Log("sound resource load fail " + strSoundObjName);
				return null;
			}
			
			// Two different paths that load the same prefab asset share one pool, since this
			// lookup uses the loaded object.
			if(false == objPoolDict.TryGetValue(soundObjResource, out soundObjPool))
			{
				soundObjPool = AddNewPool(soundObjResource);
			}
			
			if(soundObjPool == null)
			{
				Debug.Log("soundObjPool find fail " + strSoundObjName);
				return null;
			}
			
			namePoolDict.Add(strSoundObjName, soundObjPool);
		}
	
		if(soundObjPool == null)
		{
			Debug.Log("soundObjPool is null");
			return null;
		}
		
		return soundObjPool.AllocItem();
	}

	public GameObject GetSound(GameObject sourceSoundObj)
	{
		if(null == sourceSoundObj)
		{
			Debug.Log("sourceSoundObj is null");
			return null;
		}
		
		QSoundObjPool soundObjPool = null;
		
		// Here the caller's object itself is the key, so each distinct source object gets its own
		// pool.
		if(false == objPoolDict.TryGetValue(sourceSoundObj, out soundObjPool))
		{
			soundObjPool = AddNewPool(sourceSoundObj);
		}
	
		if(soundObjPool == null)
		{
			Debug.Log("soundObjPool is null");
			return null;
		}
		
		return soundObjPool.AllocItem();
	}
	
	private QSoundObjPool AddNewPool(GameObject sourceSoundObj)
	{
		QSoundObjPool newPool = new QSoundObjPool();
		if(null == newPool)
		{
			Debug.Log("QSoundObjPool new fail " + sourceSoundObj.name);
			return null;
		}
		
		newPool.Init(_parentObj, sourceSoundObj);
		
		objPoolDict.Add(sourceSoundObj, newPool);
		
		return newPool;
	}
	
	public void Update()
	{
		// update every pool
		foreach(KeyValuePair<GameObject, QSoundObjPool> pool in objPoolDict)
		{
			pool.Value.Update();
		}
	}
}
