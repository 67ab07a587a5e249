/*
 * Shows the children one at a time as a logo sequence, timing each step from a list, and then
 * loads scene 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class LogoFadeOut : MonoBehaviour 
{
	/// <summary>
	/// delaies holds the step durations; Delaies holds the running countdowns, which are restored
	/// from delaies when they expire.
	/// </summary>
	List<float>	delaies = new List<float>();
	List<float>	Delaies = new List<float>();
	
	public float delay 				= 1.5f;	// 로고보여지는 시간
	public float defaultDelay 		= 1.5f;   // 로고보여지는 기본시간
	
	public int 		index 				= 0;	// progress 
	public bool 	isPlayStartShow 	= false;
	public AudioClip startSound;

	void Awake () 
	{
		delaies.Add(1.5f);
		delaies.Add(0.5f);
		
		Delaies.Add(1.5f);
		Delaies.Add(0.5f);
		
	}
	
	void Update () 
	{
		if(Delaies.Count <= index)
		{
			Application.LoadLevel(1);
			return;
		}
		
		Delaies[index] -= Time.deltaTime;
		
		// When a countdown ends, it is reset and the index advances. Once the index reaches the
		// list count, scene 1 loads.
		if(Delaies[index] < 0)
		{			
			Delaies[index]  = delaies[index];
			
			if(transform.GetChildCount() <= index)
			{
				index = 0;
				Application.LoadLevel(1);
			}else{
				index++;
			}
			return;
		}
		
		if(transform.GetChildCount() > index)
		{
			for(int i=0; i<transform.GetChildCount(); ++i)
			{
				bool state = false;
				
				if(index == i)
					state = true;
				
				Transform child = transform.GetChild(i);
				
				if(child == null)
				{
					continue;
				}
				
				child.gameObject.SetActiveRecursively(state);
				
			}
			
			// The start sound plays once, when the second child appears.
			if(!isPlayStartShow && index == 1)
			{
				NGUITools.PlaySound(startSound);
				isPlayStartShow = true;
			}
		}
	}
}
