/*
 * Shows the player's friendly points as a slider fill and a formatted label, redrawing both on
 * Start and on every enable; UpdateControl is public so other code can force a refresh.
 */
using UnityEngine;


public class FriendShipScoreScript : MonoBehaviour {

	public UISlider m_PartyFriendShipScore;
	public UILabel m_PartyFriendShipScoreLabel;
	public UnityEngine.GameObject m_ExceedLimitText;

	void Start()
	{
		UpdateControl();
	}

	void OnEnable()
	{
		UpdateControl();
	}

	public void UpdateControl()
	{
		UpdateSlider();
		UpdateLabel();
	}

	void UpdateSlider()
	{
		if( m_PartyFriendShipScore )
		{
			// Fill is points divided by 100, so 40 points gives 0.4.
			m_PartyFriendShipScore.sliderValue = (float)(Global.Player.FriendInfo.FriendlyPoint / 100f);	
		}
	}

	void UpdateLabel()
	{
		if( null == m_PartyFriendShipScoreLabel )
		{
			return;
		}


		QDataUIText uiText = GaldeVioDataMgr.Get.FindUIText( eUIText.eUIText_39 );
		if( null == uiText )
		{
			return;
		}

		string szFormat = string.Format( uiText.Context, Global.Player.FriendInfo.FriendlyPoint );
		m_PartyFriendShipScoreLabel.text = szFormat;
	}
}
