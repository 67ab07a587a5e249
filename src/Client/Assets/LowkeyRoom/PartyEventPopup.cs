/*
 * On Start, fills the party event popup's labels with localized text. The info label is looked up
 * anywhere in the lobby; the others are children of this object, set through SetLabelText.
 */
using UnityEngine;

public class PartyEventPopup : MonoBehaviour {

	private UILabel m_Lable_PartyEventInfo;

	void Start () 
	{
		m_Lable_PartyEventInfo = Global.Util.GetChild_AtLobby( "Label_PartyEventInfo" ).GetComponent<UILabel>();
		QDataUIText text = Global.GameData.FindUIText( eUIText.UI_TEXT_76 );
		m_Lable_PartyEventInfo.text = text.Context;
		
		SetLabelText( "Label_PartyEventTitle", eUIText.UI_TEXT_185 );
		SetLabelText( "Label_Ghost", eUIText.UI_TEXT_190 );
		SetLabelText( "Label_PartyOnly", eUIText.UI_TEXT_191 );
		SetLabelText( "Label_Accept", eUIText.UI_TEXT_124 );
	}
	
	/// <summary>
	/// Leaves the label untouched when the child or its UILabel is missing, but blanks it when game
	/// data has no entry for the text id.
	/// </summary>
	private void SetLabelText( string labelName, eUIText text )
	{
		//lable 가져옴
		GameObject childObj = Global.Util.GetChild( this.gameObject, labelName );
		if( null == childObj ) {
			return;
		}

		UILabel uiLabel = childObj.GetComponent< UILabel >( );
		if( null == uiLabel ) {
			return;
		}
		
		QDataUIText uiText = Global.GameData.FindUIText( text );
		if( null == uiText ) {
			uiLabel.text = string.Empty;
		} else {
			uiLabel.text = uiText.Context;
		}
	}
}
