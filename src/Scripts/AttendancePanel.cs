/*
 * Shows the reward card popup for attendance check-in and the other event rewards. Open shows
 * either the attendance grid or the challenge view, fills labels from the UI text table by event
 * type and current card type, and starts the screen particle effect. Open reads
 * cardAnimation.cardType, so SetCard should run first; SetCard also resets the card animation and
 * the button. Server replies come in through Recv_Gift_Success and Recv_CheckIn_Success, which
 * load the gift data into the card and start its move-and-flip animation.
 */
using UnityEngine;
using System.Collections.Generic; // Dictonary를 위하여
using System.Xml; // XML 파서를 위하여

public class AttendancePanel : MonoBehaviour
{
	public enum EventType
	{
		Non,
		Attendance,
		FriendInvite,
		Challenge,
		Code,
		MAX
	};
	
	/// <summary>
	/// Set by each Open. CardButton reads it through GetPanelType to choose which request to send.
	/// </summary>
	private EventType			m_eEventType;
	
	public GameObject			effect;						// 화면 연출
	
	public Transform			AttendanceParent;			// 출석체크(부모)
	
	public GameObject			challengeParent;			// 도전과제완료(부모)
	
	public CardAnimation 		cardAnimation;				// 출석 이벤트 연출
	public CardButton			cardButton;					// 버튼 처리
	
	public UILabel				TouchLabel;					// 터치라벨
	
	// Use this for initialization
	void Start ()
	{
	}
	
	public AttendancePanel.EventType GetPanelType()
	{
		return m_eEventType;
	}
	
	public void Open(AttendancePanel.EventType type, int giftBoxID = 0)
	{
        PlayerInfo userInfo = Global.Player;
	    if (null == userInfo)
	    {
	        return;
	    }
		
		NGUITools.SetActive(this.gameObject, true);
		
		NGUITools.SetActive(AttendanceParent.gameObject, (type == EventType.Attendance) ? true : false);
		// Reads the active state just set on the attendance parent, so it must stay after the
		// previous line; this shows exactly one of the two views.
		NGUITools.SetActive(challengeParent, !AttendanceParent.gameObject.active);
		
		m_eEventType = type;
		
		// Only Attendance needs setup here; the other types fall through and do nothing.
		switch (type)
		{
			case EventType.Attendance:
				this.initAttendance(userInfo.CheckInCount);
				break;
			case EventType.FriendInvite:
			case EventType.Challenge:
			case EventType.Code:
			case EventType.MAX:
				break;
		}
		
		// Without a card animation the method stops here, so no labels, preset gift or effect are
		// applied.
		if (null == this.cardAnimation)
		{
			return;
		}
		
		switch (m_eEventType)
		{
			case EventType.Attendance:
				this.TouchLabel.text = GaldeVioDataMgr.Get.FindUIText(eUIText.CHECKIN_BUTTON_ASSEMBLE).Context;
				break;
			
			case EventType.FriendInvite:
			case EventType.Code:
			case EventType.Challenge:
			case EventType.MAX:
			{
				// Every non-attendance type shares the challenge view. Its first child label gets
				// a description chosen by the card type, not by the event type.
				UILabel descriptionLabel = challengeParent.GetComponentInChildren<UILabel>();
				
				switch (cardAnimation.cardType)
				{
					case CardAnimation.CARD_TYPE.GOLD:
						descriptionLabel.text = GaldeVioDataMgr.Get.FindUIText(eUIText.ATTENDEVENT_GOLDCARD).Context;
						this.TouchLabel.text  = GaldeVioDataMgr.Get.FindUIText(eUIText.EVENT_COMP_GOLDCARD).Context;
						break;
					
					case CardAnimation.CARD_TYPE.CRYSTAL:
						descriptionLabel.text = GaldeVioDataMgr.Get.FindUIText(eUIText.ATTENDEVENT_CRYSTALCARD).Context;
						this.TouchLabel.text  = GaldeVioDataMgr.Get.FindUIText(eUIText.EVENT_COMP_CRYSTALCARD).Context;
						break;
	
					case CardAnimation.CARD_TYPE.JOIN:
						descriptionLabel.text = GaldeVioDataMgr.Get.FindUIText(eUIText.INVITE_SNS_JOIN_TEXT1).Context;
						this.TouchLabel.text  = GaldeVioDataMgr.Get.FindUIText(eUIText.INVITE_SNS_JOIN_TEXT2).Context;
						break;

					case CardAnimation.CARD_TYPE.FRIEND:
						descriptionLabel.text = GaldeVioDataMgr.Get.FindUIText(eUIText.INVITE_SNS_FRIEND_TEXT1).Context;
						this.TouchLabel.text  = GaldeVioDataMgr.Get.FindUIText(eUIText.INVITE_SNS_FRIEND_TEXT2).Context;
						break;
				}
				break;
			}
		}
		
		// A non-zero gift box ID means the gift is already known. The button is disabled so no
		// request can be sent, and the card animation starts at once. Zero leaves the button state
		// unchanged.
		if (0 != giftBoxID)
		{			
			cardButton.BtnState = CardButton.CardButtonState.Disable;			
			GiftSuccess(giftBoxID);
		}
		
		this.EffectPlay(effect, true);
	}
	
	/// <summary>
	/// Both server reply handlers pass the returned gift ID, cast to int, into the same card path.
	/// </summary>
	public void Recv_Gift_Success(RES_GIFTBOX recvGiftBox)
	{
		GiftSuccess((int)recvGiftBox.GiftID);		
	}
	
	public void Recv_CheckIn_Success(RES_CHECKIN recvCheckIn)
	{
		GiftSuccess((int)recvCheckIn.GiftID);	
	}
	
	/// <summary>
	/// Loads the gift's name, text and icon onto the card. Setting IsMove then starts the tween to
	/// the centre and the flip sequence.
	/// </summary>
	private void GiftSuccess(int giftBoxIndex)
	{
		if (null != cardAnimation)
		{
			cardAnimation.SetData(giftBoxIndex);
			cardAnimation.IsMove = true;
		}
	}
	
	public void Reset()
	{
		if (null != cardAnimation)
		{
			cardAnimation.Reset();
		}
			
		if (null != cardButton)
		{
			cardButton.Reset();
		}
	}
	
	/// <summary>
	/// Resets first, so a card flipped earlier returns to its start position and the button returns
	/// to Get before the new type changes the sprites.
	/// </summary>
	public void SetCard(CardAnimation.CARD_TYPE cardType)
	{
		this.Reset();
		
		if (null != this.cardAnimation)
		{
			this.cardAnimation.cardType = cardType;
		}
	}
	
	/// <summary>
	/// Numbers each child of MiniCardGrid from day 1 upward and opens the first count of them. For
	/// example, count 3 with seven children numbers days 1 to 7 and opens days 1 to 3.
	/// </summary>
	private void initAttendance(int count)
	{
		if (null == this.AttendanceParent)
		{
			return;
		}
		
		Transform grid = this.AttendanceParent.FindChild("MiniCardGrid");
		if (null == grid)
		{
			return;
		}
		
		UILabel label = this.AttendanceParent.FindChild("Label").GetComponent<UILabel>();
		if (null != label)
		{
			label.text = GaldeVioDataMgr.Get.FindUIText(eUIText.CHECKIN_TEXT2).Context;
		}
		
		int childCount = grid.GetChildCount();
		for (int i = 0; i < childCount; i++)
		{
			Transform trans = grid.transform.GetChild(i);
			if (null != trans)
			{
				trans.GetComponent<MiniCard>().Day = i + 1;
				if (i < count) trans.GetComponent<MiniCard>().Open();			
			}
		}
	}
	
	/// <summary>
	/// Acts on the first particle system under the object. Stopping also clears particles already
	/// emitted, so none stay on screen.
	/// </summary>
	private void EffectPlay(GameObject gameObject, bool isPlay)
	{
		ParticleSystem ps = gameObject.GetComponentInChildren<ParticleSystem>();
		if (null != ps)
		{
			if (isPlay == true)
			{
				ps.Play();
			}
			else
			{
				ps.Stop();
				ps.Clear();
			}
		}
	}

	/// <summary>
	/// Called by CardButton when the popup is closed from the Success state.
	/// </summary>
	public void EffectStop()
	{
		this.EffectPlay(effect, false);
	}
}
