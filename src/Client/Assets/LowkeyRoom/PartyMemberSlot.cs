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
			m_EmptySlot = Global.lky.GetChild( this.gameObject, "EmptySlot" );
			m_Ace = Global.lky.GetChild( this.gameObject, "ImgAce" );
			m_Leader = Global.lky.GetChild( this.gameObject, "ImgLeader" );
			
			m_User_Name = this.gameObject.GetComponentInChildren< UILabel >( );
			GameObject planeObject = Global.lky.GetChild( this.gameObject, "Plane" );
			m_Plane = planeObject.GetComponent< UISprite >( );
			
			m_BGObject = Global.lky.GetChild( this.gameObject, "NameBG" );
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
		
		if( index < 0 || index >= 5 ) {
			return;
		}
		
		if( Global.lkp.cqr == null || string.IsNullOrEmpty( Global.lkp.cqr.GetMemberID( index ) ) ) {
			return;
		}
		Init ();
		
		string friendName = Global.lko.GetFriendName(Global.lkp.cqr.GetMemberID( index ));
		if( string.IsNullOrEmpty( friendName ) == true ) {
			QDataUIText uiText = Global.lkt.FindUIText( eUIText.UI_TEXT_119 ); // NONAME
			m_User_Name.text = uiText.Context;
		}
		else {
			m_User_Name.text = RankTextUtil.TextSliceByWidth( m_User_Name, friendName, 190 );
		}
		
		
		bool bAce = false;
		if( Global.lkp.cqr.IsHaveAce( ) ) {
			if( Global.lkp.cqr.IsAce( index ) ) {
				bAce = true;
			}
		}
		
		bool bPlaneSprite = false;
		bool enb = true;
		
		int flightID = Global.lkp.cqr.GetFlightID( index );
		QDataPlaneAbility plane = Global.lkt.FindPlaneAbilityData( flightID );
		if( null == plane ) {
			plane = Global.lkt.FindPlaneAbilityData( 1001 );
		}
		
		if( null != plane ) {
			m_Plane.spriteName = plane.Icon_Resource;
			bPlaneSprite = true;
			
			enb = false;
		}
		
		
		NGUITools.SetActive( m_BGObject, true );
		NGUITools.SetActive( m_EmptySlot, enb );
		NGUITools.SetActive( m_Leader, Global.lkp.cqr.IsCaptain( index ) );
		NGUITools.SetActive( m_Ace, bAce );
		NGUITools.SetActive( m_Plane.gameObject, bPlaneSprite );
		NGUITools.SetActive( m_User_Name.gameObject, true );
		
	}


	void Update () 
	{
		
	}
}
