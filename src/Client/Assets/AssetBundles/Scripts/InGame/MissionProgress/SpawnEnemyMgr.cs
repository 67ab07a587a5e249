/*
 * Runs timed enemy waves from a row-based appear table chosen by game mode. Each frame, Update
 * checks the pause, boss and clear flags. SpawnRoutine then adds scaled time until the current
 * row's SpawnTime passes, spawns up to three squadrons of five enemy slots, and moves to the next
 * row. A row marked SWITCH_TABLE or SKIP_INDEX hands control to the BossSpawner and may change the
 * table type, and reaching the row count starts mode-specific clear handling. In normal mode, a
 * separate timer summons shark missiles in counts set per stage.
 */
using UnityEngine;
using System;

public class SpawnEnemyMgr : MonoBehaviour
{
	/// <summary>
	/// Fixed ship prefabs that GetEnemyObjectByType picks for the SPAWN_SHIP_* enemy types; each
	/// one's transform is handed to Global.PrefabMgr.EnemySpawn.
	/// </summary>
	public GameObject SpawnEnemy_101_101_CarrierShip;
	public GameObject SpawnEnemy_102_102_SaveShip;
	public GameObject SpawnEnemy_103_103_RewardShip;
	public GameObject SpawnEnemy_104_104_ShootShip;
	public GameObject SpawnEnemy_105_105_Barrier;
	public GameObject SpawnEnemy_106_106_Leasor;
	public GameObject SpawnEnemy_107_Warning;
	public GameObject SpawnEnemy_108_ClusterSupport;
	public GameObject SpawnEnemy_109_EnergyTanker;
	public GameObject SpawnEnemy_110_MissileLighter;
	public GameObject SpawnEnemy_501_501_BlackHole;
	public GameObject SpawnEnemy_ExtraShipA;
	public GameObject SpawnEnemy_ExtraShipB;
	
	// 이름으로 찾는 적 프리팹 (SpawnEnemyLoader 가 스테이지 시작 전에 미리 올려 둔다)
	public GameObject pbGuardMachine;
	public GameObject pbBeamChaser;
	/// <summary>
	/// Returned by GetEnemyPrefabIndex for enemy ID 601.
	/// </summary>
	public GameObject pbShorkMissile;
	public GameObject pbBonusMissile;
	public GameObject pbPowerUpRider;
	public GameObject pbDron;
	public GameObject pbTurtle;
	public GameObject pbSupplyShip;
	public GameObject pbEscort_A;
	public GameObject pbEscort_B;
	
	/// <summary>
	/// Start sets this to 0. SetAppearDataforIndex and every skip row re-roll it in 0–4, because
	/// Random.Range with int arguments excludes the upper bound. A table switch copies the
	/// pre-rolled m_ReventOCount into it.
	/// </summary>
	public int m_YOCount;
	int m_ReventOCount;
	
	/// <summary>
	/// Row currently waiting to be spawned; while it is null, SpawnRoutine does nothing.
	/// </summary>
	QDataEnemyAppear _AppearData = null;
	public SpawnPositionTable _YSpawnPositionTable = null;
	public EnemySweep _YEnemySweep = null;
	public SpawnEnemyBossSkill _YSpawnEnemyBossSkill = null;
	/// <summary>
	/// Looked up only when MainGameScene is loaded; Update, SpawnRoutine, JumpStage and
	/// AllClearStageLevel all read its BossSpawner component.
	/// </summary>
	GameObject m_objBossSpawner = null;
	public SpawnStageLeveling _YSpawnStageLeveling = null;		
	
	SpawnEnemyLoader m_LoadEnemy = null;
	
	/// <summary>
	/// Row index used for preloading (CheckStageAppearEnemy, SetEnemyLoadIndex), kept apart from
	/// m_nCurrentSpawnIndex, the row being spawned; the two are synced on skip rows and in
	/// SetAppearDataforIndex.
	/// </summary>
	private int m_nSpawnCounter = 0;
	/// <summary>
	/// Seconds gathered since the last spawn, scaled by SetSpawnDelayFactor and compared with the
	/// row's SpawnTime.
	/// </summary>
	private float m_fTimeCheck = 0.0f;
	private float m_fSpawnTimeChecker = 0.0f;
	
	/// <summary>
	/// Rows are 1-based; Start sets this to 1 and clear handling can reset it to 0 so the next
	/// pre-increment lands on row 1.
	/// </summary>
	public int m_nCurrentSpawnIndex = 0;
	/// <summary>
	/// Row count of the active table, set by SetSpawnMaxCount; SpawnRoutine compares it with the
	/// current index to detect the end of the table.
	/// </summary>
	private int m_nCountSpawnEnemy = 0;
	
	/// <summary>
	/// Exit position shared across calls. Several SetDisAppearPosition branches return it
	/// unchanged, so a result can carry over from an earlier squadron. Spawn receives this field
	/// rather than the locals the callers compute.
	/// </summary>
	Vector3 m_DisappearPosTemp = new Vector3();
	
	SPAWNPOSITION_PATTERN m_SpawnPositionPattern;
	
	/// <summary>
	/// One reused array: SetBezierPosition overwrites and returns this same instance on each call,
	/// so an earlier result held by a caller changes too.
	/// </summary>
	Vector2[] BezierPosition = new Vector2[2];
	
	/// <summary>
	/// Assigned in Awake, so the last instance to wake is the one Instance returns.
	/// </summary>
	private static SpawnEnemyMgr _YInstance = null;
	public static SpawnEnemyMgr Instance
	{
		get
		{
			return _YInstance;
		}
	}

	public MODE_LEVEL_TYPE LevelModeType = MODE_LEVEL_TYPE.NORMAL;

	/// <summary>
	/// Set by the game pause event and cleared by the resume event; while true, Update returns at
	/// once.
	/// </summary>
	bool m_bStopSpawn = false;

	AllClearHandler m_AllClearHandler = null;

	/// <summary>
	/// Multiplies the per-frame time added to the spawn timer. A row with SpawnTime 300 fires after
	/// 3 s at factor 1, and after about 1.5 s of play time at factor 2.
	/// </summary>
	public float SetSpawnDelayFactor = 1.0f;
	public ENEMY_APPEAR_TABLE_TYPE _YTableType = ENEMY_APPEAR_TABLE_TYPE.NORMAL;
	/// <summary>
	/// Cleared at the end of every SpawnEnemy call.
	/// </summary>
	public bool IceFieldPassed = false;
	void Awake()
	{
		// Published before any Start runs, so other components can reach this manager from their
		// own Start.
		_YInstance = this;
		
		// Created here rather than in Start because InitAppearDataforModeLevel, called from Start,
		// already needs it.
		_YSpawnStageLeveling = new SpawnStageLeveling ();
	}

	// Use this for initialization
	void Start ()
	{
		// Resume re-enables spawning and pause stops it through m_bStopSpawn.
		Global.Player.GameInfo.GameResumeEvent += new Action(OnSpawnEnemy);
		Global.Player.GameInfo.GamePauseEvnet += new Action (OffSpawnEnemy);
		
		m_YOCount = 0;
		// Pre-rolls the value that m_YOCount takes on the next table switch.
		m_ReventOCount = UnityEngine.Random.Range(0, 5);
		// Five-slot flag arrays filled by SetRandomIndex; they must exist before any shark-missile
		// or mine-field spawn calls it.
		X = new int[5];
		P = new int[5];
		
		if (Application.loadedLevelName == "MainGameScene")
		{
			m_objBossSpawner = GameObject.Find("BossSpawner");
		}
		
		// The load counter starts on the same row as the spawn index.
		m_nCurrentSpawnIndex = 1;
		m_nSpawnCounter = m_nCurrentSpawnIndex;
		
		_YSpawnPositionTable = new SpawnPositionTable ();
		// Spawn positions are set up relative to this object's transform.
		_YSpawnPositionTable.InitSpawnPosition (transform);
		
		_YSpawnEnemyBossSkill = new SpawnEnemyBossSkill ();
		
		m_LoadEnemy = new SpawnEnemyLoader();

		// The mode must be known before InitAppearDataforModeLevel chooses the table and row
		// count.
		LevelModeType = (MODE_LEVEL_TYPE)SetupDataInfo.Get.i_ModeLevel;
		InitAppearDataforModeLevel();
		
		// Reads m_nSharkMissileByStage[0], so the array set on the component needs at least one
		// entry.
		InitShorkMissileSystem (); 
		
        // In warp mode no preload check is made here.
        if (!Global.Player.warpMode)
            CheckStageAppearEnemy();
		
		if(Application.loadedLevelName == "MainGameScene")
		{
			m_AllClearHandler = Global.Util.GetChild_AtMainGame("IngameAllClearPanel").GetComponent<AllClearHandler>();
		}
	}
	
	/// <summary>
	/// Stores the row count of the given table as the index at which SpawnRoutine triggers clear
	/// handling.
	/// </summary>
	public void SetSpawnMaxCount(GAME_DATA_TYPE mGameDataType = GAME_DATA_TYPE.eEnemyAppear)
	{
		DataTableType EnemyAppearTable = GaldeVioDataMgr.Get.GetDataTable( mGameDataType );
		m_nCountSpawnEnemy = EnemyAppearTable.Count;
	}
	
	/// <summary>
	/// Picks the table and row count for the mode. EASY resets the all-clear stage index to 0. HERO
	/// uses the current hell level and starts hell mode on the boss spawner. Any other value falls
	/// back to the normal table. Then it picks the next table type and loads the row at
	/// m_nCurrentSpawnIndex.
	/// </summary>
	public void InitAppearDataforModeLevel()
	{
		switch(LevelModeType)
		{
		case MODE_LEVEL_TYPE.EASY:
			_YSpawnStageLeveling.SetAllClearStageIndex(0);
			SetSpawnMaxCount(GAME_DATA_TYPE.eEnemyAppearEasy);
			SetAppearTableType(ENEMY_APPEAR_TABLE_TYPE.EASY);
		break;
		
		case MODE_LEVEL_TYPE.NORMAL:
			SetSpawnMaxCount(GAME_DATA_TYPE.eEnemyAppear);
			SetAppearTableType(ENEMY_APPEAR_TABLE_TYPE.NORMAL);
		break;
		
		case MODE_LEVEL_TYPE.HERO:
			_YSpawnStageLeveling.SetAllClearStageIndex(Global.Player.HellModeCurrentLevel);
			SetSpawnMaxCount(GAME_DATA_TYPE.eEnemyAppearHell);
			SetAppearTableType(ENEMY_APPEAR_TABLE_TYPE.HERO);

			if (m_objBossSpawner != null)
				m_objBossSpawner.GetComponent<BossSpawner>().StartHellMode();
		break;
		
		default:
			SetSpawnMaxCount(GAME_DATA_TYPE.eEnemyAppear);
			SetAppearTableType(ENEMY_APPEAR_TABLE_TYPE.NORMAL);
			break;
		}
		
		// Must follow SetAppearTableType, since the choice switches on _YTableType.
		SetRandomNextAppearTableType();
		
		_AppearData = GaldeVioDataMgr.Get.FindEnemyAppearData(m_nCurrentSpawnIndex, _YTableType);
	}
	
	/// <summary>
	/// 적을 나타나게 한다.
	/// </summary>
	public void CheckStageAppearEnemy()
	{
		// Decides which row the loader preloads from. Away from row 1 and outside warp mode,
		// SetEnemyLoadIndex skips past the next SKIP row. Otherwise a SKIP row at the counter is
		// stepped over by one and wraps past the end: with 40 rows and a skip at row 40, the
		// counter becomes 41 and then 1.
		if (m_nSpawnCounter != 1 && Global.Player.warpMode == false)
		{
			SetEnemyLoadIndex();
		}
		else
		{
			QDataEnemyAppear Appear = GaldeVioDataMgr.Get.FindEnemyAppearData(m_nSpawnCounter, _YTableType);
			//스킵이라면
			if(Appear != null && Appear.AppearPattern[0] == (int)SPAWN_ENEMY_TYPE.SKIP_INDEX)
			{
				++m_nSpawnCounter;
				if (m_nSpawnCounter > m_nCountSpawnEnemy)
					m_nSpawnCounter = 1;
			}
		}
		
		// The loader gets the row, the current table type and the next table type that a later
		// switch will use.
		m_LoadEnemy.CheckEnemyID(m_nSpawnCounter, _YTableType, m_ENEXT_APPEAR_TABLE_TYPE);
	}

	/// <summary>
	/// Table type applied at the next SWITCH_TABLE row; SetRandomNextAppearTableType picks it.
	/// </summary>
	public  ENEMY_APPEAR_TABLE_TYPE m_ENEXT_APPEAR_TABLE_TYPE = ENEMY_APPEAR_TABLE_TYPE.NORMAL;
	public void SetAppearTableType(ENEMY_APPEAR_TABLE_TYPE mAppearTableType)
	{
		_YTableType = mAppearTableType;		
	}

	public void SetRandomNextAppearTableType()
	{
		// For the normal-family tables, a random int 0–4 is cast to the enum, so the result
		// depends on the enum's numeric order. EASY and HERO always stay on their own table.
		switch (_YTableType)
		{
		case ENEMY_APPEAR_TABLE_TYPE.NORMAL:
		case ENEMY_APPEAR_TABLE_TYPE.ICEFIELD:
		case ENEMY_APPEAR_TABLE_TYPE.HARD:
		case ENEMY_APPEAR_TABLE_TYPE.HARD2:
		case ENEMY_APPEAR_TABLE_TYPE.HARD3:
			m_ENEXT_APPEAR_TABLE_TYPE = (ENEMY_APPEAR_TABLE_TYPE)UnityEngine.Random.Range(0,5);
			break;
		
		case ENEMY_APPEAR_TABLE_TYPE.EASY:
			m_ENEXT_APPEAR_TABLE_TYPE = ENEMY_APPEAR_TABLE_TYPE.EASY;
			break;
			
		case ENEMY_APPEAR_TABLE_TYPE.HERO:
			m_ENEXT_APPEAR_TABLE_TYPE = ENEMY_APPEAR_TABLE_TYPE.HERO;
			break;
		}
	}
	void OffSpawnEnemy()
	{
		m_bStopSpawn = true;
	}
	void OnSpawnEnemy()
	{
		m_bStopSpawn = false;
	}
	
	# region update
	/// <summary>
	/// Shark missiles fire only when no boss is appearing, the global stop flag is off, no clear
	/// effect is playing and the mode is NORMAL. TestBossSkill and SpawnRoutine run on every
	/// unpaused frame outside the tutorial, and SpawnRoutine applies its own guards.
	/// </summary>
	void Update()
	{
		if (m_bStopSpawn == true)
			return;

		if(Application.loadedLevelName == "TutorialGameScene")
		{
			return;
		}

		if ( !m_objBossSpawner.GetComponent<BossSpawner>().BossAppearing )
		{
			{
				if (!Global.Player.GameInfo.m_bStopSpawn && !m_AllClearHandler.playingStageClearEffct)
				{
					if (SetupDataInfo.Get.i_ModeLevel == (int)MODE_LEVEL_TYPE.NORMAL)
						ShootShorkMissile();
				}
			}
		}
		TestBossSkill();
		SpawnRoutine();
	}
	#endregion

	#region spawn enemy
	/// <summary>
	/// 단계별 스폰
	/// </summary>
	/// <param name="JumpCount"></param>
	public void JumpStage(int JumpCount, int TableIndex)
	{
		m_nCurrentSpawnIndex = TableIndex;
		_AppearData = GaldeVioDataMgr.Get.FindEnemyAppearData(m_nCurrentSpawnIndex, _YTableType);
		
		BossSpawner bossSpawner = m_objBossSpawner.GetComponent<BossSpawner> ();

		if (null != bossSpawner)
			bossSpawner.PassBoss (JumpCount * 2);
	}
	
	/// <summary>
	/// Restarts at a given row: it resets the timer and the running enemy count, re-rolls m_YOCount
	/// and aligns the load counter with the spawn index.
	/// </summary>
	public void SetAppearDataforIndex(int index)
	{
		m_nCurrentSpawnIndex = index;
		m_YOCount = UnityEngine.Random.Range(0, 5);
		_AppearData = GaldeVioDataMgr.Get.FindEnemyAppearData(m_nCurrentSpawnIndex, _YTableType);
		m_fTimeCheck = 0.0f;
		m_nTempCOunt = 0;
		m_nSpawnCounter = m_nCurrentSpawnIndex;
	}

	/// <summary>
	/// 적이 어떤 형식으로 나타나야하는 지를 정한다.
	/// </summary>
	void SetEnemyLoadIndex()
	{
		// Scans forward from the counter to the next SKIP_INDEX row and then steps one past it,
		// wrapping to 1 beyond the row count. With rows 6–8 normal and 9 a skip, a counter of 5
		// ends at 10; if row 5 is itself the skip, it ends at 6.
		QDataEnemyAppear Appear = GaldeVioDataMgr.Get.FindEnemyAppearData(m_nSpawnCounter, _YTableType);
		
		// A missing row leaves the counter unchanged.
		if (Appear == null)
			return;
		
		while(Appear.AppearPattern[0] != (int)SPAWN_ENEMY_TYPE.SKIP_INDEX) 
		{
			++m_nSpawnCounter;
			Appear = GaldeVioDataMgr.Get.FindEnemyAppearData(m_nSpawnCounter, _YTableType);
		}
		++m_nSpawnCounter;
		if (m_nSpawnCounter > m_nCountSpawnEnemy)
			m_nSpawnCounter = 1;
		
	}
	
	/// <summary>
	/// 시간에 맞춰 적을 생성시킨다.
	/// </summary>
	void SpawnRoutine()
	{
		if (_AppearData == null) return;
		if ( m_objBossSpawner.GetComponent<BossSpawner>().BossAppearing == true )
			return;
		if (Global.Player.GameInfo.m_bStopSpawn)
			return;
		if ( m_AllClearHandler.playingStageClearEffct == true )
			return;

		// SpawnTime is stored in hundredths of a second: 250 becomes 2.5 s.
		float SpawnTime = _AppearData.SpawnTime * 0.01f;
		if (SpawnTime <= m_fTimeCheck)
		{
			if (SpawnEnemy(_AppearData))
			{
				// Pre-increment, so the row after the one just spawned is looked up.
				_AppearData = GaldeVioDataMgr.Get.FindEnemyAppearData(++m_nCurrentSpawnIndex, _YTableType);
				if ((_AppearData.AppearPattern[0] == (int)SPAWN_ENEMY_TYPE.SWITCH_TABLE) || (_AppearData.AppearPattern[0] == (int)SPAWN_ENEMY_TYPE.SKIP_INDEX))
				{
					BossSpawner bossSpawner = m_objBossSpawner.GetComponent<BossSpawner>();
					if ( null != bossSpawner )
					{ 
						// Hell mode uses its own boss-appear path; every other mode goes through
						// ProcessAppearLogic.
						if(SetupDataInfo.Get.i_ModeLevel == (int)MODE_LEVEL_TYPE.HERO)
						{
							bossSpawner.HellModeBossAppear();
						}
						else
						{
							bossSpawner.ProcessAppearLogic( );
						}
					}
					if (_AppearData.AppearPattern[0] == (int)SPAWN_ENEMY_TYPE.SWITCH_TABLE)	//테이블 스위치상황시
					{
						// On a switch, the table type becomes the pre-chosen next type and the
						// index moves one more row. With the increment at the end, spawning
						// resumes two rows past the marker, read from the new table.
						m_YOCount = m_ReventOCount;
						SetAppearTableType(m_ENEXT_APPEAR_TABLE_TYPE);
						m_nCurrentSpawnIndex++;
					}
					
					if (_AppearData.AppearPattern[0] == (int)SPAWN_ENEMY_TYPE.SKIP_INDEX)	//스킵
					{
						// On a skip, both counts are re-rolled, a new next table is picked, and
						// the load counter moves to the marker row so preloading follows spawning.
						m_YOCount = UnityEngine.Random.Range(0, 5);
						m_ReventOCount = UnityEngine.Random.Range(0, 5);
						SetRandomNextAppearTableType();
						m_nSpawnCounter = m_nCurrentSpawnIndex;
					}
					
					// Checked after marker handling. NORMAL, HERO and other modes reset the index
					// to 0 here, so the following pre-increment loads row 1: with 40 rows and a
					// marker at 40, play loops to row 1. EASY only raises the clear-effect flag,
					// which stops SpawnRoutine.
					if(m_nCountSpawnEnemy == m_nCurrentSpawnIndex)
					{
						CheckClearForMode();
					}
					
					_AppearData = GaldeVioDataMgr.Get.FindEnemyAppearData(++m_nCurrentSpawnIndex, _YTableType);
				}
				
				m_fTimeCheck = 0.0f;
				// The running enemy count restarts for the next row.
				m_nTempCOunt = 0;
			}
		}
		else
		{
			m_fTimeCheck += Time.smoothDeltaTime * SetSpawnDelayFactor;
		}
	}
	//게임 엔드시
	public void CheckClearForMode()
	{
		switch (LevelModeType)
		{
		case MODE_LEVEL_TYPE.EASY:
			if (null == m_AllClearHandler)
			{
				m_AllClearHandler = Global.Util.GetChild_AtMainGame("IngameAllClearPanel").GetComponent<AllClearHandler>();
			}
			
			if ( null != m_AllClearHandler )
			{
				m_AllClearHandler.playingStageClearEffct = true;
			}
			break;
		case MODE_LEVEL_TYPE.NORMAL:
			AllClearStageLevel();
			break;
		case MODE_LEVEL_TYPE.HERO:
			m_nCurrentSpawnIndex = 0;
			break;
		default:
			AllClearStageLevel();
			break;
		}
	}
	/// <summary>
	/// Reads the current boss's data to get the stage level and the leveling add value, and raises
	/// the clear-effect flag when the level check passes. The index is reset to 0 whether or not a
	/// boss spawner is found.
	/// </summary>
	void AllClearStageLevel()
	{
		BossSpawner boss = m_objBossSpawner.GetComponent<BossSpawner> ();
		if (null != boss)
		{
			QDataBossApper  Bossdata = Global.GameData.FindBossAppearData(boss.get_data_index());
			int CurrentStageLevel = Instance._YSpawnStageLeveling.GetCurrentStage(Bossdata.Stage);
			int AllClearStageLevel = _YSpawnStageLeveling.GetStageLevelingData().LevelAddValue;
			if (CurrentStageLevel + AllClearStageLevel >= AllClearStageLevel)
			{
				if (null == m_AllClearHandler)
				{
					m_AllClearHandler = Global.Util.GetChild_AtMainGame("IngameAllClearPanel").GetComponent<AllClearHandler>();
				}
				
				if (null != m_AllClearHandler)
				{
					m_AllClearHandler.playingStageClearEffct = true;
				}
			}
			
		}
		m_nCurrentSpawnIndex = 0;
	}
	
	#region spawn enemy logic
	
	/// <summary>
	/// Picks two control points at random inside the rectangle between table positions 16 and 15.
	/// World x feeds the point's x and world z feeds its y. The pattern argument is not read.
	/// </summary>
	public Vector2[] SetBezierPosition(SPAWNPOSITION_PATTERN SpawnPositionPattern)
	{
		BezierPosition[0].x = UnityEngine.Random.Range(_YSpawnPositionTable.GetSpawnPosition(16).x, _YSpawnPositionTable.GetSpawnPosition(15).x);
		BezierPosition[0].y = UnityEngine.Random.Range(_YSpawnPositionTable.GetSpawnPosition(16).z, _YSpawnPositionTable.GetSpawnPosition(15).z);
		
		BezierPosition[1].x = UnityEngine.Random.Range(_YSpawnPositionTable.GetSpawnPosition(16).x, _YSpawnPositionTable.GetSpawnPosition(15).x);
		BezierPosition[1].y = UnityEngine.Random.Range(_YSpawnPositionTable.GetSpawnPosition(16).z, _YSpawnPositionTable.GetSpawnPosition(15).z);
		
		return BezierPosition;
	}

	/// <summary>
	/// Chooses an exit position by disappear type and stores it in m_DisappearPosTemp as well as
	/// returning it. Integer Random.Range excludes its top, so BOTTOM picks positions 27–31, TOP
	/// with ALL picks 22–37, LEFT 34–40 and RIGHT 18–24. An unlisted TOP pattern returns the
	/// previous value.
	/// </summary>
	public Vector3 SetDisAppearPosition(SPAWNPOSITION_PATTERN Patten, DISAPPEAR_TYPE DisappearType, SQUADRON_TYPE SquadronType, Vector3 SpawnPosition, int Index, Vector3 mDisAppearPosition )
	{
		switch(DisappearType)
		{
		case DISAPPEAR_TYPE.CENTER:
			// Dron12 and Dron1X7 exit at position 2+Index, where Index is the slot index. A left
			// or right pattern keeps the spawn's z; other patterns take position 0's z. Slot 3
			// maps to position 5.
			if(SquadronType == SQUADRON_TYPE.Dron12 || SquadronType == SQUADRON_TYPE.Dron1X7)
			{
				if(Patten == SPAWNPOSITION_PATTERN.PATTERN_LEFT || Patten == SPAWNPOSITION_PATTERN.PATTERN_RIGHT)
				{
					m_DisappearPosTemp= _YSpawnPositionTable.GetSpawnPosition(2+Index);
					m_DisappearPosTemp.z = SpawnPosition.z;
					return m_DisappearPosTemp;
				}
				else
				{
					Vector3 temp = _YSpawnPositionTable.GetSpawnPosition(0);
					m_DisappearPosTemp= _YSpawnPositionTable.GetSpawnPosition(2+Index);
					m_DisappearPosTemp.z = temp.z;
					return m_DisappearPosTemp;
				}
			}

			else if(SquadronType == SQUADRON_TYPE.DronZerg)
			{
                return m_DisappearPosTemp = _YSpawnPositionTable.GetSpawnPosition(UnityEngine.Random.Range(27, 32));
			}
			else if(SquadronType == SQUADRON_TYPE.TrioDron)
			{
				// TrioDron drops straight down to z = -300 at its own x.
				return m_DisappearPosTemp = new Vector3(SpawnPosition.x, 0, -300);
			}
			
			// Other squadrons on left or right patterns keep the stored exit, not a new one.
			if(Patten == SPAWNPOSITION_PATTERN.PATTERN_LEFT || Patten == SPAWNPOSITION_PATTERN.PATTERN_RIGHT)
			{
				return m_DisappearPosTemp;
			}
			return m_DisappearPosTemp= _YSpawnPositionTable.GetSpawnPosition(2+Index);
			
		case DISAPPEAR_TYPE.BOTTOM:
			return m_DisappearPosTemp = _YSpawnPositionTable.GetSpawnPosition(UnityEngine.Random.Range(27, 32));
		case DISAPPEAR_TYPE.TOP:
		{
			switch(Patten)
			{
			case SPAWNPOSITION_PATTERN.PATTERN_ALL:
				return m_DisappearPosTemp = _YSpawnPositionTable.GetSpawnPosition(UnityEngine.Random.Range(22, 38));
			case SPAWNPOSITION_PATTERN.PATTERN_LEFT:
				return m_DisappearPosTemp = _YSpawnPositionTable.GetSpawnPosition(UnityEngine.Random.Range(34, 41));
			case SPAWNPOSITION_PATTERN.PATTERN_RIGHT:
				return m_DisappearPosTemp = _YSpawnPositionTable.GetSpawnPosition(UnityEngine.Random.Range(18, 25));
			default:
					return m_DisappearPosTemp;
			}
		}
		}
		return m_DisappearPosTemp;
	}

	/// <summary>
	/// Resolves the random patterns. MIX becomes enum value 2 or 3, ALL_RANDOM becomes 1 to 3, and
	/// any other pattern is returned unchanged.
	/// </summary>
	public SPAWNPOSITION_PATTERN GetSpawnPositionPattern(SPAWNPOSITION_PATTERN Patten)
	{
		switch (Patten)
		{
		case SPAWNPOSITION_PATTERN.PATTERN_MIX:
	    return (SPAWNPOSITION_PATTERN)UnityEngine.Random.Range(2, 4);
		
		case SPAWNPOSITION_PATTERN.PATTERN_ALL_RANDOM:
	    return (SPAWNPOSITION_PATTERN)UnityEngine.Random.Range(1, 4);
		
		}
		return Patten;
	}

	/// <summary>
	/// Spawns squadron IndexCount (0–2) from Enemy and MoveType slots IndexCount*5 to
	/// IndexCount*5+4, using that squadron's position, disappear type and pattern entries;
	/// IndexCount 1 covers slots 5–9. The exit and Bezier points are computed before the
	/// PATTERN_NONE check, so m_DisappearPosTemp changes even for a skipped squadron.
	/// </summary>
	private void SpawnEnemyForIndex(int IndexCount, QDataEnemyAppear mAppearData)
	{
		m_SpawnPositionPattern = GetSpawnPositionPattern((SPAWNPOSITION_PATTERN)mAppearData.SpawnPosition[IndexCount]);
		Vector3 DisAppearPosTemp = SetDisAppearPosition(m_SpawnPositionPattern, (DISAPPEAR_TYPE)mAppearData.DisappearType[IndexCount], (SQUADRON_TYPE)mAppearData.AppearPattern[IndexCount], new Vector3(0,0,0), 0, m_DisappearPosTemp );
        Vector2[] BezierPos = SetBezierPosition(m_SpawnPositionPattern);

		if (m_SpawnPositionPattern == SPAWNPOSITION_PATTERN.PATTERN_NONE)
        {   
            return;
        }
		
		Vector3 SpawnPosition = _YSpawnPositionTable.GetSpawnLocation(m_SpawnPositionPattern, (SQUADRON_TYPE)mAppearData.AppearPattern[IndexCount], 0);
		
		// For mine fields, the X/P flags are shuffled using the running enemy count for this row.
		if (mAppearData.AppearPattern[IndexCount] == (int)SQUADRON_TYPE.MineField)
		{
			SetRandomIndex(m_nTempCOunt);
		}
		
		for (int index = IndexCount * 5; index < 5 + IndexCount * 5; ++index)
		{
			int EnemyIndex = mAppearData.Enemy[index];
			if (EnemyIndex != (int)SPAWN_ENEMY_TYPE.SPAWN_NONE)
			{
				// Non-drone squadrons on left or right patterns share one spawn point and exit for
				// all five slots. Others get a fresh Bezier path, a per-slot position offset (slot
				// minus IndexCount*5) and a new stored exit.
				if(mAppearData.AppearPattern[IndexCount] == (int)SQUADRON_TYPE.Dron12 || mAppearData.AppearPattern[IndexCount] == (int)SQUADRON_TYPE.Dron1X7 ||
				   m_SpawnPositionPattern != SPAWNPOSITION_PATTERN.PATTERN_LEFT && m_SpawnPositionPattern != SPAWNPOSITION_PATTERN.PATTERN_RIGHT)
				{
					BezierPos = SetBezierPosition(m_SpawnPositionPattern);
					SpawnPosition = _YSpawnPositionTable.GetSpawnLocation(m_SpawnPositionPattern, (SQUADRON_TYPE)mAppearData.AppearPattern[IndexCount], index - IndexCount*5);
					Vector3 DisAppearPos = SetDisAppearPosition(m_SpawnPositionPattern, (DISAPPEAR_TYPE)mAppearData.DisappearType[IndexCount], (SQUADRON_TYPE)mAppearData.AppearPattern[IndexCount], SpawnPosition, index, DisAppearPosTemp );
				}
				// The exit passed on is the m_DisappearPosTemp field that SetDisAppearPosition has
				// just updated.
				GameObject obj = Spawn(EnemyIndex, SpawnPosition, index, (SQUADRON_TYPE)mAppearData.AppearPattern[IndexCount], m_SpawnPositionPattern, (MOVE_TYPE)mAppearData.MoveType[index], (DISAPPEAR_TYPE)mAppearData.DisappearType[IndexCount], m_DisappearPosTemp, BezierPos );
			}
		}
	}
	
	/// <summary>
	/// Handles DronZerg rows, taking the spawn pattern from squadron 0. For each of the three
	/// squadrons, the first non-zero slot supplies both the enemy ID and the position. Five copies
	/// are spawned there with indices MainIndex*5 to MainIndex*5+4. If squadron 2's first filled
	/// slot is 12, the position offset is 2 and the copies take indices 10–14.
	/// </summary>
	private void SpawnDron()
	{
		m_SpawnPositionPattern = GetSpawnPositionPattern((SPAWNPOSITION_PATTERN)_AppearData.SpawnPosition[0]);
		Vector3 DisAppearPosTemp = SetDisAppearPosition(m_SpawnPositionPattern, (DISAPPEAR_TYPE)_AppearData.DisappearType[0], (SQUADRON_TYPE)_AppearData.AppearPattern[0], new Vector3(0,0,0), 0, m_DisappearPosTemp );
        Vector2[] BezierPos = SetBezierPosition(m_SpawnPositionPattern);
		
		if (m_SpawnPositionPattern == SPAWNPOSITION_PATTERN.PATTERN_NONE)
        {   
            return;
        }
		for(int MainIndex =0; MainIndex<3;  ++MainIndex)
		{
			for(int nIndexcount = 0+MainIndex*5; nIndexcount < 5+MainIndex*5; ++nIndexcount)
			{
				int CheckIndex = _AppearData.Enemy[nIndexcount];
				if(CheckIndex != 0)	//비어있지 않다는건
				{
					Vector3 SpawnPosition = _YSpawnPositionTable.GetSpawnLocation(m_SpawnPositionPattern, (SQUADRON_TYPE)_AppearData.AppearPattern[MainIndex], nIndexcount - MainIndex*5);
					for(int count = 0; count<5; ++count)
					{
						GameObject obj = Spawn(CheckIndex, SpawnPosition, count+MainIndex*5, (SQUADRON_TYPE)_AppearData.AppearPattern[MainIndex], m_SpawnPositionPattern, (MOVE_TYPE)_AppearData.MoveType[nIndexcount], (DISAPPEAR_TYPE)_AppearData.DisappearType[MainIndex], m_DisappearPosTemp, BezierPos );
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// Twin five-slot flag arrays filled by SetRandomIndex.
	/// </summary>
	public int[] X, P;
	/// <summary>
	/// Running count of enemies for the current row, passed to each spawned enemy as its max count.
	/// It is reset after each successful spawn and in SetAppearDataforIndex.
	/// </summary>
	int m_nTempCOunt = 0;
	/// <summary>
	/// Clears both arrays, sets the first count entries to 1, then swaps each slot with a random
	/// slot 0–3. The same swap is applied to both arrays, so X and P stay equal. A count of 2
	/// starts as 1,1,0,0,0 before the shuffle; a count above 5 leaves all zeros.
	/// </summary>
	public void SetRandomIndex(int count)
	{
		for(int k=0; k< 5; ++k)
		{
			P[k] = 0;
			X[k] = 0;
		}
		
		if(count <= 5)
		{
			for(int index =0; index < count; ++index)
			{
				P[index] = 1;
				X[index] = 1;
			}
			for(int index =0; index < 5; ++index)
			{
				int RandomIndex = UnityEngine.Random.Range(0,4);
				int temp = X[RandomIndex];
				X[RandomIndex] = X[index];
				X[index] = temp;
				
				temp = P[RandomIndex];
				P[RandomIndex] = P[index];
				P[index] = temp;
			}
		}
	}
		
	/// <summary>
	/// Adds the row's non-empty slots, out of 15, to the running count. DronZerg rows triple that
	/// count and take their own spawn path, while other rows spawn squadrons 0–2 in order. The
	/// method returns true on every call, so SpawnRoutine always advances after it.
	/// </summary>
	public bool SpawnEnemy(QDataEnemyAppear mAppearData )
	{
		//스폰 아이템에서 유효값이 있다면 카운트
		for (int count = 0; count < 15; ++count)
		{
			if (mAppearData.Enemy[count] != (int)SPAWN_ENEMY_TYPE.SPAWN_NONE)
			{
				m_nTempCOunt++;
			}
		}
		
		if (mAppearData.AppearPattern[0] == (int)SQUADRON_TYPE.DronZerg)
		{
			m_nTempCOunt *= 3;
			SpawnDron();
		}
		else
		{
			for(int nIndex = 0; nIndex < 3; ++nIndex)
			{
				SpawnEnemyForIndex(nIndex, mAppearData);
			}
		}		
		
		IceFieldPassed = false;
		return true;
	}
	#endregion

	#region Spawn item
	/// <summary>
	/// Maps an enemy ID to a preloaded prefab. IDs in the 200s pick unit prefabs and IDs in the
	/// 300s pick named prefabs, with pairs such as 201 and 211 sharing one. ID 601 gives the shark
	/// missile. IDs 101–105 pick one of the first three ship prefabs at random, and any other ID
	/// falls back to unit prefab 0.
	/// </summary>
	GameObject GetEnemyPrefabIndex(int EnemyIndex)
	{
		switch (EnemyIndex)
		{
		case 201:
		case 211:
		case 299:
			return Global.PrefabMgr.preloader.UnitPrefabEnemy[0];
		case 202:
		case 212:
			return Global.PrefabMgr.preloader.UnitPrefabEnemy[1];
		case 203:
		case 213:
			return Global.PrefabMgr.preloader.UnitPrefabEnemy[2];
		case 204:
		case 214:
			return Global.PrefabMgr.preloader.UnitPrefabEnemy[3];
		case 205:
		case 206:
		case 215:
		case 216:
			return Global.PrefabMgr.preloader.UnitPrefabEnemy[4];
		case 207:
		case 208:
		case 217:
		case 218:
			return Global.PrefabMgr.preloader.UnitPrefabEnemy[5];
		case 301:
		case 311:
			return Global.PrefabMgr.preloader.NamedPrefabEnemy[0];
		case 302:
		case 312:
			return Global.PrefabMgr.preloader.NamedPrefabEnemy[1];
		case 303:
		case 313:
			return Global.PrefabMgr.preloader.NamedPrefabEnemy[2];
		case 304:
		case 314:
			return Global.PrefabMgr.preloader.NamedPrefabEnemy[3];
		case 305:
		case 306:
		case 315:
		case 316:
			return Global.PrefabMgr.preloader.NamedPrefabEnemy[4];
		case 307:
		case 308:
		case 317:
		case 318:
			return Global.PrefabMgr.preloader.NamedPrefabEnemy[5];
		case 601:
			return pbShorkMissile;
		case 101:
		case 102:
		case 103:
		case 104:
		case 105:
		{
			GameObject Asset = Global.PrefabMgr.preloader.ShipPrefabEnemy[UnityEngine.Random.Range(0, 3)];
			return Asset;
		}
		default:
		{
			GameObject Asset = Global.PrefabMgr.preloader.UnitPrefabEnemy[0];
			return Asset;
		}
		}
	}

	/// <summary>
	/// Builds one enemy facing 180° about Y. It looks up ability data, gets an instance for the
	/// ability's enemy type and configures it. If ability data or an instance is missing, it logs
	/// and returns null. The returned object is the same instance CreateGameObject configured.
	/// </summary>
	public GameObject Spawn(int EnemyIndex, Vector3 SpawnPosision, int SpawnIndex, SQUADRON_TYPE SpawnType, SPAWNPOSITION_PATTERN SpawnPositionPattern, MOVE_TYPE MoveType, DISAPPEAR_TYPE DisappearType, Vector3 mDisAppearPos, Vector2[] mBezierPos )
	{
		Quaternion Rotation = Quaternion.AngleAxis (180.0f, 
		                                            new Vector3 (0.0f, 1.0f, 0.0f));
		
		QDataEnemyAbility EnemyAbility = GetEnemyAbility(EnemyIndex);
		if (EnemyAbility == null)
		{
			Debug.LogError("EnemyAbility Not Found. CurrentSpawnIndex : " + m_nCurrentSpawnIndex + ", EnemyID :" +EnemyIndex); 
			return null;
		}
		
		GameObject ObjectType = GetEnemyObjectByType ((SPAWN_ENEMY_TYPE) EnemyAbility.EnemyType, EnemyIndex);
		
		if (ObjectType == null)
		{
			Debug.LogError ("SpawnEnemyObject Not Found. CurrentSpawnIndex : " + m_nCurrentSpawnIndex + ", EnemyID :" + EnemyIndex);
			return null;
		}
			
		
		GameObject CreateObj = CreateGameObject (EnemyAbility, ObjectType, SpawnPosision, Rotation, SpawnIndex, SpawnType, SpawnPositionPattern, MoveType, mDisAppearPos, mBezierPos );
		
		
		
		return ObjectType;
	}

	/// <summary>
	/// Turns an enemy type into a spawned instance. Enemy, boss and air types go through the
	/// ID-to-prefab mapping, and each ship type uses its fixed prefab field. Any unlisted type
	/// returns null, which Spawn logs.
	/// </summary>
	public GameObject GetEnemyObjectByType(SPAWN_ENEMY_TYPE enemyType, int enemyIndex)
	{
		GameObject ObjectType = null;
		switch (enemyType)
		{
		case SPAWN_ENEMY_TYPE.SPAWN_ENEMY:
		{
			Quaternion Rotation = Quaternion.AngleAxis (0.0f, 
			                                            new Vector3 (0.0f, 0.0f, 0.0f));
			ObjectType = Global.PrefabMgr.EnemySpawn (GetEnemyPrefabIndex(enemyIndex).transform);
		}
		break;
		
		case SPAWN_ENEMY_TYPE.SPAWN_BOSS:
		{
			ObjectType = Global.PrefabMgr.EnemySpawn (GetEnemyPrefabIndex(enemyIndex).transform);
		}
		break;
		
		case SPAWN_ENEMY_TYPE.SPAWN_AIR:
		{
			ObjectType = Global.PrefabMgr.EnemySpawn (GetEnemyPrefabIndex(enemyIndex).transform);
		}
		break;
		
		case SPAWN_ENEMY_TYPE.SPAWN_SHIP_BOX:
			ObjectType = Global.PrefabMgr.EnemySpawn (SpawnEnemy_101_101_CarrierShip.transform);
			break;
		
		case SPAWN_ENEMY_TYPE.SPAWN_SHIP_REPAIR_BOX:
			
			ObjectType = Global.PrefabMgr.EnemySpawn (SpawnEnemy_102_102_SaveShip.transform);
			break;
		
		case SPAWN_ENEMY_TYPE.SPAWN_SHIP_LOOT:
			
			ObjectType = Global.PrefabMgr.EnemySpawn (SpawnEnemy_103_103_RewardShip.transform);
			break;
		
		case SPAWN_ENEMY_TYPE.SPAWN_SHIP_LASER:
			
			ObjectType = Global.PrefabMgr.EnemySpawn (SpawnEnemy_104_104_ShootShip.transform);
			break;
		
		case SPAWN_ENEMY_TYPE.SPAWN_SHIP_BARRIER:
			
			ObjectType = Global.PrefabMgr.EnemySpawn (SpawnEnemy_105_105_Barrier.transform);
			break;

		case SPAWN_ENEMY_TYPE.SPAWN_SHIP_TIME_ATTACK:
			
			ObjectType = Global.PrefabMgr.EnemySpawn (SpawnEnemy_106_106_Leasor.transform);
			break;

		case SPAWN_ENEMY_TYPE.SPAWN_SHIP_WARNING:
			
			ObjectType = Global.PrefabMgr.EnemySpawn (SpawnEnemy_107_Warning.transform);
			break;

		case SPAWN_ENEMY_TYPE.SPAWN_SHIP_CLUSTER:
			
			ObjectType = Global.PrefabMgr.EnemySpawn (SpawnEnemy_108_ClusterSupport.transform);
			break;

		case SPAWN_ENEMY_TYPE.SPAWN_SHIP_ENERGY:
			
			ObjectType = Global.PrefabMgr.EnemySpawn (SpawnEnemy_109_EnergyTanker.transform);
			break;
			
		case SPAWN_ENEMY_TYPE.SPAWN_SHIP_MISSILE:
			
			ObjectType = Global.PrefabMgr.EnemySpawn (SpawnEnemy_110_MissileLighter.transform);
			break;
			
		case SPAWN_ENEMY_TYPE.SPAWN_SHIP_BLACKHOLE:
			
			ObjectType = Global.PrefabMgr.EnemySpawn (SpawnEnemy_501_501_BlackHole.transform);
			break;

		case SPAWN_ENEMY_TYPE.SPAWN_SHIP_EXTRA_A:
			
			ObjectType = Global.PrefabMgr.EnemySpawn (SpawnEnemy_ExtraShipA.transform);
			break;

		case SPAWN_ENEMY_TYPE.SPAWN_SHIP_EXTRA_B:
			
			ObjectType = Global.PrefabMgr.EnemySpawn (SpawnEnemy_ExtraShipB.transform);
			break;
		}

		return ObjectType;
	}
	/// <summary>
	/// Places and rotates the instance, then fills in whichever EnemyInfo, RewardInfo and
	/// EnemyBaseBehavior components it carries. The core reward and missile ability are adjusted by
	/// stage leveling. AfterSpawned is broadcast last, so receivers see the values already set.
	/// </summary>
	private GameObject CreateGameObject(QDataEnemyAbility EnemyAbility, GameObject TargetObject, 
	                                  Vector3 SpawnPosition, Quaternion Rotation, int SpawnIndex, SQUADRON_TYPE SpawnType, 
	                                  SPAWNPOSITION_PATTERN SpawnPositionPattern, MOVE_TYPE MoveType, Vector3 DisAppearPos, Vector2[] BezierPos )
	{
		TargetObject.transform.position = SpawnPosition;
		TargetObject.transform.rotation = Rotation;
		
		EnemyInfo EnemyInfo = TargetObject.GetComponent<EnemyInfo> ();
		if (null != EnemyInfo)
		{
			EnemyInfo.m_enemyInfo = EnemyAbility;
		}
		
		RewardInfo rewardInfo = TargetObject.GetComponent<RewardInfo> ();
		
		if (null != rewardInfo)
		{
			rewardInfo.SpawnProbability = EnemyAbility.LootCount;
			rewardInfo.TrackerScoreType = EnemyAbility.EnemyID;
			rewardInfo.EnemyID = EnemyAbility.EnemyID;
			
			rewardInfo.CoreReward = _YSpawnStageLeveling.AddLevelingScore(EnemyAbility.Score);
			
			rewardInfo.RecollectionScoreReward = EnemyAbility.Score;
			
			// When the setup mode value is 0, the loot ID is zeroed; otherwise it comes from the
			// ability data.
			if (SetupDataInfo.Get.i_ModeLevel == 0)
				rewardInfo.LootZemDataId = 0;
			else
				rewardInfo.LootZemDataId = EnemyAbility.LootZem;
			rewardInfo.LootItemDataId = EnemyAbility.LootItem;
		}
		
		EnemyBaseBehavior EnemyBase = TargetObject.GetComponent<EnemyBaseBehavior> ();
		if (null != EnemyBase)
		{
			Vector3 DisAppearPosition;
			Vector3 SpawnPositionTemp;
			//디존계열 분류
			if(SpawnType ==SQUADRON_TYPE.Dron12 ||SpawnType ==SQUADRON_TYPE.Dron1X7 ||SpawnType ==SQUADRON_TYPE.Dron1 ||SpawnType ==SQUADRON_TYPE.Dron2 ||SpawnType ==SQUADRON_TYPE.Dron11 ||SpawnType ==SQUADRON_TYPE.Dron5 ||SpawnType ==SQUADRON_TYPE.Dron7 ||SpawnType ==SQUADRON_TYPE.Dron8 )
			{
				SpawnPositionTemp = _YSpawnPositionTable.GetSpawnPosition(0);
				DisAppearPosition = GetAppearPosition(SpawnType, SpawnPositionTemp, SpawnPosition, SpawnIndex, DisAppearPos, SpawnPositionPattern);
			}		
			//lr Dron계열아닌 일반 Enemy
			else if( SpawnPositionPattern == SPAWNPOSITION_PATTERN.PATTERN_RIGHT || SpawnPositionPattern == SPAWNPOSITION_PATTERN.PATTERN_LEFT )
			{
				DisAppearPosition = SpawnPosition;
			}
			else //일반Enemy 다른 패턴있는 계열
			{	
				SpawnPositionTemp = _YSpawnPositionTable.GetSpawnPosition(0);
				DisAppearPosition = GetAppearPosition(SpawnType, SpawnPositionTemp, SpawnPosition, SpawnIndex, DisAppearPos, SpawnPositionPattern);
			}
			EnemyBase.SetMoveHandler(SpawnPositionPattern, MoveType, SpawnType);
			
			// Reads the ability through the EnemyInfo component set above, not the EnemyAbility
			// parameter.
			EnemyBase.SetMissileAbility(_YSpawnStageLeveling.AddLevelingMissile(EnemyInfo.m_enemyInfo));
			
			EnemyBase.SetQuickShotTime(EnemyAbility.QuickshotTime);	
			EnemyBase.SetEnemyPrefabNum(EnemyAbility.EnemyID);	
			EnemyBase.SetEnemyLevel(EnemyAbility.Level);
			// Tags the enemy with the row index it was spawned from.
			EnemyBase.SetEnemySpawnID(m_nCurrentSpawnIndex);
			EnemyBase.SetEnemyMaxCount(m_nTempCOunt);
			EnemyBase.SetMissileType(EnemyAbility.AttackType, EnemyAbility.AttackCount);
			EnemyBase.SetSquadronType(SpawnType);
			EnemyBase.SetMoveType(MoveType);
			EnemyBase.SetMovePosition(DisAppearPosition, DisAppearPos, SpawnPosition);
			
			EnemyBase.SetMovePattern(SpawnPositionPattern, 	SpawnIndex);
			EnemyBase.SetBezierPosition(BezierPos);
		}
		
		TargetObject.BroadcastMessage( "AfterSpawned" );

		return TargetObject;
	}
	
	/// <summary>
	/// Hands the appear-point calculation to the spawn position table.
	/// </summary>
	private Vector3 GetAppearPosition(SQUADRON_TYPE SpawnType, Vector3 AppearPosition, Vector3 SpawnPos, int SpawnIndex, Vector3 DisAppearPosition, SPAWNPOSITION_PATTERN SpawnPositionPattern)
	{
		return _YSpawnPositionTable.GetAppearPosition(SpawnType, AppearPosition, SpawnPos, SpawnIndex, DisAppearPosition, SpawnPositionPattern);
    }
	
	/// <summary>
	/// Returns null when the ID has no ability data; Spawn treats that as a failed spawn.
	/// </summary>
	private QDataEnemyAbility GetEnemyAbility(int EnemyIndex)
	{
		QDataEnemyAbility EnemyAbility = Global.GameData.FindEnemyAbilityData(EnemyIndex);
		if (null != EnemyAbility)
			return EnemyAbility;
		
		return null;
	}
	#endregion
	#region boss skill spawn
	/// <summary>
	/// Sends a boss skill to the boss-skill spawner. The shark-missile case reshuffles the X/P
	/// flags using SummonLevel before spawning; unlisted skill types do nothing.
	/// </summary>
	public void BossSkillSummon(BOSS_SKILL_TYPE SkillType, int SummonCount, int SummonLevel, bool isBoss)
	{
		switch (SkillType)
		{
			case BOSS_SKILL_TYPE.GUARD_MACHINE:
				_YSpawnEnemyBossSkill.SpawnGuardMachine(SummonCount, SummonLevel, isBoss);
				break;
			case BOSS_SKILL_TYPE.RIDER:
				_YSpawnEnemyBossSkill.SpawnRider(SummonCount, SummonLevel, isBoss);
				break;
			case BOSS_SKILL_TYPE.SHEILD_RIDER:
				_YSpawnEnemyBossSkill.SpawnShieldRider(SummonCount, SummonLevel, isBoss);
				break;
			case BOSS_SKILL_TYPE.SHORK_MISSILE:
				SetRandomIndex(SummonLevel);
				_YSpawnEnemyBossSkill.SpawnShorkMissile(SummonCount, SummonLevel, isBoss);
				break;
			case BOSS_SKILL_TYPE.ROCKET_RIDER:
				_YSpawnEnemyBossSkill.SpawnRocketRider(SummonCount, SummonLevel, isBoss);
				break;
		}
	}

	public bool m_YIsBossGuardMachine = false;			//!< 경호로봇 스폰 체크용 변수
	public bool m_YIsBossRider = false;						//!< 라이더 스폰 체크용 변수
	public bool m_YIsBossSharkMissile = false;				//!< 샤크미사일 스폰 체크용 변수
	public bool m_YIsBossRocket = false;					//!< 로켓 스폰 체크용 변수
	
	/// <summary>
	/// Each flag set from outside fires its skill once with fixed counts and is then cleared. The
	/// shark-missile case shuffles with 3 here, and BossSkillSummon shuffles again with 3.
	/// </summary>
	public void TestBossSkill()
	{
		if (m_YIsBossGuardMachine == true)
		{
			BossSkillSummon(BOSS_SKILL_TYPE.GUARD_MACHINE, 5, 1, false);
			m_YIsBossGuardMachine = false;
		}
		
		if (m_YIsBossRider == true)
		{
			BossSkillSummon(BOSS_SKILL_TYPE.RIDER, 5, 5, false);
			m_YIsBossRider = false;
		}
		
		if (m_YIsBossSharkMissile == true)
		{
			SetRandomIndex(3);
			BossSkillSummon(BOSS_SKILL_TYPE.SHORK_MISSILE, 5, 3, false);
			m_YIsBossSharkMissile = false;
		}
		
		if (m_YIsBossRocket == true)
		{
			BossSkillSummon(BOSS_SKILL_TYPE.ROCKET_RIDER, 5, 3, false);
			m_YIsBossRocket = false;
		}
	}
	#endregion
	
	#region QuickShot
	/// <summary>
	/// Quick-shot time uses hundredths of a second, like SpawnTime; a value of 0 returns at once.
	/// </summary>
	public void CheckQuickShot(float mQuickShotTime, float mAppearTime)
	{
		if(mQuickShotTime == 0.0f) return;
		
		float CurrentTime = Time.time - mAppearTime;
		
		if(CurrentTime < (mQuickShotTime/100.0f))
		{
		}
	}
	#endregion
	#endregion
	
	#region ShorkMissile System
	/// <summary>
	/// With no missiles for the current stage, only the timer and the stage rollover advance.
	/// Otherwise, once the timer passes the interval, it summons that many missiles and lengthens
	/// the interval. The timer keeps running, so with the defaults shots come at about 10, 20, 30,
	/// 40, 50 and 60 s. The last shot passes 60 s and moves to the next stage.
	/// </summary>
	private void ShootShorkMissile()
	{
		if (m_nSharkmissileNumber <= 0)
		{
			m_fSharkMissileCheckTime += Time.smoothDeltaTime;
			CheckStandardTime();
			return;
		}
		
				
		if (m_fSharkMissileCheckTime > m_fSharkMissileCreateTime)
		{
			//Shork Character Create Function
			SetRandomIndex(m_nSharkmissileNumber);
			// The missile count is passed as the level, which the shark-missile case uses to
			// shuffle the X/P flags, with a summon count of 0.
			BossSkillSummon (BOSS_SKILL_TYPE.SHORK_MISSILE , 0, m_nSharkmissileNumber, false);
			SetShorkMissileShootTime();
			m_fSharkMissileCheckTime += Time.smoothDeltaTime;
			CheckStandardTime();
			return;
		}
		
		m_fSharkMissileCheckTime += Time.smoothDeltaTime;
	}
	
	/// <summary>
	/// Once the timer passes the standard time (60 s by default), it moves to the next stage's
	/// missile count and restarts the interval and timer.
	/// </summary>
	private void CheckStandardTime()
	{
		if(m_fSharkMissileCheckTime > m_fSharkMissileSpawnStandardTime)
		{
			 AddShorkMissileToStage();
			 SetShorkMissileData();
		}
	}

	public int[] m_nSharkMissileByStage;								//!< 스테이지별 샤크미사일발사용 수
	
	public float m_fSharkMissileSpawnStandardTime = 60.0f;			//!< 샤크미사일 정지 및 스테이지 올리기 기준시간(단위sec)
	public float m_fSharkMissileSpawnSumTime = 10.0f;		//!< 샤크미사일 생성 간격 증가량
	
	private int m_nSharkmissileNumber = 0;									//!< 샤크미사일 발사수
	private int m_nSharkMissileCounter = 0;									//!< 스테이지 카운터
	
	private float m_fSharkMissileCreateTime = 10.0f;						//!< 샤크미사일 생성 간격시간
	private float m_fSharkMissileCheckTime = 0.0f;							//!< 샤크미사일 생성 체크 타임 변수(단위sec)

	/// <summary>
	/// 샤크미사일 시스템 1회 초기화
	/// </summary>
	private void InitShorkMissileSystem() { m_nSharkmissileNumber = m_nSharkMissileByStage[m_nSharkMissileCounter]; }
	
	/// <summary>
	/// 스테이지 증가
	/// </summary>
	private void AddShorkMissileToStage()
	{
		// Past the last entry, the counter stops. The final entry's count stays in use, so with
		// three entries the stage stays on entry 2.
		if (m_nSharkMissileCounter > m_nSharkMissileByStage.Length - 1)
			return;
		
		++m_nSharkMissileCounter;
		
		if (m_nSharkMissileCounter < m_nSharkMissileByStage.Length)
		{
			m_nSharkmissileNumber = m_nSharkMissileByStage[m_nSharkMissileCounter];
		}
	}
	
	/// <summary>
	/// 생성간격 증가
	/// </summary>
	private void SetShorkMissileShootTime() {	m_fSharkMissileCreateTime += m_fSharkMissileSpawnSumTime; }

	/// <summary>
	/// 샤크미사일 정보 초기화(기본간격으로)
	/// </summary>
	private void SetShorkMissileData()
	{
		// After the first stage, the base interval equals the step, not the initial 10 s field
		// value.
		m_fSharkMissileCreateTime = m_fSharkMissileSpawnSumTime;
		m_fSharkMissileCheckTime = 0.0f;
	}
	#endregion
}
