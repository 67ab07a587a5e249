/*
 * Button handler for party actions. OnClick uses Unity's SendMessage with the name of m_State, so
 * that enum's member name picks which On... method on this GameObject runs. Most handlers open the
 * lobby's shared CommonMessageBox with a message from game data and a callback. When the user
 * confirms, the callback builds a request carrying the access token and user ID and sends it
 * through QUseNetworkHelper. The invite handlers rely on m_FriendData, which PartyInvitePopup
 * assigns to each invite row.
 */
using System;
using UnityEngine;
using LitJson;

public class PartyEventHandler : MonoBehaviour {
	/// <summary>
	/// The value's ToString must equal a handler method name such as OnPartyCreate, because OnClick
	/// dispatches by that string.
	/// </summary>
	public PartyEventState m_State;
	public GameObject m_MessageBox = null;
	public GameObject m_PartyInvitePopup = null;
	public FriendData m_FriendData;
	public GameObject m_MessageBoxParent;
	
	void Start () {
		Init ();
	}

	void Init ()
	{
		m_MessageBox = Global.Util.GetChild_AtLobby( "CommonMessageBox" );
	}

	/// <summary>
	/// Retries every frame until the lobby message box can be found.
	/// </summary>
	void Update () {
		if( null == m_MessageBox ) {
			m_MessageBox = Global.Util.GetChild_AtLobby( "CommonMessageBox" );
		}
	}
	
	void OnClick()
	{
		SendMessage( m_State.ToString( ) );
	}
	
	/// <summary>
	/// Party creation takes two steps. First a cancel-mode confirmation; if accepted,
	/// OnPartyCreateAccept opens an input prompt for the party name, and its result goes to
	/// OnCreateParty.
	/// </summary>
	void OnPartyCreate()
	{
		if( null == m_MessageBox ) {
			Init ();
		}
		
		NGUITools.SetActive( m_MessageBox, true );
		
		Action<bool>			OnPartyAccept = OnPartyCreateAccept;
		CommonMessageBox messageBox = m_MessageBox.GetComponent< CommonMessageBox >( );
		QDataMessage message = Global.GameData.FindMessage( 28 );
		messageBox.SendMsg( message.Context, CommonMessageBox.MessageType.CANCLE_MODE, OnPartyAccept );
	}
	
	void OnPartyCreateAccept( bool yes )
	{
		if( false == yes ) {
			return;
		}
		
		if( null == m_MessageBox ) {
			Init();
		}
		
		NGUITools.SetActive( m_MessageBox, true );
		
		Action<bool>			OnPartyinput = OnCreateParty;
		CommonMessageBox messageBox = m_MessageBox.GetComponent< CommonMessageBox >( );
		QDataMessage message = Global.GameData.FindMessage( 82 );	//파티의 이름
		// Clears leftover text from an earlier prompt before limiting input to 16 characters.
		messageBox.SetInputString( string.Empty );
		messageBox.SetInputMaxChar( 16 );
		messageBox.SendMsg( message.Context, CommonMessageBox.MessageType.INPUT_MODE, OnPartyinput );
	}
	/// <summary>
	/// The order matters: Init builds or rebuilds the list, UpdateInfo refreshes the member count,
	/// InitDrawHeight resets the scroll window, and only then is the whole popup hierarchy
	/// activated.
	/// </summary>
	void OnOpenIvitePopup()
	{
		GameObject popup = Global.Util.GetChild_AtLobby( "PartyInvitePopupPanel" );

		NGUITools.SetActive( popup, true );
		PartyInvitePopup partyInvitePopup = popup.GetComponent<PartyInvitePopup>();
		partyInvitePopup.Init();
		//초대 인원
		partyInvitePopup.UpdateInfo();
		//팝업 내부의 스크롤 메니저.drawheight의 초기화

		InviteScrollMng sc = popup.GetComponentInChildren<InviteScrollMng>();
		
		sc.InitDrawHeight();
		//팝업 창 보이기.
		popup.SetActiveRecursively(true);
	}


	void OnInvitePartyMember()
	{
		if( null == m_MessageBox ) {
			Init ();
		}
		
		// Without a bound friend, returns before the message box is shown.
		if (m_FriendData == null)
			return;

		NGUITools.SetActive( m_MessageBox, true );
		Action<bool>			OnInvite = OnPartyInvite;
		CommonMessageBox messageBox = m_MessageBox.GetComponent< CommonMessageBox >( );
		QDataMessage message = Global.GameData.FindMessage( 96 );		//~님을 초대하시겠습니까?
		// The message text is a format string; {0} is replaced by the friend's name.
		string context = string.Format( message.Context, m_FriendData.m_Name );
		messageBox.SendMsg( context, CommonMessageBox.MessageType.CANCLE_MODE, OnInvite );
	}
	
	/// <summary>
	/// Confirmation leads to OnPartyDisband, which sends REQ_GROUP_LEAVE.
	/// </summary>
	void OnCancleParty()
	{
		NGUITools.SetActive( m_MessageBox, true );
		
		Action<bool>			OnCancle = OnPartyDisband;
		CommonMessageBox messageBox = m_MessageBox.GetComponent< CommonMessageBox >( );
		QDataMessage message = Global.GameData.FindMessage( 65 );	// 편대를 해산하시겠습니까?
		messageBox.SendMsg( message.Context, CommonMessageBox.MessageType.CANCLE_MODE, OnCancle );
	}
	
	/// <summary>
	/// Confirmation leads to OnPartyQuit, which sends REQ_GROUP_DESTROY.
	/// </summary>
	void OnOutParty()
	{
		NGUITools.SetActive( m_MessageBox, true );

		Action<bool>			OnPartyInput = OnPartyQuit;
		CommonMessageBox messageBox = m_MessageBox.GetComponent< CommonMessageBox >( );
		QDataMessage message = Global.GameData.FindMessage( 31 );
		messageBox.SetInputString( string.Empty );
		messageBox.SendMsg( message.Context, CommonMessageBox.MessageType.CANCLE_MODE, OnPartyInput );
	}
	

	/// <summary>
	/// Sends the group start request at once, with no confirmation.
	/// </summary>
	void OnPartyGameStart( )
	{
		REQ_GROUP_REQUEST reqMsg = new REQ_GROUP_REQUEST( );
		reqMsg.accesstoken = Global.Account.AccessToken;
		reqMsg.userid = Global.Player.UserID;

		QUseNetworkHelper.Get.SendGroupRequest( reqMsg );
	}
	
	void OnRefresh()
	{
		REQ_GROUP_INFO reqMsg = new REQ_GROUP_INFO( );
		reqMsg.accesstoken = Global.Account.AccessToken;
		reqMsg.userid = Global.Player.UserID;
		
		QUseNetworkHelper.Get.SendGroupInfo( reqMsg );
	}

	public void OnPartyInvite(bool bYes)
	{
		if( false == bYes ) {
			return;
		}
		
		if( m_FriendData != null ) {
			
			m_FriendData.ConnectedFlag = 10;
			
			REQ_GROUP_INVITE reqMsg = new REQ_GROUP_INVITE( );
			reqMsg.friendid = m_FriendData.m_Key;
			reqMsg.accesstoken = Global.Account.AccessToken;
			reqMsg.userid = Global.Player.UserID;

			QUseNetworkHelper.Get.SendGroupInvite( reqMsg );
		}
	}

	/// <summary>
	/// Returns true for null, empty, or a string made only of the space character; tabs or any
	/// other character count as content. For example, "   " gives true and " a " gives false.
	/// </summary>
	private bool CheckSpaceString( string dst )
	{
		if( string.IsNullOrEmpty( dst ) == true ) {
			return true;
		}

		for( int i = 0; i < dst.Length; ++i ) {
			if( dst[ i ] != ' ' ) {
				return false;
			}
		}

		return true;
	}
	
	/// <summary>
	/// The message box calls this with true on confirm. The name is read back from the same message
	/// box, so m_MessageBox must still hold the typed text.
	/// </summary>
	public void OnCreateParty(bool bYes)
	{
		if( bYes ) {
			CommonMessageBox messageBox = m_MessageBox.GetComponent< CommonMessageBox >( );
			REQ_GROUP_CREATE reqMsg = new REQ_GROUP_CREATE( );
			
			reqMsg.accesstoken = Global.Account.AccessToken;
			reqMsg.userid = Global.Player.UserID;
			// The C# literal "\\n" is two characters, a backslash and n. A name containing that
			// sequence differs from its stripped copy, so message 106 is shown and nothing is
			// sent.
			reqMsg.groupname = messageBox.GetInputString( );
			
			// 문자열 처리
			string strCheckEnter = reqMsg.groupname.Replace( "\\n", string.Empty );
			
			// 엔터 사용 불가.
			if( strCheckEnter != reqMsg.groupname ) {
				NGUITools.SetActive( m_MessageBox, true );
				QDataMessage msgData = Global.GameData.FindMessage( 106 );
				if( msgData != null ) {
					messageBox.SendMsg( msgData.Context, CommonMessageBox.MessageType.OK_MODE, null );
				}
				return;
			}
			
			QDataUIText toNULL = Global.GameData.FindUIText( eUIText.UI_TEXT_55 );			// 아래와 같은 문구로 편대 코멘트를 설정해 주세요.
			// A new party gets UI text 55 as its starting comment.
			reqMsg.comment = toNULL.Context;

			// The space check runs after the newline check. A blank name shows message 100 in OK
			// mode with no callback, and no request is sent.
			if( CheckSpaceString( reqMsg.groupname ) == true ) {
				NGUITools.SetActive( m_MessageBox, true );
				QDataMessage msgData = Global.GameData.FindMessage( 100 );
				if( msgData != null ) {
					messageBox.SendMsg( msgData.Context, CommonMessageBox.MessageType.OK_MODE, null );
				}
				return;
			}

			QUseNetworkHelper.Get.SendGroupCreate( reqMsg );	
		}
	}
	/// <summary>
	/// The prompt is prefilled with the current group comment, so Global.Group.groupData must be
	/// non-null here.
	/// </summary>
	void OnEditPartyMessage( )
	{
		if( null == m_MessageBox ) {
			Init( );
		}
		NGUITools.SetActive( m_MessageBox, true );
		
		Action<bool>			OnPartyinput = OnChageComment;
		CommonMessageBox messageBox = m_MessageBox.GetComponent< CommonMessageBox >( );
		QDataMessage message = Global.GameData.FindMessage( 74 );
		messageBox.SetInputString( Global.Group.groupData.Comment );
		messageBox.SetInputMaxChar( 16 );
		messageBox.SendMsg( message.Context, CommonMessageBox.MessageType.INPUT_MODE, OnPartyinput );
	}
	public void OnChageComment(bool bYes)
	{		
		if( false == bYes ) {
			return;
		}
		REQ_GROUP_COMMENT reqMsg = new REQ_GROUP_COMMENT( ); 
		reqMsg.userid = Global.Player.UserID;
		reqMsg.accesstoken = Global.Account.AccessToken;
		
		CommonMessageBox messageBox = m_MessageBox.GetComponent< CommonMessageBox >( );
		// The same backslash-n check as for party names applies; a rejected comment is never sent.
		reqMsg.comment = messageBox.GetInputString( );
		
		// 문자열 처리
		string strCheckEnter = reqMsg.comment.Replace( "\\n", string.Empty );
		
		// 엔터 사용 불가.
		if( strCheckEnter != reqMsg.comment ) {
			NGUITools.SetActive( m_MessageBox, true );
			QDataMessage msgData = Global.GameData.FindMessage( 106 );
			if( msgData != null ) {
				messageBox.SendMsg( msgData.Context, CommonMessageBox.MessageType.OK_MODE, null );
			}
			return;
		}
		
		QUseNetworkHelper.Get.SendGroupComment( reqMsg );

	}	
	
	void OnPartyQuit(bool bYes)
	{
		if( false == bYes ) {
			return;
		}

		REQ_GROUP_DESTROY reqMsg = new REQ_GROUP_DESTROY( );
		
		reqMsg.accesstoken = Global.Account.AccessToken;
		reqMsg.userid = Global.Player.UserID;

		QUseNetworkHelper.Get.SendGroupDestroy( reqMsg );
	}
	void OnPartyDisband(bool bYes)
	{
		if( false == bYes ) {
			return;
		}

		REQ_GROUP_LEAVE reqMsg = new REQ_GROUP_LEAVE( );
		
		reqMsg.accesstoken = Global.Account.AccessToken;
		reqMsg.userid = Global.Player.UserID;

		QUseNetworkHelper.Get.SendGroupLeave( reqMsg );
	}
}
