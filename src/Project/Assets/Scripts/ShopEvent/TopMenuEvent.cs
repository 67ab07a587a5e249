/*
 * Drives the lobby's top tab bar: each tab checkbox names a panel type through its TopMenuTab
 * component. Selecting a tab hides every panel in topMenuDic, shows the chosen one and stores it
 * in Global.LobbyPanelType, so the next Start reselects it. Start also toggles the sale indicators
 * on the hangar and store tabs. Selecting the ranking or hangar tab either offers the lobby
 * tutorial or, once its reward is held, sends server requests and opens grade, event, gift and
 * promotion popups, which are stacked by z under the CommonPanel-tagged object.
 */
using UnityEngine;
using System.Collections.Generic;

public class TopMenuEvent : MonoBehaviour {

	/// <summary>
	/// Only the ranking to formation values map to panels and checkbox names in this class, so
	/// MODE_NONE, MODE_LEVEL and SKILL select no panel here.
	/// </summary>
	public enum TopMenuPanelType
	{
		MODE_NONE = 0,
		MODE_RANKING,
		MODE_HANGER,
		MODE_STORE,
		MODE_COMMUNITY,
		MODE_FORMATION,
		MODE_LEVEL,
		SKILL
	}
	
	public GameObject Ranking;
	public GameObject Hanger;
	public GameObject Store;
	public GameObject Community;
	public GameObject Formation;
	
	public PartyAlarmPanel partyAlarmPanel;
	public EventStartAndReady eventStartAndReady;
	public GameObject subRankMenu;
	public GameObject subHangerMenu;
	public GameObject subStoreMenu;
	public GameObject subCommunityMenu;
	public GameObject subFormationMenu;
	public GameObject tabGrid;
	public GameObject subFormationMenu_02;
	public GameObject tutorialPopup;
	private TopMenuPanelType _currentType = TopMenuPanelType.MODE_NONE;
	/// <summary>
	/// Filled by Init only when Ranking is assigned; with no Ranking every panel call here does
	/// nothing.
	/// </summary>
	private Dictionary<TopMenuPanelType, GameObject> topMenuDic = new Dictionary<TopMenuPanelType, GameObject>();
	private Dictionary<TopMenuPanelType, GameObject>  eventCheckDic = new Dictionary<TopMenuPanelType, GameObject>();
	// Use this for initialization
	void Start ()
	{
		Init();
		// With no stored tab, the lobby opens on the ranking tab; otherwise the tab chosen last
		// time is restored.
		if(TopMenuPanelType.MODE_NONE == Global.LobbyPanelType)
		{
			Global.LobbyPanelType = TopMenuPanelType.MODE_RANKING;		
		}
		
		// This only sets the matching checkbox under ControlGrid to checked; panels are switched
		// in OnActivate, not here.
		OnTabChangeRequest(Global.LobbyPanelType);
		
		// Filled after the initial tab request, so ChangeEvent calls made before this point would
		// find no key and do nothing.
		eventCheckDic.Add(TopMenuPanelType.MODE_RANKING, subRankMenu);
		eventCheckDic.Add(TopMenuPanelType.MODE_HANGER, subHangerMenu);
		eventCheckDic.Add(TopMenuPanelType.MODE_STORE, subStoreMenu);
		eventCheckDic.Add(TopMenuPanelType.MODE_COMMUNITY, subCommunityMenu);
		eventCheckDic.Add(TopMenuPanelType.MODE_FORMATION, subFormationMenu);
		
		bool isEvent = false;
		// Sale categories 2 through 10 are tested, and the first one with an enabled sale is
		// enough to show the hangar indicator.
		for(int tap = 2; tap < 11; ++tap)
		{
			if(Global.Player.Inventory.IsEnableSale((Inventory.SALE_CATEGORY)tap))
			{
				isEvent = true;
				break;
			}
		}

		ChangeEvent(TopMenuPanelType.MODE_HANGER, isEvent );
		ChangeEvent(TopMenuPanelType.MODE_STORE, Global.Player.Inventory.IsStoreSale());
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	private void ChangeEvent(TopMenuPanelType type, bool isEvent)
	{
		if(eventCheckDic.ContainsKey(type))
		{
			NGUITools.SetActive(eventCheckDic[type], isEvent);
		}
		
	}

	private void Init()
	{	
		// Only Ranking is null-checked; the other four panels are added even if unassigned, and
		// DeActiveAllPanel skips such null entries.
		if(null != Ranking)
		{
			topMenuDic.Add(TopMenuPanelType.MODE_RANKING, Ranking);
			topMenuDic.Add(TopMenuPanelType.MODE_HANGER, Hanger);
			topMenuDic.Add(TopMenuPanelType.MODE_STORE, Store);
			topMenuDic.Add(TopMenuPanelType.MODE_COMMUNITY, Community);
			topMenuDic.Add(TopMenuPanelType.MODE_FORMATION, Formation);
		}
	}
		
	/// <summary>
	/// Shows the current tab's panel with all its children, then sends OnTabActive to it without
	/// requiring a receiver.
	/// </summary>
	public void CategoryActive()
	{	
		if(topMenuDic.ContainsKey(_currentType))
		{
			topMenuDic[_currentType].SetActiveRecursively(true);
			topMenuDic[_currentType].SendMessage("OnTabActive",SendMessageOptions.DontRequireReceiver);
		}
	}
	
	private void SetCurrentPanel(TopMenuPanelType type)
	{
		_currentType = type;
	}
	
	public TopMenuPanelType GetCurrentPanel()
	{
		return _currentType;
	}
	
	public void CurrentActiveTabMenu()
	{
		DeActiveAllPanel();
		CategoryActive();
	}
	
	private void DeActiveAllPanel()
	{
		foreach(GameObject item in topMenuDic.Values)
		{
			if(null != item)
			{
				item.SetActiveRecursively(false);
			}
		}
	}

	
	/// <summary>
	/// Receives the tab checkbox's state; UICheckbox.current identifies the checkbox that raised
	/// it, and the checks at the end filter on its name.
	/// </summary>
	private void OnActivate(bool isSelect)
	{
		if(true == isSelect)
		{			
			DeActiveAllPanel();
			
			TopMenuPanelType newType = TopMenuPanelType.MODE_NONE;
			if(null != tabGrid)
			{
				// Inactive children are included. If several tabs are checked the last one in the
				// array wins; if none is, newType stays MODE_NONE and no panel is shown.
				UICheckbox[] checks = tabGrid.GetComponentsInChildren<UICheckbox>(true);
				for(int i = 0, count = checks.Length; i < count; ++i)
				{
					UICheckbox check = checks[i];
					if(null != check)
					{
						if(true == check.isChecked)
						{
							newType = check.GetComponent<TopMenuTab>().tabType;
						}
					}
				}
			}

			SetCurrentPanel(newType);
			
			CategoryActive();
			
			// MODE_NONE, MODE_LEVEL and SKILL match no case and leave the button state unchanged.
			switch(newType)
			{
			case TopMenuPanelType.MODE_RANKING:
			case TopMenuPanelType.MODE_COMMUNITY:
			case TopMenuPanelType.MODE_FORMATION:
				eventStartAndReady.SetBtnState(EventStartAndReady.BtnState.READY);
				break;
			case TopMenuPanelType.MODE_HANGER :
				eventStartAndReady.SetBtnState(EventStartAndReady.BtnState.START);
				break;
			case TopMenuPanelType.MODE_STORE:
				eventStartAndReady.SetBtnState(EventStartAndReady.BtnState.SUPPLY);
				break;
			}

			Global.LobbyPanelType = newType;
			partyAlarmPanel.UpdatePartyBattle();	
		}
		
		// These run on every call, selected or not, and each returns early unless the ranking or
		// hangar tab was just selected; the ad check accepts ranking only. The tutorial check
		// needs IsTutorialReward false while the rest need it true, so one activation either
		// offers the tutorial or runs the others.
		LobbyTutorialCheck(UICheckbox.current.name, isSelect);
		
		SendWeekRankReward(UICheckbox.current.name, isSelect);
		SendEventCheck(UICheckbox.current.name, isSelect);
		// CyronexPromotion Display Ad
		SendDispayADCheck(UICheckbox.current.name, isSelect);
		
		GiveFlightEasyModeClearCheck(UICheckbox.current.name, isSelect);
		
		PackageItemCheck(UICheckbox.current.name, isSelect);
		// 미션 체크
		SendCheckMissionCheck(UICheckbox.current.name, isSelect);
		CheckWakeUpRewards(UICheckbox.current.name, isSelect);
	}
	
	/// <summary>
	/// Sends the wake-up check for ranking or hangar selection, only after the tutorial reward and
	/// outside tutorial play.
	/// </summary>
	private void CheckWakeUpRewards(string name, bool isSelect)
	{
		bool isCheck = false;
		switch(name)
		{
		case "00_Ranking":							//기록 탭
		case "01_Hanger":							//격납고 탭
			if(true == isSelect) 
				isCheck = true;
			break;			
		}
		
		if(false == isCheck) return;
		
		if(false == Global.Player.IsTutorialReward) return;
		if(true == Global.Player.IsTutorialPlay) return;
		
		REQ_WAKEUPCHECK req = new REQ_WAKEUPCHECK();
		req.userid = Global.Player.UserID;
		req.accesstoken = Global.Account.AccessToken;
		QUseNetworkHelper.Get.SendWakeUpCheck(req);
	}
	
	private void SendWeekRankReward(string name, bool isSelect)
	{
		bool isCheck = false;
		switch(name)
		{
		case "00_Ranking":							//기록 탭
		case "01_Hanger":							//격납고 탭
			if(true == isSelect) 
				isCheck = true;
			break;
		}
		
		if(false == isCheck) return;
		
		if(false == Global.Player.IsTutorialReward) return;
		if(true == Global.Player.IsTutorialPlay) return;
		// This request also needs the GradeReward flag.
		if(false == Global.Player.GradeReward) return;
		
		REQ_GRADEREWARD req = new REQ_GRADEREWARD();
		
		req.accesstoken = Global.Account.AccessToken;
		req.userid = Global.Player.UserID;
		req.highscore = (int)Global.Player.LastRecentScore;
		
		QUseNetworkHelper.Get.SendGradeReward(req);
	}
	
	private void SendCheckMissionCheck(string name, bool isSelect)
	{
		bool isCheck = false;
		switch(name)
		{
		case "00_Ranking":							//기록 탭
		case "01_Hanger":							//격납고 탭
			if(true == isSelect) 
				isCheck = true;
			break;
		}
		
		if(false == isCheck) return;
		
		if(false == Global.Player.IsTutorialReward) return;
		if(true == Global.Player.IsTutorialPlay) return;
		
		REQ_MISSIONCHECK_V31 req = new REQ_MISSIONCHECK_V31();
		req.accesstoken = Global.Account.AccessToken;
		req.userid = Global.Player.UserID;
		
		QUseNetworkHelper.Get.SendMissionCheck(req);
	}
	
	
	private void PackageItemCheck(string name, bool isSelect)
	{
		bool isCheck = false;
		switch(name)
		{
		case "00_Ranking":							//기록 탭
		case "01_Hanger":							//격납고 탭
			if(true == isSelect) 
				isCheck = true;
			break;
		}
		
		if(false == isCheck) return;
		
		if(false == Global.Player.IsTutorialReward) return;
		if(true == Global.Player.IsTutorialPlay) return;
		
		REQ_PACKAGEITEM_V31 req = new REQ_PACKAGEITEM_V31();
		req.accesstoken = Global.Account.AccessToken;
		req.userid = Global.Player.UserID;
		req.scene_type = GetPackageItemSceneTypeValue();
		
		QUseNetworkHelper.Get.SendPackageItem(req);
	}
	
	/// <summary>
	/// Returns "Ingame" only while MainGameScene is loaded, and "Robby" for any other scene.
	/// </summary>
	string GetPackageItemSceneTypeValue()
	{
		if(Application.loadedLevelName == "MainGameScene")
		{
			return "Ingame";
		}
		else
		{
			return "Robby";	
		}
	}
	
	
	private void GiveFlightEasyModeClearCheck(string name, bool isSelect)
	{
		bool isCheck = false;
		switch(name)
		{
		case "00_Ranking":							//기록 탭
		case "01_Hanger":							//격납고 탭
			if(true == isSelect) 
				isCheck = true;
			break;
		}
		
		if(false == isCheck) return;
		
		if(false == Global.Player.IsTutorialReward) return;
		if(true == Global.Player.IsTutorialPlay) return;
		// IsEasyModeReward repeats the tutorial-play test and also requires easy mode cleared with
		// its reward not yet taken.
		if(false == IsEasyModeReward()) return;

		// Nothing opens when no object has the PlaneGift tag or that object lacks the component.
		GameObject reward = GameObject.FindWithTag("PlaneGift");
		if(null != reward)
		{
			PlaneGift gift = reward.GetComponent<PlaneGift>();
			if(null != gift)
			{
				gift.type = 1;
				gift.Open();
			}			
		}
	}
	
	private bool IsEasyModeReward()
	{
		if(true == Global.Player.IsEasyModeClear)
		{
			if(false == Global.Player.IsEasyModeReward)
			{
				if(false == Global.Player.IsTutorialPlay)
				{
					return true;
				}
			}
		}
		
		return false;
	}
		
	
	/// <summary>
	/// On the ranking tab only, the display ad runs on every qualifying selection, while the
	/// promotion popup appears at most once, guarded by DidShowWemePromotion.
	/// </summary>
	private void SendDispayADCheck(string name, bool isSelect)
	{
		bool isCheck = false;
		switch(name)
		{
		case "00_Ranking":							//기록 탭
			if(true == isSelect) 
				isCheck = true;
			break;
		}
		
		if(false == isCheck) return;
		
		if(false == Global.Player.IsTutorialReward) return;
		if(true == Global.Player.IsTutorialPlay) return;
		
		KakaoManager.Instance.show_DispayAd();		
		// 팝업이 두번 뜨지 않도록한다. - SendCheckMissionCheck 응답때문에
		if (true == Global.Player.DidShowWemePromotion)
			return;
		
		// OnActivate calls this before SendCheckMissionCheck, so the flag is already set when the
		// mission request goes out.
		Global.PlatformHandler.ShowPopupPromotion(Ranking);	
		Global.Player.DidShowWemePromotion = true;			
	}
	
	/// <summary>
	/// Offers the lobby tutorial through a cancellable message box when ranking or hangar is
	/// selected and IsPlaneTutorialOpen holds; the answer goes to OnPlaneTutorial.
	/// </summary>
	private void LobbyTutorialCheck(string name, bool isSelect)
	{
		bool isCheck = false;
		switch(name)
		{
		case "00_Ranking":							//기록 탭
		case "01_Hanger":							//격납고 탭
			if(true == isSelect) 
			isCheck = true;
			break;
		}
		
		if(false == isCheck) return;
		
		if(true == IsPlaneTutorialOpen())
		{
			CommonMessageBox.Instance.SendMsg(eMessage.MSG_LobbyTutorialHelp4,-25,CommonMessageBox.MessageType.CANCLE_MODE,OnPlaneTutorial);
		}
	}
	
	private bool IsPlaneTutorialOpen()
	{
		if(false == Global.Player.IsLobbyTutorial) 
			return false;
		
		if(false == Global.Player.IsGamePlayLobbyTutorial)
			return false;
		
		if( true == Global.Player.IsTutorialReward)
			return false;
		
		return true;
	}
	
	/// <summary>
	/// Success callback of the lobby tutorial request. A true result shows tutorialPopup and sets
	/// IsTutorialReward, which stops the tutorial offer and opens the request gates on later tab
	/// selections.
	/// </summary>
	public void res_lobbytutorial_success(RES_LOBBYTUTORIAL res_lobby_tutorial)
	{
		if(res_lobby_tutorial.result)
		{
			NGUITools.SetActive(tutorialPopup, true);
			Global.Player.IsTutorialReward = res_lobby_tutorial.result;
		}
	}
	
	private void OnPlaneTutorial(bool isYes)
	{
		if(true == isYes)
		{
			REQ_LOBBYTUTORIAL req = new REQ_LOBBYTUTORIAL();
			req.userid = Global.Player.UserID;
			req.accesstoken = Global.Account.AccessToken;
			NetPlayManager.Instance.RequestLobbyTutorial(req, res_lobbytutorial_success, QUseNetworkHelper.Get.res_fail);
		}
	}
		
	/// <summary>
	/// Both cases are identical: ranking or hangar selection, after the tutorial reward and outside
	/// tutorial play.
	/// </summary>
	private void SendEventCheck(string name, bool isSelect)
	{
		bool isCheck = false;
		switch(name)
		{
		case "00_Ranking":							//기록 탭
			if(true == isSelect) 
				isCheck = true;
			break;
		case "01_Hanger":							//격납고 탭
			if(true == isSelect) 
				isCheck = true;
			break;
		}
		
		if(false == isCheck) return;
		
		if(false == Global.Player.IsTutorialReward) return;
		if(true == Global.Player.IsTutorialPlay) return;
		
		
		REQ_EVENTCHECK req = new REQ_EVENTCHECK();
		req.userid = Global.Player.UserID;
		req.accesstoken = Global.Account.AccessToken;
		
		QUseNetworkHelper.Get.SendEventCheck(req);
		
		if(Global.Player.IsGradeChange)
		{
			ShowGradePopup();
		}
		
		// Builds popups from whatever the event lists hold at this moment; each list is emptied as
		// it is shown, so the same entries do not pop up twice.
		ShowEventPopup();
	}
	
	private void SetEventContexts(GameObject context, EventPopupInfo info)
	{
		CommonEventInfoPopup EventPopup = context.GetComponent<CommonEventInfoPopup>();
		if(null != EventPopup)
		{
			EventPopup.ChangeInfo(info);
		}

		CommonEventInfoResultPopup EventResultPopup = context.GetComponent<CommonEventInfoResultPopup>();
		if(null != EventResultPopup)
		{
			EventResultPopup.ChangeInfo(info);
		}
	}
	
	/// <summary>
	/// Also rejects events whose title or either content is exactly the text NULL, so those events
	/// make no popup.
	/// </summary>
	public bool IsCheck(EventPopupInfo event_popup_info)
	{
        #region GDEBUG
        // 게임이벤트 내용이 NULL일 경우 이벤트 팝업창을 띄우지 않는다.
        if ((null == event_popup_info.EventTitle) || (null == event_popup_info.EventContent1) || (null == event_popup_info.EventContent2)) return false;
        if ((string.Compare(event_popup_info.EventTitle, "NULL") == 0) || (string.Compare(event_popup_info.EventContent1, "NULL") == 0) || (string.Compare(event_popup_info.EventContent2, "NULL") == 0)) return false;
        #endregion GDEBUG

        return true;
	}

	/// <summary>
	/// Skipped events do not advance gab, so shown popups are evenly spaced: with depth 5 the z
	/// positions run -30, -35, -40. The whole list is cleared afterwards, skipped events included.
	/// </summary>
	private void CreateEventPopup(string prefab_name, List<EventPopupInfo> list_event, float default_depth)
	{
		float gab = 0;
		foreach(EventPopupInfo item in list_event)
		{
			if(false == IsCheck(item)) continue;
			
			GameObject newObj = (GameObject)Instantiate(Resources.Load(prefab_name, typeof(GameObject)));
			if(null != newObj)
			{
				GameObject parent = GameObject.FindWithTag("CommonPanel");
				if(null != parent)
				{
					newObj.transform.parent = parent.transform;
				}
				newObj.transform.localScale = new Vector3(1,1,1);
				newObj.transform.localPosition = new Vector3(0,0,-30.0f - gab * default_depth);
				gab++;
				SetEventContexts(newObj, item);
			}													
		}								
											
		list_event.Clear();
	}
	
	/// <summary>
	/// In-progress events are created first, then completed ones; each list's spacing restarts at z
	/// -30.
	/// </summary>
	private void ShowEventPopup()
	{
		// 진행 중인 팝업 처리
		if(null != Global.Player.InProgressEvent)
		{
			if(Global.Player.InProgressEvent.Count > 0)
			{
				CreateEventPopup("Prefabs/UI/Event/CommonEventInfoPopupPrefab", Global.Player.InProgressEvent, 5.0f);
			}
		}
		
		// 진행 완료된 팝업 처리
		if(null != Global.Player.CompleteEvent)
		{
			if(Global.Player.CompleteEvent.Count > 0)
			{
				CreateEventPopup("Prefabs/UI/Event/CommonEventInfoResultPopupPrefab", Global.Player.CompleteEvent, 5.0f);
			}
		}
	}

	/// <summary>
	/// Shows one rank reward popup per rank row between the old and new high score. Nothing is
	/// shown when the score did not rise or when either score has no rank row.
	/// </summary>
	private void ShowGradePopup()
	{
		int newScore = (int)Global.Player.HighScore;
		int oldScore = (int)Global.Player.OldHighScore;
		
		if(newScore <= oldScore)
		{
			return;
		}
		
		QDataPlayerRank oldRank = FindPlayerRank(oldScore);
		QDataPlayerRank newRank = FindPlayerRank(newScore);
		
		if(null == oldRank || null == newRank) return;
		
		int srcGrade = oldRank.RankValue;
		int destGrade = newRank.RankValue;
		
		DataTableType data_table = GaldeVioDataMgr.Get.GetDataTable( GAME_DATA_TYPE.ePlayerRank );
		float count = 0;
		foreach( QDataPlayerRank data in data_table.Values )
		{
			// A row qualifies when its RankValue is at least the new rank's and below the old
			// rank's. For example, old 5 and new 3 match rows 3 and 4, placed at z -10 and -20 in
			// table order; if the new RankValue is not lower than the old one, nothing is shown.
			if(destGrade <= data.RankValue && srcGrade > data.RankValue)
			{						
				string prefab_name = "Prefabs/UI/RankReward/LevelupRankRewardPopupPrefab";
				GameObject newObj = (GameObject)Instantiate(Resources.Load(prefab_name, typeof(GameObject)));
				if(null != newObj)
				{
					GameObject parent = GameObject.FindWithTag("CommonPanel");
					if(null != parent)
					{
						newObj.transform.parent = parent.transform;
					}
					
					newObj.transform.localScale = new Vector3(1,1,1);
					newObj.transform.localPosition = new Vector3(0,0,-10.0f - count * 10.0f);
					
					LevelupRankRewardPopup Popup = newObj.GetComponent<LevelupRankRewardPopup>();
					if(null != Popup)
					{
						Popup.AllActive(true);
						Popup.ChangeInfo(data);
					}
				}
				
				count++;
			}
		}
	}
	
	/// <summary>
	/// Returns the first row, in table order, where the score is at or above MinScore and below
	/// MaxScore, or strictly above MinScore whatever MaxScore is, so the result depends on the
	/// table's order. Returns null when no row matches.
	/// </summary>
	private QDataPlayerRank FindPlayerRank( int score ) 
	{
		DataTableType data_table = GaldeVioDataMgr.Get.GetDataTable( GAME_DATA_TYPE.ePlayerRank );
		foreach( QDataPlayerRank data in data_table.Values )
		{
			if (score >= data.MinScore)
			{
				if ( score < data.MaxScore )
				{
					return data;
				}
			}

			if (score > data.MinScore)
			{
				return data;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Maps a tab type to its checkbox under ControlGrid and sets it checked; types without a case
	/// tick nothing.
	/// </summary>
	private void OnTabChangeRequest(TopMenuPanelType activeType)
	{
		GameObject CheckObject = null;
		Transform ParentObject = base.gameObject.transform.FindChild("ControlGrid");
		
		
		
		switch(activeType)
		{
		case TopMenuPanelType.MODE_RANKING :
			CheckObject = ParentObject.FindChild("00_Ranking").gameObject;
			break;
		case TopMenuPanelType.MODE_HANGER :
			CheckObject = ParentObject.FindChild("01_Hanger").gameObject;
			break;
		case TopMenuPanelType.MODE_STORE :
			CheckObject = ParentObject.FindChild("02_Store").gameObject;
			break;
		case TopMenuPanelType.MODE_COMMUNITY :
			CheckObject = ParentObject.FindChild("03_Community").gameObject;
			break;
		case TopMenuPanelType.MODE_FORMATION :
			CheckObject = ParentObject.FindChild("04_Formation").gameObject;
			break;
		}
		
		if(null != CheckObject)
		{
			UICheckbox checkbox = CheckObject.GetComponent<UICheckbox>();
			if(null != checkbox)
			{
				checkbox.isChecked = true;
			}
		}
	}

}
