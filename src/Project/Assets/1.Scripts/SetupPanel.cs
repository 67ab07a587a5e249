/*
 * Keeps the player's setup options and the setup panel that edits them. SetupDataInfo is a lazily
 * created singleton that loads every option from DataSerializeMgr on first access, applies the
 * sound flags to the sound managers at once, and writes all options back in one SaveInfo call.
 * SetupPanel copies the stored values into its checkboxes and slider when it starts, opens or is
 * enabled, pushes each control change straight into SetupDataInfo, and saves only when the panel
 * is closed.
 */
using UnityEngine;

public class SetupDataInfo
{
	private static SetupDataInfo m_Instance = null;
	
	private bool			b_SoundBGMEnable = true;
	private bool 			b_SoundEffectEnable = true;
	private float			f_Speed = 1.0f; 
	private float			f_MinSpeed = 1.0f;
	private float			f_MaxSpeed = 2.0f;
	private bool			b_BombButtonLeft = true;
	
	private int m_iModeLevel = (int)MODE_LEVEL_TYPE.MLT_NORMAL;
	
	public static SetupDataInfo Get
	{
		get
		{
			// The first read of Get creates and loads the instance; since loading calls SetBGM and
			// SetSoundEffect, that first read also pushes the sound flags to QBgmMgr and
			// QSoundMgr.
			if(m_Instance == null)
			{
				m_Instance = new SetupDataInfo();
				bool ret = m_Instance.LoadInfo();
			}
			return m_Instance;
		}
	}
	
	public bool SaveInfo()
	{
		// Every option is written, whichever one changed, and then flushed with Save; the result
		// is always true.
		DataSerializeMgr.SetBool("SoundBGM",b_SoundBGMEnable);
		DataSerializeMgr.SetBool("SoundEffect",b_SoundEffectEnable);
		DataSerializeMgr.SetFloat("Speed",f_Speed);
		DataSerializeMgr.SetBool("BombButtonPos",b_BombButtonLeft);
		DataSerializeMgr.SetInt("ModeLevel",m_iModeLevel);
		DataSerializeMgr.Save();		
		return true;
	}
	
	private bool LoadInfo()
	{
		SetBGM(DataSerializeMgr.GetBool( "SoundBGM",true));
		SetSoundEffect(DataSerializeMgr.GetBool( "SoundEffect",true));
		// Speed goes through SetSpeed, so a stored value outside 1 to 2 is clamped on load.
		SetSpeed(DataSerializeMgr.GetFloat( "Speed",1.0f));
		BombButtonPos = DataSerializeMgr.GetBool( "BombButtonPos",true);
		m_iModeLevel = DataSerializeMgr.GetInt("ModeLevel",(int)MODE_LEVEL_TYPE.MLT_NORMAL);
		
		return true;
	}
	
	public void SetSoundEffect(bool isEnable)
	{
		b_SoundEffectEnable = isEnable;
		QSoundMgr.instance.SetEnable(b_SoundEffectEnable);
	}
	
	public void SetBGM(bool isEnable)
	{
		b_SoundBGMEnable = isEnable;
		QBgmMgr.Get.SetEnable(b_SoundBGMEnable);
	}
	
	public bool IsSoundEffectEnable()
	{
		return b_SoundEffectEnable;
	}
	
	public bool IsBgmEnable()
	{
		return b_SoundBGMEnable;
	}
	
	public bool BombButtonPos
	{
		set
		{
			b_BombButtonLeft = value;
		}
		get
		{
			return b_BombButtonLeft;
		}
	}
	
	public void SetSpeed(float speed)
	{
		// Speed is kept within f_MinSpeed and f_MaxSpeed, 1.0 to 2.0; for example, 2.5 becomes 2.0
		// and 0.5 becomes 1.0.
		f_Speed = Mathf.Clamp(speed,f_MinSpeed,f_MaxSpeed);
	}
	
	public float GetSpeed()
	{
		return f_Speed;
	}
	
	public void SetSpeedByPercent(float percentValue)
	{
		// Maps a 0 to 1 slider value linearly onto the speed range: 0.25 gives 1 + (2 - 1) * 0.25
		// = 1.25, and GetSpeedByPercent turns 1.25 back into 0.25. Values outside 0 to 1 are
		// clamped by SetSpeed.
		float setval = f_MinSpeed + ((f_MaxSpeed - f_MinSpeed) * percentValue);
		
		SetSpeed(setval);
	}
	
	public float GetSpeedByPercent()
	{
		return ((GetSpeed() - f_MinSpeed) / (f_MaxSpeed - f_MinSpeed));
	}
	
	public int i_ModeLevel
	{
		set
		{
			m_iModeLevel = value;
			
			// Setting the mode also updates the player's best-warp setting for that mode, but only
			// once Global.GameData exists, so a value set earlier is only stored.
			if(Global.GameData != null)
			{
				Global.Player.SetBestWarpInfo((MODE_LEVEL_TYPE)m_iModeLevel);
			}
		}
		get
		{			
			return m_iModeLevel;
		}
	}

	public MODE_LEVEL_TYPE m_eModeLevelType
	{
		get
		{
			return (MODE_LEVEL_TYPE)m_iModeLevel;
		}
	}
	
	public enum Game
	{
		Normal,
		Hell,
		Tutorial,
	}
	
	public Game eSetupGame
	{
		get
		{
			// The tutorial scene wins over the stored mode; otherwise the stored mode decides
			// between Hell and Normal.
			if(Application.loadedLevelName == "TutorialGameScene")
			{
				return Game.Tutorial;
			}
			
			if(m_eModeLevelType == MODE_LEVEL_TYPE.Hell)
			{
				return Game.Hell;
			}
			
			return Game.Normal;
		}
	}
}

public class SetupPanel : MonoBehaviour 
{	
	public UICheckbox mSoundBgm;	
	public UICheckbox mSoundEffect;
	public UICheckbox	mChkLeft;
	public UICheckbox	mChkRight;
	
	public CommonMessageBox mMsgBox;
	
	public GameObject mCyronexNoticePop;
	
	public UILabel mBtOption;
	public UILabel mBtHelp;				//도움말
	public UILabel mBtSoundBgm;
	public UILabel mBtSoundEffect;
	public UILabel mBtSpeed;			//스피드
	
	public UILabel mBtChkLeft;			//클리어 보너스 좌측
	public UILabel mBtChkRight;			//클리어 보너스 우측
	public UILabel mBtBonus;
	
	public UILabel mBtQDrop;			//게임종료
	public UILabel mBtLogOut;			//로그아웃
	public UILabel mBtNotice;			//공지사항	
	
	public UILabel mBtUserId;			//유저아이디 라벨
	public UILabel mTxtVersion;			//게임버전
	
	public UISlider mSlider;
	
	public TermsNoticePopup m_kTermsNoticePopup;
	
	void Start()
	{
		mSoundBgm.isChecked = SetupDataInfo.Get.IsBgmEnable();
		mSoundEffect.isChecked = SetupDataInfo.Get.IsSoundEffectEnable();
		// The two bomb boxes form a pair: right is ticked when BombButtonPos is true and left when
		// it is false.
		mChkLeft.isChecked = 				!SetupDataInfo.Get.BombButtonPos;
		mChkRight.isChecked = 				SetupDataInfo.Get.BombButtonPos;
		
		UpdateSpeedValue(false);
		
		LabelTextApply(eUIText.UT_OPTION_TITLE,mBtOption);
		LabelTextApply(eUIText.UT_SETUP_OPTION,mBtHelp);
		LabelTextApply(eUIText.UT_SETUP_MUSIC,mBtSoundBgm);
		LabelTextApply(eUIText.UT_SETUP_SFX,mBtSoundEffect);
		LabelTextApply(eUIText.UT_SETUP_SPEED,mBtSpeed);
		LabelTextApply(eUIText.UT_SETUPPANEL_TEXT_QDROP,mBtQDrop);
		LabelTextApply(eUIText.UT_SETUPPANEL_TEXT_LOGOUT,mBtLogOut);
		LabelTextApply(eUIText.UT_SETUPPANEL_TEXT_NOTICE,mBtNotice);
		
		LabelTextApply(eUIText.UT_SETUP_BONUS_LEFT,mBtChkLeft);
		LabelTextApply(eUIText.UT_SETUP_BONUS_RIGHT,mBtChkRight);		
		LabelTextApply(eUIText.UT_SETUP_BONUS,mBtBonus);
		
		mBtUserId.text= Global.Player.UserID;
		mTxtVersion.text = Global.Client.ClientVersion;
	}
	
	// Sent by the settings button (OptionSetEventHandler) as it opens the panel: the controls show the kept options.
	void ShowSetupPanel()
	{
		mSoundBgm.isChecked = SetupDataInfo.Get.IsBgmEnable();
		mSoundEffect.isChecked = SetupDataInfo.Get.IsSoundEffectEnable();
		mChkLeft.isChecked = !SetupDataInfo.Get.BombButtonPos;
		mChkRight.isChecked = SetupDataInfo.Get.BombButtonPos;
		UpdateSpeedValue(false);
	}
	
	void OnEnable()
	{
		//슬라이더 초기화 비활성화 될때 시 안됨
		UpdateSpeedValue(false);
	}
	
	private void LabelTextApply(eUIText enumValue,UILabel uiLabel)
	{
		if(null == uiLabel)
		{
			return;
		}
		
		QDataUIText attr = GaldeVioDataMgr.Get.FindUIText(enumValue);
		if(null == attr)
		{
			return;
		}
		
		uiLabel.text = attr.Context;
		
	}

	//Special case where a default font is applied with color formatting
	private void LabelTextApply(eUIText enumValue, UILabel uiLabel, string fontColor)
	{
		if(null == uiLabel)
		{
			return;
		}
		
		QDataUIText attr = GaldeVioDataMgr.Get.FindUIText(enumValue);
		if(null == attr)
		{
			return;
		}

		// Prefixes the text with an NGUI color tag; for example, "6c92db" gives "[6c92db]"
		// followed by the text.
		uiLabel.text = string.Format("[{0}]{1}", fontColor, attr.Context);		
	}
		
	private void SaveSetupInfo()
	{
		bool ret = SetupDataInfo.Get.SaveInfo();
	}
	
	private void CloseSetupPanel()
	{
		// Options changed through the controls already take effect in SetupDataInfo; they are
		// written to storage only here, when the panel is closed.
		SaveSetupInfo();
				
		NGUITools.SetActive(this.gameObject, false);		
	}
	
	private void OnEventClick(GameObject sendObj)
	{
		CyronexNoticePopup wemenoticepopup;
		string buttonname = sendObj.name;
		
		switch(buttonname)
		{
		case "Close_Button":
			CloseSetupPanel();
			return;
				
		// Confirmation comes from a cancelable message box, shown only when mMsgBox is assigned;
		// the answer returns through ReceiveDrop or ReceiveLogOut.
		case "Drop_Button":
			if(mMsgBox != null)
			{					
				CommonMessageBox.Instance.SendMsg(eMessage.MSG_GameQuit ,CommonMessageBox.MessageType.CANCLE_MODE, ReceiveDrop);
			}
			return;
				
		case "Logout_Button":				
			if(mMsgBox !=null)
			{
				CommonMessageBox.Instance.SendMsg(eMessage.MSG_LogOut ,CommonMessageBox.MessageType.CANCLE_MODE, ReceiveLogOut);
			}
			return;
				
		case "Notice_Button":
		case "Button_Cyronex":
			if(mCyronexNoticePop != null)
			{
				wemenoticepopup = mCyronexNoticePop.GetComponent<CyronexNoticePopup>();
				if(wemenoticepopup != null)
				{
					wemenoticepopup.ShowPopup();	
				}
			}
			return;
				
		case "Button_Terms":
			if(m_kTermsNoticePopup != null)
				m_kTermsNoticePopup.ShowPopup();						
			return;
		}
		
		Debug.Log("not find res name : " + buttonname);
	}
	
	private void ReceiveDrop(bool isOk)
	{
		if(isOk == true)
		{
			// On confirmation a network wait is shown for the leave request and Unregister is
			// called on the manager instance; cancel does nothing.
			WaitNetworkMgr.Ins.Show("REQ_LEAVE", false);
			KakaoManager.Instance.Unregister();
		}
	}
	
	private void ReceiveLogOut(bool isOk)
	{
		if(isOk == true)
		{
			KakaoManager.Instance.Logout();
		}
	}	
	
	private void OnSliderChange(float eventValue)
	{
		UpdateSpeedValue(true);
	}
	
	private void UpdateSpeedValue(bool isUpdateFromControl)
	{
		// true copies the slider into the setting, so slider 0.5 sets speed 1.5; false copies the
		// setting back into the slider, which Start, ShowSetupPanel and OnEnable use.
		if(isUpdateFromControl == true)
		{
			SetupDataInfo.Get.SetSpeedByPercent(mSlider.sliderValue);
		}
		else
		{
			mSlider.sliderValue = SetupDataInfo.Get.GetSpeedByPercent();
		}
	}
	
	private void OnActivate(bool isCheck)
	{
		string sCheckBOxName = UICheckbox.current.name;
				
		switch(sCheckBOxName)
		{
			case "Sound_Bgm_checkbox":				
				SetupDataInfo.Get.SetBGM(isCheck);
				break;
			
			case "Sound_Effect_checkbox":				
				SetupDataInfo.Get.SetSoundEffect(isCheck);
				break;
			
			// Left needs no handling: only the right box writes BombButtonPos, and its true or
			// false covers both positions.
			case "Bomb_Left_checkbox":				
				break;
			
			case "Bomb_Right_checkbox":
				SetupDataInfo.Get.BombButtonPos = isCheck;
				
				// The chosen side's label is white and the other gets 6c92db; with right unticked,
				// the colors swap.
				string bleft = "FFFFFF";
				string bright = "6c92db";
			
				if(isCheck == false)
				{
					bleft = "6c92db";
					bright = "FFFFFF";					
				}
				
				LabelTextApply(eUIText.UT_SETUP_BONUS_LEFT,mBtChkLeft,bleft);
				LabelTextApply(eUIText.UT_SETUP_BONUS_RIGHT,mBtChkRight,bright);
				
				break;
			
			default:			
				break;
		}
	}
	
	private void OnGUI()
	{
		// Unless the server tag is one of the two listed, the tag is drawn at the top-left of the
		// screen.
		if(Global.ServerTag == "REAL_SERVER" || Global.ServerTag == "APPLE_SERVER")
			return;
		
		GUI.Label(new Rect(0,0,700,50),string.Format("{0}",Global.ServerTag));
	}
}
