/*
 * Shows one friend in the party-invite list and keeps its invite button in step with that friend's
 * state. SetData runs Init to bind child widgets and reset the photo, then fills name, party name
 * and photo, asking QUseNetworkHelper for the photo if it is not yet downloaded. Update polls for
 * that download and, every frame, recomputes whether the button is enabled, its sprite and, while
 * a cooldown runs, a countdown label.
 */
using UnityEngine;

public class PopupPartyInviteItem : MonoBehaviour 
{
	public FriendData 			m_Data;
	
	ScoreData 					m_ScoreData = null;
	UILabel						m_FriendNameObj = null;
	UILabel 					m_InviteObj = null;
	UILabel 					m_PartyNameObj = null;
	UITexture m_FriendImg;

	public UnityEngine.GameObject m_InviteButtonObj = null;
	public int 					m_TimeCounter = 0;
	public int 					count = 0;
	public Texture 				m_NoneImageTexture;

	UISprite m_inviteSprite = null;

	QDataUIText m_PartyString;

	bool m_IsImageDn = false;

	UIButton m_Button;

	void Start()
	{

	}

	/// <summary>
	/// Child lookup runs only while m_FriendImg is null, which is the first call on a row that has
	/// a UITexture child; later calls only hide the photo and put back m_NoneImageTexture.
	/// </summary>
	void Init()
	{
		m_IsImageDn = false;
		
		if( m_FriendImg != null ) {
			NGUITools.SetActive ( m_FriendImg.gameObject, false);
			m_FriendImg.material = null;
			m_FriendImg.mainTexture = m_NoneImageTexture as Texture;
		} else {
			UnityEngine.GameObject objectName = Global.Util.GetChild(gameObject,"Label_String");
			if( objectName != null ) {
				m_FriendNameObj = objectName.GetComponent<UILabel>();
			}
			
			UnityEngine.GameObject objectInvite = Global.Util.GetChild(gameObject,"Label_Invite");
			if( objectInvite != null ) {
				m_InviteObj = objectInvite.GetComponent<UILabel>();
			}
			
			m_PartyString = Global.GameData.FindUIText( eUIText.eUIText_162 );
			if( m_PartyString != null ) {
				if( m_InviteObj != null ) {
					m_InviteObj.text = m_PartyString.Context;
				}
			}
		
			UnityEngine.GameObject objectPartyName = Global.Util.GetChild(gameObject,"Label_PartyName");
			if( objectPartyName != null ) {
				m_PartyNameObj = objectPartyName.GetComponent<UILabel>();
			}

			m_FriendImg = GetComponentInChildren<UITexture>();
			m_InviteButtonObj = Global.Util.GetChild(gameObject,"Button_Invite");
	
			if( null != m_InviteButtonObj ) {
				m_inviteSprite = m_InviteButtonObj.GetComponentInChildren<UISprite>();
			}

			m_Button = GetComponentInChildren<UIButton>();

			if( m_FriendImg != null ) {
				NGUITools.SetActive ( m_FriendImg.gameObject, false);
				m_FriendImg.material = null;
				m_FriendImg.mainTexture = m_NoneImageTexture as Texture;
			}
		}
	}
	
	public void SetData(FriendData data)
	{
		Init();

		m_Data = data;

		if( m_Data != null )
		{
			if( m_FriendImg != null )
			{
				if (m_Data != null)
				{
					// A photo that is not ready stays hidden; Update swaps it in once
					// isImageDownloadComplete turns true.
					m_IsImageDn = data.isImageDownloadComplete();
					if(m_IsImageDn == true)
					{
						NGUITools.SetActive ( m_FriendImg.gameObject, true);
						m_FriendImg.material = null;
						m_FriendImg.mainTexture = m_Data.Image as Texture;
					}
					else
					{			
						QUseNetworkHelper.Get.LoadFriendPhoto(m_Data);
					}
				}
			}
			
			if(m_Data.ScoreData != null)
			{
				if( m_PartyNameObj != null ) 
				{
					// An empty group name shows the no-party text; otherwise the party format gets
					// the group name and is cut to 380 units wide.
					if(string.IsNullOrEmpty(m_Data.ScoreData.GroupName))
					{
						QDataUIText PartyName = Global.GameData.FindUIText( eUIText.eUIText_225 );
						if( PartyName != null )
						{
							m_PartyNameObj.text =  PartyName.Context;
						}
					}
					else
					{
						QDataUIText PartyName = Global.GameData.FindUIText( eUIText.eUIText_224 );
						if( PartyName != null )
						{
							m_PartyNameObj.text = string.Format(PartyName.Context, m_Data.ScoreData.GroupName);
							
							m_PartyNameObj.text = RankTextUtil.TextSliceByWidth(m_PartyNameObj,m_PartyNameObj.text,380);
						}
						
					}
				}
			}
		}				

		if( m_Data != null ) 
		{
			if( m_FriendNameObj != null )
			{
				// m_ScoreData is set only when the name label exists, and Update's SendGroup
				// checks are skipped while it is null.
				m_ScoreData = m_Data.ScoreData;
				
				m_FriendNameObj.text = m_Data.shotName_380(m_FriendNameObj);
			}
		}
	}

	void Update()
	{
		if( m_Data == null ) {
			return;
		}

		if( m_IsImageDn == false )
		{
			if( m_Data.isImageDownloadComplete() == true)
			{
				if( m_FriendImg != null )
				{
					NGUITools.SetActive ( m_FriendImg.gameObject, true);
					m_FriendImg.material = null;
					m_FriendImg.mainTexture = m_Data.Image as Texture;
				}
				m_IsImageDn = m_Data.isImageDownloadComplete();
			}
		}

		if( null != m_Button ) {

			// 현재 그룹원이 아니여야한다, 시간이 완료되면 된다.

			// 버튼 활성화 상태 보정.
		m_Button.isEnabled = ( false == Global.Group.groupData.IsPartyMember( m_Data.m_Key  ) && m_Data.mHillValueDelayTime < System.DateTime.Now );
		// Above, the button was enabled only for a friend outside the party whose
		// mHillValueDelayTime has passed; this flag records that result before the SendGroup
		// override, so it is true only when membership or the cooldown disabled the button.
		bool isDisableOrg = !m_Button.isEnabled;

		if( null != m_ScoreData )
		{
			if ( false == m_ScoreData.SendGroup )
				m_Button.isEnabled = false;
		}

			// With a positive mTimeHillValue the label can show a countdown; otherwise only the
			// sprite follows the enabled state.
			if( 0 < m_Data.mTimeHillValue ) {
				if( m_Button.isEnabled ) {
					// 전송 가능한 상태이다.
					if( null != m_InviteObj && null != m_PartyString ) {
						m_InviteObj.text = m_PartyString.Context;
					}
					if( null != m_inviteSprite ) {
						m_inviteSprite.spriteName = "COM_BTN_BLUE_SSMALL";
					}
				}
				else {
					if( isDisableOrg && null != m_ScoreData && m_ScoreData.SendGroup )
					{
						// 시간 타임 갱신.
						if( null != m_InviteObj ) {
							// Minutes and zero-padded seconds left, e.g. 95 seconds remaining
							// shows 1:35.
							System.TimeSpan time = m_Data.mHillValueDelayTime - System.DateTime.Now;								
							m_InviteObj.text = string.Format("{0}:{1}",time.Minutes.ToString(), time.Seconds.ToString("00"));
						}
					}
				}

			// Runs after either branch above, so a disabled button ends with the off sprite even
			// when the countdown label was just updated.
			if( false == m_Button.isEnabled ) {
					// 전송 불가능한 상태이다. 무조건 off적용
					if( null != m_inviteSprite ) {
						m_inviteSprite.spriteName = "COM_BTN_BLUE_SSMALL_OFF";
					}
				}
			}
			else {
				if( m_Button.isEnabled ) {
					// 전송 가능한 상태이다.
					if( null != m_inviteSprite ) {
						m_inviteSprite.spriteName = "COM_BTN_BLUE_SSMALL";
					}
				}
				else {
					// 일단 안켜준다.
					if( null != m_inviteSprite ) {
						m_inviteSprite.spriteName = "COM_BTN_BLUE_SSMALL_OFF";
					}
				}
			}
		}

	}
}
