/*
 * Opens the mission panel from a lobby button and keeps the button's new mark in step with the
 * player's missions. Awake stores OnMissionLobbyButtonIco in the shared Global.opNoti delegate,
 * which the mission screens call after a reward is confirmed.
 */
using System;
using UnityEngine;

public class MissionSystemOpenEventHandler : MonoBehaviour
{	
	public GameObject m_NewLabel;
	
	void Awake()
	{
		// 미션완료 표시기
		Global.opNoti = new Action(OnMissionLobbyButtonIco);
	}
	
	void OnClick()
	{
		GameObject parent = GameObject.FindWithTag("CommonPanel");
		
		if (null == parent)
			return;
		
		string path = "Prefabs/UI/MissionSystem/MissionPanel";
		GameObject popUp = (GameObject)Instantiate(Resources.Load(path, typeof(GameObject)));
		if (popUp == null)
		{
			return;
		}
		
		popUp.transform.parent = parent.transform;
		popUp.transform.localPosition = new Vector3(0.0f, 0.0f, -350.0f);
		popUp.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
		MissionSystemMain missionInfo = popUp.GetComponent<MissionSystemMain>();
		
		if (null == missionInfo)
			return;
		
		missionInfo.Init();
	}

	/// <summary>
	/// Returns true when any mission has Status 1, the state in which a row accepts a tap to claim.
	/// </summary>
	bool IsNewMark()
	{
		foreach (MissionData item in Global.Player.MissionList)
		{
			if(item.Status == 1)
				return true;
		}
		
		return false;
	}
	
	private void OnMissionLobbyButtonIco()
	{
		bool isShow = IsNewMark();	
		
		NGUITools.SetActive(m_NewLabel, isShow);
	}

}
