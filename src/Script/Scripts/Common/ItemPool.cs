/*
 * Keeps inactive copies of one prefab under one parent for reuse. AllocItem hands out a stored
 * copy or creates one, and FreeItem hides a copy and stores it again. Init must run first, because
 * new copies are made from the parent and prefab it keeps.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ItemObjectPool
{
	private GameObject m_goParent = null;
	private GameObject m_goPrefeb = null;
	private List<GameObject> m_listItemUnused =  new List<GameObject> ();
	
	public ItemObjectPool()
	{
	}
	
	public void Init(GameObject parent, GameObject prefeb, int poolCount = 15)
	{
		m_goParent = parent;
		m_goPrefeb = prefeb;
		
		// Test : preallocation
		for(int i = 0; i < poolCount; i++)
		{
			FreeItem(AllocItem());
		}
	}
	
	private GameObject CreateItem()
	{
		GameObject newObj = NGUITools.AddChild(m_goParent, m_goPrefeb);
		NGUITools.SetActive(newObj, true);
		return newObj;
	}
	
	public GameObject AllocItem()
	{
		GameObject newObj = null;
		// When nothing is stored, a new copy is made; otherwise the oldest stored copy is taken
		// from the front of the list.
		if(0 == m_listItemUnused.Count)
		{
			newObj = CreateItem();
		}
		else
		{
			newObj = m_listItemUnused[0];
			m_listItemUnused.RemoveAt(0);
		}
		 
		NGUITools.SetActive(newObj, true);
		return newObj;
	}
	
	public void FreeItem(GameObject itemObj)
	{
		// A null item is ignored, so null never enters the unused list.
		if(null == itemObj)
		{
			return;
		}
		
		NGUITools.SetActive(itemObj, false);
		m_listItemUnused.Add(itemObj);
	}
	
	public void DeactiveAll()
	{
		foreach(GameObject go in m_listItemUnused)
		{
			NGUITools.SetActive(go, false);
		}
	}
}
