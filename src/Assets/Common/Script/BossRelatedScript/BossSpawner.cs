/*
 * Chooses and spawns bosses from a boss-appear table, moving a 1-based cursor mNextBossPos through
 * it and wrapping to 1 past the end. Start sets the table size for the difficulty, moves the
 * cursor to entry 1 and loads it. ProcessAppearLogic then randomly picks bosses from the current
 * entry, spawns each through AppearBoss, records their names to avoid repeats, and advances the
 * cursor. AppearBoss instantiates the prefab for the boss type, applies leveled HP and reward
 * data, and counts the boss with enter_boss; destroy_boss and is_destroy_all_boss track how many
 * remain. Hell mode uses a separate delayed path that spawns one fixed boss.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossSpawner : MonoBehaviour {
	/// <summary>
	/// AppearBoss indexes this list by the ability's BossType cast to int; a type at or past Count
	/// yields no boss.
	/// </summary>
	public List<GameObject>	mBossShips = new List<GameObject>();			// 보스SPAWN테이블

	public GameObject		mWarning;
	public GameObject		mHUDStageInfo;
	
	public Transform		mAppearBossPos;
	
	/// <summary>
	/// This is the upper bound for the cursor: set_next_index accepts values up to and including
	/// it, and add_next_index wraps once it is exceeded.
	/// </summary>
	public int				mBossAppearTableSize = 0;
	
	private int				mNextBossPos		= 0;
	
	private QDataBossApper	mNextAppearData		= null;
	private QDataBossApper 	mPrevAppearData		= null;
	
	private bool			m_bossAppearing		= false;
	public bool BossAppearing
	{
		get { return m_bossAppearing; }
		set { m_bossAppearing = value; }
	}
	
	private int mBossCount = 0;
	
	private bool			mPlaying			= false;
	
	/// <summary>
	/// A ring of the four most recently spawned boss names, newest at index 0;
	/// CheckPrevAppearBossName rejects any name still in it.
	/// </summary>
	private string[]		mPrevAppearBossName;
	
	
	// Use this for initialization
	void Start () {
		
		// The size must be known before the cursor moves to 1 and its entry loads, because
		// add_next_index compares against it later.
		SetBossAppearTableByModeLevel();
		mNextBossPos++;
		
		NextAppearData();
		
		Global.Player.GameInfo.OnPlayerPlay += OnPlayerPlays;					// 이벤트 - 플레이어가 라운드 시작
		Global.Player.GameInfo.OnPlayerDie += OnPlayerDied;					// 이벤트 - 플레이어 죽음
		
		// New entries start null and never equal a real name, so every boss passes the repeat
		// check until the ring fills.
		mPrevAppearBossName = new string[4];
	}
	
	private void SetBossAppearTableByModeLevel()
	{
		DataTableType mDataTable;
		
		// Only the easy level uses the easy table; every other value, including unknown ones,
		// falls through to the regular table. Only its row count is kept.
		switch((MODE_LEVEL_TYPE)SetupDataInfo.Get.i_ModeLevel)
		{
		case MODE_LEVEL_TYPE.EASY_LEVEL:
			mDataTable = GaldeVioDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eBossAppearEasy);
			mBossAppearTableSize = mDataTable.Count;
			break;
		case MODE_LEVEL_TYPE.NORMAL_LEVEL:
		case MODE_LEVEL_TYPE.HARD_LEVEL:
		default:
			mDataTable = GaldeVioDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eBossAppear);
			mBossAppearTableSize = mDataTable.Count;
			break;
		}
	}

	/// <summary>
	/// Both the local flag and the global play flag are set; OnPlayerDied clears both.
	/// </summary>
	void OnPlayerPlays()
	{
		this.mPlaying = true;
		Global.Player.GameInfo.m_bPlaying = true;		// 보스가 공격하는 동안 (BossAttackBehavior)
	}
	
	void OnPlayerDied()
	{
		this.mPlaying = false;
		Global.Player.GameInfo.m_bPlaying = false;
	}
	
	private void NextAppearData()
	{
		mNextAppearData = Global.GameData.FindBossAppearData(mNextBossPos);
	}
	
	/// <summary>
	/// Skips ahead without wrapping; for example, a cursor of 3 with JumpCount 2 loads entry 5.
	/// </summary>
	public void PassBoss(int JumpCount)
	{
		mNextBossPos += JumpCount;
		NextAppearData();
	}
	
	public int get_data_index()	{ return mNextBossPos; }

	/// <summary>
	/// Any index above the table size is ignored and leaves the current entry in place.
	/// </summary>
	public void set_next_index(int idx)
	{
		if( idx <= mBossAppearTableSize )
		{
			mNextBossPos = idx;
			NextAppearData();
		}
	}
	/// <summary>
	/// Wrap example: with a size of 10, the cursor goes from 10 to 11 and is reset to 1.
	/// </summary>
	public void add_next_index()
	{
		mNextBossPos++;
		if( mNextBossPos > mBossAppearTableSize/*스테이지스폰테이블은몇개있는가*/)
		{
			mNextBossPos = 1;
		}
		
		NextAppearData();
	}
	
	// Update is called once per frame
	void Update () {
		
		if(mPlaying == false) return;
		
	}
	
	public void enter_boss()
	{
		mBossCount++;
	}
	
	public void destroy_boss()
	{
		mBossCount--;
	}

	/// <summary>
	/// This is true only when the count is exactly zero.
	/// </summary>
	public bool is_destroy_all_boss()
	{
		if(mBossCount == 0)
			return true;
		
		return false;
	}
	
	/// <summary>
	/// Returns false when the ability data is missing or when the name is among the recent four;
	/// either way the boss is not picked.
	/// </summary>
	private bool CheckPrevAppearBossName(int bossid)
	{
		bool retValue = true;
		
		QDataBossAbility mBossAbility;
		mBossAbility = Global.GameData.FindBossAbilityData(bossid);
		
		if(null == mBossAbility)
		{
			Debug.LogError("Not Find BossAbility Data in BossSpawner");
			return false; 
		}
		
		for(int i = 0; i < mPrevAppearBossName.Length; i++)
		{
			if(mPrevAppearBossName[i] == mBossAbility.BossName)
			{
				retValue = false;	
			}
		}
		
		return retValue;
	}
	
	private void InsertPrevAppearBossName(int bossid, bool isChamp)
	{
		QDataBossAbility mBossAbility;
		mBossAbility = Global.GameData.FindBossAbilityData(bossid);
		
		if(null == mBossAbility)
		{
			Debug.LogError("Not Find BossAbility Data in BossSpawner");
			return; 
		}
		
		// Shifts every name one slot later and drops the oldest; for example, [A,B,C,D] plus E
		// gives [E,A,B,C], and a champ entry also writes slot 2, giving [E,A,E,C].
		for(int i = mPrevAppearBossName.Length - 1; i >= 1; i--)
		{
			mPrevAppearBossName[i] = mPrevAppearBossName[i - 1];
		}
		
		mPrevAppearBossName[0] = mBossAbility.BossName;
		
		if(isChamp)
		{
			mPrevAppearBossName[2] = mBossAbility.BossName;	
		}
		
	}
	
	public void ProcessAppearLogic()
	{
		// Hell Mode
		if ( SetupDataInfo.Get.i_ModeLevel == (int)MODE_LEVEL_TYPE.HELL_LEVEL )
		{
			// Hell mode always rereads entry 1, so the cursor does not affect which entry is used.
			mNextAppearData = Global.GameData.FindBossAppearData(1);
		}
		
		// An entry counts as a champ entry if any Champ ID is nonzero; it then draws from Champ
		// instead of Boss.
		bool isChamp = false;
		for(int k = 0; k < mNextAppearData.Champ.Length; k++)
		{
			if(mNextAppearData.Champ[k] != 0)
			{
				isChamp = true;	
			}
		}
		
		bool[] sortValue;
		
		if(isChamp)
		{
			sortValue = new bool[mNextAppearData.Champ.Length];	
		}
		else
		{
			sortValue = new bool[mNextAppearData.Boss.Length];
		}
		
		for(int i = 0; i < sortValue.Length; i++)
		{
			sortValue[i] = false;
		}
		
		int count = 0;
		int randnum = 0;
		// Each slot is drawn at random at most once, and Random.Range excludes the upper bound.
		// The loop ends when BossCount bosses are picked or every slot has been tried, so zero IDs
		// or recent names can leave fewer bosses than BossCount.
		bool[] tried = new bool[sortValue.Length];
		int triedCount = 0;
		while(count != mNextAppearData.BossCount && triedCount < sortValue.Length)
		{
			randnum = Random.Range(0, sortValue.Length);
			if(!tried[randnum])
			{
				tried[randnum] = true;
				triedCount++;
				if(isChamp)
				{
					if(mNextAppearData.Champ[randnum] != 0)
					{
						if(CheckPrevAppearBossName(mNextAppearData.Champ[randnum]))
						{
							sortValue[randnum] = true;
							count++;
						}
					}
				}
				else
				{
					if(mNextAppearData.Boss[randnum] != 0)
					{
						if(CheckPrevAppearBossName(mNextAppearData.Boss[randnum]))
						{
							sortValue[randnum] = true;
							count++;
						}
					}	
				}
			}
		}
		
		// Bosses spawn in array order, and appearbossid ends as the last picked ID, which the
		// warning, event and UI use; it stays 0 if nothing was picked.
		int appearbossid = 0;
		for(int j = 0; j < sortValue.Length; j++)
		{
			if(sortValue[j])
			{
				if(isChamp)
				{
					appearbossid = mNextAppearData.Champ[j];
				}
				else
				{
					appearbossid = mNextAppearData.Boss[j];
				}

				BossAppearInfo bai;
				bai.champbossid 	=	appearbossid;
				bai.level			=	1;
				
				GameObject _boss = AppearBoss(bai);
								
				InsertPrevAppearBossName(appearbossid, isChamp);
			}
		}

		// The flag is set even when no boss spawned.
		m_bossAppearing = true;
		
		// Champ entries skip the warning, the OnBossAppear event and the UI, and they leave
		// mPrevAppearData unchanged.
		if(!isChamp)
		{
			ShowWarning();
			mPrevAppearData = mNextAppearData;
			
			if(null != Global.Player.GameInfo.OnBossAppear)
			{
				Global.Player.GameInfo.OnBossAppear(appearbossid);
			}
			
			ShowBossAppearUI(appearbossid);
		}
		
		// The cursor advances once per call, wrapping to 1 after the last entry.
		add_next_index();
	}

	private void ShowWarning()
	{
		GameObject warningObj = Global.PrefabMgr.ParticleSpawn(mWarning.transform, mAppearBossPos.position, mAppearBossPos.rotation);
	}
	
	/// <summary>
	/// Returns null when the ability data is missing, the type is out of range or the prefab slot
	/// is empty. Otherwise the boss is parented to the spawner at local origin and counted.
	/// </summary>
	public GameObject AppearBoss(BossAppearInfo mData)
	{
		QDataBossAbility mBossAbility;
		mBossAbility = GaldeVioDataMgr.Get.FindBossAbilityData(mData.champbossid);

		// BOSS 정보 없음
		if ( mBossAbility == null )
		{
			return null;
		}
		
		int type = (int)mBossAbility.BossType;
		if(type >= mBossShips.Count)
		{
			return null;	
		}
		
		GameObject target = mBossShips[type];
		
		if(null != target)
		{
			GameObject mNewBoss = Global.PrefabMgr.EnemySpawn(target.transform);
			mNewBoss.transform.parent = this.gameObject.transform;
			mNewBoss.transform.localPosition = Vector3.zero;
			
			// 보스 정보 대입 시작
			BossAttackBehavior bah	= 	mNewBoss.GetComponent<BossAttackBehavior>();
			if(bah)
			{
				// 레벨링 처리를 위해 먼저 대입해줌
				Global.BossLevel = mData.level;
				
				DamageInfo di = mNewBoss.GetComponent<DamageInfo>();
				if(di)
				{
					// This uses the same threshold as BossPartBehavior.InitAbility, where level 1
					// and below take the regular leveling.
					if ( mData.level > 1 )
					{
						di.MaxHP = SpawnEnemyMgr.Instance._YSpawnStageLeveling.AddBossLevelingHPforEditMode(mBossAbility.HP, mData.level);
					}
					else
					{
						di.MaxHP = SpawnEnemyMgr.Instance._YSpawnStageLeveling.AddBossLevelingHp(mBossAbility.HP);
					}
				}

				bah.BossData	= mBossAbility;
			}
			
			RewardInfo ri = mNewBoss.GetComponent<RewardInfo>();
			if(ri)
			{
				ri.SpawnProbability				=	mBossAbility.LootCount;
				
				ri.TrackerScoreType					= 	mBossAbility.BossID;
				
				ri.EnemyID 	=	mBossAbility.BossID;
				
				ri.CoreReward	=	SpawnEnemyMgr.Instance._YSpawnStageLeveling.AddLevelingScore(mBossAbility.Score);
				ri.RecollectionScoreReward	=	mBossAbility.Score;
				
				// editor에선 zempoint만 
				if ( SetupDataInfo.Get.i_ModeLevel == 0 )
					ri.LootZemDataId 	= 0;
				else
					ri.LootZemDataId = mBossAbility.LootZem;
				
				ri.LootItemDataId = mBossAbility.LootItem;
			}
			
			// Only successful spawns are counted, and destroy_boss must balance each of them.
			enter_boss();
			
			return mNewBoss;
		}
		return null;
	}
	
	void SetPlaying(bool playing)
	{
		mPlaying = playing;
	}
	
	/// <summary>
	/// The HUD stage info refreshes only when the stage-clear effect is not playing.
	/// </summary>
	void BossDisappeared()
	{
		BossAppearing = false;
		// 보스가 모두 사라지면 다음 보스의 스테이지를 HUD 에 보인다 (스테이지 끝의 보스 뒤에는 다음 스테이지) : 클리어 중이면 그 스트림이 끝날 때 보인다
		if (!Global.Util.GetChild_AtMainGame("IngameAllClearPanel").GetComponent<AllClearHandler>().playingStageClearEffct)
			Global.Util.GetChild_AtMainGame("StageInfoPanel").GetComponent<HUDStageInfoHandler>().UpdateCurrentStageInfo();
	}
	
	/// <summary>
	/// This needs mPrevAppearData, which ProcessAppearLogic sets just before calling it; mode level
	/// 2 shows the player's hell-mode level, and other modes show the ability's Level.
	/// </summary>
	void ShowBossAppearUI(int bossspawnID)
	{
		if(null != mPrevAppearData)
		{
			// 보스 이름 / 레벨은 2010-12-02 이 시점부터 BossAbilityData Table 을 참조한다.
			QDataBossAbility mBossAbility;
			mBossAbility = GaldeVioDataMgr.Get.FindBossAbilityData( bossspawnID );
			
			if ( mBossAbility != null )
			{
				GameObject bobj = GameObject.FindGameObjectWithTag("BossAppearUI");
				if(null != bobj)
				{
					BossAppearUI bai = bobj.GetComponent<BossAppearUI>();
					if(null != bai)
					{
						int level = 0;
						// The level shown is the hell-mode progress level rather than the table
						// value.
						if( SetupDataInfo.Get.i_ModeLevel == 2 )
						{
							level = Global.Player.HellModeCurrentLevel;
						}
						else
						{
							level = mBossAbility.Level;
						}
						bai.Init(mPrevAppearData.StageScript, mBossAbility.BossName, level);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Spawns the boss by Invoke, using the method name, after 3 seconds.
	/// </summary>
	public void StartHellMode()
	{
		if ( null != Global.Player.GameInfo.OnBossAppear )
		{
			Global.Player.GameInfo.OnBossAppear(100610);	// BOSS 멸망전 보스ID
		}
		m_bossAppearing = true;
		Invoke("SpawnHeavyGunner", 3f);		
	}
	
	/// <summary>
	/// Reuses the controller that SpawnHeavyGunner stored, after 3 seconds; CallHeavyGunner does
	/// nothing if no spawn has happened yet.
	/// </summary>
	public void HellModeBossAppear()
	{
		if ( null != Global.Player.GameInfo.OnBossAppear )
		{
			Global.Player.GameInfo.OnBossAppear(100610);	// BOSS 멸망전 보스ID
		}
		m_bossAppearing = true;
		Invoke("CallHeavyGunner", 3f);
	}
	private BossHeavyGunnerBehavior mHeavyGunnerController;
	
	void CallHeavyGunner()
	{
		if(mHeavyGunnerController != null)
		{
			mHeavyGunnerController.Enter();
		}
	}
	
	/// <summary>
	/// Spawns through AppearBoss at level 1 and keeps the controller for later HellModeBossAppear
	/// calls.
	/// </summary>
	void SpawnHeavyGunner()
	{
		int BossSpawnID = 100610;
		
		// BossSpawner 에서 캐릭터 소환
		BossAppearInfo mData;
		mData.champbossid 		= 	BossSpawnID;
		mData.level				=	1;
		
		GameObject newboss = AppearBoss(mData);
		
		mHeavyGunnerController = newboss.GetComponent<BossHeavyGunnerBehavior>();
		if(null != mHeavyGunnerController)
		{
			mHeavyGunnerController.Init();
			
			if ( null != mHUDStageInfo )
			{
				if ( SetupDataInfo.Get.i_ModeLevel == (int)MODE_LEVEL_TYPE.HELL_LEVEL )
				{
					mHUDStageInfo.GetComponent<HUDStageInfoHandler>().HellStageBossMotion();
				}
			}
		}
		else
		{
			Debug.LogError("BossSpawner.cs SpawnHeavyGunner(): HeavyGunner Doesn't have BossHeavyGunnerBehavior.cs");
		}
		
		// The event fires again here, so after StartHellMode listeners receive this boss ID twice:
		// once at the call and once at spawn.
		if ( null != Global.Player.GameInfo.OnBossAppear )
		{
			Global.Player.GameInfo.OnBossAppear(BossSpawnID);
		}

		GameObject appearEffect = Global.PrefabMgr.ParticleSpawn(Global.PrefabMgr.preloader.HellBossAppear.transform, mAppearBossPos.position, mAppearBossPos.rotation);
		GameObject appearSnd = QSoundMgr.instance.Play("Sound/Sound/Hell_Boss_Appear_effect_Obj", false);
	}
}
