/*
 * Drives the reward popup's button through three states. In Get, a click sends a check-in or gift
 * box request chosen by the panel's event type and then disables the button. CardAnimation later
 * sets Success, and a click in that state stops the panel's effect. Each set of BtnState updates
 * the collider, label text and background sprite.
 */
using UnityEngine;
using System.Collections.Generic; // Dictonary를 위하여
using System.Xml; // XML 파서를 위하여

public class CardButton : MonoBehaviour
{
	public enum CardButtonState
	{
		Disable,
		Get,
		Success,
	};
	
	private CardButtonState cardButtonState;
	public AttendancePanel cardPanel;
	public UILabel descriptionLabel;
	
	public CardButtonState BtnState
	{
		get
		{
			return cardButtonState;
		}
		
		set
		{
			cardButtonState				= value;
			// The sprite comes from the UIButton's tween target. If that object has no UISprite,
			// the switch below is skipped and the collider stays enabled, even for Disable.
			UISprite backgroundSprite	= gameObject.GetComponent<UIButton>().tweenTarget.GetComponent<UISprite>();
			
			// Re-enabled on every set, so leaving Disable makes the button clickable again; only
			// Disable turns it off below.
			gameObject.GetComponent<UIButton>().collider.enabled			= true;
			if (null != backgroundSprite)
			{
				switch (cardButtonState)
				{
					case CardButtonState.Disable:
						gameObject.GetComponent<UIButton>().collider.enabled			= false;
						break;
					
					case CardButtonState.Get:
						this.descriptionLabel.text = GaldeVioDataMgr.Get.FindUIText(eUIText.CHECKIN_BUTTON_GET).Context;
						backgroundSprite.spriteName = "COM_BTN_BLUE_LARGE";
						break;
	
					case CardButtonState.Success:
						this.descriptionLabel.text = GaldeVioDataMgr.Get.FindUIText(eUIText.CHECKIN_BUTTON_END).Context;
						backgroundSprite.spriteName = "COM_BTN_GREEN_LARGE";
						break;
				}
			}
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		this.Reset();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	/// <summary>
	/// Disable has no case, and its collider is off, so clicks in that state do nothing.
	/// </summary>
	void OnClick()
	{
		switch (this.cardButtonState)
		{
			case CardButtonState.Get:
				this.SendPacket();
				break;
				
			case CardButtonState.Success:
				this.Close();
				break;
		}
	}
	
	private void SendPacket()
	{
        PlayerInfo userInfo = Global.Player;
        if (null == userInfo)
        {
            return;
        }
		
		// Challenge has no case here, so no request is sent for it, but the button is still
		// disabled below.
		switch (this.cardPanel.GetPanelType())
		{
			case AttendancePanel.EventType.Attendance:
				this.SendPacketCheckIn();
				break;
			
			case AttendancePanel.EventType.MAX:
			case AttendancePanel.EventType.Code:
			case AttendancePanel.EventType.FriendInvite:
				this.SendPacketGiftBox();
				break;
		}
		
		// Disabled right after sending, so a second click cannot send a duplicate request.
		this.BtnState = CardButtonState.Disable;
	}

	private void SendPacketCheckIn()
	{
		PlayerInfo userInfo = Global.Player;
	    if (null == userInfo)
	    {
	        return;
	    }

	    bool bCheckInReward = userInfo.CheckInReward;
		// When no reward is pending, nothing is sent, but the caller still disables the button.
		if (bCheckInReward == true)  // •출석체크 보상이 아직 받지 않았을 경우에만
		{
			REQ_CHECKIN reqCheckIn = new REQ_CHECKIN();
			
			reqCheckIn.accesstoken	= Global.Account.AccessToken;
			reqCheckIn.userid			= Global.Player.UserID;
			
			// •패킷 보냄.
			QUseNetworkHelper.Get.SendCheckIn(reqCheckIn);
		}
	}

	private void SendPacketGiftBox()
	{
		REQ_GIFTBOX gift = new REQ_GIFTBOX();
		gift.accesstoken = Global.Account.AccessToken;
		gift.userid = Global.Player.UserID;
		
		QUseNetworkHelper.Get.SendGiftBox(gift);		
	}
	
	private void Close()
	{
		if (null != cardPanel)
		{
			cardPanel.EffectStop();
		}
	}
	
	/// <summary>
	/// Runs from Start and from AttendancePanel.Reset, which SetCard calls, so each new card begins
	/// in Get.
	/// </summary>
	public void Reset()
	{
		BtnState = CardButtonState.Get; // 버튼을 초기화 한다.
	}
}
