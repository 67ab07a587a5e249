/*
 * Drives the chains of notice and prompt popups shown around login and in the lobby, along with
 * the closers that hide them and resume the chain. Each helper walks one notice list with its own
 * index. A Show method advances the index, then either opens a popup or, if the notice is out of
 * its date span or already seen, recurses to the next entry; the closer's click calls the helper
 * again to continue. Web notices hand off to normal notices, which end in a pending-packet sync
 * and the lobby scene load. In the lobby, EventNoticeChecker shows dated event notices first, then
 * at most one reward, tutorial or review prompt per call. Seen notices are remembered through
 * DataSerializeMgr keys that hold the short date string of the day shown.
 */
using System;

using LitJson;

using UnityEngine;

/// 강제적으로 업데이트 유도하는 팝업창
public class ClientVersionUpdatePopup : MonoBehaviour
{
    public GameObject   goUI_LobbyNoticePanel;

    UILabel _LabelTitle;
    UILabel _LabelMessage;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Finds the title and message labels among direct children only while they are uncached, so
    /// the title text is assigned once; later calls only reactivate the popup.
    /// </summary>
    public void ShowPopup()
    {
        if (_LabelTitle == null)
        {
			Transform trTemp = gameObject.transform.FindChild("LabelTitle") as Transform;
	        if (trTemp != null)
			{
				_LabelTitle = trTemp.GetComponent<UILabel>();
				_LabelTitle.text = GaldeVioDataMgr.Get.FindUIText (eUIText.NeedUpdate).Context;
			}
		}
		if (_LabelMessage == null)
		{
			Transform trTemp = gameObject.transform.FindChild("LabelMessage") as Transform;
	        if (trTemp != null)
			{
				_LabelMessage = trTemp.GetComponent<UILabel>();
			}
        }
        NGUITools.SetActive(gameObject, true);
    }
}

/// 업데이트 필요를 알리는 취소 준비
public class ClientVersionUpdatePopupCancel : MonoBehaviour
{
	void Start()
	{
	}
	#region event callback
	void Update()
	{
    }
	
	private	void	OnClick()
	{
		// Hides the enclosing popup first, then requests the invited list with the current user id
		// and access token, and shows the network wait indicator under the LOGIN_PROCESS key.
		NGUITools.SetActive(transform.parent.gameObject, false);
		// 초대 목록 요청
		REQ_INVITED_LIST _packet = new REQ_INVITED_LIST ();
		_packet.userid = Global.Player.UserID;
		_packet.accesstoken = Global.Account.AccessToken;
		QUseNetworkHelper.Get.SendInvitedList (_packet);
		WaitNetworkMgr.Ins.Show ("LOGIN_PROCESS");
	}
	#endregion
}

/// 업데이트 필요를 알리는 확인 준비
public class ClientVersionUpdatePopupOk : MonoBehaviour
{
	void Start()
	{
	}
	
	#region event callback
	void Update()
	{
    }
	
	private	void	OnClick()
	{
		// Closes the popup and sends the user to the store page through the platform URL handler.
		NGUITools.SetActive(transform.parent.gameObject, false);
		string	url = "market://details?id=com.example.flightgame";
		Application.OpenURL(url);
	}
	#endregion
}


#region <날짜별로 출력하는 공지>
/// [이벤트] 공지 출력기
public class EventNoticeChecker : MonoBehaviour
{
	/// <summary>
	/// When unassigned, the notice phase is skipped entirely and the chain goes straight to the
	/// prompts.
	/// </summary>
	public	GameObject goEventNoticePopup;
	/// <summary>
	/// Prefab instantiated under the CommonPanel object for the weekly first-login ranking popup.
	/// </summary>
	public	GameObject goEventCommonPopup;
	public	GameObject goTutorialPanel;
	
	/// <summary>
	/// Position in Global.Account.NoticeList of the next notice to consider; it only ever
	/// increases, so each notice is examined once per component lifetime.
	/// </summary>
	int 	_nShowNoticeIndex;
	/// <summary>
	/// Messages of the line notices in their span, joined with a five-space separator; built once
	/// in Start.
	/// </summary>
	string	_strNotice = string.Empty;
	
	void Start()
	{
		// The line-notice text is built before the popup chain starts.
		GenLineNotice();		
		
		ShowNextPopup();
	}
	
	
	void Update()
	{
	}
	
	/// 다음 팝업을 표시한다.
	public void ShowNextPopup()
	{
		// Called once from Start and again from each popup's close callback; each call shows at
		// most one thing. Dated notices come first. Once the index passes the end of the list,
		// Player.EventNotice is cleared so later calls go straight to the prompts. Prompts are
		// tried in this order: check-in reward, in-game tutorial offer, lobby tutorial, weekly
		// first-login ranking, aircraft gift, then the store review request.
		bool	bShowNotice = false;
		if( goEventNoticePopup )
		{
			if( Global.Player.EventNotice )
			{
				if(_nShowNoticeIndex < Global.Account.NoticeList.Count)
				{
					ShowNoticePopup();
					bShowNotice = true;
				}
				else
				{
					Global.Player.EventNotice = false;
				}
			}
		}
		
		// 모든 팝업이 보여진 후 최종 Gift 팝업을 보여준다.
		if( !bShowNotice )
		{
			// CheckInReward is not cleared in this method, so while it stays set the attendance
			// panel takes precedence on every call.
			if (Global.Player.CheckInReward)
			{				
				// 출석보상 출력
				GameObject goAttendance = Global.Util.GetChild_AtLobby ("AttendancePanel");
				if( null != goAttendance )
				{				
					AttendancePanel attendance = goAttendance.GetComponent<AttendancePanel>();
					
					CardAnimation.CARD_TYPE	card = CardAnimation.CARD_TYPE.GOLD;
					
					// The seventh check-in gets the crystal card; any other count, for example 3
					// or 8, gets gold.
					if( Global.Player.CheckInCount == 7 )
					{
						card = CardAnimation.CARD_TYPE.CRYSTAL;
					}
					
					attendance.SetCard( card );
					attendance.Open(AttendancePanel.EventType.Attendance, 0);
				}
			}
			else
			{
				// 인게임 튜토리얼 보상을 받았는지 체크(서버)
				// 인게임 튜토리얼을 진행했는지 체크 (클라이언트)
				if (!Global.Player.IsInGameTutorial && !Global.Player.IsTutorialReward)
				{
					// Offered only when the in-game tutorial has been neither played nor rewarded;
					// OnResultMsgBox handles the answer.
					CommonMessageBox.Instance.SendMsg( eMessage.MSG_TutorialHelp1, CommonMessageBox.MessageType.CANCLE_MODE, OnResultMsgBox );
				}
				// 로비 튜토리얼 보상을 받았는지(서버) 
				// 로비 튜토리얼을 진행했는지 체크(클라이언트)
				else if (!Global.Player.IsLobbyTutorial && !Global.Player.IsTutorialReward)
				{
					// Reached only when the in-game tutorial is marked played, the lobby tutorial
					// is not, and no tutorial reward is recorded.
					NGUITools.SetActive (goTutorialPanel, true);
				}
				// 오늘 게임 플레이에 대해 보상을 받았는지 서버로부터 확인
				// 랭킹 정보 갱신하고 보상이 있으면 출력
				else if (Global.Player.FirstLoginInWeek)
				{
					// FirstLoginviewport 랭킹ui 출력 
					GameObject goCommonPanel = GameObject.FindWithTag("CommonPanel");
					// Without a CommonPanel the flag stays set and nothing is shown, so a later
					// call tries this branch again.
					if( null != goCommonPanel )
					{
						// Cleared before the popup is created, so later calls of this method move
						// on to the next branch.
						Global.Player.FirstLoginInWeek = false;

						// 랭킹 정보 갱신
						RankScoreMgr.Instance.RefreshData();
						
						// 랭킹 ui 출력
						GameObject goFirstLoginPopup = NGUITools.AddChild( goCommonPanel, goEventCommonPopup );
						goFirstLoginPopup.transform.localPosition = new Vector3( 0.5f, 0.5f, -100f );
					}
				}
				// 접속 : 클라이언트-서버 사이에 항공기 지급 확인
				else if (Global.Player.GiveFlightReward == 0)
				{
					
					// 항공기 지급 보상 출력
					GameObject goGift = GameObject.FindWithTag( "PlaneGift" );
					if( goGift != null )
					{
						PlaneGift gift = goGift.GetComponent<PlaneGift>();
						if( gift != null )
						{
							gift.type = 0;
							gift.Open();
						}
					}
				}
				
				else if (!Global.Player.Review)
				{
					// 보상 요구 조건 3회 이상 플레이 체크
					if (Global.Player.TotalPlayCount >= 3)
					{
						// 1회만 보여주는거 기록
						if (!DataSerializeMgr.GetBool("ReviewPage", false))
						{
							// The flag is saved before the prompt appears, so the review request
							// is offered at most once while stored data persists, whatever the
							// answer.
							DataSerializeMgr.SetBool("ReviewPage", true);
							CommonMessageBox.Instance.SendMsg(eMessage.MSG_MarketReview, CommonMessageBox.MessageType.CANCLE_MODE,
							                             OnResultReview);
						}
					}
				}
				
			}
		}
	}
	
	public void OnAttendanceClick()
	{		
		// Continues the chain only after the attendance card reports Success. The next popup is
		// requested before the attendance panel and its children are deactivated.
		GameObject go = GameObject.FindWithTag("UIAttendancePanel") as GameObject;
		// A missing object, component or card button silently ends the click.
		if( null == go ) return;
		
		AttendancePanel attendance = go.GetComponent<AttendancePanel>();
		if( null == attendance ) return;
		
		if( null == attendance.cardButton ) return;
		
		if( CardButton.CardButtonState.Success == attendance.cardButton.BtnState )
		{
			// 보상 팝업 출력 후 동그라미 출석표를 보여준다.
			ShowNextPopup();
			go.SetActiveRecursively(false);
		}
	}
	
	void	OnGradeReward()
	{
		// Callback that only continues the chain.
		ShowNextPopup();
	}
	
	void	OnResultMsgBox( bool isYes )
	{
		// Marked as played whatever the answer, so later chain calls do not repeat the tutorial
		// offer.
		Global.Player.IsInGameTutorial = true;
		if( isYes )
		{			
			// 인게임 튜토리한테 이동
			GameObject	loadingViewObj = GameObject.Find("UILoadingView");
			// Prefers the loading view's transition and falls back to a direct scene load when no
			// UILoadingView object exists.
			UILoadingView	uiLoadingView = (null != loadingViewObj) ? loadingViewObj.GetComponent<UILoadingView>() : null;
			if( uiLoadingView != null)
			{
				uiLoadingView.LoadingPop("");
				uiLoadingView.ChangeLoadScene ("TutorialGameScene");
			}
			else
				Application.LoadLevel ("TutorialGameScene");
		}
		else
		{
			// Declining continues with the next prompt.
			ShowNextPopup ();
		}
	}

	/// 지난주 결과페이지 클로즈
	public void OnLastweekClose()
	{
		ShowNextPopup ();
	}


	/// 항공기 지급 보상
	public void OnGiveFlight()
	{
		ShowNextPopup ();
	}

	/// 보여줄 공지팝업
	public void	ShowNoticePopup()
	{
		// The index is not advanced here; each Show method advances it before deciding. A Show
		// value outside the three cases therefore leaves the index in place and shows nothing.
		NoticeInfo info = Global.Account.NoticeList[_nShowNoticeIndex];
		switch( info.Show )
		{
		case NoticeShowType.EVERY_TIME:
			ShowEveryTimePopup(info);
			break;
		case NoticeShowType.ONE_A_DAY:
			ShowOnceADayPopup(info);
			break;
		case NoticeShowType.ONLY_ONE:
			ShowOnlyOnePopup(info);
			break;
		}
	}
	
	public void	ShowEveryTimePopup( NoticeInfo Info )
	{
		// Advancing before the span check means a skipped notice recurses to the next one, and a
		// shown notice is not repeated when its closer resumes the chain.
		_nShowNoticeIndex++;
		if( IsSpanDay(Info) )
		{
			EventNoticePopup popup = goEventNoticePopup.GetComponent<EventNoticePopup>();
			if( popup != null ) popup.ShowPopup(Info);
		}
		else
		{
			ShowNextPopup();
		}
	}

	/// 하루에 한번만 보여주는 공지팝업 출력기
	public void	ShowOnceADayPopup( NoticeInfo Info )
	{
		_nShowNoticeIndex++;
		if( IsSpanDay(Info) )
		{
			// No stored date means the notice has never been shown on this device, so it is shown
			// and today's date is stored.
			if( !DataSerializeMgr.HasKey("NoticePopup" + Info.ID) )
			{
				EventNoticePopup popup = goEventNoticePopup.GetComponent<EventNoticePopup>();
				if( popup != null ) popup.ShowPopup(Info, true);
			}
			else
			{
				// 저장된 시간을 불러온다.
				System.DateTime datetime = System.DateTime.Now;
				string strTime = DataSerializeMgr.GetString("NoticePopup" + Info.ID, "" );
				System.DateTime saveTime = System.DateTime.Parse(strTime);
				// The stored short date parses to midnight of the day shown, so Days exceeds zero
				// on any later calendar day. For a notice shown on day D, at 23:00 on D the gap is
				// 0 days; at 00:30 on D+1 it is 1 day and the notice shows again.
				if( (datetime-saveTime).Days > 0 )
				{
					EventNoticePopup popup = goEventNoticePopup.GetComponent<EventNoticePopup>();
					if( popup != null ) popup.ShowPopup(Info,true);
				}
				else
				{
					ShowNextPopup();
				}
			}
		}
		else
		{
			ShowNextPopup();
		}
	}
	
	public void	ShowOnlyOnePopup( NoticeInfo Info )
	{
		_nShowNoticeIndex++;
		if( IsSpanDay(Info) )
		{
			// Only the presence of the key matters, so once shown the notice does not return while
			// the stored value exists. The key uses the same NoticePopup+ID form as NoticeHelper,
			// so an ID recorded by either class counts as seen by both.
			if( !DataSerializeMgr.HasKey("NoticePopup" + Info.ID) )
			{
				EventNoticePopup popup = goEventNoticePopup.GetComponent<EventNoticePopup>();
				if( popup != null ) popup.ShowPopup(Info, true);
			}
			else
			{
				ShowNextPopup();
			}
		}
		else
		{
			ShowNextPopup();
		}
	}
	
	/// <summary>
	/// Compares whole days only: each time is formatted as a culture short date and parsed back,
	/// which drops the time of day. Returns true when today is the start day, or is after the start
	/// and strictly before the end day. With a Monday start and a Wednesday end, it is true on
	/// Monday and Tuesday and false on Wednesday.
	/// </summary>
	private bool IsSpanDay( NoticeInfo Info )
	{	
		string strToday = string.Format("{0:d}", System.DateTime.Now);
		string strStart = string.Format("{0:d}",Info.StartTime);
		string strEnd	= string.Format("{0:d}",Info.EndTime);
		
		System.DateTime	nToday	= System.DateTime.Parse(strToday);
		System.DateTime	nStart	= System.DateTime.Parse(strStart);
		System.DateTime	nEnd	= System.DateTime.Parse(strEnd);
	
		if( nStart.CompareTo(nToday) == 0)return true; 
		else if( nToday.CompareTo(nStart) == 1 )
		{
			if( nEnd.CompareTo(nToday) == 1 )
			{
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Joins the messages of in-span line notices. The separator is skipped only after the last
	/// list entry, so its placement depends on list position rather than on which entries were
	/// included.
	/// </summary>
	private void GenLineNotice()
	{
		for( int i = 0; i < Global.Account.LineNoticeList.Count; ++i )
		{
			NoticeInfo info = Global.Account.LineNoticeList[i];
			if( IsSpanDay(info) )
			{
				_strNotice += info.Message;
				if( Global.Account.LineNoticeList.Count > 1 )
				{
					if( i != Global.Account.LineNoticeList.Count-1 )
						_strNotice += "     ";//구분자
				}
			}
		}
	}
	
	// 앱 리뷰 참여유도 보상
	void		OnResultReview(bool isYes)
	{
		// Only acceptance sends the review reward request and opens the store page; declining
		// calls nothing further, so the chain stops here.
		if( isYes )
		{
			// 리뷰 보상 요청
			REQ_REVIEW _packet = new REQ_REVIEW();
			_packet.accesstoken = Global.Account.AccessToken;
			_packet.userid = Global.Player.UserID;
			QUseNetworkHelper.Get.SendReview( _packet );
			
			// 마켓으로 이동
			string	url = "market://details?id=com.example.flightgame";
			Application.OpenURL(url);
		}
	}
}
#endregion

#region <간헐적으로 출력하는 공지>

/// 날짜별 공지
public class EventNoticePopup : MonoBehaviour
{
	UILabel _LabelTitle;
	UILabel _LabelMessage;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	/// <summary>
	/// Labels are looked up anywhere under this object and cached once. The title comes from UI
	/// text data, while the message is replaced on every call.
	/// </summary>
	public void ShowPopup( NoticeInfo Info, bool bSaveInfo = false )
	{
		if (_LabelTitle == null)
		{
			GameObject obj = Global.Util.GetChild(this.gameObject,"LabelTitle");
			if( obj != null )
			{
				_LabelTitle = obj.GetComponent<UILabel>();
				_LabelTitle.text = GaldeVioDataMgr.Get.FindUIText (eUIText.NoticeTitile).Context;
			}
		}
		
		if (_LabelMessage == null)
		{
			GameObject obj = Global.Util.GetChild(this.gameObject,"LabelMessage");
			if( obj != null )
			{
				_LabelMessage = obj.GetComponent<UILabel>();
			}
		}
		
		if( _LabelMessage != null )
		{
			_LabelMessage.text = Info.Message;
		}
		
		NGUITools.SetActive(this.gameObject, true);
		
		// Stores today's short date under NoticePopup plus the ID; this is the value the
		// once-a-day and only-once checks read back.
		if( bSaveInfo )
		{
			string	strToday = string.Format("{0:d}", System.DateTime.Now);
			DataSerializeMgr.SetString("NoticePopup"+Info.ID, strToday );
		}
	}
}

/// 예외조항 공지닫기
public class EventNoticePopupCloser : MonoBehaviour
{
	public	GameObject		goEventDataChecker;
	
	void Start()
	{
	}
	
	#region event callback
	void Update()
	{
    }
	
	private	void	OnClick()
	{
		// Hides the enclosing popup, then asks the checker for the next popup in the chain.
		NGUITools.SetActive(transform.parent.gameObject, false);
		EventNoticeChecker checker = goEventDataChecker.GetComponent<EventNoticeChecker>();
		if( checker != null )
		{
			checker.ShowNextPopup();
		}
	}
	#endregion
}
#endregion

#region NoticePopup

/// 접속시 체크 공지사항
public class NoticeHelper : MonoBehaviour
{
	// 강제 업데이트 알림창
	public	GameObject		goClientVersionUpdatePopup;
	public 	GameObject		goNoticePopup;
	public 	GameObject		goServerVersionUpdatePopup;
	public 	GameObject      goTermsAndConditionsPanelPopup;
				
	/// <summary>
	/// Index into NoticeListNormal of the next notice; each Show method advances it before
	/// deciding.
	/// </summary>
	private	int				_nShowNoticeIndex;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void ShowClientVersionUpdate()
	{		
		ClientVersionUpdatePopup popup = goClientVersionUpdatePopup.GetComponent<ClientVersionUpdatePopup>();
		if (popup != null)
			popup.ShowPopup();
	}
	
	public void	ShowNoticePopup()
	{
		// When the list is empty or the index has passed its end, the notice phase ends and
		// pending packets are synced before the lobby loads.
		if(Global.Account.NoticeListNormal.Count > 0)
		{
			if(Global.Account.NoticeListNormal.Count > _nShowNoticeIndex)
			{
			NoticeInfo info = Global.Account.NoticeListNormal[_nShowNoticeIndex];

			switch( info.Show )
				{
			case NoticeShowType.EVERY_TIME:
					ShowEveryTimePopup(info);
					break;
			case NoticeShowType.ONE_A_DAY:
					ShowOnceADayPopup(info);
					break;
			case NoticeShowType.ONLY_ONE:
					ShowOnlyOnePopup(info);
					break;
				}
			}
			else
			{
				SyncFinishPacket ();
			}
		}
		else
		{
			SyncFinishPacket ();
		}
	}
	
	// 미처리완료 패킷 동기화 실시
	public void	SyncFinishPacket()
	{
		// A false return means no sync was started, so the lobby loads at once; otherwise loading
		// waits for the OnComplete callback. Both paths load the same lobby scene.
		if( false == QFinishPacketUtil.Instance.SyncFinishPacket (OnComplete) )
		{
			LoadLobbyScene ();
		}
	}
	private void LoadLobbyScene ()
	{
		Application.LoadLevel( "RenewalLobbyScene" );
	}
	private	void OnComplete()
	{
		LoadLobbyScene ();
	}
	public	void	ShowServerVersionUpdate( string msg )
	{
		ServerVersionUpdatePopup popup = goServerVersionUpdatePopup.GetComponent<ServerVersionUpdatePopup>();
		
		if (popup != null)
			popup.SendMsg(msg);
	}

	public void ShowTermsAndConditions()
	{
		TermsAndConditionsPanel tacpPanel = goTermsAndConditionsPanelPopup.GetComponent<TermsAndConditionsPanel>( );
		tacpPanel.Open();
	}
	
	public void	ShowEveryTimePopup( NoticeInfo Info )
	{
		// Uses the same advance-then-check scheme as EventNoticeChecker: it recurses into
		// ShowNoticePopup for skipped notices and relies on NoticePopupCloser to resume after a
		// shown one.
		_nShowNoticeIndex++;
		if( IsSpanDay(Info) )
		{
			NoticePopup popup = goNoticePopup.GetComponent<NoticePopup>();
			if( popup != null ) popup.ShowPopup(Info);
		}
		else
		{
			ShowNoticePopup();
		}
	}
	
	public void	ShowOnceADayPopup( NoticeInfo Info )
	{
		_nShowNoticeIndex++;
		if( IsSpanDay(Info) )
		{
			// Shares the NoticePopup+ID key with EventNoticeChecker, so seen state is common to
			// both lists for the same ID.
			if( !DataSerializeMgr.HasKey("NoticePopup" + Info.ID) )
			{
				NoticePopup popup = goNoticePopup.GetComponent<NoticePopup>();
				if( popup != null ) popup.ShowPopup(Info, true );
			}
			else
			{
				// 저장된 시간을 불러온다.
				System.DateTime datetime = System.DateTime.Now;
				string strTime = DataSerializeMgr.GetString("NoticePopup" + Info.ID, "" );
				System.DateTime saveTime = System.DateTime.Parse(strTime);
				// Same whole-day rule as the event checker: any calendar day later than the stored
				// one shows the notice again.
				if( (datetime-saveTime).Days > 0 )
				{
					NoticePopup popup = goNoticePopup.GetComponent<NoticePopup>();
					if( popup != null ) popup.ShowPopup(Info,true);
				}
				else
				{
					ShowNoticePopup();
				}
			}
		}
		else
		{
			ShowNoticePopup();
		}
	}

	public void	ShowOnlyOnePopup( NoticeInfo Info )
	{
		_nShowNoticeIndex++;
		if( IsSpanDay(Info) )
		{
			// Shown only if no date has been stored for this ID.
			if( !DataSerializeMgr.HasKey("NoticePopup" + Info.ID) )
			{
				NoticePopup popup = goNoticePopup.GetComponent<NoticePopup>();
				if( popup != null ) popup.ShowPopup(Info, true);
			}
			else
			{
				ShowNoticePopup();
			}
		}
		else
		{
			ShowNoticePopup();
		}
	}

	/// <summary>
	/// Same day-span test as the event checker: the start day is included and the end day is
	/// excluded.
	/// </summary>
	private bool IsSpanDay( NoticeInfo Info )
	{		
		string	strToday = string.Format( "{0:d}", System.DateTime.Now );
		string	strStart = string.Format( "{0:d}", Info.StartTime );
		string	strEnd = string.Format( "{0:d}", Info.EndTime );
		
		System.DateTime nToday = System.DateTime.Parse(strToday);
		System.DateTime nStart = System.DateTime.Parse(strStart);
		System.DateTime nEnd = System.DateTime.Parse(strEnd);
		
		if( nStart.CompareTo(nToday) == 0)return true; 
		else if( nToday.CompareTo(nStart) == 1 )
		{
			if( nEnd.CompareTo(nToday) == 1 )
			{
				return true;
			}
		}
		return false;
	}
}

/// 일반 공지
public class NoticePopup : MonoBehaviour
{
	public	GameObject		goNoticeHelper;
	UILabel _LabelTitle;
	UILabel _LabelMessage;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	// 팝업을 보여준다.
	public void ShowPopup( NoticeInfo Info, bool bSaveInfo = false )
	{
		if (_LabelTitle == null)
		{
			GameObject obj = Global.Util.GetChild(this.gameObject,"LabelTitle");
			if( obj != null )
			{
				_LabelTitle = obj.GetComponent<UILabel>();
				// Uses the normal-notice title text, unlike EventNoticePopup, which uses the event
				// notice title.
				_LabelTitle.text = GaldeVioDataMgr.Get.FindUIText (eUIText.NormalNoticeTitile).Context;
			}
		}
		
		if (_LabelMessage == null)
		{
			GameObject obj = Global.Util.GetChild(this.gameObject,"LabelMessage");
			if( obj != null )
			{
				_LabelMessage = obj.GetComponent<UILabel>();
			}
		}
		
		if( _LabelMessage != null )
		{
			_LabelMessage.text = Info.Message;
		}
		
		NGUITools.SetActive(this.gameObject, true);
		
		// Writes the key that NoticeHelper's once-a-day and only-once checks read.
		if( bSaveInfo )
		{
			string	strToday = string.Format("{0:d}", System.DateTime.Now);
			DataSerializeMgr.SetString("NoticePopup"+Info.ID, strToday );
		}
	}
}

// 공지 닫기
public class NoticePopupCloser : MonoBehaviour
{
	public	GameObject		goNoticeHelper;
	
	void Start()
	{
	}
	
	#region event callback
	void Update()
	{
    }
	
	private	void	OnClick()
	{
		// Hides the enclosing popup and hands control back to NoticeHelper, which shows the next
		// normal notice or moves on to the sync and lobby load.
		NGUITools.SetActive(transform.parent.gameObject, false);
		NoticeHelper helper = goNoticeHelper.GetComponent<NoticeHelper>();
		if( helper != null )
		{
			helper.ShowNoticePopup();
		}
	}
	#endregion
}
#endregion

#region ServerVersionUpdatePopup

/// 서버점검 공지 사항
public class ServerCheckNotice : MonoBehaviour
{
	public	GameObject		goNoticeHelper;
	UILabel _LabelTitle;
	UILabel _LabelMessage;
	
	//Use this for initialization
	void Awake ()
	{
		// Labels are cached from direct children at Awake, before any ShowPopup call.
		if (_LabelTitle == null)
		{
			Transform trTemp = gameObject.transform.FindChild("LabelTitle") as Transform;
	        if (trTemp != null)
			{
				_LabelTitle = trTemp.GetComponent<UILabel>();
			}
		}
		if (_LabelMessage == null)
		{
			Transform trTemp = gameObject.transform.FindChild("LabelMessage") as Transform;
	        if (trTemp != null)
			{
				_LabelMessage = trTemp.GetComponent<UILabel>();
			}
        }
	}
	void Start()
	{
		
	}
	
	#region event callback
	void Update()
	{
    }
	
	public	void	ShowPopup()
	{
		// Only reactivates the object; no label text is assigned here.
		NGUITools.SetActive(this.gameObject, true);
	}
	#endregion
}

/// 서버점검 공지 닫기
public class ServerCheckPopupCloser : MonoBehaviour
{
	void Start()
	{
	}
	#region event callback
	void Update()
	{
    }
	
	private	void	OnClick()
	{
		// Closing the server check notice also opens the store page.
		NGUITools.SetActive(transform.parent.gameObject, false);
		string	url = "market://details?id=com.example.flightgame";
		Application.OpenURL(url);
	}
	#endregion
}

/// 서버 버전 체크 알림창
public class ServerVersionUpdatePopup : MonoBehaviour
{
	public GameObject goUI_ServerVersionUpdateLabelMesseage;
	
	UILabel _LabelTitle;
	UILabel _LabelMessage;
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
	public void SendMsg( string message )
	{
		// Fills the title from UI text the first time the label is found, writes the given message
		// on every call, then shows the popup.
		if (_LabelTitle == null)
		{
			Transform trTemp = gameObject.transform.FindChild("LabelTitle") as Transform;
	        if (trTemp != null)
			{
				_LabelTitle = trTemp.GetComponent<UILabel>();
				_LabelTitle.text = GaldeVioDataMgr.Get.FindUIText (eUIText.NeedUpdate).Context;
			}
		}
		
		if (_LabelMessage == null)
		{
			Transform trTemp = gameObject.transform.FindChild("LabelMessage") as Transform;
	        if (trTemp != null)
			{
				_LabelMessage = trTemp.GetComponent<UILabel>();
			}
        }
		
		if (_LabelMessage != null)
		{
			_LabelMessage.text = message;
		}
		
        NGUITools.SetActive(gameObject, true);
	}
}

/// 서버 버전  알림창 닫기
public class ServerVersionUpdatePopupCloser : MonoBehaviour
{
	void Start()
	{
	}
	
	#region event callback
	void Update()
	{
    }
	
	private	void	OnClick()
	{
		// Hides the popup and opens the store page.
		NGUITools.SetActive(transform.parent.gameObject, false);
		string	url = "market://details?id=com.example.flightgame";
		Application.OpenURL(url);
	}
	#endregion
}
#endregion

#region WebNotice

/// 웹 공지 사항
public class TermsNoticePopup : MonoBehaviour
{	
	public	GameObject		goTermsAndConditions;

	public void ShowPopup()
	{
		// Delegates entirely to the platform handler; the two query methods below return false
		// unconditionally.
		Global.PlatformHandler.WmShowTermsView();
	}
	
	public bool DeactivateWebView()
	{
		return false;
	}

	public bool IsVisible()
	{
		return false;
	}
	
	void ProcessMessages()
	{
	}

	void Start()
	{	
	}
	
	#region event callback

	void Update()
	{
    }
	
	#endregion
}

/// 웹 공지 사항 닫기
public class TermsNoticePopupCloser : MonoBehaviour
{
	public	TermsNoticePopup	website;
	public  GameObject			goWebNoticeHelper;
	
	void Start()
	{
	}
	
	#region event callback
	void Update()
	{
    }
	
	private	void	OnClick()
	{
		NGUITools.SetActive(transform.parent.gameObject, false);
	
		if( goWebNoticeHelper != null )
		{
			// This DeactivateWebView returns false and the result is discarded; the call runs only
			// when goWebNoticeHelper is assigned.
			bool bResult = website.DeactivateWebView();
		}
	}
	#endregion
}

/// 웹 공지 사항
public class WebNoticeHelper : MonoBehaviour
{
	public	GameObject		goWebNoticePopup;
	public	GameObject		goNoticeHelper;
	
	/// <summary>
	/// Index into WebNoticeList. Web notices use a WebNoticePopup+ID key, separate from the keys
	/// for normal notices.
	/// </summary>
	private int				_nShowNoticeIndex;

	void Start ()
	{		
	}

	void Update ()
	{
	}

	/// 웹 공지 표시
	/// 웹 공지는 따로 패킷이 발생하지 않으므로 발생하지 않는다.
	public void ShowWebNoticePopup()
	{
		// Web notices come first; once the list is empty or exhausted, control passes to
		// NoticeHelper for the normal notices.
		if(Global.Account.WebNoticeList.Count > 0)
		{
			if(Global.Account.WebNoticeList.Count > _nShowNoticeIndex)
			{
				NoticeInfo info = Global.Account.WebNoticeList[_nShowNoticeIndex];

				switch( info.Show )
				{
				case NoticeShowType.EVERY_TIME:
					ShowEveryTimePopup(info);
					break;
				case NoticeShowType.ONE_A_DAY:					
					ShowOnceADayPopup(info);				
					break;				
				case NoticeShowType.ONLY_ONE:
					ShowOnlyOnePopup(info);					
					break;
				}
			}
			else
			{
				NoticeHelper helper = goNoticeHelper.GetComponent<NoticeHelper>();
				if( helper != null )
				{
					helper.ShowNoticePopup ();
				}
			}           
		}
		else
		{
			NoticeHelper helper = goNoticeHelper.GetComponent<NoticeHelper>();
			if( helper != null )
			{
				helper.ShowNoticePopup ();
			}
		}
	}
	
	public void	ShowEveryTimePopup( NoticeInfo Info )
	{
		// Advances before checking, so skipped entries recurse forward and the closer resumes at
		// the following entry.
		_nShowNoticeIndex++;
		if( IsSpanDay(Info) )
		{
			WebNoticePopup popup = goWebNoticePopup.GetComponent<WebNoticePopup>();
			if( popup != null ) popup.ShowPopup( Info );
		}
		else
		{
			ShowWebNoticePopup ();
		}
	}
	
	public void	ShowOnceADayPopup( NoticeInfo Info )
	{
		_nShowNoticeIndex++;
		if( IsSpanDay(Info) )
		{
			if( !DataSerializeMgr.HasKey("WebNoticePopup" + Info.ID) )
			{
				WebNoticePopup popup = goWebNoticePopup.GetComponent<WebNoticePopup>();
				if( popup != null ) popup.ShowPopup( Info, true );
			}
			else
			{
				// 저장된 시간을 불러온다.
				System.DateTime datetime = System.DateTime.Now;
				string strTime = DataSerializeMgr.GetString("WebNoticePopup" + Info.ID, "" );
				System.DateTime saveTime = System.DateTime.Parse(strTime);
				// Shows the notice again on any calendar day after the stored one.
				if( (datetime-saveTime).Days > 0 )
				{
					WebNoticePopup popup = goWebNoticePopup.GetComponent<WebNoticePopup>();
					if( popup != null ) popup.ShowPopup( Info, true );
				}
				else
				{
					ShowWebNoticePopup ();
				}
			}
		}
		else
		{
			ShowWebNoticePopup ();
		}
	}
	
	public void	ShowOnlyOnePopup( NoticeInfo Info )
	{
		_nShowNoticeIndex++;
		if( IsSpanDay(Info) )
		{
			if( !DataSerializeMgr.HasKey("WebNoticePopup" + Info.ID) )
			{
				WebNoticePopup popup = goWebNoticePopup.GetComponent<WebNoticePopup>();
				if( popup != null ) popup.ShowPopup( Info, true );
			}
			else
			{
				ShowWebNoticePopup ();
			}
		}
		else
		{
			ShowWebNoticePopup ();
		}
	}
	
	/// <summary>
	/// Same day-span test as the other helpers: the start day is included and the end day is
	/// excluded.
	/// </summary>
	private bool IsSpanDay( NoticeInfo Info )
	{		
		string	strToday = string.Format( "{0:d}", System.DateTime.Now );
		string	strStart = string.Format( "{0:d}", Info.StartTime );
		string	strEnd = string.Format( "{0:d}", Info.EndTime );
		
		System.DateTime nToday	= System.DateTime.Parse(strToday);
		System.DateTime nStart	= System.DateTime.Parse(strStart);
		System.DateTime nEnd	= System.DateTime.Parse(strEnd);
		
		if( nStart.CompareTo(nToday) == 0)return true; 
		else if( nToday.CompareTo(nStart) == 1 )
		{
			if( nEnd.CompareTo(nToday) == 1 )
			{
				return true;
			}
		}
		return false;
	}
}//END Class

/// 웹 공지 사항
public class WebNoticePopup : MonoBehaviour
{
	public	GameObject	goWebNotification;
	public	GameObject	goWebNoticeHelper;
	
	void Start()
	{
	}
	
	#region event callback
	void Update()
	{
    }
	
	/// 웹창 여는 공지 출력
	public 	void	ShowPopup( NoticeInfo Info, bool bSaveInfo = false)
	{
		if( goWebNotification != null)
		{
			WebNotification web = goWebNotification.GetComponent<WebNotification>();
			if( web != null )
			{
				// The notice message is used as the URL to load.
				web.TargetUrl = Info.Message;
				web.ActivateWebView();
			}
		}
		
		// Saves today's short date under WebNoticePopup plus the ID for the helper's once-a-day
		// and only-once checks. It is saved even when no web view component was found.
		if( bSaveInfo )
		{
			string	strToday = string.Format("{0:d}", System.DateTime.Now);
			DataSerializeMgr.SetString("WebNoticePopup"+Info.ID, strToday );
		}
	}
	
	public bool DeactivateWebView()
	{
		// Closes the web view and advances the web notice chain. Returns true only when both the
		// WebNotification and WebNoticeHelper components were found; otherwise it still performs
		// whichever half it could and returns false.
		bool isClose = false;
		bool isCheck = false;

		if( goWebNotification != null )
		{
			WebNotification web = goWebNotification.GetComponent<WebNotification>();
			if( web != null )
			{
				web.DeactivateWebView();
				isClose = true;
			}
		}

		if( goWebNoticeHelper != null )
		{
			WebNoticeHelper popup = goWebNoticeHelper.GetComponent<WebNoticeHelper>();
			if( popup != null )
			{
				popup.ShowWebNoticePopup();
				isCheck = true;
			}
		}

		if(isCheck)
		{
			if(isClose)
				return true;
		}
		
		return false;
	}
	#endregion
}

/// 웹 공지 사항
public class WebNoticePopupCloser : MonoBehaviour
{
	public GameObject goWebNotification;//웹창
	public	GameObject	goWebNoticeHelper;//다음단계로 넘어가기 위해..
	void Start()
	{
	}
	
	#region event callback
	void Update()
	{
    }
	
	private	void	OnClick()
	{
		// Hides the enclosing panel, closes the web view, then advances to the next web notice.
		NGUITools.SetActive(transform.parent.gameObject, false);
	
		if( goWebNotification != null )
		{
			WebNotification web = goWebNotification.GetComponent<WebNotification>();
			if( web != null )
			{
				web.DeactivateWebView();
			}
		}
		
		//웹창 닫으면 다음공지로 넘어간다.
		if( goWebNoticeHelper != null )
		{
			WebNoticeHelper popup = goWebNoticeHelper.GetComponent<WebNoticeHelper>();
			if( popup != null )
			{
				popup.ShowWebNoticePopup();
			}
		}
	}
	#endregion
}
#endregion

#region Not Use

/// 공지
public class CyronexNoticePopup : MonoBehaviour
{	
	public	GameObject		goWebCyronex;

	public void ShowPopup()
	{
		// Opens the assigned web view if the component exists; nothing else is shown.
		if (goWebCyronex != null)
		{
			WebWeme web = goWebCyronex.GetComponent<WebWeme>();
			if (web != null)
			{
				web.ActivateWebView ();
			}
		}
	}
	
	public bool DeactivateWebView()
	{
		// Returns true only when a visible web view was closed. An already hidden view, or a
		// missing object or component, gives false.
		if( goWebCyronex != null )
		{
			WebWeme web = goWebCyronex.GetComponent<WebWeme>();
			if( web != null )
			{
				if( web.IsVisible() )
				{
					web.DeactivateWebView();
					return true;
				}
			}
		}
		return false;
	}
	
	void Start()
	{
		
	}
	#region event callback
	void Update()
	{
    }
	
	#endregion
}

/// 공지 닫기
public class CyronexNoticePopupCloser : MonoBehaviour
{
	public	GameObject		goWebCyronex;
	
	void Start()
	{
	}
	
	#region event callback
	void Update()
	{
    }
	
	private	void	OnClick()
	{
		// Hides the panel and closes the web view without checking visibility or returning a
		// result.
		NGUITools.SetActive(transform.parent.gameObject, false);

		if( goWebCyronex != null )
		{
			WebWeme web = goWebCyronex.GetComponent<WebWeme>();
			if( web != null )
			{
				web.DeactivateWebView();
			}
		}
	}
	#endregion
}

#endregion
