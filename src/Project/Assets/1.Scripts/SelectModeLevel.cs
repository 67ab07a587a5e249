/*
 * Runs the mode-select panel shown before a game: three checkboxes pick easy, normal or hell, and
 * the choice is saved to SetupDataInfo and shown through labels, warp info and, for hell, a
 * draggable grid of hell levels. ShowSelectModeLevelPanel must run first, since it stores the
 * start request that the start handlers later fill in and send. A checkbox change goes from
 * OnActivate to UpdateInfo, which saves the mode, refreshes the info and relabels the boxes.
 * MoveCenter, MoveEnd, OnDragFinished and OnStageChange keep Global.Player.HellModeCurrentLevel in
 * step with the centered grid item.
 */
using UnityEngine;

public partial class SelectModeLevel : MonoBehaviour
{
	public UICheckbox mChkEasy;
	public UICheckbox mChkNormal;
	public UICheckbox mChkHell;
	public UISlicedSprite mBackgroundEasy;			//배경
	public UISlicedSprite mBackgroundNormal;		//배경
	public UISlicedSprite mBackgroundHell;			//배경
	
	public UILabel mBtEasyText;
	public UILabel mBtNormalText;
	public UILabel mBtHellText;
	
	public UILabel mModeInfoText;
	
	public UILabel mWarpInfoText;			//워프
	
	public UILabel mWarpBtText;				//워프 버튼
	public UILabel mWarpSaftyText;
	public UILabel mWarpBtInfoText;			//워프 버튼 
	
	public UILabel mWarpCountText;			//워프 수
	
	public UISlicedSprite mWarpBtControlSprite;
	
	public UIButton mWarpBtControl;
		
	public GameObject start_object;
	
	public UIDraggablePanel m_DraggablePanel;
	
	public GameObject m_StageInfoRoot;			//Stage Info Grid
	
	public GameObject m_goStageInfoPref;		//Stage Info Pref
	
	private GameObject m_goHellClearEffect;
	
	/// <summary>
	/// False until the hell grid has been centered once; while false, SetStageInfo centers it on
	/// the highest level. A newly reached level clears it again.
	/// </summary>
	private bool m_bInitHellModeLevel;
	
	private int m_iSelectModeLevel;			//0 easy 1 normal 2 hell
	
	public float HELLMODE_CLEAR_EFFECT_DELAY;
	
	public float HELLMODE_CLEAR_EFFECT_DELTA_Y;
	
	/// <summary>
	/// Stored by ShowSelectModeLevelPanel; the start handlers write the mode, warp and level fields
	/// into this same object before sending it.
	/// </summary>
	private REQ_START_V31 m_CurReqStart;		//넷크워에 게임 매치중 정보 보낼 양식
	
	/// <summary>
	/// Set by CheckClearEasyMode when an unlocked main ship has reached ability step 3 or more, and
	/// never set back to false; it unlocks the hell box and gates HellModeBlockMsg.
	/// </summary>
	private bool m_bShow_HellShip = false;
	
	// Use this for initialization
	void  Start () 
	{
		if(m_DraggablePanel != null)
			m_DraggablePanel.onDragFinished += this.OnDragFinished;
		
		m_iSelectModeLevel = SetupDataInfo.Get.i_ModeLevel;
		
		CheckClearEasyMode();
		
		UpdateCheckBox();
		
		SetHellInfoLabel();
		
		// Hides every child and then reactivates only this object, so the panel stays invisible
		// until ShowSelectModeLevelPanel while Update keeps running for the effect cleanup.
		// ClosePanel uses the same pair.
		gameObject.SetActiveRecursively(false);
		
		gameObject.active = true;
	}
	
	void  Update () 
	{
		EffectDestroyCheck();
	}
	
	private void EffectDestroyCheck()
	{
		if(m_goHellClearEffect == null)
			return;
		
		ParticleSystem ps = m_goHellClearEffect.GetComponent<ParticleSystem>();

        if (ps != null)
        {	
       		// The effect is done once the particle playback time reaches its start lifetime;
       		// clearing the reference afterwards stops further checks.
       		if(ps.startLifetime <= ps.time)
			{
				Global.PrefabMgr.Despawn(m_goHellClearEffect);
				
				m_goHellClearEffect = null;		
			}
        }
	}
	
	public void ShowSelectModeLevelPanel(REQ_START_V31  data)
	{
		m_CurReqStart = data;
		
		m_iSelectModeLevel = SetupDataInfo.Get.i_ModeLevel;
		
		UpdateInfo();

		// Recursive activation turns on the info, warp and hell panels alike, so ShowHellInfo must
		// run after it to hide the panels that do not belong to the current mode.
		gameObject.SetActiveRecursively(true);
		
		DestroyHellInfo();
		
		ShowHellInfo();
		
		CheckClearEasyMode();
		
		UpdateCheckBox();
	}
	
	private void ClosePanel()
	{	
		DestroyHellInfo();
		
		gameObject.SetActiveRecursively(false);
		
		gameObject.active = true;
	}
	
	private void CheckClearEasyMode()
	{	
		switch((MODE_LEVEL_TYPE)m_iSelectModeLevel)
		{
			case MODE_LEVEL_TYPE.MLT_EASY:
				mChkEasy.isChecked = true;
			break;
			
			case MODE_LEVEL_TYPE.MLT_NORMAL:
				mChkNormal.isChecked = true;
			break;
			
			case MODE_LEVEL_TYPE.MLT_HELL:
				mChkHell.isChecked = true;
			break;
		}
		
		// Before normal mode is cleared only easy can be picked; after it, easy and normal open,
		// and hell opens only when the ship check below succeeds. Each box's UIButtonScale is
		// switched together with it.
		if(true == Global.Player.IsNormalModeClear)
		{
			mChkEasy.enabled = true;
			mChkNormal.enabled = true;
			
			mChkEasy.GetComponent<UIButtonScale>().enabled = true;
			mChkNormal.GetComponent<UIButtonScale>().enabled = true;

			for(int i = 0; i < Global.Player.Inventory.MainShipList.Count; ++i)
			{
                if (Global.Player.Inventory.MainShipList[i].IsLocked == true)
                    continue;
                
				//하이퍼 달성 여부 체크
				if((int)Global.Player.Inventory.MainShipList[i].FindPlaneAbilityData.Step >= 3)
				{
					m_bShow_HellShip = true;
					break;
				}
			}
			
			if(m_bShow_HellShip)
			{
				mChkHell.enabled = true;
				mChkHell.GetComponent<UIButtonScale>().enabled = true;
			}
			else
            {
				mChkHell.enabled = false;
				mChkHell.GetComponent<UIButtonScale>().enabled = false;
			}
			
		}
		else
		{
			mChkEasy.enabled = true;
			mChkNormal.enabled = false;
			mChkHell.enabled = false;
			
			mChkEasy.GetComponent<UIButtonScale>().enabled = true;
			mChkNormal.GetComponent<UIButtonScale>().enabled = false;
			mChkHell.GetComponent<UIButtonScale>().enabled = false;
		}
	}
	
	private string GetUItext(eUIText index)
	{
		QDataUIText attr = Global.GameData.FindUIText(index);
		if (null != attr)
		{
			return attr.Context;
		}
		return null;
	}
	
	private void RefreshInfo()
	{	
		SetModeInfo();
		
		// Warp state from tickets and best-warp gold: two or more tickets and gold above 0 give
		// the full title with the button on; fewer tickets with gold above 0 give the full title
		// with the button off; gold of 0 or less gives the short title with the button off. For
		// example, 1 ticket and 500 gold calls SetWarpInfo(true, false).
		if((Global.Player.GameTicket.TickCount >= 2) && (Global.Player.m_BestWarpInfo.goldSafeInt.GetSafty() > 0))
		{
			SetWarpInfo(true,true);
		}
		else if((Global.Player.GameTicket.TickCount < 2) && (Global.Player.m_BestWarpInfo.goldSafeInt.GetSafty() > 0))
		{
			SetWarpInfo(true,false);
		}
		else
		{
			SetWarpInfo(false,false);
		}
	}
	
	private void SetModeInfo()
	{
		switch((MODE_LEVEL_TYPE)m_iSelectModeLevel)
		{
			case MODE_LEVEL_TYPE.MLT_EASY:
				mModeInfoText.text = GetUItext(eUIText.UT_SELECTMODE_EASY_INFO);				
			break;
			
			case MODE_LEVEL_TYPE.MLT_NORMAL:
				mModeInfoText.text = GetUItext(eUIText.UT_SELECTMODE_NOMAL_INFO);			
			break;
			
			case MODE_LEVEL_TYPE.MLT_HELL:
			
			break;
		}
	}
	
	private void SetHellInfoLabel()
	{
		Transform trans = transform.FindChild("HellPanel").FindChild("InfoPanel");
		
		if(null != trans)
		{
			GameObject objdiff = trans.FindChild("DifficultyLabel").gameObject;
			UILabel text = null;
			
			if(objdiff !=null)
			{
				text = trans.FindChild("DifficultyLabel").gameObject.GetComponent<UILabel>();
				text.text = GetUItext(eUIText.UT_HELLINFO_DIFFICULTY);
			}
			text = trans.FindChild("DifficultyInfoLabel").gameObject.GetComponent<UILabel>();
			text.text = GetUItext(eUIText.UT_HELLINFO_DIFFICULTYINFO);
			
			text = trans.FindChild("MissionLabel").gameObject.GetComponent<UILabel>();
			text.text = GetUItext(eUIText.UT_HELLINFO_MISSIONINFO); 
			
			text = trans.FindChild("HellModeWarningLabel").gameObject.GetComponent<UILabel>();
			text.text = GetUItext(eUIText.UT_HELL_MODE_WARNING); 
		}
	}
	
	/// <summary>
	/// 워프 
	/// </summary>
	private void SetWarpInfo(bool isWarpData,bool isUseWarp)
	{
		// isUseWarp switches the button label, sprite and its offset, message and scale components
		// together, so a switched-off button neither reacts nor sends its click; OnWarpStart
		// checks the same enabled flag.
		if(isWarpData == true)
		{
			mWarpInfoText.text = GetUItext(eUIText.UT_SELECTMODE_WARP_TITLE);	
		}
		else
		{
			mWarpInfoText.text = GetUItext(eUIText.UT_SELECTMODE_WARP_TITLE_SHORT);	
		}
			
		if(isUseWarp == true)
		{
			mWarpCountText.text = string.Format(GetUItext(eUIText.UT_SELECTMODE_WARP_INFO),"2");
			mWarpBtInfoText.text = string.Format(GetUItext(eUIText.UT_SELECTMODE_WARP_BUTTON),GetUItext(eUIText.UT_COMMON_YES));
			mWarpBtControlSprite.spriteName = "COM_BTN_WARP_PURPLE";
					
			mWarpBtControl.enabled = true;
			mWarpBtControl.GetComponent<UIButtonOffset>().enabled = true;
			mWarpBtControl.GetComponent<UIButtonMessage>().enabled = true;
			mWarpBtControl.GetComponent<UIButtonScale>().enabled = true;
		}
		else
		{
			mWarpCountText.text = string.Format(GetUItext(eUIText.UT_SELECTMODE_WARP_INFO_DISABLE),"2");
			mWarpBtInfoText.text = string.Format(GetUItext(eUIText.UT_SELECTMODE_WARP_INFO_DISABLE),GetUItext(eUIText.UT_COMMON_NO));
			mWarpBtControlSprite.spriteName = "COM_BTN_WARP_PURPLE_OFF";
			
			mWarpBtControl.enabled = false;
			mWarpBtControl.GetComponent<UIButtonOffset>().enabled = false;
			mWarpBtControl.GetComponent<UIButtonMessage>().enabled = false;
			mWarpBtControl.GetComponent<UIButtonScale>().enabled = false;
		}
			
		QDataUIText data = Global.GameData.FindUIText(eUIText.UT_SELECTMODE_WARP_STAGE);
		
		if(data != null)
		{
			long val = 0; 
			// Shown stage: the boss-appear entry for the best-warp coupon gives the base Stage,
			// and in mode 1 (normal) each remaining coupon beyond the first adds 20. For example,
			// normal with 3 coupons and Stage 15 gives (3 - 1) * 20 + 15 = 55, while other modes
			// show 15. Without an entry it shows 0.
			QDataBossApper bossappear = Global.GameData.FindBossAppearData(Global.Player.m_BestWarpInfo.useCoupon.GetSafty());
			
			if(bossappear != null)
			{
				val = 0;
				
				if(m_iSelectModeLevel == 1)
				{
					val = (Global.Player.m_BestWarpInfo.remainCoupon.GetSafty() - 1) * 20;
				}
										
				val = val + bossappear.Stage;
			}
			
			string strstage = string.Format(data.Context,val.ToString());
			
			mWarpBtText.text = strstage;
			mWarpSaftyText.text = Global.Player.m_BestWarpInfo.goldSafeInt.GetSafty().ToString("#,##0");
		}
	}

	private void SaveModeLevel()
	{
		SetupDataInfo.Get.i_ModeLevel = m_iSelectModeLevel;
		
		bool ret = SetupDataInfo.Get.SaveInfo();
		
		//베스트 워프 셋팅
		Global.Player.SetBestWarpInfo((MODE_LEVEL_TYPE)SetupDataInfo.Get.i_ModeLevel);		
	}
	
	private void OnActivate(bool isCheck)
	{
		// UICheckbox.current is the box raising this event, so the three boxes are told apart by
		// GameObject name; a name not listed here falls to the default branch, which forces easy
		// even when the box is unticked.
		string sCheckBOxName = UICheckbox.current.name;
		
		switch(sCheckBOxName)
		{
			case "Checkbox1Easy":
				// Events with isCheck false are ignored, so clearing a box never changes the mode.
				if(isCheck == true)
                {
					m_iSelectModeLevel = (int)MODE_LEVEL_TYPE.MLT_EASY;
					ShowHellInfo();						
					
					UpdateInfo();				
				}				
				break;
			
			case "Checkbox2Normal":
				if(isCheck == true)
				{
					m_iSelectModeLevel = (int)MODE_LEVEL_TYPE.MLT_NORMAL;
					ShowHellInfo();						
						
					UpdateInfo();
				}				
				break;
			
			case "Checkbox3Hell":
				if(isCheck == true)
				{
					m_iSelectModeLevel = (int)MODE_LEVEL_TYPE.MLT_HELL;
					ShowHellInfo();						
						
					UpdateInfo();
				}
				break;
			
			default:
				m_iSelectModeLevel = (int)MODE_LEVEL_TYPE.MLT_EASY;
				UpdateInfo();
				break;
		}
	}
	
	//----HellModeInfo------//
	private void ShowHellInfo()
	{	
		// True for easy and normal, which show InfoPanel and WarpPanel and hide HellPanel; hell is
		// the reverse.
		bool isEasyNormal = (m_iSelectModeLevel != (int)MODE_LEVEL_TYPE.MLT_HELL);
				
		Transform trans = gameObject.transform.FindChild("InfoPanel");
		
		trans.gameObject.SetActiveRecursively(isEasyNormal);
		
		trans = gameObject.transform.FindChild("WarpPanel");
		
		trans.gameObject.SetActiveRecursively(isEasyNormal);
		
		trans = gameObject.transform.FindChild("HellPanel");
		
		trans.gameObject.SetActiveRecursively(!isEasyNormal);		
		
		SetStageInfo(isEasyNormal);
	}
	
	//--stage grid-// 
	private void SetStageInfo(bool CheckModeLevel)
	{	
		// The grid is always emptied first, so leaving hell leaves it empty and rebuilding never
		// stacks duplicate items.
		DestroyHellInfo();
		
		if(CheckModeLevel == true)
			return;
		
		// One item per reached hell level, numbered 1 to HellModeMaxLevel and labeled with its
		// player core rate as a bonus; for example, a rate of 10 shows "+10%". A max level of 0
		// leaves the grid empty.
		for( int i = 0; i < Global.Player.HellModeMaxLevel; i++)
		{
			GameObject obj = NGUITools.AddChild(m_StageInfoRoot,  m_goStageInfoPref);
			if(obj == null)
				continue;
			
			HellStageLevelInfo class_info = obj.GetComponent<HellStageLevelInfo>();
			if(class_info != null)
			{
				QDataStageLeveling data = GaldeVioDataMgr.Get.FindHellStageLeveling(i+1);
							
				class_info.labLevelPrice.text = string.Format("+{0}%",data.PlayerCore_Rate);
				class_info.m_iHellStageLevel = i+1;
				class_info.mStageLevelText.text = class_info.m_iHellStageLevel.ToString();
			}
		}
			
		UIGrid uigrid = m_StageInfoRoot.GetComponent<UIGrid>();
		uigrid.Reposition();
		
		// The player's new-level flag is cleared here so the clear effect is scheduled only once,
		// after HELLMODE_CLEAR_EFFECT_DELAY seconds; resetting m_bInitHellModeLevel makes the grid
		// recenter on the new top level.
		if(Global.Player.IsHellModeNewLevel == true)
		{
			Global.Player.IsHellModeNewLevel = false;
			m_bInitHellModeLevel = false;
			Invoke("CreateNextlevelEffect",HELLMODE_CLEAR_EFFECT_DELAY);
		}		
		
		if(m_bInitHellModeLevel == false)
		{			
			MoveCenter(Global.Player.HellModeMaxLevel);
			m_bInitHellModeLevel = true;
		}
	}
	
	private void CreateNextlevelEffect()
	{
		GameObject obj = (GameObject)Instantiate(Global.PrefabMgr.preloader.m_goHellClearEffect);
		
		Vector3 temppos = obj.transform.localPosition;
		temppos.Set(0,HELLMODE_CLEAR_EFFECT_DELTA_Y,-2);
		obj.transform.localPosition = temppos;
		
		Vector2 tempsize = obj.transform.localScale;
		tempsize.Set(1,1);
		obj.transform.localScale = tempsize;
		
		m_goHellClearEffect = obj;		
		
		GameObject goAudioSource = QSoundMgr.instance.Play("Sound/Sound/Cube_Result_Obj", false);
	}
	
	private void NormalModeBlockMsg()
	{
		if(Global.Player.IsNormalModeClear == false)
		{
			//일반 모드 클리어 미달성 
			CommonMessageBox.Instance.SendMsg(eMessage.MSG_Mode_Normal_Lock, CommonMessageBox.MessageType.OK_MODE, null);
		}							
	}
	
	private void HellModeBlockMsg()
	{
		if((Global.Player.IsNormalModeClear == false) || (m_bShow_HellShip == false))
		{
			//일반 모드 클리어 미달성 
			CommonMessageBox.Instance.SendMsg(eMessage.MSG_Mode_Hard_Lock, CommonMessageBox.MessageType.OK_MODE, null);
		}	
	}
	
	private void UpdateInfo()
	{	
		// Saving comes first so the best-warp setting for the chosen mode is applied before
		// RefreshInfo builds the warp labels.
		SaveModeLevel();
				
		RefreshInfo();
		
		UpdateCheckBox();
	}
	
	private void UpdateCheckBox()
	{
		// The current mode's box gets the selected template and the others the unselected ones;
		// any value other than normal or hell takes the easy layout.
		switch((MODE_LEVEL_TYPE)m_iSelectModeLevel)
		{
			case MODE_LEVEL_TYPE.MLT_EASY:
			default:
				mBtEasyText.text = string.Format(GetUItext(eUIText.UT_SELECTMODE_SETECT_CHECKBOX),GetUItext(eUIText.UT_SELECTMODE_EASY_TITLE));
				mBtNormalText.text = string.Format(GetUItext(eUIText.UT_SELECTMODE_NO_SETECT_NORMAL),GetUItext(eUIText.UT_SELECTMODE_NOMAL_TITLE));
				mBtHellText.text = string.Format(GetUItext(eUIText.UT_SELECTMODE_NO_SETECT_HELL),GetUItext(eUIText.UT_SELECTMODE_HELL_TITLE));
			break;
			
			case MODE_LEVEL_TYPE.MLT_NORMAL:
				mBtEasyText.text = string.Format(GetUItext(eUIText.UT_SELECTMODE_NO_SETECT_EASY),GetUItext(eUIText.UT_SELECTMODE_EASY_TITLE)); 
				mBtNormalText.text = string.Format(GetUItext(eUIText.UT_SELECTMODE_SETECT_CHECKBOX),GetUItext(eUIText.UT_SELECTMODE_NOMAL_TITLE));
				mBtHellText.text = string.Format(GetUItext(eUIText.UT_SELECTMODE_NO_SETECT_HELL),GetUItext(eUIText.UT_SELECTMODE_HELL_TITLE));	
			break;
			
			case MODE_LEVEL_TYPE.MLT_HELL:
				mBtEasyText.text = string.Format(GetUItext(eUIText.UT_SELECTMODE_NO_SETECT_EASY),GetUItext(eUIText.UT_SELECTMODE_EASY_TITLE)); 
				mBtNormalText.text = string.Format(GetUItext(eUIText.UT_SELECTMODE_NO_SETECT_NORMAL),GetUItext(eUIText.UT_SELECTMODE_NOMAL_TITLE));
				mBtHellText.text = string.Format(GetUItext(eUIText.UT_SELECTMODE_SETECT_CHECKBOX),GetUItext(eUIText.UT_SELECTMODE_HELL_TITLE));
			break;
		}
	}
	
	// Down button
	private void OnStart()
	{
		// Saves the mode as SaveModeLevel does; then, only in the lobby scene, hands the stored
		// request to the lobby start button's EventStartAndReady. The panel closes in every lobby
		// outcome, and a missing button or component only logs a warning.
		SetupDataInfo.Get.i_ModeLevel = m_iSelectModeLevel;
		
		bool ret = SetupDataInfo.Get.SaveInfo();
		
		//베스트 워프 셋팅
		Global.Player.SetBestWarpInfo((MODE_LEVEL_TYPE)SetupDataInfo.Get.i_ModeLevel);
		
		if(Application.loadedLevelName == "RenewalLobbyScene")
		{
			if(start_object == null)
				start_object = Global.Util.GetChild_AtLobby("Button_StartAndHangar");
			
			if(start_object != null)
			{
				EventStartAndReady scriptobj = start_object.GetComponent<EventStartAndReady>();
				if(scriptobj != null)
				{
					scriptobj.ChooseGameStart(m_CurReqStart);
					ClosePanel();
				}
				else
				{
					Debug.LogWarning("Not Found EventStartAndReady GetComponent<EventStartAndReady>()");
					ClosePanel();
				}	
			}
			else
			{
				Debug.LogWarning("Not Found GetChild_AtLobby Button_StartAndHangar");
				ClosePanel();
			}
		}		
		else if(Application.loadedLevelName == "MainGameScene")
		{
		}
	}
	
	//General start
	private void OnNormalStart()
	{
		// Normal starts always send warp 0. For hell, the level of the centered grid item is sent;
		// with no centered item or no HellStageLevelInfo on it, the last HellModeCurrentLevel is
		// sent.
		m_CurReqStart.mode = SetupDataInfo.Get.i_ModeLevel;
		m_CurReqStart.warp = 0;
		
		if(m_CurReqStart.mode == (int)MODE_LEVEL_TYPE.MLT_HELL)
		{
			GameObject goSelectHell = m_StageInfoRoot.GetComponent<UICenterOnChild>().centeredObject;
			
			if(goSelectHell != null)
			{
				HellStageLevelInfo  kHellStageLevel = goSelectHell.GetComponent<HellStageLevelInfo>();
				if(kHellStageLevel != null)
				{
					Global.Player.HellModeCurrentLevel = kHellStageLevel.m_iHellStageLevel;
				}
			}
			
			m_CurReqStart.modelevel = Global.Player.HellModeCurrentLevel;
		}
		
		QUseNetworkHelper.Get.SendStart(m_CurReqStart);
		
		GameObject obj = Global.Util.GetChild_AtLobby("UILoadingView");
		if(null != obj)
		{
			UILoadingView loadingview = obj.GetComponent<UILoadingView>();
			if(null != loadingview)
			{
				loadingview.LoadingPop(string.Empty);
			}
		}
	}
	
	//Warp start
	private void OnWarpStart()
	{
		if(mWarpBtControl.enabled == false)
			return;
			
		if((Global.Player.GameTicket.TickCount < 2) || (Global.Player.m_BestWarpInfo.goldSafeInt.GetSafty() < 0) )
		{
			//워프 0회
			return; 
		}
		
		m_CurReqStart.mode = SetupDataInfo.Get.i_ModeLevel;
								
		// During warp rest time only a message box appears; otherwise the request is marked as a
		// warp with the best warp stage and sent.
		if(Global.Util.IsWarpRestTime() == true)
		{
			CommonMessageBox.Instance.SendMsg(eMessage.MSG_WarpDisable, CommonMessageBox.MessageType.OK_MODE, null);
			return;
		}
		else
		{
			m_CurReqStart.warp = 1;
			m_CurReqStart.warpstage = Global.Util.GetBestWarpStage();
			
			Debug.Log("WarpStage : " + m_CurReqStart.warpstage);
			QUseNetworkHelper.Get.SendWarpCheckStart(m_CurReqStart);
		}
	}
	
	public void SetEasyModeStart()
	{
		mChkEasy.isChecked = true;
	}
	
	private void OnDragFinished()
	{
		GameObject goSelect = m_StageInfoRoot.GetComponent<UICenterOnChild>().centeredObject;
		HellStageLevelInfo  kHellStageLevel = null;
		
		if(goSelect != null)
		{
			kHellStageLevel = goSelect.GetComponent<HellStageLevelInfo>();
		}
		
		if(kHellStageLevel != null)
		{
			kHellStageLevel.IsSelect = true;
			
			Global.Player.HellModeCurrentLevel = kHellStageLevel.m_iHellStageLevel;
		}
	}
	
	private void OnStageChange(GameObject Target)
	{	
		if(Target == null)
			return;
		
		// RightDragButton steps +1 and any other sender steps -1. Recentering first makes the step
		// start from the item actually in the middle: centered on level 4, the right button calls
		// MoveCenter(5). Stepping below 1 or past the top level finds no item, so nothing moves.
		int iState = Target.name == "RightDragButton" ? 1 : -1;
					
		GameObject goSelect = null;
		
		UICenterOnChild onchild = m_StageInfoRoot.GetComponent<UICenterOnChild>();
		
		int iThisHellStageLevel = 0;
		
		if(onchild != null)
		{
			onchild.Recenter();
			goSelect = onchild.centeredObject;
			
			if(goSelect != null)
			{
				HellStageLevelInfo  kHellStageLevel = goSelect.GetComponent<HellStageLevelInfo>();
				if(kHellStageLevel != null)
				{
					iThisHellStageLevel = kHellStageLevel.m_iHellStageLevel + iState;
					MoveCenter(iThisHellStageLevel);
				}
			}
		}
	}
		
	//--stage grid 제거-//
	private void DestroyHellInfo()
	{
		// Children are destroyed immediately and from the last index down, so the indices still to
		// visit stay valid as the child list shrinks.
		int count = m_StageInfoRoot.transform.GetChildCount();
		
		for(int i = count-1; i >= 0; --i)
		{
			Transform child = m_StageInfoRoot.transform.GetChild(i);
			if(null != child)
			{
				NGUITools.DestroyImmediate(child.gameObject);
			}
		}
	}
	
	//--stage grid 에서 레벨의 항목을 찾는다-//
	private HellStageLevelInfo GetStageUI(int level)
	{
		int count = m_StageInfoRoot.transform.GetChildCount();
		
		for(int i = 0; i < count; i++)
		{
			Transform child = m_StageInfoRoot.transform.GetChild(i);
			if(null == child)
				continue;
			
			HellStageLevelInfo info = child.GetComponent<HellStageLevelInfo>();
			if(info != null && info.m_iHellStageLevel == level)
				return info;
		}
		
		return null;
	}
		
	private void MoveCenter(int select)
	{
		HellStageLevelInfo selectinfo = GetStageUI(select);
				
		if(null == selectinfo) 
			return;
		
		// Target x is clipRange.x minus one cellWidth per level above 1: clipRange.x 0, cellWidth
		// 200 and level 3 give -400. The 0.1 second ease-in-out tween calls MoveEnd when done.
		float deltax = m_StageInfoRoot.GetComponent<UIGrid>().cellWidth;
		
		float sx = m_DraggablePanel.GetComponent<UIPanel>().clipRange.x - (deltax * (selectinfo.m_iHellStageLevel -1));

		TweenPosition tween = TweenPosition.Begin(m_StageInfoRoot.gameObject,0.1f,new Vector3(sx,0,0));
		tween.method = UITweener.Method.EaseInOut;
		tween.onFinished = MoveEnd;
		
		// Set at once so it is right even during the tween; MoveEnd then replaces it with the
		// level of the item actually centered.
		Global.Player.HellModeCurrentLevel = select;
	}
	
	//center on child
	private void MoveEnd(UITweener tween)
	{		
		m_StageInfoRoot.GetComponent<UICenterOnChild>().Recenter();			
		m_StageInfoRoot.GetComponent<UIGrid>().Reposition();				      

		GameObject goSelect = m_StageInfoRoot.GetComponent<UICenterOnChild>().centeredObject;
		
		if(goSelect != null)
		{
			HellStageLevelInfo  kHellStageLevel = goSelect.GetComponent<HellStageLevelInfo>();
			if(kHellStageLevel != null)
			{
				Global.Player.HellModeCurrentLevel = kHellStageLevel.m_iHellStageLevel;
			}
		}
	}
}
