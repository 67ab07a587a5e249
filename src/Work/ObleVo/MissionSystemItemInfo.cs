/*
 * Fills and drives one row of the mission list. Reset loads the mission definition for
 * m_MissionData.MissionID and pushes it through the property setters into sprites and labels, so
 * m_MissionData must be set first. Tapping a row in Status 1 sends a single-mission confirm. On
 * success the popup reads the response before UpdateData writes it into Global.Player and
 * refreshes every sibling row in the parent UIGrid. The two lookup maps are static and built
 * lazily, so all rows share them.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class MissionSystemItemInfo : MonoBehaviour
{
	/// <summary>
	/// Status 1 marks the mission complete and claimable, and status 2 marks it as rewarded. Other
	/// values take neither state.
	/// </summary>
	public MissionData m_MissionData;
	private QDataMission	m_Mission;
	
	public GameObject m_HotObject;
	
	public UISlicedSprite m_MissionType;
	public UISlicedSprite m_MissionStatus;
	public UISprite m_RewardType;
	public UILabel m_MissionContextRewardCount;
	public UILabel m_MissionContextRewardItem;
	public UILabel m_RewardButtonLabel;
	public UILabel m_MissionContextTitle;
	public UILabel m_MissionContextScript;
	
	static Dictionary<string, int > missionTypeMap;
	static Dictionary<string, int > missionRewardTypeMap;

	
	/// <summary>
	/// Status wins over type. With SortID 3, status 1 gives "Complet3" and status 2 gives
	/// "Reward3". In other states a OneDay mission gives "A3" and any other type just "3".
	/// </summary>
	private string GetObjectName()
	{
		if (m_MissionData.Status == 1)
			return "Complet" + m_Mission.SortID;
		if (m_MissionData.Status == 2)
			return "Reward" + m_Mission.SortID;
		
		if (string.Compare("OneDay", m_Mission.MissionType) == 0)
			return "A" + m_Mission.SortID;
		return m_Mission.SortID.ToString();
	}

	public void Reset()
	{
		// m_Mission is assigned first because GetObjectName and the setters below all read it.
		m_Mission = GaldeVioDataMgr.Get.FindMission(m_MissionData.MissionID);
		
		bool isComplete = (m_MissionData.Status == 1);
		bool isReward = (m_MissionData.Status == 2);
		
		gameObject.name = GetObjectName();		
		MissionType = m_Mission.MissionType;
		IsComplete = isComplete;
		IsReward = isReward;
		// The button label also follows the rewarded state: HOT_MARK text when rewarded,
		// REWARD_BTN text otherwise.
		IsHot = isReward;
		
		MissionContextTitle = m_Mission.Name;
		MissionContextScript = m_Mission.Script;
		RewardType = m_Mission.PlanType;
		SetMissionContextRewardCount(m_MissionData.Count, m_Mission.CompleteCount);
		SetMissionContextRewardItem();
	}

    public string MissionType
    {
        get
        {
            if (m_Mission == null)
                return string.Empty;
            return m_Mission.MissionType;
        }
        set
        {
            string str = value;
            if (str != null)
            {
                int num;
                // The map is built on first use and kept for all instances. "OneDay" shows
                // MISSION_DAY and "Season" shows MISSION_WEEK. "Main", unknown strings and null
                // leave the sprite as it was.
                if (missionTypeMap == null)
                {
                    Dictionary<string, int> dictionary = new Dictionary<string, int>(3);
                    dictionary.Add("OneDay", 0);
                    dictionary.Add("Season", 1);
                    dictionary.Add("Main", 2);
                    missionTypeMap = dictionary;
                }
                if (missionTypeMap.TryGetValue(str, out num))
                {
                    switch (num)
                    {
                        case 0:
                            m_MissionType.spriteName = "MISSION_DAY";
                            return;
                        case 1:
                            m_MissionType.spriteName = "MISSION_WEEK";
                            return;
                        case 2:
                            return;
                    }
                }
                return;
            }

            return;
        }
    }
    public string MissionContextTitle
    {
        set
        {
           // For RotationBossKill missions the text is a format string. Its {0} receives TodayBoss
           // on OneDay missions and SeasonBoss on all others; other conditions show the text
           // unchanged.
           if (string.Compare("RotationBossKill", m_Mission.Condition) == 0)
           {
				if (string.Compare("OneDay", m_Mission.MissionType) == 0)
				{
					m_MissionContextTitle.text = string.Format(value, Global.Player.TodayBoss);
				}
				else
				{
					m_MissionContextTitle.text = string.Format(value, Global.Player.SeasonBoss);
				}
           }
           else
           {
                m_MissionContextTitle.text = value;
           }
        }
    }
    public string MissionContextScript
    {
        set
        {
			// Applies the same boss-count substitution as the title to the description text.
			if (string.Compare("RotationBossKill", m_Mission.Condition) == 0)
			{
				if (string.Compare("OneDay", m_Mission.MissionType) == 0)
				{
					m_MissionContextScript.text = string.Format(value, Global.Player.TodayBoss);
				}
				else
				{
					m_MissionContextScript.text = string.Format(value, Global.Player.SeasonBoss);
				}
			}
			else
			{
				m_MissionContextScript.text = value;
			}
        }
    }
	public bool IsComplete
	{
		set
		{
			NGUITools.SetActiveSelf(m_MissionStatus.gameObject, value);
		}
	}
	public bool IsReward
	{
		set
		{
			NGUITools.SetActive(m_HotObject, value);
		}
	}
    public bool IsHot
    {
        set
        {
            eUIText eUIIndex = eUIText.MISSIONSYSTEM_REWARD_BTN;
            if (value == true)
            {
                eUIIndex = eUIText.MISSIONSYSTEM_HOT_MARK;
            }
            QDataUIText uitextData = GaldeVioDataMgr.Get.FindUIText(eUIIndex);
            m_RewardButtonLabel.text = uitextData.Context;
        }
    }
    public string RewardType
    {
        set
        {
            string str = value;
            if (str != null)
            {
                int num;
                // Built once, like missionTypeMap. Star gives COM_ICO_STAR and Core gives
                // COM_ICO_GOLD. Crystal breaks out of the switch to COM_ICO_SOOJUNG, and other
                // values keep the current sprite.
                if (missionRewardTypeMap == null)
                {
                    Dictionary<string, int> dictionary = new Dictionary<string, int>(3);
                    dictionary.Add("Star", 0);
                    dictionary.Add("Core", 1);
                    dictionary.Add("Crystal", 2);
                    missionRewardTypeMap = dictionary;
                }
                if (missionRewardTypeMap.TryGetValue(str, out num))
                {
                    switch (num)
                    {
                        case 0:
                            m_RewardType.spriteName = "COM_ICO_STAR";
                            return;
                        case 1:
                            m_RewardType.spriteName = "COM_ICO_GOLD";
                            return;
                        case 2:
                            break;
                        default:
                            return;
                    }
                    m_RewardType.spriteName = "COM_ICO_SOOJUNG";
                    return;
                }
            }
            return;
        }
    }
    public string MissionContextRewardItem
    {
        set
        {
            m_MissionContextRewardItem.text = value;
        }
    }
	
	public void SetMissionContextRewardItem()
	{
		// Only Core quantities go through Global.Util.AddComaString; other reward types show the
		// plain number.
		if (string.Compare(m_Mission.PlanType, "Core") == 0)
		{
			MissionContextRewardItem = Global.Util.AddComaString(m_Mission.PlanTypeQuantity);
		}
		else
		{
			MissionContextRewardItem = m_Mission.PlanTypeQuantity.ToString();
		}
	}
    public string MissionContextRewardCount
    {
        set
        {
            m_MissionContextRewardCount.text = value;
        }
    }
	
	/// <summary>
	/// condition fills {0} and success fills {1} of the MISSIONSYSTEM_ING text. Reset passes the
	/// progress count and then CompleteCount, so 3 and 10 fill those slots in that order. Without
	/// that text the label stays unchanged.
	/// </summary>
	public void SetMissionContextRewardCount(int condition, int success)
	{
		QDataUIText dataUIText = GaldeVioDataMgr.Get.FindUIText(eUIText.MISSIONSYSTEM_ING);
		
		if (dataUIText == null)
		{
			return;
		}

		MissionContextRewardCount = string.Format(dataUIText.Context, condition, success);
	}

    // Event Listener
    private void OnTouchItem()
    {
		// Only complete, unclaimed missions (Status 1) send a request; taps in any other state do
		// nothing.
		if (m_MissionData.Status != 1) 
			return;
	
		WaitNetworkMgr.Ins.Show("MISSIONCONFIRM", false);
		
		REQ_MISSIONCONFIRM_V31 req = new REQ_MISSIONCONFIRM_V31();
		req.accesstoken = Global.Account.AccessToken;
		req.userid      = Global.Player.UserID;
		req.missionid   = m_MissionData.MissionID;
		// Mode "One" confirms just this mission id, with the type taken from its definition.
		req.mode        = "One";
		req.type        = m_Mission.MissionType;

		NetPlayManager.Instance.RequestMissionConfirm(req, res_confirm_succ, QUseNetworkHelper.Get.res_fail);
    }
	
	/// <summary>
	/// Same count as in MissionSystemMain: how many of Core, Crystal and Star in the response
	/// exceed the player's current values. For example, Crystal 50 against 20 with the others
	/// unchanged gives 1.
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
	
	private void UpdateData(RES_MISSIONCONFIRM data)
	{
		Global.Player.Core = data.Core;
		Global.Player.Crystal = data.Crystal;
		Global.Player.GameTicket.TickCount = data.Star; 		
		
		foreach(MissionItemData mid in data.MissionItemList)
		{
			QDataStoreItem storeData = GaldeVioDataMgr.Get.FindStoreItemData(mid.ItemNumber);
			if (storeData != null)
			{
				Global.Player.Inventory.SetStoreItem(storeData.ValueType, mid.Count);
			}
		}	
		
		int size = Global.Player.MissionList.Count;
		
		// Entries are swapped for the response object only when their Status or Count changed.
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
		
		// Rows are found through this row's parent grid. Without a UIGrid there, the player data
		// is already updated but no row is redrawn.
		UIGrid parent = this.transform.parent.GetComponent<UIGrid>();
		if (null == parent)
			return;
		
		int cnt = parent.transform.GetChildCount();
		
		for (int i = 0; i < cnt; i++)
		{		
			Transform child = parent.transform.GetChild(i);
			MissionSystemItemInfo itemInfo = child.GetComponent<MissionSystemItemInfo>();
			
			if (null == itemInfo)
				continue;
			
			// Every row with a matching id, this one included, takes the new data and redraws with
			// Reset.
			foreach(MissionData md in data.RewardedMissionList)
			{	
				if (itemInfo.m_MissionData.MissionID == md.MissionID)
				{
					itemInfo.m_MissionData = md;
					itemInfo.Reset();
				}
			}
		}
		
		parent.Reposition();
	}

	private void res_confirm_succ(RES_MISSIONCONFIRM data)
	{
		WaitNetworkMgr.Ins.Hide("MISSIONCONFIRM");
		
		// With no currency increase the response is still applied, just without a popup.
		if (0 == IsType(data))
		{
			UpdateData(data);
			return;
		}

		string path = "Prefabs/UI/MissionSystem/MissionRewardPopup";
		GameObject popUp = (GameObject)Instantiate(Resources.Load(path, typeof(GameObject)));
		if (popUp == null)
		{
			return;
		}
		
		// The popup goes three levels above this row, 10 units in front.
		popUp.transform.parent = this.transform.parent.parent.parent;
		popUp.transform.localPosition = new Vector3(0.0f, 0.0f, -10.0f);
		popUp.transform.localRotation = Quaternion.identity;
		popUp.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		
		MissionSystemPopup popupInfo = popUp.GetComponent<MissionSystemPopup>();
		
		if (null == popupInfo)
			return;
		
		popupInfo.data = data;
		// show() must come before UpdateData, since it compares the response with the player
		// totals that UpdateData overwrites.
		popupInfo.show();
		UpdateData(data);
		
		// Refreshes the lobby new-mission mark that MissionSystemOpenEventHandler registered, when
		// one is set.
		if (Global.opNoti != null)
		{
			Global.opNoti();	
		}
		
		QUseNetworkHelper.Get.BottomUIUpdate();
	}
}
