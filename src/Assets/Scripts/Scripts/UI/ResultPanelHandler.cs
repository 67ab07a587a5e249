/*
 * Runs the end-of-game result flow. ShowGameOverText shows the game-over text and schedules the
 * follow-ups: WarpRefreshPop after 1 second when isWarpRefresh is set, and the package item popup,
 * parts panel and ResultWindowPop at 3.5 seconds. ResultWindowPop fills the score rows from
 * Global.Player.GameInfo.LastResult and the UI text table, then enables the buttons. The buttons
 * lead either to the lobby or to a restart through SendStartPacket, whose callbacks hand off to
 * QUseNetworkHelper and re-enable the buttons on failure.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ResultPanelHandler : MonoBehaviour
{
	public UILabel titleLabel;
	public UILabel fullComboLabel;
	public UILabel extraHitLabel;
	public UILabel bodyBreakLabel;
	public UILabel skillLabel;
	public UILabel actionReleaseLabel;
	public UILabel baseScoreLabel;
	public tk2dTextMesh scoreText;
	public UILabel comboScoreLabel;
	public UILabel bossKillScoreLabel;
	public UILabel killScoreLabel;
	public tk2dTextMesh warpScoreText;
	public UILabel totalScoreLabel;
	public UILabel pureScoreLabel;
	public UILabel rankEffectLabel;
	public UISprite rankEffectSprite;
	public UISprite pureScoreSprite;
	public UILabel coreLabel;
	public UISlicedSprite coreSprite;
	public UILabel fireLabel;
	public UISlicedSprite fireSprite;
	public UILabel ticketLabel;
	public UIButton lobbyButton;
	public UIButton rankButton;
	public UIButton restartButton;
	public UILabel lobbyLabel;
	public UILabel rankLabel;
	public UILabel restartLabel;
	public GameObject gameOverObj;
	public GameObject gameOverTextObj;
	public GameObject warpRefreshPanel;
	public GameObject partsPanel;
	public UILabel warpEnterLabel;
	public UILabel warpScoreTitleLabel;
	public UILabel keepRewardLabel;
	public UILabel bossAppearLabel;
	public UILabel keepRewardTitleLabel;
	public UILabel warpScoreLabel;
	public UILabel keptTotalTitleLabel;
	public bool isWarpRefresh;
	public GameObject ResetButtonPanel;
	public GameObject StageInfoPanel;
	public GameObject BoosterButtonPanel;
	public bool m_bNewRecord;

	// Use this for initialization
	void Start () {
		isWarpRefresh = false;
		gameOverTextObj.SetActiveRecursively(true);
		gameOverTextObj.SetActiveRecursively(false);
		// Hides every child while this object stays active; ResultWindowPop later re-enables them
		// all recursively.
		gameObject.SetActiveRecursively(false);
		gameObject.active = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// The restart button follows isEnable only while at least one ticket is left; with zero
	/// tickets it is forced off even when isEnable is true.
	/// </summary>
	public void ResultButtonEnable(bool isEnable)
	{
		lobbyButton.isEnabled = isEnable;
		rankButton.isEnabled = isEnable;
		if(Global.Player.GameTicket.TickCount > 0)
		{
			restartButton.isEnabled = isEnable;
		}
		else
		{
			restartButton.isEnabled = false;
		}
	}

	/// <summary>
	/// Refreshes each ItemShopBtn directly under the main game's ItemGrid; children without one are
	/// skipped.
	/// </summary>
	private void UpdateInGameItemSlot()
	{
		GameObject InGameItemPanel_obj = Global.Util.GetChild_AtMainGame("ItemGrid");
		for (int i = 0; i < InGameItemPanel_obj.transform.childCount; i++)
		{
			Transform trans = InGameItemPanel_obj.transform.GetChild(i);
			if (null == trans)
				continue;
			ItemShopBtn ItemShop_Script = trans.GetComponent<ItemShopBtn>();
			if (null == ItemShop_Script)
				continue;
			ItemShop_Script.UpdateItemSlot();
		}
	}

	public void ShowGameOverText()
	{
		UpdateInGameItemSlot();

		gameOverObj.SetActiveRecursively(true);
		gameOverTextObj.SetActiveRecursively(true);
		// Reaches this object and all its children, so components such as UICombackBehavior
		// restart; DontRequireReceiver lets objects without a StartAnimation method be passed over
		// without an error.
		BroadcastMessage("StartAnimation", SendMessageOptions.DontRequireReceiver);

		GameObject pObj = QSoundMgr.instance.Play("Sound/Sound/GameOver_Obj", false);
		
		// The warp panel therefore shows from 1 to 3.5 seconds, when ResultWindowPop hides it
		// again.
		if (isWarpRefresh)
			Invoke("WarpRefreshPop", 1.0f);

		if (true == IsPackageItem())
			Invoke("PackageItemPop", 3.5f);

		//파츠 - 남은 파츠가 있는가?
		Dictionary<string, int> pTakePartsList = Global.Player.GameInfo.GetTakePartsList();
		
		// ResultWindowPop, also due at 3.5 seconds, keeps partsPanel open only while this list is
		// non-empty.
		if (pTakePartsList.Count > 0)
			Invoke("GetPartsPanelPop", 3.5f);

		Invoke("ResultWindowPop", 3.5f);
	}

	public void GetPartsPanelPop()
	{
		//생존중 획득한 파츠 리스트를 인벤에 저장.
		Dictionary<string, int> pTakePartsList = Global.Player.GameInfo.GetTakePartsList();
		// Keys are parsed with int.Parse and values are counts, so each entry adds that many of
		// one part, and the list is sorted once afterwards.
		foreach( KeyValuePair<string, int> elem in pTakePartsList)
		{
			Global.Player.Inventory.AddParts(int.Parse(elem.Key), (int)elem.Value);
		}
		Global.Player.Inventory.SortPartsList();

		GetPartsPanelHandler getPartsPanel = partsPanel.GetComponent<GetPartsPanelHandler>();
		getPartsPanel.ShowGetPartsList();

		partsPanel.SetActiveRecursively(true);
	}

	void ShowResultClick()
	{
		// With i_ModeLevel 2, a level update or stage clear hands over to
		// ContinueGameDialog.RequestHellModeFinish and leaves partsPanel as it is; otherwise the
		// parts panel is closed and its items removed, just as in the other modes.
		if(SetupDataInfo.Get.i_ModeLevel == 2)
		{
			if(Global.Player.GameInfo.IsHellModeLevelUpdate == true || Global.Player.IsHellStageClear == true)
			{
				GameObject continuePanel_obj = Global.Util.GetChild_AtMainGame("ContinuePanel");
				if(null != continuePanel_obj)
				{
					ContinueGameDialog dialog = continuePanel_obj.GetComponent<ContinueGameDialog>();
					if(null != dialog)
					{
						dialog.RequestHellModeFinish();
					}
				}


				return;
			}
			else
			{
				//헬모드일때는 바로 클리어

				partsPanel.SetActiveRecursively(false);
				GetPartsPanelHandler getPartsPanel = partsPanel.GetComponent<GetPartsPanelHandler>();
				getPartsPanel.RemovePartsItems();

				return;
			}
		}

		partsPanel.SetActiveRecursively(false);
		GetPartsPanelHandler getPartsPanel2 = partsPanel.GetComponent<GetPartsPanelHandler>();
		getPartsPanel2.RemovePartsItems();
	}


public void WarpRefreshPop()
	{
		// 타이틀
		SetUITextMsg(eUIText.WARP_ENTER, warpEnterLabel); // "웜홀에 진입했습니다!"
		SetUITextMsg(eUIText.WARP_BREAK_SCORE, warpScoreTitleLabel); // "웜홀 돌파 점수!"
		SetUITextMsg(eUIText.WARP_KEEP_REWARD, keepRewardTitleLabel); // "유지 보상!"
		SetUITextMsg(eUIText.WARP_KEEP_TOTAL, keptTotalTitleLabel); // "유지된 총 점수!"
		
		// 웜홀 돌파 점수
		warpScoreLabel.text = string.Format("{0}", Global.Util.AddComaString(Global.Player.GameInfo.LastResult.WarpScore));
		
		// 유지 보상
		keepRewardLabel.text = string.Format("{0}",  Global.Util.AddComaString(Global.Player.m_BestWarpInfo.goldSafeInt.GetSafty()));
		
		// The boss appear row is looked up by the best warp info's useCoupon value; when there is
		// no row, iCount stays 0.
		QDataBossApper pData = Global.GameData.FindBossAppearData(Global.Player.m_BestWarpInfo.useCoupon.GetSafty());
		
		int iCount = 0;

		if(pData != null)
		{
			int WarpStage = pData.Stage;
			iCount = SpawnEnemyMgr.Instance._YSpawnStageLeveling.GetUpdateWarpStage(WarpStage);
		}

		QDataUIText pUIText = GaldeVioDataMgr.Get.FindUIText(eUIText.WARP_BOSS_APPEAR); // "{0}들이 출몰합니다"
		if(pUIText == null)
		{
			bossAppearLabel.text = string.Format("");
		}
		else
		{
			// iCount fills the {0} slot of the text; a missing text entry leaves the label empty.
			bossAppearLabel.text = string.Format(pUIText.Context, iCount);
		}
		
		warpRefreshPanel.SetActiveRecursively(true);
		
		// Cleared so the next ShowGameOverText does not pop this panel unless isWarpRefresh is set
		// again.
		isWarpRefresh = false;
	}

	private bool IsPackageItem()
	{
		// True only for a non-null list holding at least one condition.
		if(null == Global.Player.listPackageItemCondition)
			return false;
		
		if (Global.Player.listPackageItemCondition.Count > 0)
			return true;

		return false;
	}

	private void PackageItemPop()
	{
		string location = "Prefabs/UI/PackageItem/PackageItemPopupPrefab";
		GameObject uiInstance = (GameObject)Instantiate(Resources.Load(location, typeof(GameObject)));

		
		if(null == uiInstance)
			return;
		

		GameObject ParentObj = GameObject.FindWithTag("CommonPanel");
		if( ParentObj == null)
			return;

		// The popup is parented under the object tagged CommonPanel and placed at its center at
		// local z -550, with identity rotation and unit scale.
		uiInstance.transform.parent = ParentObj.transform;
		uiInstance.transform.localPosition = new Vector3(0f,0f,-550f);
		uiInstance.transform.localRotation = Quaternion.identity;
		uiInstance.transform.localScale = new Vector3(1f, 1f, 1f);
	}

	public void ResultWindowPop()
	{
		// Labels are filled before the panel is shown; then the warp panel and game-over text that
		// ShowGameOverText opened are hidden.
		SetLabelData();
		
		gameObject.SetActiveRecursively(true);
		
		warpRefreshPanel.SetActiveRecursively(false);
		gameOverTextObj.SetActiveRecursively(false);
		
		// 파츠가 없으면 Parts Panel도 닫아줌.
		Dictionary<string, int> pTakePartsList = Global.Player.GameInfo.GetTakePartsList();
		if(pTakePartsList.Count <= 0)
		{
			partsPanel.SetActiveRecursively(false);
		}
		
		// 버튼 활성화 .
		ResultButtonEnable(true);
		
		// 하이스코어 팝업 추가.
		if(SetupDataInfo.Get.i_ModeLevel != 0)
		{
			// The high score popup opens only when i_ModeLevel is not 0 and CheckHighScore returns
			// true.
			HighScoreHandler highScorePopup = GameObject.Find("IngameHighScorePanel").GetComponent<HighScoreHandler>();
			if(null != highScorePopup && true == highScorePopup.CheckHighScore())
			{
				highScorePopup.HighScoreWindowPop();
			}
		}
		
	}


	private void SetUITextMsg(eUIText msg, UILabel label)
	{
		// A missing UI text entry blanks the label; found text goes through string.Format with no
		// arguments.
		QDataUIText pUIText = GaldeVioDataMgr.Get.FindUIText(msg);
		if(pUIText == null)
		{
			label.text = string.Format("");
		}
		else
		{
			label.text = string.Format(pUIText.Context);
		}
	}

	private string FindUIText(eUIText uiTextID)
	{
		// Reads Global.GameData, not GaldeVioDataMgr.Get as SetUITextMsg does, and returns null
		// for a missing entry. Callers pass the result to string.Format, which throws
		// ArgumentNullException on a null format, so each format ID used here must exist.
		var uiText = Global.GameData.FindUIText(uiTextID);
		if(uiText != null)
		{
			return uiText.Context;
		}
		return null;
	}
	
	
	private void SetLabelData()
	{
		SetUITextMsg(eUIText.RESULT_TITLE, titleLabel); // "도약모드 결과"
		SetUITextMsg(eUIText.RESULT_FULL_COMBO, fullComboLabel); // "풀콤보"
		SetUITextMsg(eUIText.RESULT_EXTRA_HIT, extraHitLabel); // "추가 타격"
		SetUITextMsg(eUIText.RESULT_BODY_BREAK, bodyBreakLabel); // "본체 격파"
		SetUITextMsg(eUIText.RESULT_SKILL, skillLabel); // "스킬 발동"
		SetUITextMsg(eUIText.RESULT_ACTION_RELEASE, actionReleaseLabel); // "액션 해제"
		SetUITextMsg(eUIText.RESULT_BASE_SCORE, baseScoreLabel); // "기본 Score"
		
		// Each row first gets its caption from the table, and that caption then becomes the {0}
		// argument of the count or value format.
		fullComboLabel.text = string.Format(FindUIText(eUIText.RESULT_COUNT_FORMAT), fullComboLabel.text);
		extraHitLabel.text = string.Format(FindUIText(eUIText.RESULT_VALUE_FORMAT), extraHitLabel.text);
		bodyBreakLabel.text = string.Format(FindUIText(eUIText.RESULT_VALUE_FORMAT), bodyBreakLabel.text);
		skillLabel.text = string.Format(FindUIText(eUIText.RESULT_VALUE_FORMAT), skillLabel.text);
		actionReleaseLabel.text = string.Format(FindUIText(eUIText.RESULT_VALUE_FORMAT), actionReleaseLabel.text);
		baseScoreLabel.text = string.Format(FindUIText(eUIText.RESULT_VALUE_FORMAT), baseScoreLabel.text);
		
		scoreText.text = string.Format("{0}", Global.Util.AddComaString(Global.Player.RecentScore));
		scoreText.Commit();
		
		comboScoreLabel.text = string.Format(FindUIText(eUIText.RESULT_VALUE_FORMAT), Global.Util.AddComaString(Global.Player.GameInfo.LastResult.ComboScore));
		// Boss kills count 5000 each and kills 100 each: 3 boss kills and 42 kills show 15000 and
		// 4200 before AddComaString.
		bossKillScoreLabel.text = string.Format(FindUIText(eUIText.RESULT_VALUE_FORMAT), Global.Util.AddComaString(Global.Player.GameInfo.BossKill * 5000));
		
		killScoreLabel.text = string.Format(FindUIText(eUIText.RESULT_VALUE_FORMAT), Global.Util.AddComaString(Global.Player.GameInfo.Kill * 100));
		baseScoreLabel.text = string.Format(FindUIText(eUIText.RESULT_VALUE_FORMAT), baseScoreLabel.text);
		
		warpScoreText.text = string.Format("{0}", Global.Util.AddComaString(Global.Player.GameInfo.LastResult.WarpScore));
		warpScoreText.Commit();
		
		totalScoreLabel.text = string.Format("{0}",  Global.Util.AddComaString(Global.Player.GameInfo.LastResult.TotalClientScore));
		
		long ResultRankEffect = Global.Player.GameInfo.LastResult.RankScore;
		rankEffectLabel.text = string.Format(FindUIText(eUIText.RESULT_COUNT_FORMAT), "+" + Global.Util.AddComaString(ResultRankEffect));
		// A rank effect of zero or less hides both its label and its sprite.
		if(ResultRankEffect <= 0)
		{
			rankEffectLabel.enabled = false;
			rankEffectSprite.enabled = false;
		}
		
		
		// 순수 점수
		long totalScore = Global.Player.GameInfo.LastResult.TotalClientScore - Global.Player.GameInfo.LastResult.BonusScore - (int)Global.Player.GameInfo.FireCount;
		// Pure score is the total minus the bonus minus the truncated fire count: a total of
		// 120000, a bonus of 20000 and a FireCount of 350.7 give 120000 - 20000 - 350 = 99650.
		pureScoreLabel.text = string.Format(FindUIText(eUIText.RESULT_SCORE_FORMAT), "+" + Global.Util.AddComaString(totalScore));
		if(totalScore <= 0)
		{
			pureScoreLabel.enabled = false;
			pureScoreSprite.enabled = false;
		}
		
		long CoreCount = Global.Player.GameInfo.BaseCore;	// 정산되는 코어 (변조되면 0)
		coreLabel.text = string.Format(FindUIText(eUIText.RESULT_COUNT_FORMAT), "+" + Global.Util.AddComaString(CoreCount));
		
		// 스테이지가 진행이 되었다는 것은 보상이 발생하였다는 것.
		bool isProgStage = (SpawnEnemyMgr.Instance._YSpawnStageLeveling.GetAllClearStageIndex() > 1) ? true : false;
		
		// 코어 없으면 anchor를 off 시킴.
		if(CoreCount <= 0 && false == isProgStage)
		{
			// Reached only when CoreCount is zero or less and GetAllClearStageIndex() is 1 or
			// less; when the index is above 1, the core row stays visible even at +0.
			coreLabel.enabled = false;
			coreSprite.enabled = false;
		}
		
		float FireCount = Global.Player.GameInfo.FireCount;
		// The (int) cast drops the fraction, so a FireCount of 12.9 shows +12; this row hides
		// under the same rule as the core row.
		fireLabel.text = string.Format(FindUIText(eUIText.RESULT_SCORE_FORMAT), "+" + Global.Util.AddComaString((int)FireCount));
		if(FireCount <= 0 && false == isProgStage)
		{
			fireLabel.enabled = false;
			fireSprite.enabled = false;
		}
		
		// 재게임 입장권
		ticketLabel.text = string.Format(FindUIText(eUIText.RESULT_TICKET_FORMAT), Global.Player.GameTicket.TickCount);
		
		// 홈 로비
		SetUITextMsg(eUIText.RESULT_HOME_LOBBY, lobbyLabel);
		// 랭킹 리스트
		SetUITextMsg(eUIText.RESULT_RANK_LIST, rankLabel);
		// 재게임
		SetUITextMsg(eUIText.RESULT_REGAME, restartLabel);
	}

	public void UpdateStarCount()
	{
		// Only turns the restart button on; with zero tickets its state is left as it was.
		ticketLabel.text = string.Format(FindUIText(eUIText.RESULT_TICKET_FORMAT), Global.Player.GameTicket.TickCount);
		if(Global.Player.GameTicket.TickCount > 0)
		{
			restartButton.isEnabled = true;
		}
	}

	void OnRank()
	{
		// The result buttons are disabled first, so they stay off for the rest of the lobby
		// transition.
		ResultButtonEnable(false);

		// Selects the ranking panel for the lobby; OnReady differs only in choosing MODE_HANGER.
		Global.LobbyPanelType = TopMenuEvent.TopMenuPanelType.MODE_RANKING;
		KakaoManager.Instance.ReflashFriendList();

		GameObject loadingViewObj = GameObject.Find("UILoadingView");
		UILoadingView loadingPanel = (null != loadingViewObj) ? loadingViewObj.GetComponent<UILoadingView>() : null;
		// With a UILoadingView, the lobby loads through it, and a group info request is sent when
		// GroupID is set; without one, the scene loads directly and no request is sent.
		if(null != loadingPanel)
		{
			loadingPanel.LoadingPop("RenewalLobbyScene");
			
			if(null != Global.Player.GroupID)
			{
				
				REQ_GROUP_INFO req_groupInfo = new REQ_GROUP_INFO();
				req_groupInfo.accesstoken = Global.Account.AccessToken;
				req_groupInfo.userid = Global.Player.UserID;

				QUseNetworkHelper.Get.SendGroupInfo_Game(req_groupInfo);
			}
		}
		else
		{
			Application.LoadLevel("RenewalLobbyScene");
		}
	}
	
	void OnReady()
	{
		ResultButtonEnable(false);

		Global.LobbyPanelType = TopMenuEvent.TopMenuPanelType.MODE_HANGER;

		KakaoManager.Instance.ReflashFriendList();
		
		GameObject loadingViewObj = GameObject.Find("UILoadingView");
		UILoadingView loadingPanel = (null != loadingViewObj) ? loadingViewObj.GetComponent<UILoadingView>() : null;
		if(null != loadingPanel)
		{
			loadingPanel.LoadingPop("RenewalLobbyScene");
			
			if(null != Global.Player.GroupID)
			{
				
				REQ_GROUP_INFO req_groupInfo = new REQ_GROUP_INFO();
				req_groupInfo.accesstoken = Global.Account.AccessToken;
				req_groupInfo.userid = Global.Player.UserID;
				
				QUseNetworkHelper.Get.SendGroupInfo_Game(req_groupInfo);
			}
		}
		else
		{
			Application.LoadLevel("RenewalLobbyScene");
		}
	}

	void OnReStart()
	{
		// Ignores the press while the button is off, for example when no tickets are left.
		if(restartButton.isEnabled == false)
			return;

		ResultButtonEnable(false);

		//start 패킷을 보내야 한다. 
		if (Global.Player.m_BestWarpInfo.goldSafeInt.GetSafty() == 0 || Global.Player.GameTicket.TickCount == 1)
		{
			// A best-warp gold value of zero or exactly one ticket left starts a plain game at
			// once; otherwise InGameWarpModePanel replaces this panel, with a plain start as the
			// fallback if that panel is missing.
			SendStartPacket(false);
		}
		else
		{
			GameObject warpPanel = Global.Util.GetChild_AtMainGame("InGameWarpModePanel");
			if(null == warpPanel)
			{
				SendStartPacket(false);
			}
			else
			{
				NGUITools.SetActive(this.gameObject, false);
				NGUITools.SetActive(warpPanel, true);
			}
		}
	}

	public void SendStartPacket(bool warpmode)
	{
		REQ_START_V31 pStartPacket = new REQ_START_V31();
		
		pStartPacket.accesstoken	= Global.Account.AccessToken;
		pStartPacket.userid 		= Global.Player.UserID;
		pStartPacket.main 			= Global.Player.mainShipInfo.Idx;
		// Stays 0 unless a sub ship exists and is unlocked.
		pStartPacket.sub 			= 0;
		int iWarpValue = 0;

		if(true == warpmode)
		{
			int nBestWarpStage = 0;
			// Warp mode sends warp 1 with the stage from GetBestWarpStage; otherwise warp stays 0
			// and warpstage is not set.
			iWarpValue = 1;
			nBestWarpStage = Global.Util.GetBestWarpStage();
			pStartPacket.warpstage = nBestWarpStage;
			Debug.Log("WarpStage : " + pStartPacket.warpstage);
		}
		pStartPacket.warp = iWarpValue;
		pStartPacket.mode 			= SetupDataInfo.Get.i_ModeLevel;

		// modelevel is filled only for i_ModeLevel 2.
		if( pStartPacket.mode == 2)
		{
			pStartPacket.modelevel		= Global.Player.HellModeCurrentLevel;
		}
		
		if(null != Global.Player.subShipInfo)
		{
			if (!Global.Player.subShipInfo.IsLocked)
			{
				pStartPacket.sub = Global.Player.subShipInfo.Idx;
			}
		}
		
		// The wait indicator is shown before the request; warpmode chooses the success callback,
		// and both callbacks lead to QUseNetworkHelper.
		WaitNetworkMgr.Ins.Show("REQ_START", false);

		if(true == warpmode)
			NetPlayManager.Instance.RequestStart (pStartPacket, restart_warp_success, restart_fail);
		else
			NetPlayManager.Instance.RequestStart (pStartPacket, restart_success, restart_fail);
	}

	private void restart_warp_success(RES_START res_start)
	{
		QUseNetworkHelper.Get.res_warp_check_success(res_start);
	}

	private void restart_success(RES_START res_start)
	{
		QUseNetworkHelper.Get.res_start_success(res_start);
	}

	private void restart_fail(string code, string errormsg)
	{
		// Undoes OnReStart: the result buttons come back, the first InGameEventHandler child of
		// the warp panel gets its buttons re-enabled, the warp panel is hidden, and only then does
		// QUseNetworkHelper.res_fail handle the error.
		ResultButtonEnable(true);
		
		GameObject warpPanel = Global.Util.GetChild_AtMainGame("InGameWarpModePanel");
		if(null != warpPanel)
		{
			for (int i = 0; i < warpPanel.transform.GetChildCount(); i++)
			{
				Transform target = warpPanel.transform.GetChild(i);
				if (target)
				{
					InGameEventHandler handler = target.gameObject.GetComponent<InGameEventHandler>();
					if (null != handler)
					{
						handler.SetButtonEnabled(true);
						break;
					}
				}
			}
			
			NGUITools.SetActive(warpPanel, false);
		}
		
		QUseNetworkHelper.Get.res_fail (code, errormsg);
		
	}
}
