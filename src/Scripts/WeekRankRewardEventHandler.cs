/*
 * On click, finds the object tagged WeekRankRewardPopup and sends it OnGradeReward, which hides
 * that popup's children. If no such object exists, nothing happens.
 */
using UnityEngine;
using System.Collections.Generic; // • Dictionary 사용을 위해
using System.Xml; // XML 파서 사용을 위해

public class WeekRankRewardEventHandler : MonoBehaviour
{
	public GameObject DlgRoot = null;
                         
	//-------------------------------------------------------------------------------------------
	// UI EventHandler
	//-------------------------------------------------------------------------------------------
	void OnClick ()
	{
		GameObject obj = GameObject.FindWithTag("WeekRankRewardPopup");
		if (null == obj )
		{
			return;
		}
		
		obj.SendMessage("OnGradeReward");
		
	}
}
