/*
 * Drives the last-week ranking list. Awake fills the title and rank-header labels from UI text
 * data, Start hands the list objects to a RankGridHelper and scrolls to the player's last-week
 * rank, and Update asks the helper to rebind rows only after the list has moved. For each row
 * index the helper calls OnItemUpdateByLastweek, which takes that entry from RankScoreMgr and
 * gives it to the row's LastWeekUserItemScript. An OK or close click hides this object and tells
 * the EventNoticeChecker object.
 */
using UnityEngine;

public class LastWeekRankScript : MonoBehaviour {
	public UnityEngine.GameObject m_objLastWeekRankList;
	public UnityEngine.GameObject m_objLastWeekRankObjectGrid;
	public UnityEngine.GameObject m_objLastWeekRankItem;
	
	UnityEngine.Vector3 m_vecPrevPosGridRoot;
	
	UILabel m_lbListTitle;
	UILabel m_lbRankIndex;
	
	RankGridHelper m_helperGrid = new RankGridHelper();
	static System.Collections.Generic.Dictionary<string,int> s_labelNameMap;

	static System.Collections.Generic.Dictionary<string,int> s_buttonNameMap;

	void Awake() {
		UILabel[] pcLabelList = GetComponentsInChildren<UILabel>();
		foreach( var pcItem in pcLabelList ) {
			string szName = pcItem.name;
			if( szName != null )
			{
				// The map is static, so it is built on the first named label and shared by every
				// instance; labels with other names are ignored.
				if (s_labelNameMap == null)
				{
					var dictionary = new System.Collections.Generic.Dictionary<string, int>(2);
					dictionary.Add("Label", 0);
					dictionary.Add("Title_Label", 1);
					s_labelNameMap = dictionary;
				}
				int num;
				if (s_labelNameMap.TryGetValue(szName, out num))
				{
					switch (num)
					{
					case 0:
						m_lbRankIndex = pcItem;
						break;
					case 1:
						m_lbListTitle = pcItem;
						break;
					}
				}
			}
		}
		
		if( null != m_lbListTitle ) {
			QDataUIText pcTextData = Global.GameData.FindUIText(eUIText.eUIText_TabText_ListTitle);
			if( null != pcTextData ) {
				m_lbListTitle.text = pcTextData.Context;
			}
		}
		
		if( null != m_lbRankIndex ) {
			QDataUIText pcTextData = Global.GameData.FindUIText(eUIText.eUIText_EventTitle_28);
			if( null != pcTextData ) {
				m_lbRankIndex.text = pcTextData.Context;
			}
		}
	}

	// Use this for initialization
	void Start () {
		// All three inspector objects are required; if any is missing the helper is never
		// initialised.
		if( m_objLastWeekRankList ) {
			if( m_objLastWeekRankObjectGrid ) {
				if( m_objLastWeekRankItem ) {
					m_helperGrid.Init(m_objLastWeekRankList, m_objLastWeekRankObjectGrid, m_objLastWeekRankItem, OnItemUpdateByLastweek);
					// Sampled before ChangePos moves the list, so the first Update sees a changed
					// position and rebinds once more.
					m_vecPrevPosGridRoot = m_objLastWeekRankList.transform.localPosition;
					m_helperGrid.Clear();
					int nMyRank = RankScoreMgr.Instance.GetRankByLastweek(Global.Player.UserID);
					m_helperGrid.ChangePos( nMyRank, RankScoreMgr.Instance.GetCountByLastweek() );
				}
			}
		}
	}
	
	/// <summary>
	/// Returning false makes the helper send the row back to its pool, which happens for indexes
	/// past the last-week data, such as the extra rows the helper asks for below the list end.
	/// </summary>
	bool OnItemUpdateByLastweek(int index, UnityEngine.GameObject itemObj)
	{
		UserScoreInfo pcInfo = RankScoreMgr.Instance.GetAtByLastweek(index);	
		if( null == pcInfo )
		{
			return false;
		}
		
		LastWeekUserItemScript pcItem = itemObj.GetComponent<LastWeekUserItemScript>();
		if( null == pcItem )
		{
			return false;
		}
		
		pcItem.ChangeInfo( pcInfo );
		return true;
	}	
	
	// Update is called once per frame
	void Update () {
		if( null == m_objLastWeekRankList ) {
			return;
		}
		
		if( m_vecPrevPosGridRoot != m_objLastWeekRankList.transform.localPosition ) {
			m_vecPrevPosGridRoot = m_objLastWeekRankList.transform.localPosition;
			m_helperGrid.UpdateGridPos();
		}
	}
	
	void OnEventClick (UnityEngine.GameObject sendObj)
	{
		UnityEngine.GameObject pcRankNotice = null;
		
		string szObjectName = sendObj.name;
		if( szObjectName != null )
		{
			if (s_buttonNameMap == null)
			{
				var dictionary = new System.Collections.Generic.Dictionary<string, int>(2);
				// Both names map to 0, so either button closes the list.
				dictionary.Add("OK_Button", 0);
				dictionary.Add("CloseButton", 0);
				s_buttonNameMap = dictionary;
			}
			int num;
			if (s_buttonNameMap.TryGetValue(szObjectName, out num))
			{
				switch (num)
				{
				case 0:
					NGUITools.SetActive ( gameObject , false ) ;
					pcRankNotice = (UnityEngine.GameObject)UnityEngine.GameObject.Find("EventNoticeChecker");
					if( null != pcRankNotice ) {
						pcRankNotice.SendMessage("OnLastweekClose");
					}
					break;
				}
			}
		}
	}
}
