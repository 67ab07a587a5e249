/*
 * Shows one of five party member slots. Init caches the child objects once, guarded by m_bInit,
 * and every call resets the slot to its empty look with only EmptySlot visible. SetIndex then
 * fills the slot from Global.Group.groupData when index is 0 to 4 and that member ID is non-empty;
 * otherwise the slot stays empty. The name falls back to UI text 119, or is cut to width 190. The
 * plane icon comes from plane ability data, with fallback id 1001.
 */
using System;
using UnityEngine;

public class PartyMemberSlot : MonoBehaviour 
{
	private int						m_index = 0;							//몇 번째에 위치한 슬롯인지.
	
	Boolean							m_bInit = false;
		
	//내부에 표시하는 정보.
	private GameObject				m_EmptySlot = null;
	private UILabel					m_User_Name = null;
	private UISprite				m_Plane = null;
	private GameObject				m_Ace = null;
	private GameObject				m_Leader = null;
	private GameObject				m_BGObject = null;
	void Start () 
	{
	}

	private void Init( )
	{
		if( false == m_bInit ) {
			m_bInit = true;
			
			//UI
			m_EmptySlot = Global.Util.GetChild( this.gameObject, "EmptySlot" );
			m_Ace = Global.Util.GetChild( this.gameObject, "ImgAce" );
			m_Leader = Global.Util.GetChild( this.gameObject, "ImgLeader" );
			
			// The name label is the first UILabel found among the children, so the order of
			// children decides which label is used.
			m_User_Name = this.gameObject.GetComponentInChildren< UILabel >( );
			GameObject planeObject = Global.Util.GetChild( this.gameObject, "Plane" );
			m_Plane = planeObject.GetComponent< UISprite >( );
			
			m_BGObject = Global.Util.GetChild( this.gameObject, "NameBG" );
		}
		
		NGUITools.SetActive( m_EmptySlot, true );
		NGUITools.SetActive( m_Ace, false );
		NGUITools.SetActive( m_Leader, false );
		NGUITools.SetActive( m_User_Name.gameObject, false );
		NGUITools.SetActive( m_Plane.gameObject, false );
		NGUITools.SetActive( m_BGObject, false );
	}
	
	public void SetIndex( int index )
	{
		this.Init( );
		
		// Returning after the Init reset leaves an out-of-range slot showing as empty.
		if( index < 0 || index >= 5 ) {
			return;
		}
		
		if( Global.Group.groupData == null || string.IsNullOrEmpty( Global.Group.groupData.GetMemberID( index ) ) ) {
			return;
		}
		Init ();
		
		string friendName = Global.Player.GetFriendName(Global.Group.groupData.GetMemberID( index ));
		if( string.IsNullOrEmpty( friendName ) == true ) {
			QDataUIText uiText = Global.GameData.FindUIText( eUIText.UI_TEXT_119 ); // NONAME
			m_User_Name.text = uiText.Context;
		}
		else {
			m_User_Name.text = RankTextUtil.TextSliceByWidth( m_User_Name, friendName, 190 );
		}
		
		
		bool bAce = false;
		if( Global.Group.groupData.IsHaveAce( ) ) {
			if( Global.Group.groupData.IsAce( index ) ) {
				bAce = true;
			}
		}
		
		bool bPlaneSprite = false;
		bool enb = true;
		
		int flightID = Global.Group.groupData.GetFlightID( index );
		QDataPlaneAbility plane = Global.GameData.FindPlaneAbilityData( flightID );
		// If neither the member's flight ID nor 1001 has data, the plane sprite stays hidden and
		// the empty marker stays visible.
		if( null == plane ) {
			plane = Global.GameData.FindPlaneAbilityData( 1001 );
		}
		
		if( null != plane ) {
			m_Plane.spriteName = plane.Icon_Resource;
			bPlaneSprite = true;
			
			enb = false;
		}
		
		
		NGUITools.SetActive( m_BGObject, true );
		NGUITools.SetActive( m_EmptySlot, enb );
		// The leader mark follows IsCaptain. The ace mark shows only when the group has an ace and
		// this index is that member.
		NGUITools.SetActive( m_Leader, Global.Group.groupData.IsCaptain( index ) );
		NGUITools.SetActive( m_Ace, bAce );
		NGUITools.SetActive( m_Plane.gameObject, bPlaneSprite );
		NGUITools.SetActive( m_User_Name.gameObject, true );
		
	}


	void Update () 
	{
		
	}
}
