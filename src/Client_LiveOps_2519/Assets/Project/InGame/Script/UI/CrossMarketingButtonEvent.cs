/*
 * Handles clicks on the cross-marketing buttons, choosing the action from the button object's own
 * name.
 */
using UnityEngine;

public class CrossMarketingButtonEvent : MonoBehaviour
{
	public UnityEngine.GameObject oCrossMarketingPanel;

	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}

	void OnClick()
	{
		if( oCrossMarketingPanel == null )
		{
			return;
		}
		CrossMarketing pCrossMarketing = oCrossMarketingPanel.GetComponent<CrossMarketing>();
		if ( null == pCrossMarketing)
		{
			return;
		}
		bool bStateCheck	= false;
		// Cancel only hides the panel. Next first sends an event confirmation carrying the panel's
		// event id, then hides the panel without waiting for a reply. Any other name does nothing.
		if( transform.name == "CancelButton" )
		{
			bStateCheck	= true;
		}
		else if( transform.name == "NextButton" )
		{
			if (pCrossMarketing.EventInfomation == null)
			{
				return;
			}
			bStateCheck	= true;
			REQ_EVENTCONFIRM sendPacket = new REQ_EVENTCONFIRM();
			sendPacket.userid		= Global.Player.UserID;
			sendPacket.accesstoken	= Global.Account.AccessToken;
			
			sendPacket.eventid = pCrossMarketing.EventInfomation.EventID;
			QUseNetworkHelper.Get.SendEventConfirm(sendPacket);
		}
		
		if( bStateCheck == true )
		{
			pCrossMarketing.AllActive (false);
		}
	}
}
