/*
 * Handles the receive button of the plane gift panel. It checks the choice stored in PlaneGift,
 * asks for confirmation through CommonMessageBox and, on OK, sends a REQ_GIVEFLIGHT request. Start
 * finds the panel by its PlaneGift tag, so the panel must be active at that point.
 */
using UnityEngine;

public class PlaneGiftButtonevent : MonoBehaviour {

	GameObject plane_gift_panel;

	// Use this for initialization
	void Start () {
		plane_gift_panel = GameObject.FindWithTag("PlaneGift");
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnClick()
	{
		if (transform.name == "RecvButton")
		{
			PlaneGift plane_gift = plane_gift_panel.GetComponent<PlaneGift>();
			
			if (plane_gift == null)
			{
				return;
			}
			
			if (plane_gift.AeroPlane == ePLANE_GIFT_TYPE.ET_GOLD)
			{
				CommonMessageBox.Instance.SendMsg(GetMessageType(plane_gift.AeroPlane), CommonMessageBox.MessageType.CANCLE_MODE, Receive);
			}
			else
			{
				int MyPlanetID = plane_gift.PlanetID;
				
				// No request is offered when the choice has no planet id or the inventory has no
				// such ship.
				if (MyPlanetID == -1)
				{
					return;
				}
				
				MainShipInfo maintship = Global.Player.Inventory.FindMainShipByDataId(MyPlanetID);
				
				if (maintship == null)
				{
					return;
				}
				
				// An unlocked ship gets an OK-only notice whose callback, CareReceive, does
				// nothing; only a locked ship goes on to the confirmation.
				if (!maintship.IsLocked)
				{
					CommonMessageBox.Instance.SendMsg(eMessage.MSG_CareEventText1, CommonMessageBox.MessageType.OK_MODE, CareReceive);
				} 
				else 
				{
					CommonMessageBox.Instance.SendMsg(GetMessageType(plane_gift.AeroPlane), CommonMessageBox.MessageType.CANCLE_MODE, Receive);
				}
			}
		}
	}
	
	// 팝업 메세지 이벤트
	void CareReceive(bool isOK)
	{
	}

	void Receive(bool isOk)
	{
		if (isOk == true)
		{
			PlaneGift plane_gift = plane_gift_panel.GetComponent<PlaneGift>();

			if (plane_gift == null)
			{
				return;
			}
			
			REQ_GIVEFLIGHT sendPacket = new REQ_GIVEFLIGHT();
			
			sendPacket.userid		= Global.Player.UserID;
			sendPacket.accesstoken	= Global.Account.AccessToken;

			// The enum value is sent as the reward type, and the panel's type field is sent as the
			// event type.
			sendPacket.reward_type	= (int)plane_gift.AeroPlane;

			sendPacket.event_type	= plane_gift.type;
			
			QUseNetworkHelper.Get.SendGiveFlight(sendPacket);
		}
		else
		{
			return;
		}
	}

	eMessage GetMessageType(ePLANE_GIFT_TYPE eType)
	{
		switch(eType)
		{
			case ePLANE_GIFT_TYPE.ET_SAVER:
			{
				return eMessage.MSG_CareEventCheck1;
			}
			
			case ePLANE_GIFT_TYPE.ET_SHOOTER:
			{
				return eMessage.MSG_CareEventCheck2;
			}
			
			case ePLANE_GIFT_TYPE.ET_HUNTRESS:
			{
				return eMessage.MSG_CareEventCheck3;
			}
			
			case ePLANE_GIFT_TYPE.ET_SKYWING:
			{
				return eMessage.MSG_CareEventCheck4;
			}
			
			case ePLANE_GIFT_TYPE.ET_GOLD:
			{
				return eMessage.MSG_CareEventCheck5;
			}
		}

		// This line is reached only for a value outside the five cases.
		return eMessage.MSG_CareEventCheck1;
	}
}
