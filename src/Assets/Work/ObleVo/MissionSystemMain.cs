/*
 * Shows the mission list panel. Init sets the two tab labels, then creates one MissionItem prefab
 * row under m_Grid for each entry in Global.Player.MissionList whose definition type matches the
 * current Type. The two checkboxes switch Type and rebuild the rows. The "receive all" button
 * sends a confirm request with mode "All". Its success handler counts which currencies rose, opens
 * the reward popup, then writes the response into Global.Player and refreshes every matching row.
 * The popup must read the response before UpdateData overwrites the player totals it compares
 * against.
 */
using System;
using UnityEngine;

public class MissionSystemMain : MonoBehaviour
{
	public UISprite m_Background;
	public UILabel m_Title;

	public UICheckbox	m_DayCheckbox;
	public UICheckbox	m_WeekCheckbox;
	public UIPanel m_ScrollBounds;
	public UIDraggablePanel m_Scrollview;
	public UIGrid		m_Grid;

	public UISprite		m_DayMark;
	public UISprite		m_WeekMark;
	
	public UILabel m_DayMon;
	public UILabel m_WeekMon;
	
	/// <summary>
	/// Current tab. AddItem compares its enum name with the mission definition's MissionType
	/// string, and OnAllRecvButton sends that name as the request type.
	/// </summary>
	eMissionType	Type;
	
	// Use this for initialization
	void Awake()
	{
	}
	
	public void Init()
	{
		SetLabel(m_DayMon, eUIText.MISSIONSYSTEM_DAY);
		SetLabel(m_WeekMon, eUIText.MISSIONSYSTEM_WEEK);
		
		// With no mission list the grid is neither built nor repositioned, but the two labels
		// above are still set.
		if (null == Global.Player.MissionList)
			return;
		
		foreach (MissionData item in Global.Player.MissionList)
		{
			AddItem(item);
		}
		
		UpdateGrid();
		ShowMissionMark();
	}
	
	public bool DayMark
	{
		set
		{
			NGUITools.SetActive(m_DayMark.gameObject, value);
		}
	}
	
	public bool WeekMark
	{
		set
		{
			NGUITools.SetActive(m_WeekMark.gameObject, value);
		}
	}
	
	/// <summary>
	/// Both flags are fixed at false, so calling this hides the day and week marks.
	/// </summary>
	void ShowMissionMark()
	{		
		bool showDayMission  = false;
		bool showWeekMission = false;


		DayMark  = showDayMission;
		WeekMark = showWeekMission;
	}
	
	/// <summary>
	/// If no text is found for the key, the label keeps whatever text it already had.
	/// </summary>
	void SetLabel(UILabel label, eUIText type)
	{
		QDataUIText dataUIText = GaldeVioDataMgr.Get.FindUIText(type);
				
		if (dataUIText == null)
		{
			return;
		}

		label.text = dataUIText.Context;
	}
	
	void AddItem(MissionData mission)
	{	
		QDataMission dataMission = GaldeVioDataMgr.Get.FindMission(mission.MissionID);
		
		if (dataMission == null)
		{
			return;
		}
		
		// Rows are created only for missions whose definition type string exactly equals the
		// current Type name. Missions with no definition are skipped as well.
		if (string.Compare(dataMission.MissionType, Type.ToString()) != 0)
		{
			return;
		}
		
		string path = "Prefabs/UI/MissionSystem/MissionItem";
		GameObject infoObj = (GameObject)Instantiate(Resources.Load(path, typeof(GameObject)));
		if (infoObj == null)
		{
			return;
		}
		
		infoObj.transform.parent		= m_Grid.transform;
		// A z of -1 places each row slightly in front of the grid's plane.
		infoObj.transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);
		infoObj.transform.localRotation = Quaternion.identity;
		infoObj.transform.localScale	= new Vector3(1.0f, 1.0f, 1.0f);
		
		MissionSystemItemInfo itemInfo = infoObj.GetComponent<MissionSystemItemInfo>();
		
		if (null == itemInfo)
			return;
		
		itemInfo.m_MissionData = mission;
		itemInfo.Reset();
	}
	
	void UpdateGrid()
	{
		// Refreshes the clip panel, moves the scroll view back to its start, then lays out the
		// grid children in that order.
		m_ScrollBounds.Refresh();
		m_Scrollview.ResetPosition();
		m_Grid.Reposition();
	}
	
    // Event Listener
    void OnCloseButton()
    {
        Destroy(gameObject);
    }

    void OnAllRecvButton()
    {
		// The wait indicator is keyed "MISSIONCONFIRM", and res_confirm_succ hides it with the
		// same key.
		WaitNetworkMgr.Ins.Show("MISSIONCONFIRM", false);
		
		REQ_MISSIONCONFIRM_V31 req = new REQ_MISSIONCONFIRM_V31();
		req.accesstoken = Global.Account.AccessToken;
		req.userid      = Global.Player.UserID;
		// Mission id 0 with mode "All" asks to confirm every mission of the current type at once.
		req.missionid   = 0;
		req.mode		= "All";
		req.type        = Type.ToString();

		NetPlayManager.Instance.RequestMissionConfirm(req, res_confirm_succ, QUseNetworkHelper.Get.res_fail);
		
	}
	
	/// <summary>
	/// Counts how many of Core, Crystal and Star in the response exceed the player's current
	/// values. For example, Core 1500 against 1000, equal Crystal, and Star 5 against 3 gives 2.
	/// The count only means something before UpdateData copies the response into the player.
	/// </summary>
	private int IsType(RES_MISSIONCONFIRM data)
	{
		int sum = 0;
		
		int Balance = data.Core - Global.Player.Core;
		if (0 < Balance)
			sum++;
		
		Balance = data.Crystal - Global.Player.Crystal;
		if (0 < Balance)
			sum++;
		
		Balance = data.Star - Global.Player.GameTicket.TickCount;
		if (0 < Balance)
			sum++;
		
		return sum;
	}	
	
	private void OnConfirm(bool isOK)
	{
		
	}

	private void res_confirm_succ(RES_MISSIONCONFIRM data)
	{
		WaitNetworkMgr.Ins.Hide("MISSIONCONFIRM");

		// When no currency increased, a message box is shown and the player data is not updated
		// from this response.
		if (0 == IsType(data))
		{
			CommonMessageBox.Instance.SendMsg(eMessage.MSG_Mission_Rewards_non, CommonMessageBox.MessageType.OK_MODE, OnConfirm);
			return;
		}
		
		string path = "Prefabs/UI/MissionSystem/MissionRewardPopup";
		GameObject popUp = (GameObject)Instantiate(Resources.Load(path, typeof(GameObject)));
		if (popUp == null)
		{
			return;
		}
		
		// The popup becomes a child of this panel, 10 units in front of it.
		popUp.transform.parent = this.transform;
		popUp.transform.localPosition = new Vector3(0.0f, 0.0f, -10.0f);
		popUp.transform.localRotation = Quaternion.identity;
		popUp.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

		MissionSystemPopup popupInfo = popUp.GetComponent<MissionSystemPopup>();
		
		if (null == popupInfo)
			return;
		
		// show() compares the response with Global.Player, so it has to run before UpdateData
		// replaces those totals.
		popupInfo.data = data;
		popupInfo.show();
		UpdateData(data);
		
		// opNoti holds the callback MissionSystemOpenEventHandler stores there; it recomputes the
		// lobby new-mission mark from the updated list.
		if (Global.opNoti != null)
		{
			Global.opNoti();	
		}
		
		QUseNetworkHelper.Get.BottomUIUpdate();
	}
	
	private void UpdateData(RES_MISSIONCONFIRM data)
	{
		Global.Player.Core = data.Core;
		Global.Player.Crystal = data.Crystal;
		Global.Player.GameTicket.TickCount = data.Star; 
		
		
		// Items in the response reach the inventory only when a store entry exists for their item
		// number.
		foreach(MissionItemData mid in data.MissionItemList)
		{
			QDataStoreItem storeData = GaldeVioDataMgr.Get.FindStoreItemData(mid.ItemNumber);
			if (storeData != null)
			{
				Global.Player.Inventory.SetStoreItem(storeData.ValueType, mid.Count);
			}
		}
		
		int size = Global.Player.MissionList.Count;
		
		// Each list entry whose MissionID appears in RewardedMissionList is replaced by the
		// response object, but only when its Status or Count differs.
		for (int i = 0; i < size; i++)
		{
			foreach(MissionData md in data.RewardedMissionList)
			{
				if (Global.Player.MissionList[i].MissionID == md.MissionID)
				{
					if ((Global.Player.MissionList[i].Status != md.Status) || (Global.Player.MissionList[i].Count != md.Count))
					{
						Global.Player.MissionList[i] = md;
					}
				}
			}
		}
		
		int cnt = m_Grid.transform.GetChildCount();
		
		
		// Every grid row with a matching MissionID takes the new data and redraws through Reset.
		// Children without the component are skipped.
		for (int i = 0; i < cnt; i++)
		{		
			Transform child = m_Grid.transform.GetChild(i);
			MissionSystemItemInfo itemInfo = child.GetComponent<MissionSystemItemInfo>();
			
			if (null == itemInfo)
				continue;
			
			foreach(MissionData md in data.RewardedMissionList)
			{	
				if (itemInfo.m_MissionData.MissionID == md.MissionID)
				{
					itemInfo.m_MissionData = md;
					itemInfo.Reset();
				}
			}
		}
		
		UpdateGrid();
	}
	
    void OnActivate(bool isSelect)
    {
        // NGUI sets UICheckbox.current to the checkbox raising this event, and the tab is chosen
        // by that object's name.
        UICheckbox item = UICheckbox.current;
		
        if (item.name != null)
        {
		    switch (item.name)
		    {
		    case "OneDayMissionCheckbox":
		    {
				// Deselect events are ignored, so only the newly chosen tab rebuilds the grid.
				if (isSelect == true)
				{
					Type = eMissionType.OneDay;
					UpdateMissionGrid(Type.ToString());
				}
				break;
		    }
		    case "SeasonMissionCheckbox":
		    {
				if (isSelect == true)
				{
					Type = eMissionType.Season;					
					UpdateMissionGrid(Type.ToString());
				}
				break;
		    }
		    }	
		}
    }

	void UpdateMissionGrid(string type)
	{
		// Destroy is deferred to the end of the frame, so the child count and indices stay valid
		// while this loop runs. Deactivation hides each old row at once.
		for (int i = 0; i < m_Grid.transform.GetChildCount(); i++)
		{			
			NGUITools.SetActive(m_Grid.transform.GetChild(i).gameObject, false);
			Destroy(m_Grid.transform.GetChild(i).gameObject);
		}
		
		foreach (MissionData item in Global.Player.MissionList)
		{
			AddItem(item);
		}
		
		UpdateGrid();
	}
}
