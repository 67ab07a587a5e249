/*
 * Builds and scrolls the friend list in the party invite popup. Each row is a PopupPartyInviteItem
 * whose count is its position in the friend list. A row is placed at count times the grid cell
 * height, and every PartyEventHandler inside it is bound to its friend, this popup and the message
 * box. The first build adds up to 30 rows from the prefab; later builds reuse rows by matching
 * friend keys. The drag handlers recycle rows in blocks of 10 from one end of the window to the
 * other, and keep InviteScrollMng.start and drawHeight as the window bounds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class PartyInvitePopup : MonoBehaviour
{
	public GameObject m_ItemPrefab;
	
	private GameObject m_MessageBox;
	
	private GameObject m_InviteGrid;
	
	private UILabel m_Label_InviteMem;
	
	/// <summary>
	/// False until the first build reaches its end. It gates the one-time lookups in Init and
	/// decides whether rows are added or reused.
	/// </summary>
	private bool 	m_download = false;
	
	void Start()
	{
	}
	
	/// <summary>
	/// The lookups run only while nothing has been built yet. The list is rebuilt on every call
	/// because reset is true.
	/// </summary>
	public void Init()
	{
		if( m_download == false ) {
			
			//현재 초대인원
			m_Label_InviteMem = Global.Util.GetChild_AtLobby( "Label_PartyInfo_InviteMsg" ).GetComponent< UILabel >( );
			
			if( Global.Group.groupData != null ) {
				QDataUIText uiText57 = Global.GameData.FindUIText( eUIText.UI_TEXT_57 );					// 현재	# / 5
				// UI text 57 is a format string; {0} receives the current member count.
				m_Label_InviteMem.text = string.Format( uiText57.Context, Global.Group.groupData.GetMemberCount( ) );
			}
			
			m_InviteGrid = Global.Util.GetChild( this.gameObject, "PupupInviteGrid" );
			
			m_MessageBox = Global.Util.GetChild_AtLobby( "CommonMessageBox" );
		}
	
		CreateInviteList( true ); 
	}
	
	/// <summary>
	/// Does nothing until Init has found the count label and group data exists.
	/// </summary>
	public void UpdateInfo() {
		if( Global.Group.groupData != null ) {
			if( null != m_Label_InviteMem ) {
				QDataUIText uiText57 = Global.GameData.FindUIText( eUIText.UI_TEXT_57 );					// 현재	# / 5
				m_Label_InviteMem.text = string.Format( uiText57.Context, Global.Group.groupData.GetMemberCount( ) );
			}
		}
	}

	void Update()
	{
		
	}
	/// <summary>
	/// 친구 목록을 만든다.
	/// </summary>
	private void CreateInviteList( bool reset = false )
	{
		if( false == reset ) {
			if( m_download == true ) {
				return;
			}
		}
		
		GameObject item = m_ItemPrefab;
		
		InviteScrollMng scrollMng = this.GetComponentInChildren<InviteScrollMng>();
		
		List< FriendData > friendDatas = Global.Player.FriendInfo.FriendDataList;
		// Returning here leaves m_download false, so the next Init takes the first-build path
		// again.
		if( friendDatas == null || friendDatas.Count == 0 ) {
			return;
		}
		
		//파티 멤버. MaxMember도 수 친구 수를 넘지 않는다.
		int maxMember = friendDatas.Count;
		// The first build makes at most 30 rows; later builds cover as many rows as the scroll
		// manager has children. Both are capped by the friend count, so 12 friends give 12 rows
		// and 50 friends give 30 at first.
		int inviteCount = 30;
		
		if (m_download == true) {
			inviteCount = scrollMng.transform.GetChildCount();
		}
		
		if( inviteCount > maxMember ) {
			inviteCount = maxMember;
		}

		bool boxColliderEnb = true;
		//생성할 갯수가 3항목 이상인 경우만 boxcollider의 enb 설정.
		if( maxMember < 4 ) {
			boxColliderEnb = false;
		}
			
		int i = 0;
		
		UIGrid itemGrid = scrollMng.GetComponent< UIGrid >( );
		for( ; i < inviteCount; ++i ) {
			//친구 정보, 위치 지정.
			FriendData data = friendDatas[ i ];
			
			GameObject obj = null;
			if (m_download == false)
			{
				//item 붙이기.
				obj = scrollMng.AddPrefab( item );
			} else {
				// A friend with no existing row gets null here and is skipped by the check below.
				obj = GetInviteItem( data.m_Key );
			}
			
			if( null == obj ) {
				continue;
			}
			//boxCollider enb 설정.
			BoxCollider bc = obj.GetComponent< BoxCollider >( );
			if( bc != null ) {
				bc.enabled = boxColliderEnb;
			}
			//친구위치 지정.
			obj.transform.localPosition = new Vector3( 0, -( i * itemGrid.cellHeight ), this.transform.localPosition.z );
			
			//리스트에서 나타나는 멤버.
			PopupPartyInviteItem firstItem = obj.GetComponent< PopupPartyInviteItem >( );
			if (m_download == false)
			{
				firstItem.SetData( data );
				firstItem.count = i;
				
			} else {
				firstItem.SetData( data );
				firstItem.count = i;
			}
			
			// Binding the friend here lets the row's invite button, through OnInvitePartyMember,
			// know whom to invite.
			PartyEventHandler[] partyEventHander = obj.GetComponentsInChildren< PartyEventHandler >( );
			foreach( PartyEventHandler h in partyEventHander ) {
				h.m_PartyInvitePopup = this.gameObject;
				h.m_FriendData = data;
				h.m_MessageBoxParent = m_MessageBox;
			}
		}
		
		GameObject goFirst = GetFirstInviteItem( );
		if( null == goFirst ) {
			return;
		}
		
		//start, draw max
		PopupPartyInviteItem firstItem2 = goFirst.GetComponent< PopupPartyInviteItem >( );
		// The window starts at the smallest row count and ends inviteCount later, for example 0 +
		// 30 = 30.
		scrollMng.start = firstItem2.count;
		scrollMng.drawHeight = scrollMng.start + inviteCount;
		
		if (m_download == false) {
			m_download = true;
		}
	}

	/// <summary>
	/// Moves the window forward by up to 10. The rows numbered start through start+len-1 are
	/// reassigned to the friends after the last row. For example, with rows 0-29 and 50 friends:
	/// sIdx is 30 and eIdx is 40, rows 0-9 become 30-39, start becomes 10 and drawHeight becomes
	/// 40.
	/// </summary>
	private void OnMaxDraged( )
	{
		InviteScrollMng scrollMng = m_InviteGrid.GetComponentInChildren< InviteScrollMng >( );
		List< FriendData > friendDatas = Global.Player.FriendInfo.FriendDataList;

		if( m_InviteGrid.transform.GetChildCount( ) == 0 ) {
			return;
		}

		GameObject last = GetLastInviteItem( );
		if( last == null ) {
			return;
		}
		
		PopupPartyInviteItem prefab = last.GetComponent< PopupPartyInviteItem >( );
		// The last row is already at or past the end of the friend list.
		if( prefab.count >= friendDatas.Count ) {
			return;
		}
		
		int inviteMemberCount = 10;
		
		int sIdx = prefab.count + 1;
		int eIdx = sIdx + inviteMemberCount;
		
		// Clamped to the friend count: with 35 friends and sIdx 30, eIdx becomes 35, so only 5
		// rows move.
		if( eIdx >= friendDatas.Count ) {
			eIdx = friendDatas.Count;
		}
		
		List< GameObject > needDraw = new List< GameObject >( );
		for( int i = 0, len = eIdx - sIdx; i < len; ++i ) {
			needDraw.Add( GetInviteItem( scrollMng.start + i ) );
		}
		
		UIGrid grid = m_InviteGrid.GetComponent< UIGrid >( );
		for( int i = sIdx; i < eIdx; ++i ) {
			FriendData data = friendDatas[ i ];
			GameObject itemPrefab = needDraw[ i - sIdx ];
			//needed, ItemGrid에 추가해주지 않는다.
			if( null == itemPrefab ) {
				continue;
			}
			
			PopupPartyInviteItem item2 = itemPrefab.GetComponent< PopupPartyInviteItem >( );
			item2.SetData( data );
			item2.count = i;
			
			
			itemPrefab.transform.localPosition = new Vector3( 0, -( i * grid.cellHeight ), this.transform.localPosition.z );
			PartyEventHandler[] partyEventHander = itemPrefab.GetComponentsInChildren< PartyEventHandler >( );
			foreach( PartyEventHandler h in partyEventHander ) {
				h.m_PartyInvitePopup = this.gameObject;
				h.m_FriendData = data;
				h.m_MessageBoxParent = m_MessageBox;
			}
		}
		
		GameObject goFirst = GetFirstInviteItem( );
		if( goFirst ) {
			PopupPartyInviteItem firstItem = goFirst.GetComponent< PopupPartyInviteItem >( );
			// The new start is the smallest count left among the rows.
			scrollMng.start = firstItem.count;
		}
		
		scrollMng.drawHeight = eIdx;

	}

	/// <summary>
	/// Moves the window back by up to 10. The rows numbered drawHeight-diff through drawHeight-1
	/// are reassigned to the friends just before start. For example, with start 10 and drawHeight
	/// 40, rows 30-39 become 0-9, start becomes 0 and drawHeight becomes 30. With start 5, sIdx is
	/// clamped to 0 and eIdx is 5, so rows 35-39 become 0-4 and drawHeight becomes 35.
	/// </summary>
	private void OnFirstDraged( )
	{
		InviteScrollMng scrollMng = m_InviteGrid.GetComponentInChildren< InviteScrollMng >( );
		List< FriendData > friendDatas = Global.Player.FriendInfo.FriendDataList;

		if( m_InviteGrid.transform.GetChildCount( ) == 0 ) {
			return;
		}

		GameObject last = GetLastInviteItem( );
		if( last == null ) {
			return;
		}
		
		PopupPartyInviteItem prefab = last.GetComponent< PopupPartyInviteItem >( );
		if( prefab.count <= 0 ) {
			return;
		}
		
		int inviteMemberCount = 10;
		int sIdx = scrollMng.start - inviteMemberCount;
		int eIdx = sIdx + inviteMemberCount;
		if( sIdx < 0 ) {
			sIdx = 0;
		}
		// An eIdx of 0 or less means start was already at 0, so nothing comes before it.
		if( eIdx <= 0 ) {
			return;
		}
		
		
		List< GameObject > needDraw = new List< GameObject >( );
		int diff = eIdx - sIdx;
		int drawHeight = scrollMng.drawHeight - diff;
		for( int i = drawHeight; i < scrollMng.drawHeight; ++i ){
			needDraw.Add( GetInviteItem( i ) );
		}
		
		UIGrid grid = m_InviteGrid.GetComponent< UIGrid >( );
		for( int i = sIdx; i < eIdx; ++i ) {
			FriendData data = friendDatas[ i ];
			GameObject itemPrefab = needDraw[ i - sIdx ];
			//needed, ItemGrid에 추가해주지 않는다.
			if( null == itemPrefab ) {
				continue;
			}
			
			
			PopupPartyInviteItem item2 = itemPrefab.GetComponent< PopupPartyInviteItem >( );
			item2.SetData( data );
			item2.count = i;
			
			
			itemPrefab.transform.localPosition = new Vector3( 0, -( i * grid.cellHeight ), this.transform.localPosition.z );
			PartyEventHandler[] partyEventHander = itemPrefab.GetComponentsInChildren< PartyEventHandler >( );
			foreach( PartyEventHandler h in partyEventHander ) {
				h.m_PartyInvitePopup = this.gameObject;
				h.m_FriendData = data;
				h.m_MessageBoxParent = m_MessageBox;
			}
		}
		
		scrollMng.start = sIdx;
		scrollMng.drawHeight = drawHeight;
	}
	
	/// <summary>
	/// Returns the row with the largest count; on ties, the earlier child is kept.
	/// </summary>
	private GameObject GetLastInviteItem( )
	{
		if( m_InviteGrid.transform.GetChildCount( ) == 0 ) {
			return null;
		}
		
		GameObject firstItem = m_InviteGrid.transform.GetChild( 0 ).gameObject;
		PopupPartyInviteItem firstPrefab = firstItem.GetComponent< PopupPartyInviteItem >( );

		int count = firstPrefab.count;
		
		for( int i = 1; i < m_InviteGrid.transform.GetChildCount( ); ++i ) {
			GameObject item = m_InviteGrid.transform.GetChild( i ).gameObject;
			firstPrefab = item.GetComponent< PopupPartyInviteItem >( );
			
			if( firstPrefab.count > count ) {
				count = firstPrefab.count;
				firstItem = item;
			}
		}
		
		return firstItem;
	}
	
	/// <summary>
	/// Returns the row with the smallest count; on ties, the earlier child is kept.
	/// </summary>
	private GameObject GetFirstInviteItem( )
	{
		if( m_InviteGrid.transform.GetChildCount( ) == 0 ) {
			return null;
		}
		
		GameObject firstItem = m_InviteGrid.transform.GetChild( 0 ).gameObject;
		PopupPartyInviteItem firstPrefab = firstItem.GetComponent< PopupPartyInviteItem >( );

		int count = firstPrefab.count;
		
		for( int i = 1; i < m_InviteGrid.transform.GetChildCount( ); ++i ) {
			GameObject item = m_InviteGrid.transform.GetChild( i ).gameObject;
			firstPrefab = item.GetComponent< PopupPartyInviteItem >( );
			
			if( firstPrefab.count < count ) {
				count = firstPrefab.count;
				firstItem = item;
			}
		}
		
		return firstItem;
	}
	
	/// <summary>
	/// Matches rows by friend key and skips children without a PopupPartyInviteItem. The int
	/// overload below matches by row position instead.
	/// </summary>
	public GameObject GetInviteItem( string friendID )
	{
		for( int i = 0; i < m_InviteGrid.transform.childCount; ++i ) {
			Transform child = m_InviteGrid.transform.GetChild( i );
			PopupPartyInviteItem item = child.GetComponent< PopupPartyInviteItem >( );
			if( null != item ) {
				if( item.m_Data.m_Key == friendID ) {
					return child.gameObject;
				}
			}

		}
		
		return null;
	}
	
	private GameObject GetInviteItem( int index ) 
	{
		for( int i = 0; i < m_InviteGrid.transform.childCount; ++i ) {
			Transform child = m_InviteGrid.transform.GetChild( i );
			PopupPartyInviteItem item = child.GetComponent< PopupPartyInviteItem >( );
			if( item.count == index ) {
				return child.gameObject;
			}
		}
		
		return null;
	}

	/// <summary>
	/// Destroys only the first row whose count equals index.
	/// </summary>
	private void DelInviteItem( int index ) 
	{
		for( int i = 0; i < m_InviteGrid.transform.childCount; ++i ) {
			Transform child = m_InviteGrid.transform.GetChild( i );
			PopupPartyInviteItem item = child.GetComponent< PopupPartyInviteItem >( );
			if( item.count == index ) {
				NGUITools.Destroy( child.gameObject );
				return;
			}
		}
		
	}
}
