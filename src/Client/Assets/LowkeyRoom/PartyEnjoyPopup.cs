/*
 * On Start, fills this popup's text labels with localized strings from game data. Each
 * PartyEnjoyLabelType value is an index into two parallel lists: the child label objects and the
 * eUIText ids. InitLabel finds every child by the name "Label_" plus the enum member name, then
 * UpdateLabel writes its text. A label is left as it is when its child, its text entry or its
 * UILabel component is missing.
 */
using System.Collections.Generic;
using UnityEngine;

public class PartyEnjoyPopup : MonoBehaviour 
{
	/// <summary>
	/// The member names form child object names, and the values index both lists, so renaming or
	/// reordering members changes which child and which text are used.
	/// </summary>
	public enum PartyEnjoyLabelType
	{
		PartyEnjoy_1_1 = 0,									//편대 1의 1
		PartyEnjoy_1_2,											//편대 1의 2
		PartyEnjoy_2_1,											//편대 2의 1
		PartyEnjoy_2_2,											//편대 2의 2
		PartyEnjoy_3_1,											//편대 3의 1
		PartyEnjoy_EnjoyMethod,									//4 즐기는 법 설명
		PartyEnjoy_EventTitle,									//이벤트 공지사항 제목
		Accept,
		MaxPartyEnjoyLabel,
	};
	
	private List<GameObject>			m_ListLabel = null;
	private List<eUIText>				m_ListText = null;

	void Start () 
	{
		m_ListLabel = new List<GameObject>( );
		for( int i = 0; i < (int)PartyEnjoyLabelType.MaxPartyEnjoyLabel; ++i ) 
		{
			m_ListLabel.Add( null );
		}
		
		// Order must follow the enum: index 0 (PartyEnjoy_1_1) gets UI_TEXT_65, and index 7
		// (Accept) gets UI_TEXT_124, giving eight entries for the eight labels.
		m_ListText = new List<eUIText>( );
		m_ListText.Add( eUIText.UI_TEXT_65 );
		m_ListText.Add( eUIText.UI_TEXT_68 );
		m_ListText.Add( eUIText.UI_TEXT_66 );
		m_ListText.Add( eUIText.UI_TEXT_69 );
		m_ListText.Add( eUIText.UI_TEXT_67 );
		m_ListText.Add( eUIText.UI_TEXT_77 );
		m_ListText.Add( eUIText.UI_TEXT_189 );
		m_ListText.Add( eUIText.UI_TEXT_124 );
		
		InitLabel( );
	}

	
	void Update () 
	{
		
	}
	
	void InitLabel( )
	{
		for( PartyEnjoyLabelType labelType = PartyEnjoyLabelType.PartyEnjoy_1_1; labelType < PartyEnjoyLabelType.MaxPartyEnjoyLabel; ++labelType ) 
		{
			// For example, Accept gives the child name "Label_Accept".
			string name = "Label_" + labelType;
			m_ListLabel[ (int)labelType ] = Global.Util.GetChild( this.gameObject, name );
			
			UpdateLabel( labelType );
		}
	}
	
	void UpdateLabel( PartyEnjoyLabelType type )
	{
		GameObject obj = GetLabel( type );
		if( null == obj ) {
			return;
		} 
		
		string context = GetLabelText( type );
		if( context == null ) {
			return;
		}
		
		UILabel uilabel = obj.GetComponent< UILabel >( );
		if( null == uilabel ) {
			return;
		}
		
		uilabel.text = context;
	}
	
	GameObject GetLabel( PartyEnjoyLabelType type )
	{
		return m_ListLabel[ (int)type ];
	}
	
	string GetLabelText( PartyEnjoyLabelType type )
	{
		string context = null;
		
		eUIText textType = m_ListText[ (int)type ];
		
		QDataUIText uiText = Global.GameData.FindUIText( textType );
		if( uiText != null ) {
			context = uiText.Context;
		}
		
		return context;
	}
}
