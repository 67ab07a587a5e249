/*
 * Drives a ranking popup with four tabs. Two are rank lists whose rows are filled by callbacks
 * that read RankScoreMgr by index, and two are record tabs filled by RankRecordHelper. A checkbox
 * activation picks a tab by the checkbox object's name, and OnTabActive picks the last one chosen;
 * either way all four tabs are hidden, the chosen one is shown and rank tabs are scrolled, and
 * Update then forwards each frame to the current tab.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankPanel : MonoBehaviour
{
	public RankTabInfo			m_tabThisweekRank;
	public RankTabInfo			m_tabPartyRank;
	public RecordTabInfo		m_tabPlayerRecord;
	public RecordTabInfo		m_tabPartyRecord;
	public FriendShipScoreScript		m_friendShipControl;
	
	private RankTabBase			m_currentTab;
	private string				m_sCurrentTabName;
		
	private void Awake()
	{
		// 탭 초기화.
		m_tabThisweekRank.Init(OnItemUpdateByThisweek);
		m_tabPartyRank.Init(OnItemUpdateByParty);
		m_tabPlayerRecord.Init(RankRecordHelper.Instance.PlayerRecordUpdate);
		m_tabPartyRecord.Init(RankRecordHelper.Instance.PartyRecordUpdate);
	}
	
	// 이번주 랭킹 업데이트 콜백
	private bool OnItemUpdateByThisweek(int index, GameObject itemObj)
	{
		// Returns false when no entry comes back for the index or the row has no
		// ThisweekRankItemScript, and true only after the row shows the entry.
		UserScoreInfo info = RankScoreMgr.Instance.GetAtByThisweek(index);
		if(null == info)
		{
			return false;
		}
		
		ThisweekRankItemScript script = itemObj.GetComponent<ThisweekRankItemScript>();
		if(null == script)
		{
			return false;
		}
		
		script.ChangeInfo(info);
		return true;
	}
	
	// 파티 랭킹 업데이트 콜백
	private bool OnItemUpdateByParty(int index, GameObject itemObj)
	{
		UserScoreInfo info = RankScoreMgr.Instance.GetAtByPartyRank(index);
		if(null == info)
		{
			return false;
		}
		// Entries whose GroupName is null or empty also yield false, so only users in a party fill
		// a row.
		if(null == info.score.GroupName)
		{
			return false;
		}
		if(0 == info.score.GroupName.Length)
		{
			return false;
		}
		
		PartyRankItemScript script = itemObj.GetComponent<PartyRankItemScript>();
		if(null == script)
		{
			return false;
		}
		
		script.ChangeInfo(info);
		return true;
	}
	
	private bool OnEventClick(GameObject ownerObj)
	{
		
		return true;
	}
	
	void OnActivate(bool isSelect)
	{
		// 랭킹 팝업이 활성화 상태이면 탭을 갱신합니다.
		if(isSelect)
		{
			// UICheckbox.current is the checkbox raising this event, and its object name is the
			// tab key used by OnTabChange.
			if(null != UICheckbox.current)
			{
				OnTabChange(UICheckbox.current.name);
			}
		}
	}
	
	void OnTabActive()
	{
		OnTabChange(m_sCurrentTabName);
	}
	
	void OnTabChange(string tabName)
	{
		// 이전 정보 숨김.
		m_sCurrentTabName = tabName;
		
		m_tabThisweekRank.Hide();
		m_tabPartyRank.Hide();
		m_tabPlayerRecord.Hide();
		m_tabPartyRecord.Hide();
		
		// A name that matches no case leaves m_currentTab unchanged, so the previously chosen tab
		// is shown again.
		switch(m_sCurrentTabName)
		{
		case "Checkbox_ThisweekRank": m_currentTab = m_tabThisweekRank; break;
		case "Checkbox_PartyRank": m_currentTab = m_tabPartyRank; break;
		case "Checkbox_PlayerRecord": m_currentTab = m_tabPlayerRecord; break;
		case "Checkbox_PartyRecord": m_currentTab = m_tabPartyRecord; break;
		}
		
		if(null != m_currentTab)
		{
			m_currentTab.Show();
			
			switch(m_sCurrentTabName)
			{
			case "Checkbox_ThisweekRank":
				{
					// 이번주 랭킹 탭에 들어온 경우 내 위치로 포커스를 옮겨줍니다.
					int rank = RankScoreMgr.Instance.GetRankByThisweek(Global.Player.UserID);
					// Scrolls to the player's own place in this week's list; the list count is
					// passed along with it.
					m_currentTab.ChangeItemPos(rank, RankScoreMgr.Instance.GetCountByThisweek());
				}
				break;
			case "Checkbox_PartyRank":
				{
					// 파티 순위 탭에 들어온 경우 1등 랭커 위치로 포커스를 옮겨줍니다.
					m_currentTab.ChangeItemPos(0, RankScoreMgr.Instance.GetCountByPartyRank());
				}
				break;
			}			
		}
	}
	
	void Update()
	{
		if(m_currentTab != null)
		{
			m_currentTab.Update();
		}
	}
	
	public void UpdateThisweekInfo(string friendID)
	{
		// Only rows the grid currently draws are searched. The first row belonging to friendID is
		// refreshed and the loop stops, and a user not on screen goes straight to the friendship
		// update.
		foreach ( KeyValuePair<int,GameObject> entry in m_tabThisweekRank.GetGridHelper().GetDrawContainer())
		{
			// 기존에 있던 컴포넌트 리프레시에서 스프라이트 이미지 변경 없는 로직 처리.
			ThisweekRankItemScript script = entry.Value.GetComponent<ThisweekRankItemScript>();
			if(null == script) continue;
			if(script.GetInfo().GetUserID() != friendID) continue;
			
			script.Refresh();
			break;
		}
		
		m_friendShipControl.UpdateControl();
	}
}
