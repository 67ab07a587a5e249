/*
 * Shows at most one of three zone objects at a time. Start gathers them in the order dig, rumble,
 * move, so Show(1) selects RumbleZone, and hides them all; Show hides every one before activating
 * the chosen one.
 */
using UnityEngine;
using System.Collections.Generic;


public class BossSkillSlowZone : MonoBehaviour {
	
	public GameObject DigZone;
	public GameObject MoveZone;
	public GameObject RumbleZone;
	
	
	List<GameObject> mObjects;
	
	// Use this for initialization
	void Start () {
		
		mObjects = new List<GameObject>();
		mObjects.Add(DigZone);
		mObjects.Add(RumbleZone);
		mObjects.Add(MoveZone);
		
		HideAll();
	}
	
	
	public void HideAll()
	{
		for( int i = 0; i < mObjects.Count; ++i)
		{
			GameObject obj = mObjects[i];
			if(!obj) continue;
			
			obj.SetActiveRecursively(false);
		}
	}
	
	
	public void Show(int index)
	{
		HideAll();
		
		// An index past the end leaves all three hidden.
		if(index >= mObjects.Count) 
			return;
		
		GameObject obj = mObjects[index];
		if(!obj) 
			return;

		obj.SetActiveRecursively(true);		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
