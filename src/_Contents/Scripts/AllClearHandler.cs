using UnityEngine;

/// <summary>
/// Runs the clear dialogs after an area's last boss falls. Easy shows the clear panel, then the
/// exit panel. Hell shows the clear panel, then the next-level panel or the parts list. Normal and
/// other modes show the clear panel, then the next-stage panel, then switch to stream mode.
/// </summary>
public class AllClearHandler : MonoBehaviour 
{
	public GameObject		pnlStageClear;
	public GameObject		pnlNextStage;
	public GameObject		pnlEasyModeClear;
	public GameObject		pnlEasyModeExit;
	public GameObject		pnlHellStageClear;
	public GameObject		pnlHellNextStage;

	public bool				playingStageClearEffct = false;		//특별히 다른곳에서 참조 하지 않음.
	public bool				playingDialogEffct = false;			//게임이 일시 정지 되었을때 제어용으로 잠시 사용됨.
	
	// 스테이지 클리어 체크를 위해 추가
	public UILabel			m_ClearScore;
	public UILabel			m_PrevStageNum;
	public UILabel			m_PrevStageTimeBonus;
	public UILabel			m_PrevStageScore;
	public UILabel			m_PrevStageCoreRes;
	public UILabel			m_NextStageNum;
	public UILabel			m_NextStagePlayerScoreRate;
	public UILabel			m_NextStagePlayerCrashRate;

	public UILabel			helEasyScore;
	public UILabel			helEasyCoreRes;
	public UILabel			helEasyReward;
	
	/// <summary>
	/// Index map: 0-1 Normal clear, 2-3 Normal next stage, 4-5 Easy clear, 6-7 Easy exit, 8-9 Hell
	/// clear, 10-11 Hell next stage. At least 12 entries are needed.
	/// </summary>
	public GameObject[] resetDatas;

	private bool isPlayerFinish = false;

	// 초기화
	void Start () 
	{		
		// Switching each entry on and straight off lets its components run their first activation
		// once, then leaves it hidden until its step of the sequence.
		for(int i=0; i<resetDatas.Length; i++)
		{
			resetDatas[i].active = true;
			resetDatas[i].active = false;
		}
		
		// Hides every child but keeps this object active, so Update and pending Invoke calls keep
		// running.
		gameObject.SetActiveRecursively(false);
		gameObject.active = true;
		
		// While true, Update may start a clear sequence. ShowAllClearInfoDelay clears it so the
		// sequence starts only once. Only GotoStreamMode sets it back.
		playingDialogEffct = true;

		// Only GameOverPlayer clears this. After a game over, every later step stops at
		// CheckPlayerArrive and the panels stay hidden.
		isPlayerFinish = true;
		// 게임오버 이벤트 추가
		// 이벤트 트리거가 불려지면, 다른 판정이 나도 상태를 유지 하도록 콜백에 이벤트 추가
		Global.Player.GameInfo.GameOver += GameOverPlayer;
	}

	/// <summary>
	/// Returns whether the sequence may go on. On false it also hides all panels.
	/// </summary>
	private bool CheckPlayerArrive()
	{
		if(isPlayerFinish)
			return true;

		gameObject.SetActiveRecursively(false);
		gameObject.active = true;

		return false;
	}
	
	void GameOverPlayer()
	{
		isPlayerFinish = false;
	}
	

	/// <summary>
	/// The boss lookup runs only once both flags pass, and needs an object tagged BossSpawner.
	/// </summary>
	void Update() 
	{
		// 스폰 매니저가 클리어를 알리면 (playingStageClearEffct) 그 구역의 마지막 보스가 쓰러진 뒤 한 번 처리한다 : 처리 중에는 playingDialogEffct 가 꺼진다
		if (playingStageClearEffct && playingDialogEffct && GameObject.FindWithTag("BossSpawner").GetComponent<BossSpawner>().is_destroy_all_boss())
			CheckClearForMode();
    }
	
	// 각모드 별 처리
	public void CheckClearForMode()
	{
		switch((MODE_LEVEL_TYPE)SetupDataInfo.Get.i_ModeLevel)
		{
			case MODE_LEVEL_TYPE.MODE_LEVEL_TYPE_EASY:
			{
				ShowAllClearInfoDelay();
				
				if(null != Global.Player.GameInfo.onBossDestroyEvent)
					Global.Player.GameInfo.onBossDestroyEvent(false);
								
			}break;
			case MODE_LEVEL_TYPE.MODE_LEVEL_TYPE_HELL:
			{
				// IsHellModeNewLevel is set here, before the delayed ShowHellStageClearInfo reads
				// it to choose the next-level panel over parts list or close.
				if(Global.Player.HellModeMaxLevel == Global.Player.HellModeCurrentLevel)
				{
					Global.Player.GameInfo.IsHellModeLevelUpdate = true;
					Global.Player.IsHellModeNewLevel = true;
				}
				else
				{
					Global.Player.IsHellStageClear = true;
				}
				if(null != Global.Player.GameInfo.onBossDestroyEvent)
					Global.Player.GameInfo.onBossDestroyEvent(false);
				ShowAllClearInfoDelay();
			}break;
			// Called before the delayed dialog. SetAllClearInfo then shows GetAllClearStageIndex()
			// - 1 as the cleared stage and GetAllClearStageIndex() as the next one.
			case MODE_LEVEL_TYPE.MODE_LEVEL_TYPE_NORMAL:
			default:		// 노말 // 스트리밍	
			{
				// 전부 클리어한 횟수를 알기 위해 그냥 여기서 처리
				if(SpawnEnemyMgr.Instance != null)
					SpawnEnemyMgr.Instance._YSpawnStageLeveling.AddAllClearStageIndex();

				ShowAllClearInfoDelay();
			}break;
		}		
	}
	
	// 각 스테이지 별 클리어 시 UI Text 변경 부분
	// 문자열 가지고 오는 부분
	string GetUItextForIndex(eUIText index)
	{
		// Returns null when the table has no entry for index.
		QDataUIText uiData = Global.GameData.FindUIText(index);
		if(null != uiData)
			return uiData.Context;
		return null;
	}

	// 클리어된 스태이지에 표시될 문자열 반환 함수
	string GetAllClearStageString()
	{
		// Switches on index - 1. For example, index 3 gives 2 and the desert text. Values other
		// than 1, 2 or 3 fall through to the space text.
		switch(SpawnEnemyMgr.Instance._YSpawnStageLeveling.GetAllClearStageIndex()-1)
		{
			case 1:	return GetUItextForIndex(eUIText.STAGE_CLEAR_PLAIN_STAGE);		// 초원!
			case 2:	return GetUItextForIndex(eUIText.STAGE_CLEAR_DESERT_STAGE);		// 고원!
			case 3:	return GetUItextForIndex(eUIText.STAGE_CLEAR_OCEAN_STAGE);		// 해저!
			default:break;
		}
		// 만약 인덱스가 0이하일 경우가 들어올 경우에는 버그 인 상황이니. 우주라고 보내 버리자
		return GetUItextForIndex(eUIText.STAGE_CLEAR_SPACE_STAGE);	// 우주!
	}

	// 다음 스테이지 태그 문자열
	string GetNextStageString()
	{
		// Switches on the index itself, unlike GetAllClearStageString: 2 gives desert, 3 gives
		// ocean, anything else gives the space message.
		switch(SpawnEnemyMgr.Instance._YSpawnStageLeveling.GetAllClearStageIndex())
		{
		case 2: return GetUItextForIndex(eUIText.STAGE_CLEAR_DESERT_MESSSAGE);
		case 3: return GetUItextForIndex(eUIText.STAGE_CLEAR_OCEAN_MESSSAGE);
		default:break;
		}
		return GetUItextForIndex(eUIText.STAGE_CLEAR_SPACE_MESSSAGE);
	}

	void SetAllClearInfo()
	{
		// 클리어 한 스테이지의 인덱스 설정
		m_PrevStageNum.text = string.Format("{0}{1}", SpawnEnemyMgr.Instance._YSpawnStageLeveling.GetAllClearStageIndex()-1, GetAllClearStageString());
		// Stays 0 when StageInfoPanel has no HUDStageInfoHandler, and m_ClearScore then shows 0.
		int startStage = 0;
		GameObject stageInfoPanel = Global.Util.GetChild_AtMainGame("StageInfoPanel");		
		HUDStageInfoHandler stageInfoHandler = stageInfoPanel.GetComponent<HUDStageInfoHandler>();

		if(null != stageInfoHandler)
			startStage = stageInfoHandler.GetWarpStartStage();
	
		m_ClearScore.text = string.Format("{0}", startStage);
		m_PrevStageTimeBonus.text = string.Format("{0}", Global.Util.AddComaString(Global.Player.GameInfo.currScoring_bonus));
		m_PrevStageScore.text = string.Format("{0}", Global.Util.AddComaString(Global.Player.GameInfo.currScoring_score));
		m_PrevStageCoreRes.text = string.Format("{0}", Global.Util.AddComaString(Global.Player.GameInfo.onCoreScoreData));
		
		// 다음 스테이지 인덱스 설정
		m_NextStageNum.text = string.Format("{0}{1}", SpawnEnemyMgr.Instance._YSpawnStageLeveling.GetAllClearStageIndex(), GetNextStageString());

		//**** 경험치 증가량 수정 *******
		m_NextStagePlayerScoreRate.text 	= string.Format(GetUItextForIndex(eUIText.STAGE_CLEAR_RATE),SpawnEnemyMgr.Instance._YSpawnStageLeveling.GetStageLevelingData().PlayerScore_Rate);
		// Both rate labels use the STAGE_CLEAR_RATE text as the format string, with the rate as
		// argument {0}.
		m_NextStagePlayerCrashRate.text 	= string.Format(GetUItextForIndex(eUIText.STAGE_CLEAR_RATE),SpawnEnemyMgr.Instance._YSpawnStageLeveling.GetStageLevelingData().PlayerCore_Rate); 


	}
	
	// AllClear정보 보여주기(딜레이 처리를 위한 호출 함수)
	public void ShowAllClearInfoDelay()
	{
		//연출이 진행 되므로 다른 연출을 막기 위해 항상 세팅 해줌.
		playingDialogEffct = false;
		
		//정보출력 대기..
		switch((MODE_LEVEL_TYPE)SetupDataInfo.Get.i_ModeLevel)
		{
			// The first panel of each mode appears 2 seconds later. Invoke resolves method names
			// at runtime, so renaming a target breaks the sequence without a compile error.
			case MODE_LEVEL_TYPE.MODE_LEVEL_TYPE_EASY:			Invoke("ShowEasyClearInfo", 2.0f);			break;
			case MODE_LEVEL_TYPE.MODE_LEVEL_TYPE_HELL:			Invoke("ShowHellStageClearInfo", 2.0f);		break;
			case MODE_LEVEL_TYPE.MODE_LEVEL_TYPE_NORMAL:
			default:
														Invoke("ShowAllClearInfo", 2.0f);			break;
		}
	}
	
	////////////////////////////////////////////////////////////////////////////////////////
	// EASY
	public void SetEasyClearInfo()
	{
		helEasyScore.text = string.Format("{0}", Global.Util.AddComaString(Global.Player.GameInfo.currScoring_bonus));
		helEasyCoreRes.text = string.Format("{0}", Global.Util.AddComaString(Global.Player.GameInfo.currScoring_score));
		
		if (Global.Player.IsEasyModeReward) 
		{
			helEasyReward.text = GetUItextForIndex(eUIText.EASY_MODE_CLEAR_REWARD);
		}
		else 
		{
			helEasyReward.text = GetUItextForIndex(eUIText.EASY_MODE_CLEAR);
		}
	}
	
	// EASY 클리어 정보 보여주기
	public void ShowEasyClearInfo()
	{
		// Labels are filled before the game-over check, so they are set even when the panel then
		// stays hidden.
		SetEasyClearInfo();

		//게임 오버 이벤트가 호출되면 처리 불가능.
		if(CheckPlayerArrive() == false)
			return;

		// Easy timeline from the clear: clear panel at 2 s, exit panel at 5 s, close at 8 s.
		resetDatas[4].active = true;
		resetDatas[5].active = true;
		
		// DontRequireReceiver keeps children without StartAnimation from raising an error.
		BroadcastMessage("StartAnimation", SendMessageOptions.DontRequireReceiver);
		
		// 스테이지 클리어 창 표시
		pnlEasyModeClear.SetActiveRecursively(true);
		
		Invoke("ShowEasyExitInfo", 3.0f);
	}
	
	// EASY 종료 정보 보여주기
	void ShowEasyExitInfo()
	{
		//게임 오버 이벤트가 호출되면 처리 불가능.
		if(CheckPlayerArrive() == false)
			return;

		// 스테이지 클리어 창 숨김
		pnlEasyModeClear.SetActiveRecursively(false);
		
		resetDatas[6].active = true;
		resetDatas[7].active = true;
		
		BroadcastMessage("StartAnimation", SendMessageOptions.DontRequireReceiver);
		
		// 스테이지 클리어 창 표시
		pnlEasyModeExit.SetActiveRecursively(true);
		
		Invoke("CloseAllClearInfo", 3.0f);
	}
	///////////////////////////////////////////////////////////////////////////////////////	


	////////////////////////////////////////////////////////////////////////////////////////
	// NORMAL	
	// AllClear정보 보여주기
	void ShowAllClearInfo()
	{
		// 스테이지 클리어 정보를 표시		
		SetAllClearInfo();
		
		resetDatas[0].active = true;
		resetDatas[1].active = true;

		// 애니메이션에 필요한 함수.
		BroadcastMessage("StartAnimation", SendMessageOptions.DontRequireReceiver);

		// 스테이지 클리어 창 표시
		pnlStageClear.SetActiveRecursively(true);
		
		// 다음 스테이지의 정보를 보여준다.
		Invoke("ShowNextPhaseInfo", 3f);
	}	
	
	/// <summary>
	/// Normal timeline: clear panel at 2 s, next-stage panel at 5 s, close at 8 s, stream mode at
	/// 9.5 s.
	/// </summary>
	void ShowNextPhaseInfo()
	{
		// 스테이지 클리어 창 숨김
		pnlStageClear.SetActiveRecursively(false);
		
		resetDatas[2].active = true;
		resetDatas[3].active = true;

		BroadcastMessage("StartAnimation", SendMessageOptions.DontRequireReceiver);
		
		// 다음 스테이지 창
		pnlNextStage.SetActiveRecursively(true);
		
		Invoke("CloseAllClearInfo", 3.0f);
	}
	
	/// <summary>
	/// With a new Hell level, the next-stage panel follows after 6 s. Otherwise the parts list or
	/// close follows after 3 s.
	/// </summary>
	void ShowHellStageClearInfo()
	{
		// 스테이지 클리어 정보를 표시		
		
		HellStageClear st = pnlHellStageClear.GetComponent<HellStageClear>();
		st.Show();
		
		resetDatas[8].active = true;
		resetDatas[9].active = true;
		
		// 애니메이션에 필요한 함수.
		BroadcastMessage("StartAnimation", SendMessageOptions.DontRequireReceiver);
		
		// 스테이지 클리어 창 표시
		pnlHellStageClear.SetActiveRecursively(true);
		
		// 다음 레벨이 있으면
		if(Global.Player.IsHellModeNewLevel == true)
		{
			Invoke("ShowHellNextStage", 6.0f);
		}
		else
		{
			if(Global.Player.GameInfo.GetTakePartsList().Count > 0)
			{
				// 패널 출력
				Invoke("ShowGetPartsList", 3.0f);
			}
			else
			{
				Invoke("CloseAllClearInfo", 3.0f);
			}
		}
	}	
	
	void ShowHellNextStage()
	{
		// 스테이지 클리어 창 숨김
		pnlHellStageClear.SetActiveRecursively(false);
		
		resetDatas[10].active = true;
		resetDatas[11].active = true;
		
		BroadcastMessage("StartAnimation", SendMessageOptions.DontRequireReceiver);
		
		// 다음 스테이지 창
		pnlHellNextStage.SetActiveRecursively(true);

		HellNextStagePanel nextStage = pnlHellNextStage.GetComponent<HellNextStagePanel>();
		// An empty price label switches entries 10 and 11 off again, after StartAnimation has
		// already been broadcast.
		if(string.IsNullOrEmpty(nextStage.lblPriceLevel.text) == true)
		{
			resetDatas[10].active = false;
			resetDatas[11].active = false;
		}

		if(Global.Player.GameInfo.GetTakePartsList().Count > 0)
		{
			// 패널 출력
			Invoke("ShowGetPartsList", 3.0f);
		}
		else
		{
			Invoke("CloseAllClearInfo", 3.0f);
		}
	}
	
	/// <summary>
	/// Hides the panels directly, not through CloseAllClearInfo, so this path makes no game-over
	/// check and no ContinuePanel finish request.
	/// </summary>
	void ShowGetPartsList()
	{
		GameObject obj = Global.Util.GetChild_AtMainGame("IngameResultPanel");
		
		ResultPanelHandler resultPanel = obj.GetComponent<ResultPanelHandler>();
		if (resultPanel != null) {
			resultPanel.GetPartsPanelPop();
		}
		gameObject.SetActiveRecursively(false);
		gameObject.active = true;
	}
	
	// 모든 클리어 정보의 창을 제거
	void CloseAllClearInfo()
	{
		//게임 오버 이벤트가 호출되면 처리 불가능.
		if(CheckPlayerArrive() == false)
			return;

		// 창 제거
		gameObject.SetActiveRecursively(false);
		gameObject.active = true;
		
		switch((MODE_LEVEL_TYPE)SetupDataInfo.Get.i_ModeLevel)
		{
			case MODE_LEVEL_TYPE.MODE_LEVEL_TYPE_EASY:
			{
				// 이지모드 클리어
				Global.Player.IsEasyModeClear = true;
				// Clearing Easy also marks Normal as cleared.
				Global.Player.IsNormalModeClear = true;

				// 이지모드 이면
				GameObject obj = Global.Util.GetChild_AtMainGame("ContinuePanel");
				
				if (obj != null) 
				{
					ContinueGameDialog continuePanel = obj.GetComponent<ContinueGameDialog>();
					
					if (continuePanel != null) 
						continuePanel.RequestEasyModeFinish();
				}
			} 
			break;

			case MODE_LEVEL_TYPE.MODE_LEVEL_TYPE_HELL:
			{
				GameObject obj = Global.Util.GetChild_AtMainGame("ContinuePanel");
				
				if (obj != null) 
				{
					ContinueGameDialog continuePanel = obj.GetComponent<ContinueGameDialog>();
					
					if (continuePanel != null) 
						continuePanel.RequestHellModeFinish();
				}
			}
			break;


			case MODE_LEVEL_TYPE.MODE_LEVEL_TYPE_NORMAL:
			default:
			{
				// After a further 1.5 s, GotoStreamMode re-arms the flags for the next clear.
				Invoke("GotoStreamMode", 1.5f);
			}
			break;
		}
	}
		
	void GotoStreamMode()
	{
		// The next sequence waits until something sets playingStageClearEffct to true again.
		playingDialogEffct = true;
		
		// 스트리밍 모드로 바꿔줌
		playingStageClearEffct = false;
		BackGroundControlMgr.Get.StartStreamMode(false);
	}

	void SetNextPhaseData()
	{
		// 일단은 120%로만 지급
		float persent = 120.0f;
		
		//폭탄은 적 갯수 만큼만 일단.
		
		PlayerBombInfo player = GameObject.FindWithTag("Player").GetComponent<PlayerBombInfo>();
		player._max_bp = (int)(player._max_bp * (persent * 0.01f));
	}
}
