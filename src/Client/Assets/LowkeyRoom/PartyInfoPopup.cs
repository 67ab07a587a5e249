/*
 * Handles party info labels with the same pattern as the enjoy popup. A PartyInfoLabelType value
 * indexes a GameObject list sized to MaxPartyInfoLabel and a parallel list of eUIText ids.
 * InitLabel finds each child by "Label_" plus the enum member name, and UpdateLabel copies the
 * matching game-data text into that child's UILabel when all three lookups succeed.
 */
using System.Collections.Generic;
using UnityEngine;

public class PartyInfoPopup : MonoBehaviour 
{	
	public enum PartyInfoLabelType
	{
		Label_PartyInfo_1_1 = 0,									//편대 1의 1
		Label_PartyInfo_1_2,											//편대 1의 2
		Label_PartyInfo_2_1,											//편대 2의 1
		Label_PartyInfo_2_2,											//편대 2의 2
		Label_PartyInfo_3_1,											//편대 3의 1
		Label_PartyInfo_4_1,											//4 즐기는 법 설명
		PartyInfo_Name,													//편대 이름
		PartyInfoCreateMethod,											//즉석모집
		MaxPartyInfoLabel,
	};
	
	private List<GameObject>			m_ListLabel = null;
	private List<eUIText>				m_ListText = null;
	
	void Start () 
	{
		m_ListLabel = new List<GameObject>( );
		for( int i = 0; i < (int)PartyInfoLabelType.MaxPartyInfoLabel; ++i ) 
		{
			m_ListLabel.Add( null );
		}
		
		m_ListText = new List<eUIText>( );
	}
	
	void Update () 
	{
		
	}
	
	void InitLabel( )
	{
		for( PartyInfoLabelType labelType = PartyInfoLabelType.Label_PartyInfo_1_1; labelType < PartyInfoLabelType.MaxPartyInfoLabel; ++labelType ) 
		{
			// Several member names already start with "Label_", so Label_PartyInfo_1_1 looks for a
			// child named "Label_Label_PartyInfo_1_1".
			string name = "Label_" + labelType;

			m_ListLabel[ (int)labelType ] = Global.Util.GetChild( this.gameObject, name );
		}
	}
	
	void UpdateLabel( PartyInfoLabelType type )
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
	
	GameObject GetLabel( PartyInfoLabelType type )
	{
		return m_ListLabel[ (int)type ];
	}
	
	string GetLabelText( PartyInfoLabelType type )
	{
		string context = null;
		
		// The index must be below m_ListText.Count, or the indexer throws
		// ArgumentOutOfRangeException.
		eUIText textType = m_ListText[ (int)type ];
		
		QDataUIText uiText = Global.GameData.FindUIText( textType );
		if( uiText != null ) {
			context = uiText.Context;
		}
		
		return context;
	}
}
