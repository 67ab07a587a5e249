/*
 * Shows the remaining time, floor and win or lose icon of a group battle that is running and has
 * no result yet. Update reads Global.Group.groupData every frame and pushes values through setters
 * that touch a label only when the value changed. IsUpdating shows or hides the whole object; once
 * it is hidden Unity stops calling Update, so UpdatePartyBattle is what shows it again.
 */
using UnityEngine;
using System;

public class PartyAlarmPanel : MonoBehaviour {

	public UISprite icon;
	public UILabel statusLabel;
	public UILabel floorLabel;
	public UILabel remainLabel;
	


	private bool isWin = false;
	private string remainTime;
	/// <summary>
	/// Starts at -1 so the first real floor number differs and writes the label.
	/// </summary>
	private int remainFloor = -1;


	/// <summary>
	/// Starts true so that setting it false in Start gets past the equality guard and really hides
	/// the object.
	/// </summary>
	private bool isUpdating = true;

	public bool IsWin 
	{
		get
		{
			return isWin;
		}

		set
		{
			// isWin starts false, so a first result of lose returns here and the icon keeps the
			// sprite it already had.
			if( isWin == value) return;
			
			isWin = value;
			string imgname = (isWin)? "FORMATION_ICO_WIN":"FORMATION_ICO_LOSE";
			icon.spriteName = imgname ;
		}
	}

	public int RemainFloor
	{
		set
		{
			if(remainFloor == value)	return;

			remainFloor = value;

			QDataUIText qdata = GaldeVioDataMgr.Get.FindUIText(eUIText.EUI_TXT_FORMATION31);
			// The UI text is used as the format string, with the floor number passed as argument
			// {0}.
			floorLabel.text = System.String.Format(qdata.Context, remainFloor.ToString());
		}

	}

	public string RemainTime
	{
		set
		{
			if(remainTime == value ) return;
			
			remainTime = value;

			remainLabel.text = remainTime;

		}
	}


	public bool IsUpdating
	{
		set
		{
			if( isUpdating == value)return;

			isUpdating = value;

			NGUITools.SetActive(this.gameObject, value);
		}

		get
		{
			return isUpdating;
		}
	}

	// Use this for initialization
	void Start () {
		IsUpdating = false;
		statusLabel.text = GaldeVioDataMgr.Get.FindUIText(eUIText.EUI_TXT_FORMATION30).Context;
	}

	public  void UpdatePartyBattle()
	{

		// In the formation lobby panel the alarm is always hidden, whatever the battle state.
		if(Global.LobbyPanelType == TopMenuEvent.TopMenuPanelType.MODE_FORMATION)
		{
			IsUpdating = false;
			return;
		}

		
		GroupData data = Global.Group.groupData;
		
		if(data != null && data.IsBattle() && !data.IsBattleResult())
		{
			IsUpdating = true;
		}
		else
		{
			IsUpdating = false;
		}
	}

	// Update is called once per frame
	void Update () {

		GroupData data = Global.Group.groupData;
		
		if(data != null && data.IsBattle() && !data.IsBattleResult())
		{
			// Remaining time is measured against local DateTime.Now.
			TimeSpan span = Global.Group.groupData.EndTime - DateTime.Now;
			
			// After the end time every component goes negative, so the label shows zeros. Only the
			// hours component is printed: a span of 1 day 2 h 3 min 4 s shows "02:03:04"; 1 h 2
			// min 3 s shows "01:02:03".
			if(span.Hours <0 || span.Minutes <0 || span.Seconds <0)
			{
				RemainTime = "00:00:00";
			}
			else
			{
				RemainTime = string.Format("{0}:{1}:{2}",(span.Hours).ToString("00"),(span.Minutes).ToString("00"),span.Seconds.ToString("00"));
			}
			
			StageData stagedata = data.StageData;

			RemainFloor = stagedata.floor;

			IsWin = data.IsWin();
		}
		else
		{
			IsUpdating = false;
		}
	}

}
