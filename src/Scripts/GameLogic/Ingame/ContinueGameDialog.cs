/*
 * Runs the continue prompt that follows a lost life. ContinueDataInit subscribes ShowDialog to
 * GameInfo.ContinueAction and sets the paid-continue count. ShowDialog then does one of three
 * things: it sends a player without an access token to the login scene, ends the run, or opens the
 * dialog after 1.5 seconds. While the component is active, Update counts a 10-second timer down
 * with a per-second sound and a shrinking number, and at zero calls OnRequestContinue. A free
 * continue switches to the plane centred in the child UICenterOnChild, and a paid one sends a
 * core-priced relay request. Ending the run sends a finish-warp request whose failure handler can
 * retry it per mode or leave for the lobby.
 */
using UnityEngine;

/// <summary>
/// 컨티뉴 대화 상자
/// </summary>
public class ContinueGameDialog : MonoBehaviour {
	public UIPanel	Dialog = null;
	
	public UILabel	HaveCoreTitleLabel = null;

	public UILabel	GoldLabel = null;

	public UILabel	PostMessage = null;
	
	public UILabel	CountLabel = null;
	
	public UILabel	LeftContinueCountTitle = null;
	
	public UILabel	LeftContinueCount_Label = null;
	
	/// <summary>
	/// Countdown number: Update writes the rounded-up seconds here, and SetCount and
	/// ChangeScaleCount animate its scale relative to oriScale.
	/// </summary>
	public tk2dTextMesh	RealCountLabel 	= null;
	
	public UISprite	BGSprite				= null;
	public UISprite	DiamondSprite			= null;
	public UISlicedSprite	BackGroudSprite	= null;
	
	/// <summary>
	/// Hidden when the player cannot afford a paid continue, and shown again when they can.
	/// </summary>
	public UIButton CancleButton = null;

    /// <summary>
    /// Receives ShowGameOverText after a normal finish, and the count parts of its ItemGrid
    /// children are hidden.
    /// </summary>
    public GameObject ResultMessageObj      = null;
    /// <summary>
    /// RankInfoObj1 gets UpdateMyOldRankInfo and UpdateMyNewRankInfo around a finish result, and
    /// RankInfoObj2 is hidden in the free-continue layout.
    /// </summary>
    public GameObject RankInfoObj1          = null;
    public GameObject RankInfoObj2          = null;

	/// <summary>
	/// Seconds left on the countdown: show resets it to 10, and Update lowers it by
	/// Time.smoothDeltaTime but never below 0.
	/// </summary>
	private float	currentTimer			= 10f;
	private string	soundPath				= "";

	/// <summary>
	/// Label scale captured in Start; each pop starts at twice this and shrinks until x drops below
	/// it.
	/// </summary>
	private Vector3	oriScale				= new Vector3();
	/// <summary>
	/// Shrink speed of the pop animation: SetCount restarts it at 10000, and ChangeScaleCount
	/// raises it by 1500 per second.
	/// </summary>
	private float 	scaleTime				= 100;
	
	/// <summary>
	/// Paid continues left: set from continue data in ContinueDataInit, shown in the paid layout
	/// and lowered by one per paid continue. ShowDialog ends the run when both this and the free
	/// count are 0 or less.
	/// </summary>
	private int		continueCount			= 0;
	

	// Use this for initialization
	void Start () {
		// Captures the label scale before any animation, then hides the dialog so it starts
		// closed.
		SetOriginCountScale();
		CloseDialog();
	}
	
	/// <summary>
	/// Runs through GameInfo.ContinueAction. Every delayed step uses Invoke with a method name, so
	/// renaming GotoLoginScene, show or RequestFinish breaks it without a compile error.
	/// </summary>
	public void ShowDialog()
	{
		//Failed(3.5초뒤에 플레이가 일시정지되기때문에 일단 이코드추가해봄)
		if(string.IsNullOrEmpty(Global.Account.AccessToken))
		{
            QBgmMgr.Get.Stop();
			Invoke("GotoLoginScene",3.5f);
			return;
		}

		// SLevelPlaneCheck fails when no plane is centred in the selector, and the run then ends
		// through OnRequestResult.
		if (false == SLevelPlaneCheck())
		{
			//선택할 기체 데이터가 없을때는 팝업을 띄우면 안된다.
			OnRequestResult();
			return;
		}

		// With no free comebacks and no paid continues left, the gold-continue callback fires and
		// the finish request goes out after 2.5 seconds; otherwise the dialog opens after 1.5
		// seconds.
		int iContinueCoreMax    = Global.Player.GameInfo.RemainComebackCount;
		if( iContinueCoreMax <= 0 && continueCount <= 0)
		{
			if (null != Global.Player.GameInfo.RequestGoldContinueAction)
			{
				Global.Player.GameInfo.RequestGoldContinueAction();
			}
			
			Invoke("RequestFinish", 2.5f);
		}
		else
		{
			Invoke("show", 1.5f);
		}
	}
	
	/// <summary>
	/// Turns off KakaoManager.reLogin and loads LoginScene, through the UILoadingView transition
	/// when that object exists and directly otherwise.
	/// </summary>
	void GotoLoginScene()
	{
		KakaoManager.Instance.reLogin = false;
		GameObject loadingViewObj = GameObject.Find("UILoadingView");
		UILoadingView uiLoadingView = (null != loadingViewObj) ? loadingViewObj.GetComponent<UILoadingView>() : null;
		if(null != uiLoadingView)
		{
			uiLoadingView.LoadingPop("LoginScene");
		}
		else
		{
			Application.LoadLevel("LoginScene");
		}
	}

	/// <summary>
	/// Resets the timer and moves the dialog to the panel origin, keeping its depth. It then
	/// enables the dialog and every child UIPanel before filling the labels for either the paid or
	/// the free layout.
	/// </summary>
	void show()
	{
		currentTimer	= 10f;
		
		
		Vector3 lLocalPos = Dialog.gameObject.transform.localPosition;
		lLocalPos.Set(0.0f,0.0f, lLocalPos.z);
		Dialog.gameObject.transform.localPosition = lLocalPos;
		
		Dialog.gameObject.SetActiveRecursively(true);
		Dialog.enabled = true;
		
		UIPanel[] panels = Dialog.GetComponentsInChildren<UIPanel>();
		foreach(UIPanel panel in panels)
		{
			panel.enabled = true;
		}
		
		// The paid branch below replaces this text, so only the free layout keeps it.
		GoldLabel.text = Global.GameData.FindUIText(eUIText.UITEXT_YOURGOLD).Context; 
		
		// Paid layout: no free comebacks remain, so the labels show the paid count and the price.
		if(0 >=  Global.Player.GameInfo.RemainComebackCount)
		{
			HaveCoreTitleLabel.text = Global.GameData.FindUIText(eUIText.UITEXT_GAME_CONTINUE_GET_TITLE).Context;
			LeftContinueCountTitle.text = GaldeVioDataMgr.Get.FindUIText(eUIText.UITEXT_LEFTCONTINUECOUNT).Context;
			GoldLabel.text = GaldeVioDataMgr.Get.FindUIText(eUIText.UITEXT_SHOW_FINISH_CONTINUE).Context; ;


            LeftContinueCount_Label.text = continueCount.ToString();
			
			
			
			//무한대기능 추가
			if(SetupDataInfo.Get.i_ModeLevel == (int)MODE_LEVEL_TYPE.HELL)
			{
				PostMessage.gameObject.SetActiveRecursively(true);
            	PostMessage.text = GaldeVioDataMgr.Get.FindUIText(eUIText.UITEXT_INFINITY).Context;
			}
			else
			{
				PostMessage.gameObject.SetActiveRecursively(false);
			}

			// Price of one paid continue for the current mode and level, from GetContinuePrice.
			int iContinueCore = GetContinuePrice();
			// Too few cores: BackGroudSprite is shown and the cancel button hidden, and the price
			// label is left untouched.
			if(Global.Player.Core < iContinueCore)
			{
				BackGroudSprite.gameObject.SetActiveRecursively(true);
				CancleButton.gameObject.SetActiveRecursively(false);
			}
			else
			{
				if(false == CancleButton.gameObject.active)
				{
					CancleButton.gameObject.SetActiveRecursively(true);
				}
				BackGroudSprite.gameObject.SetActiveRecursively(false);
				CountLabel.text = iContinueCore.ToString();
				
				//위치 다운
				Vector3 lPostioin = BGSprite.transform.localPosition;
				lPostioin.Set(0.5f, 6.319672f, -2f);
				BGSprite.transform.localPosition = lPostioin;
				
				// Going through Vector2 drops z, so the scale assigned back has z = 0; the free
				// branch does the same.
				Vector2 iSize = BGSprite.transform.localScale;
				iSize.Set(96, 28);
				BGSprite.transform.localScale = iSize;
				
			}
		}
		else //무료 코어
		{
			// Free layout: shows the free comeback count and hides the second rank panel, the
			// price label and BackGroudSprite. It then moves BGSprite to its other position and
			// size.
			HaveCoreTitleLabel.text = Global.GameData.FindUIText(eUIText.UITEXT_GAME_CONTINUE_TITLE).Context;
			
			LeftContinueCountTitle.text = Global.GameData.FindUIText(eUIText.UITEXT_LEFTCONTINUECOUNT).Context;

            LeftContinueCount_Label.text = Global.Player.GameInfo.RemainComebackCount.ToString();
			
			//무한대기능 추가
			if(SetupDataInfo.Get.i_ModeLevel == (int)MODE_LEVEL_TYPE.HELL)
			{
				PostMessage.text = GaldeVioDataMgr.Get.FindUIText(eUIText.UITEXT_INFINITY).Context; ;
			}
			else
			{
				PostMessage.gameObject.SetActiveRecursively(false);
			}
			
			CancleButton.enabled = true;
			RankInfoObj2.SetActiveRecursively(false);
			
			
			CountLabel.gameObject.SetActiveRecursively(false);
			BackGroudSprite.gameObject.SetActiveRecursively(false);
			
			//위치 업
			Vector3 lPostioin = BGSprite.transform.localPosition;
			lPostioin.Set(0.5f, -3, -140f);
			BGSprite.transform.localPosition = lPostioin;

			Vector2 iSize = BGSprite.transform.localScale;
			iSize.Set(105, 30);
			BGSprite.transform.localScale = iSize;
		}
	}
	
	/// <summary>
	/// Handler for choosing to continue. A paid continue needs a centred plane and at least the
	/// price in cores; only then does it lower continueCount and send the relay request. If either
	/// check fails nothing happens and the countdown keeps running. A free continue goes straight
	/// to OnRequestContinue.
	/// </summary>
	public void ContinueTurningPoint()
	{
		if(0 >= Global.Player.GameInfo.RemainComebackCount)
		{
			if(false == SLevelPlaneCheck())
			{
				return;
			}
			int iContinueCore = GetContinuePrice();
			if(Global.Player.Core < iContinueCore)
			{
				return;
			}
			
			--continueCount;
			
			RequestGoldContinue();
		}
		else
		{
			OnRequestContinue();
		}
	}
	
	/// <summary>
	/// Looks up the core price of a paid continue. The level is HellModeCurrentLevel in Hell mode,
	/// and otherwise the current stage from the StageInfoPanel handler, or 0 when either is
	/// missing. The mode then picks Easy_Final_Core, Normal_Final_Core or Hell_Final_Core, so
	/// NORMAL on stage 3 returns FindContinueData(3).Normal_Final_Core. Missing data or any other
	/// mode returns 0.
	/// </summary>
	private int GetContinuePrice()
	{
        int level = 0;
        int iContinueCore = 0;

        if(SetupDataInfo.Get.i_ModeLevel == (int)MODE_LEVEL_TYPE.HELL)
        {
            level = Global.Player.HellModeCurrentLevel;
        }
        else
        {
            
            GameObject StageInfoPanel = Global.Util.GetChild_AtMainGame("StageInfoPanel");
            HUDStageInfoHandler StageInfoHandle = null;
            if(null != StageInfoPanel)
            {
                StageInfoHandle = StageInfoPanel.GetComponent<HUDStageInfoHandler>();
            }
            
            if(null != StageInfoHandle)
            {
                level   = StageInfoHandle.GetCurrentStage();
            }
        }
        
        QDataContinue mContinueData = GaldeVioDataMgr.Get.FindContinueData(level);

        if(null != mContinueData)
		{
			if(SetupDataInfo.Get.i_ModeLevel == (int)MODE_LEVEL_TYPE.EASY)
			{
				iContinueCore = mContinueData.Easy_Final_Core;
			}
			else if(SetupDataInfo.Get.i_ModeLevel == (int)MODE_LEVEL_TYPE.NORMAL)
			{
				iContinueCore = mContinueData.Normal_Final_Core;
			}
			else if(SetupDataInfo.Get.i_ModeLevel == (int)MODE_LEVEL_TYPE.HELL)
			{
				iContinueCore = mContinueData.Hell_Final_Core;
			}
		}
		
		
		return iContinueCore;
	}

	/// <summary>
	/// Deactivates the whole dialog hierarchy and disables its panel; show reverses both.
	/// </summary>
	public void CloseDialog()
	{
		Dialog.gameObject.SetActiveRecursively(false);
		Dialog.enabled = false;
	}
	
	/// <summary>
	/// Reports whether the selector under this object has a centred plane. GetComponentInChildren
	/// skips inactive objects, so an inactive object is switched on for the check, which also runs
	/// its components' OnEnable. It is switched back off on every return path. Recenter runs first
	/// so that centeredObject matches the current scroll position.
	/// </summary>
	public bool SLevelPlaneCheck()
	{
		bool ActivedSelectPlanePanel = transform.gameObject.active;
		if (false == ActivedSelectPlanePanel) 
		{
			transform.gameObject.SetActiveRecursively(true);
		}	
		
		UICenterOnChild centerOnChild = GetComponentInChildren<UICenterOnChild>();
		if (null == centerOnChild) 
		{
			if (false == ActivedSelectPlanePanel)
			{
				transform.gameObject.SetActiveRecursively(false);
			}
			return false; 
		} 
		
		centerOnChild.Recenter();
		
		GameObject centeredObject = centerOnChild.centeredObject;
		if (null == centeredObject) 
		{ 
			if (false == ActivedSelectPlanePanel)
			{
				transform.gameObject.SetActiveRecursively(false);
			}
			return false; 
		}
		
		if (false == ActivedSelectPlanePanel)
		{
			transform.gameObject.SetActiveRecursively(false);
		}
		
		return true;
	}
	
	/// <summary>
	/// Continues with the centred plane. In the paid case an expired timer ends the run instead;
	/// with free comebacks left, an expired timer still tries the centred plane.
	/// </summary>
	public void OnRequestContinue()
	{
		if(0 >= Global.Player.GameInfo.RemainComebackCount)
		{
			if(0 >= currentTimer)
			{
				OnRequestResult();
				return;
			}
		}
				
		GameObject aSoundObject = QSoundMgr.instance.Play("Sound/Sound/Start_Obj", false);
		
		// Returns without continuing if there is no selector or no centred plane, which leaves the
		// dialog open.
		UICenterOnChild centerOnChild = GetComponentInChildren<UICenterOnChild>();
		if (null == centerOnChild) 
		{ 
			return; 
		} 
		
		centerOnChild.Recenter();
		
		GameObject centeredObject = centerOnChild.centeredObject;
		if (null == centeredObject) 
		{ 
			return; 
		}
		
		// Maps the centred grid item to the owned ship. Locked ships and plane types already in
		// LeftPlayerPlanes are rejected without any message.
		MAIN_PLANE_TYPE	planeType	= centeredObject.GetComponent<ContinueGridPlaneItem>().m_MainPlanType;
		QDataPlaneAbility	NextTurningPointPlane = GaldeVioDataMgr.Get.FindPlaneAbilityData(planeType);
		MainShipInfo mainShipInfo = Global.Player.Inventory.FindMainShipByDataId(NextTurningPointPlane.PlaneID);
		if( mainShipInfo.IsLocked )
			return;

		if(Global.Player.GameInfo.LeftPlayerPlanes.Contains(mainShipInfo.FindPlaneAbilityData.PlaneType))
				return;

		// The ship index is set before ContinueSuccessAction fires, so handlers of that action
		// already see the chosen ship.
		Global.Player.GameInfo.CurrentMainShipIndex = mainShipInfo.Idx;
		OnContinueSuccess();
	}
	
	/// <summary>
	/// Ends the run: raises the gold-continue callback if set, sends DestroyPlayer to the object
	/// tagged Player, closes the dialog and sends the finish request 2.5 seconds later.
	/// </summary>
	public void OnRequestResult()
	{
		if (null != Global.Player.GameInfo.RequestGoldContinueAction)
		{
			Global.Player.GameInfo.RequestGoldContinueAction();
		}
		GameObject playerObject = GameObject.FindGameObjectWithTag("Player");
		if (null != playerObject)
		{
			playerObject.SendMessage("DestroyPlayer");
		}
		CloseDialog();
		Invoke("RequestFinish", 2.5f);
	}
	
	/// <summary>
	/// Raises ContinueSuccessAction when set, then closes the dialog.
	/// </summary>
	void OnContinueSuccess()
	{
		if (null != Global.Player.GameInfo.ContinueSuccessAction)
		{
			Global.Player.GameInfo.ContinueSuccessAction();
		}
		
		CloseDialog();
	}
	
	/// <summary>
	/// Runs every frame the component is active, whether or not the dialog is open. The label shows
	/// the timer rounded up, so 9.3 seconds reads 10 and 0.4 reads 1. Because of the clamp, the
	/// rounded value reaches 0 only once the timer is exactly 0, and from then on every frame calls
	/// OnRequestContinue.
	/// </summary>
	void Update () 
	{
		currentTimer	-= Time.smoothDeltaTime;
		
		currentTimer = Mathf.Max(currentTimer, 0);
		
		if(0 == (int)Mathf.Ceil (currentTimer))
		{
			OnRequestContinue();
		}
		else
		{
			RealCountLabel.text		= string.Format("{0}", (int)Mathf.Ceil (currentTimer));
			RealCountLabel.Commit();
			
			ContinueCountAnimation();
		}

	}
	
	/// <summary>
	/// Plays the count sound and pop on each new second, then shrinks the label.
	/// </summary>
	private void ContinueCountAnimation()
	{
		CheckCount();
		
		ChangeScaleCount();
	}
	
	private void SetOriginCountScale()
	{
		oriScale	= RealCountLabel.transform.localScale;
	}
	
	/// <summary>
	/// Next whole second to announce, counting down from 10.
	/// </summary>
	int iOldSepeer = 10;
	/// <summary>
	/// When the rounded timer reaches iOldSepeer, plays Count_n_Obj for that n, aims at n - 1 and
	/// pops the label. For example, at 9.98 seconds the rounded value 10 matches, Count_10_Obj
	/// plays and the target becomes 9, which matches once the timer falls to 9.0.
	/// </summary>
	private void CheckCount()
	{
		if(iOldSepeer == (int)Mathf.Ceil(currentTimer))
		{
			soundPath = string.Format("Sound/Sound/Count_{0}_Obj", iOldSepeer);
			GameObject aSoundObject = QSoundMgr.instance.Play(soundPath, false);
			
			iOldSepeer	= (int)Mathf.Ceil (currentTimer) - 1;
			SetCount();
		}
	}
	
	/// <summary>
	/// Starts a pop: sets the label to twice its original scale and resets the shrink speed.
	/// </summary>
	private void SetCount()
	{
		scaleTime		= 10000;
		RealCountLabel.transform.localScale		= oriScale *2;
		RealCountLabel.Commit();
	}
	
	/// <summary>
	/// While x is at least the original, shrinks x and y by smoothDeltaTime times an accelerating
	/// speed. Right after a pop with smoothDeltaTime 0.02, scaleTime becomes 10030 and each axis
	/// drops by about 200.6 in that frame. Shrinking stops once x falls below oriScale.x, and the
	/// scale does not snap back to it.
	/// </summary>
	private void ChangeScaleCount()
	{
		Vector3 ChanagedScale = RealCountLabel.transform.localScale;
		if(ChanagedScale.x >= oriScale.x)
		{
			scaleTime		+= Time.smoothDeltaTime*1500;
			
			RealCountLabel.transform.localScale = new Vector3(RealCountLabel.transform.localScale.x - (Time.smoothDeltaTime * scaleTime), 
											 		RealCountLabel.transform.localScale.y - (Time.smoothDeltaTime * scaleTime),
											 		RealCountLabel.transform.localScale.z);
			
			RealCountLabel.Commit();
		}
	}

	/// <summary>
	/// Builds the paid-continue request from the access token, user id, mode and a freshly computed
	/// price, and hands it to QUseNetworkHelper; the reply is not handled here.
	/// </summary>
	public void RequestGoldContinue () 
	{	

		REQ_RELAYGAME mRequest = new REQ_RELAYGAME();
		mRequest.accesstoken		= Global.Account.AccessToken;
		mRequest.Core				= GetContinuePrice();
		mRequest.userid				= Global.Player.UserID;
		mRequest.mode				= SetupDataInfo.Get.i_ModeLevel;

		QUseNetworkHelper.Get.SendGoldContinue(mRequest);	
	}
	
	/// <summary>
	/// The Hell and Easy finishes use OnResFinshModeSuccess, which may return to the lobby, while
	/// RequestFinish uses OnResFinshSuccess, which shows the game-over text. Each shows the
	/// REQ_FINISH wait indicator, which both success handlers and OnResFinishFailed hide.
	/// </summary>
	public void RequestHellModeFinish()
	{
		REQ_FINISH_V31 mRequest = Global.Player.GameInfo.MakeFinishWarpRequest();
			

		WaitNetworkMgr.Ins.Show ("REQ_FINISH");
		NetPlayManager.Instance.RequestFinishWarp(mRequest, OnResFinshModeSuccess, OnResFinishFailed);
	}
	
	public void RequestEasyModeFinish()
	{
		REQ_FINISH_V31 mRequest = Global.Player.GameInfo.MakeFinishWarpRequest();
			

		WaitNetworkMgr.Ins.Show ("REQ_FINISH");
		NetPlayManager.Instance.RequestFinishWarp(mRequest, OnResFinshModeSuccess, OnResFinishFailed);
	}
	
	/// <summary>
	/// Finish request for Normal mode and for the end-of-run paths reached through Invoke.
	/// </summary>
	void RequestFinish()
	{
		REQ_FINISH_V31 mRequest = Global.Player.GameInfo.MakeFinishWarpRequest();
		
		WaitNetworkMgr.Ins.Show ("REQ_FINISH");
		NetPlayManager.Instance.RequestFinishWarp(mRequest, OnResFinshSuccess, OnResFinishFailed);
	}
	
	/// <summary>
	/// Message-box callback for server code 99: ignores its argument, resets login state and loads
	/// LoginScene.
	/// </summary>
	void res_error_serverfixing(bool b)
	{
		QUseNetworkHelper.Get.InitLoginScene();
		Application.LoadLevel("LoginScene");
	}
	
	/// <summary>
	/// Hides the wait indicator and forwards the failure, then picks a message by server code. Code
	/// 99 leads to the login scene, 102 resets the running-time clock and shows the long-play
	/// notice, and any other code asks whether to retry.
	/// </summary>
	void	OnResFinishFailed(string code, string error)
	{
		WaitNetworkMgr.Ins.Hide ("REQ_FINISH");
		QFinishPacketUtil.Instance.OnResFinishFailed(code, error);
		
		if(code == "99")
		{
			CommonMessageBox.Instance.SendMsg(error, CommonMessageBox.MessageType.OK_MODE, res_error_serverfixing);
		}
		else if(code == "102")
		{
			Global.ClientRunningTime.Reset();
			CommonMessageBox.Instance.SendMsg(eMessage.MSG_LongTimeGamePlayOverText, CommonMessageBox.MessageType.OK_MODE, Global.ClientRunningTime.OnMsgRev);
		}
		else
		{
			CommonMessageBox.Instance.SendMsg(eMessage.MSG_ResultSyncFailed, CommonMessageBox.MessageType.CANCLE_MODE, OnMsgBoxRes);
		}


	}

	/// <summary>
	/// Answer to the retry box. OK resends the finish request that matches the mode, with unknown
	/// modes treated as Normal. Cancel sets the lobby panel to MODE_STORE and loads
	/// RenewalLobbyScene.
	/// </summary>
	void OnMsgBoxRes(bool ok)
	{
		if(ok)
		{
			switch((MODE_LEVEL_TYPE)SetupDataInfo.Get.i_ModeLevel)
			{
			case MODE_LEVEL_TYPE.EASY:
				RequestEasyModeFinish();
				break;
			case MODE_LEVEL_TYPE.HELL:
				RequestHellModeFinish();
				break;
			case MODE_LEVEL_TYPE.NORMAL:
			default:
				RequestFinish();
				break;
			}
		}
		else
		{
			GameObject loadingViewObj = GameObject.Find("UILoadingView");
			UILoadingView uiLoadingView = (null != loadingViewObj) ? loadingViewObj.GetComponent<UILoadingView>() : null;
			Global.LobbyPanelType = TopMenuEvent.TopMenuPanelType.MODE_STORE;
			if(null != uiLoadingView)
			{
				uiLoadingView.LoadingPop("RenewalLobbyScene");
			}
			else
			{
				Application.LoadLevel("RenewalLobbyScene");
			}
		}
	}
	
	/// <summary>
	/// True only while the all-clear panel's handler is playing its stage-clear effect and the mode
	/// is Easy or Hell.
	/// </summary>
	bool CheckModeClear()
	{
		GameObject EndingLoadingPanel = Global.Util.GetChild_AtMainGame("IngameAllClearPanel");
		AllClearHandler mAllClearHandler = EndingLoadingPanel.GetComponent<AllClearHandler>();
		if(null != mAllClearHandler)
		{
			if(mAllClearHandler.playingStageClearEffct)
			{
				if( SetupDataInfo.Get.i_ModeLevel == (int)MODE_LEVEL_TYPE.EASY || 
		        	SetupDataInfo.Get.i_ModeLevel == (int)MODE_LEVEL_TYPE.HELL )
				{
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Applies a finish result for the Easy and Hell paths. Friend results are applied and ranks
	/// sorted before the old-rank message, and only then are the player's own results applied and
	/// sorted for the new-rank message. The two messages therefore see the ranking before and after
	/// this run. The lobby loads only when CheckModeClear is true.
	/// </summary>
	void OnResFinshModeSuccess(RES_FINISHWARP res_finish)
	{
		Global.Player.IsHellStageClear = false;
		
		QFinishPacketUtil.Instance.ClearInfo();
		WaitNetworkMgr.Ins.Hide ("REQ_FINISH");
		QUseNetworkHelper.Get.OnResFinishApplyFriend(res_finish);
		RankScoreMgr.Instance.SortByThisweek();
		if (null != RankInfoObj1)
		{
			RankInfoObj1.SendMessage("UpdateMyOldRankInfo");
		}
		QUseNetworkHelper.Get.OnResFinishApplyMine(res_finish);
		RankScoreMgr.Instance.SortByThisweek();
		if (null != RankInfoObj1)
		{
			RankInfoObj1.SendMessage("UpdateMyNewRankInfo");
		}
		Global.Player.IsCrossMarketingPlay = true;

		
		if( CheckModeClear() )
		{
			GameObject loadingViewObj = GameObject.Find("UILoadingView");
			UILoadingView uiLoadingView = (null != loadingViewObj) ? loadingViewObj.GetComponent<UILoadingView>() : null;
			if(null != uiLoadingView)
			{
				uiLoadingView.LoadingPop("RenewalLobbyScene");
			}
			else
			{
				Application.LoadLevelAsync("RenewalLobbyScene");
			}
		}
	}
	
	/// <summary>
	/// Same result handling as OnResFinshModeSuccess, but instead of leaving the scene it sends
	/// ShowGameOverText. It also hides the count label and sprite under each ItemGrid child named
	/// Checkbox1 up to CheckboxN, where N is ItemGrid's child count.
	/// </summary>
	void OnResFinshSuccess(RES_FINISHWARP res_finish)
	{
		Global.Player.IsHellStageClear = false;
		
		QFinishPacketUtil.Instance.ClearInfo();
		WaitNetworkMgr.Ins.Hide ("REQ_FINISH");
		QUseNetworkHelper.Get.OnResFinishApplyFriend(res_finish);
		RankScoreMgr.Instance.SortByThisweek();
		if (null != RankInfoObj1)
		{
			RankInfoObj1.SendMessage("UpdateMyOldRankInfo");
		}
		QUseNetworkHelper.Get.OnResFinishApplyMine(res_finish);
		RankScoreMgr.Instance.SortByThisweek();
		if (null != RankInfoObj1)
		{
			RankInfoObj1.SendMessage("UpdateMyNewRankInfo");
		}
		
		Global.Player.IsCrossMarketingPlay = true;
		
		if(null != ResultMessageObj)
		{
			ResultMessageObj.SendMessage("ShowGameOverText");
			GameObject	itemGrid	= Global.Util.GetChild(ResultMessageObj, "ItemGrid");
			if(null != itemGrid)
			{
				for(int i = 0; i < itemGrid.transform.GetChildCount(); ++ i)
				{
					GameObject	checkboxObid	= Global.Util.GetChild(itemGrid, "Checkbox" + (i + 1).ToString());
					
					if(null != checkboxObid)
					{
						GameObject		label		= Global.Util.GetChild(checkboxObid, "ItemCountLabel");
						if(null != label)
						{
							label.SetActiveRecursively(false);
						}
						GameObject		sprite		= Global.Util.GetChild(checkboxObid, "ItemCountSprite");
						if(null != sprite)
						{
							sprite.SetActiveRecursively(false);
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Prepares continues for the run, and each call adds ShowDialog to ContinueAction again, so a
	/// second call makes it run twice per event. Hell reads both counts at HellModeCurrentLevel.
	/// Easy and Normal read continueCount one level above the current stage and MaxComebackCount at
	/// the stage itself, so Normal on stage 2 gives FindContinueData(3).Normal_Final and
	/// FindContinueData(2).Normal. Other modes leave both values unchanged.
	/// </summary>
	public void ContinueDataInit()
	{
		Global.Player.GameInfo.ContinueAction		+= ShowDialog;
		
		int level = 0;
		
        switch((MODE_LEVEL_TYPE)SetupDataInfo.Get.i_ModeLevel)
        {
            case MODE_LEVEL_TYPE.HELL:
            {
                level   = Global.Player.HellModeCurrentLevel;
                
				continueCount			= GaldeVioDataMgr.Get.FindContinueData(level).Hell_Final;
				Global.Player.GameInfo.MaxComebackCount = GaldeVioDataMgr.Get.FindContinueData(level).Hell;
            }
            break;
            case MODE_LEVEL_TYPE.EASY:
            {
                GameObject StageInfoPanel = Global.Util.GetChild_AtMainGame("StageInfoPanel");
                HUDStageInfoHandler StageInfoHandle = null;
                if(null != StageInfoPanel)
                {
                    StageInfoHandle = StageInfoPanel.GetComponent<HUDStageInfoHandler>();
                }
                
                if(null != StageInfoHandle)
                {
                    level   = StageInfoHandle.GetCurrentStage();
                }
                
                continueCount			= GaldeVioDataMgr.Get.FindContinueData(level + 1).Easy_Final;
				Global.Player.GameInfo.MaxComebackCount = GaldeVioDataMgr.Get.FindContinueData(level).Easy;
            }
            break;
            case MODE_LEVEL_TYPE.NORMAL:
            {
                GameObject StageInfoPanel = Global.Util.GetChild_AtMainGame("StageInfoPanel");
                HUDStageInfoHandler StageInfoHandle = null;
                if(null != StageInfoPanel)
                {
                    StageInfoHandle = StageInfoPanel.GetComponent<HUDStageInfoHandler>();
                }
                
                if(null != StageInfoHandle)
                {
                    level   = StageInfoHandle.GetCurrentStage();
                }
                
                continueCount			= GaldeVioDataMgr.Get.FindContinueData(level + 1).Normal_Final;
				Global.Player.GameInfo.MaxComebackCount = GaldeVioDataMgr.Get.FindContinueData(level).Normal;
            }
            break;
        }
	}	
	
	
}
