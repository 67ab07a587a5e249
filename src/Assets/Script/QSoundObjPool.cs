/*
 * Keeps reusable instances of one prefab in two lists: instances in use and idle ones. AllocItem
 * takes the oldest idle instance or instantiates a new one, and FreeItem moves an instance back to
 * idle. Update frees each instance whose AudioSource has stopped. Instances are not deactivated;
 * being in inactiveList only means they may be handed out again.
 */
using UnityEngine;
using System.Collections.Generic;

public class QSoundObjPool
{
	private GameObject prefab;
	private GameObject _parentObj;
	
	// head = live = active
	// tail = dead = inActive
	
	public List<GameObject> activeList = new List<GameObject>();
	public List<GameObject> inactiveList = new List<GameObject>();
	
	public void ChangeParentObj(GameObject childObj)
	{
		childObj.transform.parent = _parentObj.transform;
		childObj.transform.localPosition = Vector3.zero;
		childObj.transform.localRotation = Quaternion.identity;
	}
	
	public void Init(GameObject parentObj, GameObject prefeb, int poolCount = 1)
	{
		_parentObj = parentObj;
		prefab = prefeb;
		// With the default poolCount of 1, one instance is created and parked as idle up front.
		for(int i = 0; i < poolCount; ++i)
		{
			FreeItem(AllocItem());
		}
	}
	
	private GameObject CreateItem()
	{
		GameObject obj = Object.Instantiate(prefab) as GameObject;
		ChangeParentObj(obj);
		Object.DontDestroyOnLoad(obj);
		return obj;
	}
	
	public GameObject AllocItem()
	{
		GameObject result = null;
		if(inactiveList.Count == 0)
		{
			result = CreateItem();
		}
		else
		{
			result = inactiveList[0];
			inactiveList.RemoveAt(0);
		}
		activeList.Add(result);
		return result;
	}
	
	public void FreeItem(GameObject itemObj)
	{
		if(null == itemObj)
		{
			return;
		}
		
		bool ret = activeList.Remove(itemObj);
		inactiveList.Add(itemObj);
	}
	
	public void Update()
	{
		// Finished items are gathered first and freed after the loop, because FreeItem removes
		// from activeList, which cannot change while it is being enumerated.
		List<GameObject> changeSoundObjList = new List<GameObject>();
		
		// head
		foreach(GameObject itemObj in activeList)
		{
			// null
			if(null == itemObj)
			{
				changeSoundObjList.Add(itemObj);
				continue;
			}
			
			AudioSource audioSource = itemObj.GetComponent<AudioSource>();
			if(null == audioSource)
			{
				continue;
			}
			
			if(false == audioSource.isPlaying)
			{
				changeSoundObjList.Add(itemObj);
			}
		}
		
		// head to tail
		foreach(GameObject changeObj in changeSoundObjList)
		{
			FreeItem(changeObj);
		}
		
	}
	
}
