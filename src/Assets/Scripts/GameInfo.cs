/*
 * Holds the state of one play session (score, combo, kills, cores, item use counts, booster flags
 * and the chosen ships) and turns it into the end-of-flight finish request. Counters sit in Safe*
 * wrappers. Properties read them with Get during play, while BaseScore, BaseCore and
 * MakeFinishWarpRequest read them with GetSafty. Gameplay code writes Score, CurrentCombo,
 * CurrentCore and the kill counters. SaveNowContinueInfo snapshots progress into a two-slot array
 * that MakeFinishWarpRequest later reads, together with Global.Player and scene objects.
 * GameInfoFactory picks the starting setup by scene and login, GroupInfo stores party data,
 * GaugeBar mirrors the player's HP on a slider, and GameTicket holds a counter with a refill time.
 */
using UnityEngine;
using System.Collections.Generic;

/*
 * 이번 게임에 필요한 정보들
 * 
 * 
 */ 


//직전 게입에 대한 클리어 결과 .
//일반 Stage ~ 데이리 던전 등 다양한 Stage에 대한 '클리어 결과' 로 활용
//
public class GameInfo
{
	/// <summary>
	/// Settlement and score breakdown of the last flight, reached through LastResult; this class
	/// only declares the fields and fills none of them.
	/// </summary>
	public class Result
	{
		public int StageLevel;
		public int WarpStageIndex;	//실제 진행된 스테이지 인덱스. 
		public int DifficultLevel;
		public int NewRecord;			//1이면 신기록.
		public long FirstScore;
		public int Money;
		public long OldBestScore;
		public int OldHellMode;
        public long UserTotalScore;
        public int Rank;
        public long UserHellScore;
		
		// 결과 화면의 점수 내역
		public long ComboScore;
		public long WarpScore;
		public long RankScore;
		public long BonusScore;
		
		// 비행 종료 시 정산 (클라이언트 계산 / 서버 계산)
		public int Bouns_Score_Percent;
		public int Bouns_Core_Percent;
		public long BasePlaneClientScore;
		public long SubPlaneClientScore;
		public int BasePlaneClientCore;
		public int SubPlaneClientCore;
		public long TotalClientScore;
		public int TotalClientCore;
		public long BasePlaneServerScore;
		public int BasePlaneServerCore;
	}
	
	/// <summary>
	/// Every Safe wrapper and collection is created here, so any property can be read right after
	/// construction. Both flag dictionaries get an entry for every enum value, set to false, which
	/// IsActive depends on because it indexes without a ContainsKey check.
	/// </summary>
	public GameInfo()
	{
		safeValue_IsGodMode = new SafeBoolean();
		safeInt_IsStreamMode = new SafeBoolean();
		safeInt64_TodayRewardScore = new SafeInt64();
		safeValue_TodayRewardCore = new SafeFloat();
		safeInt64_MaxScore = new SafeInt64();
		safeInt64_MaxCombo = new SafeInt64();
		safeValue_Kill = new SafeInt();
		safeValue_CurCombo = new SafeInt();
		safeInt_MaxCombo2 = new SafeInt();
		safeInt_MaxCombo_Temp = new SafeInt();
		safeValue_Boss = new SafeInt();
		safeValue_HMBoss = new SafeInt();
		safeValue_HellBoss = new SafeInt();
		safeValue_CurrentCore = new SafeInt();
		mBoosterFlag = new Dictionary<STOREITEM_VALUETYPE, SafeBoolean>();
		mBoosterFlagLootItem = new Dictionary<LootItemType, SafeBoolean>();
		foreach (LootItemType lootItemType in System.Enum.GetValues(typeof(LootItemType))) ActiveItem(lootItemType, false);	// 획득 아이템 효과는 꺼진 채로 시작
		foreach (STOREITEM_VALUETYPE storeItemType in System.Enum.GetValues(typeof(STOREITEM_VALUETYPE))) ActiveItem(storeItemType, false);	// 상점 아이템도 꺼진 채로 시작 (START 없이 들어가는 튜토리얼)
		bombCount = new SafeInt();
		mLeftPlayerPlanes = new List<MAIN_PLANE_TYPE>();
		useBombCount = new SafeInt();
		slowTimeUseCount = new SafeInt();
		// Exactly two snapshot slots: slot 1 is the newest save from SaveNowContinueInfo, and slot
		// 0 is what MakeFinishWarpRequest and GetCurrentWarpStageInfo read.
		mWarpStageInfos = new PlayerContinueInfo[] { new PlayerContinueInfo(), new PlayerContinueInfo() };
		mTakePartsAbility = new Dictionary<int, PartsAbilityInfo>();
	}
	
	/// <summary>
	/// Sent to the server as request.starthash in MakeFinishWarpRequest.
	/// </summary>
	public string StartCode
	{
		get { return mStartCode; }
		set { mStartCode = value; }
	}

    public bool IsGodMode
    {
        set
        {
			safeValue_IsGodMode.Set( value );
        }
		get{
			// When the wrapper reports IsHacked the getter returns true whatever was stored;
			// otherwise it is true only when Get returns 1.
			bool ret = ( safeValue_IsGodMode.IsHacked )? true :( safeValue_IsGodMode.Get() == 1) ;
			return ret;
		}
    }

	bool StreamMode {
		// IsHacked only logs an error here; the value returned still comes from GetSafty compared
		// with 1.
		get{
			if( safeInt_IsStreamMode.IsHacked ) Debug.LogError("Hacked") ;
			return (safeInt_IsStreamMode.GetSafty() == 1);
		}
		set{
			safeInt_IsStreamMode.Set( value );
		}
	}

	public bool IsStreamMode {
		get{return StreamMode;}
		// Order matters: StreamMode is stored first because every following line reads it back,
		// god mode is set to its inverse, and the spawner and coin dropper singletons are updated
		// before any player lookup. The early returns below skip only the collider switching,
		// since those earlier steps have already run.
		set { 
			StreamMode = value;
			IsGodMode = !StreamMode ;// 웜홀 모드일때는 무적 아님 
			
			//어쩔수 없이 여기서 체크 당
			SpawnStreamEnemyMgr.Get.ReadyStreamMode() ;
			StreamModeCoinDroper.Get.isDropping = StreamMode;	// 스트림 동안 코인이 떨어진다
            
			//착착 충돌 제어 ㅠㅠ 코드는 코드 대로 구조는 구조대로 망가지고 있잖아..
			GameObject player = GameObject.FindWithTag("Player");
			if (null == player ) return ;
		
			PlayerBehavior playerBehavior = player.GetComponent<PlayerBehavior>();
			if (null == playerBehavior ) return ;
			
			// The player's BoxCollider and the stream mode collider object are switched in
			// opposite directions, so while stream mode is on the box is disabled and the other
			// object is active, and the reverse when it is off.
			BoxCollider collider = player.GetComponent<BoxCollider>();
			if( collider != null )
				collider.enabled = !StreamMode;
			
			
			GameObject obj = playerBehavior.GetStreamModeColiderObject();
			if( null == obj ) return;
			 
			obj.SetActiveRecursively(StreamMode);
		}
	}


    public long DailyRewardScore
    {
        get { return safeInt64_TodayRewardScore.Get(); }
        set { safeInt64_TodayRewardScore.Set(value); }
    }

	public float DailyRewardCore
    {
		get { return safeValue_TodayRewardCore.Get() ;}
		set { safeValue_TodayRewardCore.Set(value) ; }
    }
    public long Score
    {
        get { return safeInt64_MaxScore.Get(); }
        // BestScore follows Score upward but is never lowered here. Example: BestScore 900, Score
        // set to 1200, BestScore becomes 1200. A later Score of 500 leaves BestScore at 1200.
        set
        {
            safeInt64_MaxScore.Set(value);
            if (BestScore < Score) BestScore = Score;
        }
    }
    public long BestScore
    {
        // BestScore is backed by safeInt64_MaxCombo, not by a combo counter.
        get { return safeInt64_MaxCombo.Get(); }
        set { safeInt64_MaxCombo.Set(value); }
    }
    public int Kill
    {
        // 이런 식으로 조회해서 보여주자 
        get { return safeValue_Kill.Get(); }
        set { safeValue_Kill.Set(value); }
    }
    public int CurrentCombo
    {
        get{ return safeValue_CurCombo.Get(); }
        // A zero write is stored and returns without counting. Every nonzero write adds one to
        // ComboCount and raises MaxCombo to ComboCount, so MaxCombo tracks the number of nonzero
        // writes, not the value written. Example: ComboCount 5, MaxCombo 5, setting CurrentCombo
        // to 3 gives ComboCount 6 and MaxCombo 6. If ComboCount's wrapper IsHacked, MaxCombo is
        // forced to 0.
        set{
			  safeValue_CurCombo.Set(value) ;
			
			  if( CurrentCombo == 0 ) return;
			
			  ComboCount++;
			  MaxCombo = (safeInt_MaxCombo2.IsHacked ) ? 0 : Mathf.Max( MaxCombo, ComboCount ); 
		}
    }
    public int ComboCount
    {
        get { return safeInt_MaxCombo2.Get(); }
        set { safeInt_MaxCombo2.Set(value); }
    }
    public int MaxCombo
    {
        get { return safeInt_MaxCombo_Temp.Get(); }
        set { safeInt_MaxCombo_Temp.Set(value); }
    }
    public int BossKill
    {
        get { return safeValue_Boss.Get(); }
        set { safeValue_Boss.Set(value); }
    }
    public int MiddleBossKill
    {
        get { return safeValue_HMBoss.Get(); }
        set { safeValue_HMBoss.Set(value); }
    }
    public int HellBossKill
    {
        get { return safeValue_HellBoss.Get(); }
        set { safeValue_HellBoss.Set(value); }
    }
	public float GameTime {
		get{return mGameTime;}
		set{mGameTime = value;}
	}
 
	public bool IsActive( STOREITEM_VALUETYPE valueType)
	{
		// The key always exists because the constructor seeded every enum value; the result is
		// true only when GetSafty returns 1.
		return (mBoosterFlag[valueType].GetSafty() == 1);
	}
	
	public void ActiveItem( STOREITEM_VALUETYPE valueType, bool active )
	{
		// Creates the wrapper the first time a type is seen, so the constructor can use this same
		// method to seed every key.
		if( !mBoosterFlag.ContainsKey( valueType ) )
			mBoosterFlag.Add( valueType , new SafeBoolean() );
		
		mBoosterFlag[valueType].Set( active ) ;
	}

	public bool IsActive(LootItemType itemType) {
		// Same lookup rule as the store item overload, over the loot item dictionary.
		return (mBoosterFlagLootItem[itemType].GetSafty() == 1);
	}
	
	public void ActiveItem(LootItemType lootItemType, bool active) {
		if(!mBoosterFlagLootItem.ContainsKey(lootItemType))
			mBoosterFlagLootItem.Add(lootItemType, new SafeBoolean());
		
		mBoosterFlagLootItem[lootItemType].Set(active);
	}


    public int CurrentMainShipIndex
    {
		set{  
			// The index is stored even when the inventory has no such ship; in that case
			// CurrentMainShip becomes null. When the ship is found, it is wrapped in a new
			// MainShipInfo.
			mCurrentMainShipIndex = value;
			var owned = Global.Player.Inventory.FindMainShip( mCurrentMainShipIndex );
			if(owned != null) {
				CurrentMainShip = new MainShipInfo(owned);
			}
			else {
				CurrentMainShip = null;
			}
		}
		get{return mCurrentMainShipIndex;  }
	}

    public CLASS_UPGRADE_STEP PlayerClass {
        // Dereferences CurrentMainShip without a check, so a main ship must be set first;
        // NextUpgrade and CurrentWeaponPartsID share this precondition.
        get { return CurrentMainShip.FindPlaneAbilityData.Step; }
    }

    public MainShipInfo CurrentMainShip {
        get { return mCurrentMainShipData; }
		set{mCurrentMainShipData = value;}
    }

    public int NextUpgrade {
        get {	return CurrentMainShip.aeBullet.WeaponData.NextUpgrade;					}
    }
    public int  CurrentWeaponPartsID {
        get{
            // The upgrade table is indexed by PartsLevel - 1, so parts level 1 looks up entry 0.
            // When no entry is found the property returns 0 instead of a parts ID.
            QDataUpGradeWeapon data = GaldeVioDataMgr.Get.FindUpgradeWeaponData(	CurrentMainShip.FindPlaneAbilityData.PlaneID , CurrentMainShip.aeBullet.WeaponData.PartsLevel - 1);
            if(data != null) return data.PartsID;
            return 0;
        }
    }


    public SubShipInfo CurrentSubShip {
		get{return mCurrentSubShipData;}
		private set{mCurrentSubShipData = value;}
	}
	
	public int  CurrentSubShipIndex {
		get{ return mCurrentSubShipIndex; }
		
		//head UI와 Ingame head 설정 ~-> 다음 SubShip으로 넘어가게 될 경우 예전에 Label들 Off되는 버그 수정위해서 Set으로 구현함.0709
		set{mCurrentSubShipIndex = value;  CurrentSubShip = Global.Player.Inventory.FindSubShip(mCurrentSubShipIndex); } 
	}
	public float MagneticRange {
		get{ 
			float partbonus = 0.0f;
			if( InGamePartsInfo != null )
			{
				partbonus = InGamePartsInfo.MagneticRange * 0.01f;
			}
			// The parts value is a percent added on top of the base range. Example: base 2.0 with
			// parts MagneticRange 50 gives 2.0 + 2.0 * 0.5 = 3.0. With no InGamePartsInfo the raw
			// value is returned.
			return mMagneticRange + mMagneticRange * partbonus;
		}
		set{mMagneticRange = value;}
	}
	
	
	//Item 
	public int BombCount
    {
		get{ return bombCount.Get(); }
		set{ bombCount.Set(value); }
	}
	
    public int RemainBossStunnerCount  //킬 수 있는 남은 갯수 
    {
		get
        {
            // Owned BossStunner quantity minus BombCount, or 0 when either the store data or the
            // inventory entry is missing. Example: 3 owned and BombCount 1 gives 2. The result can
            // be negative if BombCount exceeds the quantity.
            QDataStoreItem item = GaldeVioDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.BossStunner);
            if (item == null) return 0;

            ItemInfo itemInfo = Global.Player.Inventory.FindStoreItem(item.ItemID);
            if (itemInfo == null) return 0;

            return itemInfo.Quantity - BombCount ;
		}
	}
	
	public List<MAIN_PLANE_TYPE> LeftPlayerPlanes
    {
        get { return mLeftPlayerPlanes; }
		set{mLeftPlayerPlanes = value;}
    }
	
	public bool CanTakeItems{
		get{return mCanTakeItem;}
		set{mCanTakeItem = value;}
	}
	public bool CanUseBomb{
		get{return mCanUseBomb;}
		set{mCanUseBomb = value;}
	}
	
    public int MaxComebackCount
    {
		get
        {
			int max = Global.Player.Inventory.MainShipList.FindAll(ship => !ship.IsLocked).Count - 1;	// 가진 기체 수
			// One is subtracted for the ship that starts the flight, and the result is capped by
			// the configured maximum. Example: 4 unlocked ships and mMaxComebackCount 5 gives
			// min(3, 5) = 3.
			return Mathf.Min( max , mMaxComebackCount );
		}
		set{mMaxComebackCount = value;}
	}
	public int RemainComebackCount {
		get{return MaxComebackCount - UsedComebackCount;}
	}
	
    public int UsedComebackCount
    {
		get {
			// The first plane in LeftPlayerPlanes is the starting ship, so each further entry
			// counts as one comeback; an empty list gives 0 rather than -1.
			return Mathf.Max( 0 , LeftPlayerPlanes.Count - 1) ;
		}
	}
	
    public int UseBombCount {
		get{return useBombCount.Get();}
		set{useBombCount.Set( value );}
	}
	
    public int RemainBombCount
    {
		get
        {
            // In the tutorial scene the count is always 1, decided by scene name before any data
            // lookup.
            if (Application.loadedLevelName == "TutorialGameScene") return 1;

            QDataStoreItem item = GaldeVioDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.BombOn);
            if (item == null) return 0;
            
            ItemInfo itemInfo = Global.Player.Inventory.FindStoreItem(item.ItemID);
            if (itemInfo == null) return 0;

            // Owned BombOn quantity minus UseBombCount. This uses a different counter from
            // RemainBossStunnerCount, which subtracts BombCount.
            return itemInfo.Quantity - UseBombCount ;
		}
	}
	
    public int SlowTimeUseCount {   //가능 횟수 넘어가면 쓰지 못한다 
        get { return slowTimeUseCount.Get(); }
        set{ slowTimeUseCount.Set( value );  }
    }
    public int RemainSlowTimeCount
    {
		get
        {
           QDataStoreItem item = GaldeVioDataMgr.Get.FindStoreItemData( STORE_RETURN_TYPE.StorageItem , STOREITEM_VALUETYPE.SlowTime );
            if( item == null )return 0;
            
            ItemInfo itemInfo = Global.Player.Inventory.FindStoreItem( item.ItemID );
            if( itemInfo == null ) return 0;
            // Owned SlowTime quantity minus SlowTimeUseCount, or 0 when the store data or the
            // inventory entry is missing.
            return itemInfo.Quantity -SlowTimeUseCount;
		}
	}
	
	public bool UseBooster {
		get{ return mUseBoosterFlag;}
		set{mUseBoosterFlag = value;}
	}
	public bool UseGigaBooster {
		get{return mUseGigaBoosterFlag;}
		set{mUseGigaBoosterFlag = value;}
	}
	
	public bool checkWarpModeGigaBooster
	{
		get{return mWarpModeCheckGigaBooster;}
		set{mWarpModeCheckGigaBooster = value;}
	}

	public InGamePartsInfo InGamePartsInfo{
		get{return mInGamePartsInfo;}
		set{mInGamePartsInfo = value;}
	}
	
	public PartsDropMgr PartsDropMgr{
		get{return mPartsDropMgr; }
		set{mPartsDropMgr = value;}
	}

	
	public int TodayBossKill {
		get{return mSumTodayBossKill;}
		set{mSumTodayBossKill = value;}
	}
	
	public int SeasonBossKill {
		get{return mSumSeasonBossKill;}
		set{mSumSeasonBossKill = value;}
	}

	public int HellBossCount
	{
		get{return mHellBossCount;}
		set{mHellBossCount = value;}
	}
	
	public bool IsHellModeLevelUpdate
	{
		get{return mIsHellModeLevelUpdate;}
		set{mIsHellModeLevelUpdate = value;}
	}
	

    public long CalculateTotalScore()
    {
		// Total = BaseScore + ScoreBonus item share + (plane percents + parts percent) share +
		// DailyRewardScore. Example: BaseScore 10000 with ScoreBonus Value 10 gives +1000; planes
		// 20 and parts 5 give +2500; a daily reward of 300 brings the total to 13800. The parts
		// percent is read through Global.Player.GameInfo, so its InGamePartsInfo must be set.
		long ret = BaseScore ;

		Debug.Log("CalculateTotalScore BaseScore: " + ret );
		
		if( IsActive(STOREITEM_VALUETYPE.ScoreBonus) )
			ret += (long)((float)BaseScore * bonusPer * 0.01f);

		ret += (long)(BaseScore * (((float)BonusScorePercent * 0.01) + (float)Global.Player.GameInfo.InGamePartsInfo.BonusScorePercent * 0.01f)) + (int)DailyRewardScore;  //파츠 100%  //오늘의 보상 퍼센트
		
		
		Debug.Log("CalculateTotalScore total: " + ret );   
		return ret;
	}
	
	public int CalculateTotalCore()
    {
		int ret = BaseCore ;
		// Same pattern as the score, using the plane core bonus and the parts gold percent.
		// Example: BaseCore 200 with planes 10 and parts 5 gives 200 + 30, plus DailyRewardCore
		// truncated to int.
		ret += (int)((float)BaseCore * (((float)BonusCorePercent * 0.01) + (float)Global.Player.GameInfo.InGamePartsInfo.BonusGoldPercent * 0.01f)) + (int)DailyRewardCore ;
		return ret;
	}

    public long CalculateBonusScore( long totalScore)
    {
		// Recovers the bonus part of a total by removing base and daily reward. Example: 13800 -
		// 10000 - 300 = 3500.
		return totalScore - BaseScore - DailyRewardScore;
	}
	
	public long BaseScore{
		get{
			// Reads the wrappers directly with GetSafty instead of going through the properties.
			// MaxCombo counts as 0 when ComboCount's wrapper IsHacked. Formula: score + maxCombo *
			// 100 + bosses * 5000. Example: 10000, 20 and 1 give 10000 + 2000 + 5000 = 17000.
			long _MaxScore = (long)safeInt64_MaxScore.GetSafty();
			int _MaxCombo = (safeInt_MaxCombo2.IsHacked ) ? 0: safeInt_MaxCombo_Temp.GetSafty();
			int _BossKill = safeValue_Boss.GetSafty();
			Debug.Log("Get BaseScore : " + _MaxScore + ", _MaxCombo : " + _MaxCombo + ", _BossKill : " + _BossKill );
			return _MaxScore + (_MaxCombo * 100) + (_BossKill * 5000);
		}
	}
	
	public int BaseCore{
        get { return safeValue_CurrentCore.GetSafty(); }	// 이번 게임에서 먹은 코어: 메모리가 변조되면 0
	}

    public int bonusPer
	{
		get{ 
			// The percent is the Value of the ScoreBonus store item, and only while that item is
			// active; otherwise it is 0.
			if( IsActive(STOREITEM_VALUETYPE.ScoreBonus) )
				return GaldeVioDataMgr.Get.FindStoreItemData( STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.ScoreBonus).Value;
            return 0;
        }
    }
    public int   BonusScorePercent{
		get{
            // Adds the BonusScore of every plane in LeftPlayerPlanes, so a plane listed twice
            // counts twice; an empty list gives 0.
            int percent = 0;
            foreach (MAIN_PLANE_TYPE plane_type in LeftPlayerPlanes)
            {
                QDataPlaneAbility dataPlaneAbility = GaldeVioDataMgr.Get.FindPlaneAbilityData(plane_type);
                percent += dataPlaneAbility.BonusScore;
			}
			return percent;
		}
	}
	
	public int   BonusCorePercent{
		get{
            // Same summation as BonusScorePercent, using each plane's BonusCore.
            int percent = 0;
            foreach (MAIN_PLANE_TYPE plane_type in LeftPlayerPlanes)
            {
                QDataPlaneAbility dataPlaneAbility = GaldeVioDataMgr.Get.FindPlaneAbilityData(plane_type);
                percent += dataPlaneAbility.BonusCore;
			}
			return percent;
			
		}
	}
	
	public REQ_FINISH_V31 MakeFinishWarpRequest()
	{
		// Fields are filled in order, and some are overwritten later: stage_level first comes from
		// the HUD or the BossSpawner, then is replaced by slot 0's value when that slot's flag is
		// set. end_stage is assigned only when a PartsDropMgr exists.
		REQ_FINISH_V31 request = new REQ_FINISH_V31();
		request.accesstoken = Global.Account.AccessToken;
		request.core        = CalculateTotalCore() ;
		
		if( Global.Player.GameInfo.PartsDropMgr  != null )
		{
			// In Extreme mode the stage sent is the player's hell mode level; in other modes it is
			// the drop manager's current stage.
			if(SetupDataInfo.Get.i_ModeLevel == (int)MODE_LEVEL_TYPE.Extreme)
			{
				request.end_stage   = Global.Player.HellModeCurrentLevel; 
			}
			else
			{
				request.end_stage   = Global.Player.GameInfo.PartsDropMgr.GetCurrentStage();
			}
		}
		
		request.score       = CalculateTotalScore() ;
		
		request.boss        = safeValue_Boss.GetSafty() ;
		request.middle_boss = safeValue_HMBoss.GetSafty() ;
		request.kill        = safeValue_Kill.GetSafty() ;
		// In Extreme mode boss_kill is 1 if the hell stage was cleared or the hell level advanced,
		// otherwise 0. The other modes send the hell boss kill count.
		if(SetupDataInfo.Get.i_ModeLevel == (int)MODE_LEVEL_TYPE.Extreme)
		{
			if(Global.Player.IsHellStageClear || Global.Player.GameInfo.IsHellModeLevelUpdate)
			{
				request.boss_kill   = 1;
			}
			else
			{
				request.boss_kill   = 0;
			}
		}
		else
		{
			request.boss_kill   = safeValue_HellBoss.GetSafty() ;
		}
		request.playtime    = (int)GameTime ;
		
		request.bomb        = bombCount.GetSafty() ;
		request.slowtime    = slowTimeUseCount.GetSafty() ;
		request.playerbomb  = useBombCount.GetSafty() ;
		request.booster     = UseBooster? 1 : 0 ;
		
		
		//실서퍼 전용
		request.userid = Global.Player.UserID ;
		request.starthash = StartCode ;
		request.gigabooster = UseGigaBooster ? 1 : 0 ;    //비드폰 정산형 플랜 용
		request.mode = SetupDataInfo.Get.i_ModeLevel;	//비드폰 자정 용
		request.playerkey = Global.PlatformHandler.PlayerKey();	//비드폰 맞지키 용
		
		//이번 스테이지 클리어 여부 판정 기준은 각 모드마다 다르다 

        //노멀모드
		switch( (MODE_LEVEL_TYPE) SetupDataInfo.Get.i_ModeLevel )
		{
			case MODE_LEVEL_TYPE.Easy : {
                 request.mode_clear = Global.Player.IsEasyModeClear;
                break;
            }
			case MODE_LEVEL_TYPE.Hard : {
                request.mode_clear = false;
                break;
            }
			case MODE_LEVEL_TYPE.Extreme : {
                request.mode_clear = IsHellModeLevelUpdate;
                break;
            }
		}
		
		//지금 날아가고 있는 곳 
		GameObject info = Global.Util.GetChild_AtMainGame("StageInfoPanel") ;
		if( info != null )
		{
			HUDStageInfoHandler hsh = info.GetComponent<HUDStageInfoHandler>() ;
			if( hsh != null )
            {
				// 워프 기본이 1 이다 
				request.stage_level = SpawnEnemyMgr.Instance._YSpawnStageLeveling.GetSaveStageforBossIndex(
					hsh.GetWarpBossIndex(), hsh.GetOriginStageLevel()
				) ;
			}
		}
		else
		{
			GameObject bossspawnerObj = GameObject.Find("BossSpawner");
			if( bossspawnerObj != null)
			{
				BossSpawner bossSpawn = bossspawnerObj.GetComponent<BossSpawner>() ;
				if( bossSpawn != null )
					request.stage_level = SpawnEnemyMgr.Instance._YSpawnStageLeveling.GetSaveStageforBossIndex(
						bossSpawn.get_data_index() - 2
					) ;
			}
		}	
		
		System.Text.StringBuilder builder = new System.Text.StringBuilder();
        foreach (MAIN_PLANE_TYPE x_main_plane_type in LeftPlayerPlanes)
        {
            QDataPlaneAbility dataPlaneAbility = GaldeVioDataMgr.Get.FindPlaneAbilityData(x_main_plane_type);
			builder.AppendFormat("{0},", dataPlaneAbility.PlaneID);
		}
		
		
		// Builds a comma-separated list of plane IDs and drops the trailing comma. Example: IDs
		// 101 and 205 give "101,205," and are sent as "101,205".
		request.flight = builder.ToString(0, builder.Length -1);
		
		// Slot 0's fields map onto request fields under different names: useCoupon holds the boss
		// data index, haveCoupon the spawn index, continueCnt the max combo, maxCoupon the boss
		// kills, goldSafeInt the score and remainCoupon the stage level.
		if( mWarpStageInfos[0].flag )
		{
			request.boss_id = mWarpStageInfos[0].useCoupon.GetSafty() ;
			request.enemy_id = mWarpStageInfos[0].haveCoupon.GetSafty() ;
			request.get_combo = mWarpStageInfos[0].continueCnt.GetSafty() ;
			request.boss_count =  mWarpStageInfos[0].maxCoupon.GetSafty() ;
			request.get_score = mWarpStageInfos[0].goldSafeInt.GetSafty() ;
			request.stage_level = mWarpStageInfos[0].remainCoupon.GetSafty()  ;
		}
		
		// Serialized as a JSON object of parts ID (string key) to pickup count, built from
		// takePartsAbility calls.
		request.get_parts_list = LitJson.JsonMapper.ToJson( Global.Player.GameInfo.GetTakePartsList() );
		
		request.today_boss = Global.Player.GameInfo.TodayBossKill ;
		request.season_boss = Global.Player.GameInfo.SeasonBossKill ;
        
        return request;
    }
	
	
	public void SaveNowContinueInfo()
	{
		if( mWarpStageInfos == null)
			return;
		
		mWarpStageInfos[0].Copy( mWarpStageInfos[1] );
		mWarpStageInfos[1].flag = true;
		mWarpStageInfos[1].goldSafeInt.Set( safeInt64_MaxScore.GetSafty() );
		mWarpStageInfos[1].continueCnt.Set( safeInt_MaxCombo_Temp.GetSafty() );
		mWarpStageInfos[1].maxCoupon.Set( safeValue_Boss.GetSafty() );
		mWarpStageInfos[1].haveCoupon.Set( SpawnEnemyMgr.Instance.m_nCurrentSpawnIndex );
		
		GameObject obj = GameObject.Find("BossSpawner");
		if( null != obj ){
			BossSpawner spawner = obj.GetComponent<BossSpawner>() ;
			if( spawner != null )
            {
				// If no BossSpawner is found, useCoupon keeps slot 1's previous value, and the
				// stage level below is derived from that older index.
				mWarpStageInfos[1].useCoupon.Set( spawner.get_data_index() );
				//exl+2 = 보스 리자드 ~ 엔트로피 (starting 0)
			}
		}
		
		mWarpStageInfos[1].remainCoupon.Set( SpawnEnemyMgr.Instance._YSpawnStageLeveling.GetSaveStageforBossIndex( mWarpStageInfos[1].useCoupon.Get() ) ) ;
		//exm = stage level
	}
	
	public void SaveNowContinueInfo_Gigabooster()
	{
		if( mWarpStageInfos == null)
			return;
		
		mWarpStageInfos[0].flag = true;
		mWarpStageInfos[0].goldSafeInt.Set( safeInt64_MaxScore.GetSafty() );
		mWarpStageInfos[0].continueCnt.Set( safeInt_MaxCombo_Temp.GetSafty() );
		mWarpStageInfos[0].maxCoupon.Set( safeValue_Boss.GetSafty() );
		mWarpStageInfos[0].haveCoupon.Set( SpawnEnemyMgr.Instance.m_nCurrentSpawnIndex );
		mWarpStageInfos[0].remainCoupon.Set( SpawnEnemyMgr.Instance._YSpawnStageLeveling.GetAllClearStageIndex() ) ;
		
		GameObject obj = GameObject.Find("BossSpawner");
		if( null != obj ){
			BossSpawner spawner = obj.GetComponent<BossSpawner>() ;
			if( spawner != null )
            {
				mWarpStageInfos[0].useCoupon.Set( spawner.get_data_index() );
				//exl+2 = 보스 리자드 ~ 엔트로피 (starting 0)
			}
		}
		mWarpStageInfos[1].Copy( mWarpStageInfos[0] );
	}
	
	
	public int GetCurrentWarpStageInfo()
	{
		if( mWarpStageInfos == null)
			return 0;
		
		return mWarpStageInfos[0].useCoupon.GetSafty();
	}


    public List<PartsDropList> PartsDropList { get; set; }
    public List<int> GunnerDropList { get; set; }

    //겟 파츠 어빌리티 추가.
    public void takePartsAbility(int partsID)
    {
        // Counts pickups per parts ID: the first pickup creates an entry with quantity 1, and each
        // later pickup of the same ID adds one.
        if (mTakePartsAbility.ContainsKey(partsID))
        {
            mTakePartsAbility[partsID].Quantity += 1;
        }
        else
        {
            PartsAbilityInfo info = new PartsAbilityInfo();
            info.Id = partsID;
            info.Quantity = 1;
            mTakePartsAbility.Add(partsID, info);
        }
    }
	
    //겟 파츠 어빌리티 추가. 서버로 보낼 리스트 만들기.
    public  Dictionary<string,int> GetTakePartsList()
    {
		// Builds a new dictionary on each call with the IDs converted to strings, the form
		// MakeFinishWarpRequest serializes to JSON.
		Dictionary<string,int> _list = new Dictionary<string, int>();
		foreach( KeyValuePair<int , PartsAbilityInfo> pair in  mTakePartsAbility )
        {
			_list.Add( pair.Key.ToString(), pair.Value.Quantity ) ;
			
		}
		return _list;
	}

    SafeBoolean safeValue_IsGodMode;
    SafeBoolean safeInt_IsStreamMode;
    SafeInt64 safeInt64_TodayRewardScore;
    SafeFloat safeValue_TodayRewardCore;
    /// <summary>
    /// Backs Score; BaseScore, both snapshot methods and the finish request read it with GetSafty.
    /// </summary>
    SafeInt64 safeInt64_MaxScore;
    SafeInt64 safeInt64_MaxCombo;
    SafeInt safeValue_Kill; //킬 수
    internal SafeInt safeValue_CurCombo; //순간순간의 콤보 갯수 
    /// <summary>
    /// Backs ComboCount. Its IsHacked state also zeroes MaxCombo in CurrentCombo and in BaseScore.
    /// </summary>
    SafeInt safeInt_MaxCombo2;
    SafeInt safeInt_MaxCombo_Temp;  //인게임 맥스콤보 
    SafeInt safeValue_Boss;
    SafeInt safeValue_HMBoss;
    SafeInt safeValue_HellBoss;
    public float extraValue1;
    public float extraValue2;
    public float extraValue3;
    public System.Action<GameObject> onObjectEvent1;
    public System.Action<GameObject> onObjectEvent2;
    Dictionary<STOREITEM_VALUETYPE, SafeBoolean> mBoosterFlag;
    Dictionary<LootItemType, SafeBoolean> mBoosterFlagLootItem;
    int mCurrentMainShipIndex;
    int mCurrentSubShipIndex;
    float mMagneticRange;
    //소형 행성 없앰 
    public int SmallPlanetKill;
    public int GoldSmallPlanetCount; //황금 소형 행성을 몇 개 얻었는지?

    SafeInt bombCount;
    List<MAIN_PLANE_TYPE> mLeftPlayerPlanes;
    public System.Action onEvent1;
    public System.Action onEvent2;
    public System.Action onEvent3;
    public System.Action onEvent4;
    public System.Action onEvent5;
    public System.Action onEvent6;
    public System.Action onEvent7;
    public System.Action onEvent8;
    public System.Action onEvent9;
    public System.Action onEvent10;
    public System.Action onEvent11;
    public System.Action onEvent12;
    public System.Action onEvent13;
    public System.Action<int> onIntEvent;
    public System.Action onEvent14;
    public System.Action onEvent15;
    public System.Action onEvent16;
    public System.Action onEvent17;
    public System.Action onEvent18;
    public System.Action onEvent19;
    public System.Action<bool> onBoolEvent1;
    public System.Action onEvent20;
    public System.Action<bool> onBoolEvent2;
    int mMaxComebackCount;
    SafeInt useBombCount; //사용한 봄빔 갯수 
    SafeInt slowTimeUseCount;

	public Result LastResult = new Result();

    /// <summary>
    /// Two snapshots of flight progress, written by the SaveNowContinueInfo methods and read from
    /// slot 0.
    /// </summary>
    PlayerContinueInfo[] mWarpStageInfos;

    //key는 parts Id. 
    Dictionary<int, PartsAbilityInfo> mTakePartsAbility;

    string mStartCode = string.Empty;	//게임 시작시 서버로부터 받은 시작코드 ( 웹접속용 )
    float mGameTime;
    MainShipInfo mCurrentMainShipData;	//비행기 정보를 담은 유저 데이터

    SubShipInfo mCurrentSubShipData;	//비행기 정보를 담은 유저 데이터 
    bool mCanTakeItem;
    bool mCanUseBomb;
    bool mUseBoosterFlag;
    bool mUseGigaBoosterFlag;
    bool mWarpModeCheckGigaBooster;
    InGamePartsInfo mInGamePartsInfo;
    PartsDropMgr mPartsDropMgr;
    int mSumTodayBossKill;
    int mSumSeasonBossKill;
    int mHellBossCount;
    bool mIsHellModeLevelUpdate;

    // 이번 게임에서 먹은 코어
    public int CurrentCore
    {
        get { return safeValue_CurrentCore.Get(); }
        set { safeValue_CurrentCore.Set(value); }
    }
    /// <summary>
    /// Backs CurrentCore and BaseCore, so the cores counted during play feed CalculateTotalCore.
    /// </summary>
    SafeInt safeValue_CurrentCore;
    public float LevelingCore;          // 스테이지 레벨링 보너스 코어
    public int CrystalCount;
    public float FireCount;

    // 점수 내역
    public long BossClearTempScore;
    public long RecollectionScore;
    public long Promotion_Boss;
    public long _bombScore;
    public long _realScore;
    public long currScoring_bonus;      // 직전 스테이지 타임 보너스
    public long currScoring_score;      // 직전 스테이지 점수
    public long onCoreScoreData;        // 직전 스테이지 코어
    public long noMainScore;            // 메인 기체가 얻은 점수
    public long noSubScore;             // 서브 기체가 얻은 점수
    public int noMainCore;
    public int noSubCore;

    public GameStageIndex CurrentGameStageIndex = new GameStageIndex();
    public int CurrentBossDestroyTotalCount;
    public int CurrentEnemyDestroyCount;
    public int BossKillCountInBossRush;
    public bool BossRushMode;
    public float MainShipLevel;
    public int IsCmpMemorialExp;
    public int RiskCount;
    public int RemainLifeCount;

    // 기체 효과
    public float EffectBonusRate_Air;
    public float EffectHpItemBonusRate_Air;
    public float EffectHpItemBonusRate_Sea;
    public int EffectBonusDuration_Air;
    public int EffectBonusDuration_Sea;
    public float power;
    public float SplashCoefficient;
    public float BombAttackTime;
    public int percentGoldItem;
    public int mBulletScoreLvUpProb;
    public int m_drop_shieldPer;

    // 포기한 기체 (이어하기에서 고를 수 없다)
    public List<MAIN_PLANE_TYPE> GiveUpUsePlane = new List<MAIN_PLANE_TYPE>();

    // 상태
    public bool m_bPlaying;
    public bool isPause;
    public bool m_bStopSpawn;
    public bool isPlayerShot;
    public bool isNotOnline;
    public bool IsDemoData;
    public bool StatusRecall;
    public bool shown_boss_intro;

    // 이벤트 - 플레이
    public System.Action OnPlayerPlay;
    public System.Action OnPlayerDie;
    public System.Action OnPlayerStop;
    public System.Action GameOver;
    public System.Action<bool> OnTogglePlay;
    public System.Action GamePauseEvnet;
    public System.Action GameResumeEvent;
    public System.Action OnPauseActive;
    public System.Action OnPauseDeactive;
    public System.Action addPauseTime;
    public System.Action<bool> OnBGDim;
    public System.Action<bool> OnSendSetBGMAction;
    public System.Action ContinueAction;
    public System.Action ContinueSuccessAction;
    public System.Action RequestGoldContinueAction;
    public System.Action StreamModeEndEvent;
    public System.Action OnHittedByEnemies;
    public System.Action OnBossWarning;
    public System.Action actionOutPlayer;
    public System.Action OnShowMedalRisk;
    public System.Action m_TutorialDelayAction;

    // 이벤트 - 보스 / 적
    public System.Action<int> OnBossAppear;
    public System.Action EventBossDisappeared;
    public System.Action<GameObject> HandlerBossBreakUp;
    public System.Action HandlerBossBreakUpForAchievement;
    public System.Action timeEndedBossDestroy;
    public System.Action<bool> onBossDestroyEvent;
    public System.Action<GameObject> OnMonsterKill;

    // 이벤트 - 폭탄
    public System.Action OnBombFull;
    public System.Action OnBombRecharge;
    public System.Action OnBombEmpty;
    public System.Action OnBombDisable;
    public System.Action OnChargeBomb;
    public System.Action OnApplyBomb;
    public System.Action OnBombChargeToStart;
    public System.Action OnBombChargeReleased;
    public System.Action OnBpMaxChanged;
    public System.Action OnBoomGaugeCharged;

    // 이벤트 - 아이템
    public System.Action m_OnTakeItem;
    public System.Action OnUpdateActivityItemList;
    public System.Action<bool> OnActivityItemListChange;
    public System.Action OnUseSlowItem;
    public System.Action OnEndItemEvent;
    public System.Action OnEndBossStun;
    public System.Action ActiveBossStunEvnet;
    public System.Action OnBossStunnerTimeUp;
    public System.Action ProgressValueChangeHandler;
    public System.Action OnInGameInfoChanged;
    public System.Action OnInGameInfoChanged2;
}

public class GameInfoFactory
{
	public static GameInfo Create()
	{
		if(Application.loadedLevelName == "TutorialGameScene")
		{
			return createTutorialGame();
		}
		else
		{
			if( string.IsNullOrEmpty( Global.Account.AccessToken ) ) {
				return createGuestGame();
			}
			else {
				return createStageGame();
			}
		}
	}
	
    static GameInfo createTutorialGame()
    {
		Debug.Log("createTutorialGame");

        var info = new GameInfo();
        // The tutorial flies a SkyWing2 created at index 0 with levels 1,1,1.
        info.CurrentMainShip = new MainShipInfo( PlayerInfoHelper.CreateMainShip(0, MAIN_PLANE_TYPE.SkyWing2, 1,1,1) ) ;
		
		Debug.Log("createTutorialGame : CurrentMainShip Set ");
        return info;
    }
    
    static GameInfo createGuestGame()
    {
        Debug.Log("createGuestGame");

        var info = new GameInfo();
        // Guests fly a Saver1 created at index 1 with levels 1,1,1.
        info.CurrentMainShip = PlayerInfoHelper.CreateMainShip(1, MAIN_PLANE_TYPE.Saver1, 1, 1, 1);
        return info;
    }

    static GameInfo createStageGame()
    {
        var info = new GameInfo();
        return info;
    }


}


/// <summary>
/// Plain holder of a tick counter, a total time and a refill time; it contains no logic.
/// </summary>
public class GameTicket {
	public int TickCount { //이걸 0으로  만들면 되요..
		get{return mTickCount ;} set {mTickCount = value;} }
	private int mTickCount;
	public int mTotalTime; //총 재는 시간
	public System.DateTime mRefillTime; //언제 재는지.,.. 비교 기준 
}

public class GaugeBar : MonoBehaviour {
	
	public DamageInfo currentUnitData;
	
	void Start () {
		
	}
	// Update is called once per frame
	void Update () {
		// Until a Player-tagged object with DamageInfo is found, the search is repeated every
		// frame. Unity's overloaded null check also treats a destroyed component as null, which
		// restarts the search.
		if(null == currentUnitData) {
			GameObject player = GameObject.FindWithTag("Player");
			if(null != player) {
				currentUnitData = player.GetComponent<DamageInfo>();
			}
		}
		
		UISlider slider = GetComponent<UISlider>();
		// Unity's bool conversion on the component skips the slider update while nothing is found
		// or the component is destroyed; GetComponent for the slider runs every frame either way.
		if(currentUnitData) {
			slider.sliderValue = currentUnitData.HPRatio ;
		}
	}
}



public class GroupInfo
{
	public System.DateTime LoadDate;
	public System.DateTime GroupPenalty;	// 파티 해체/탈퇴 후 재가입 제한 시각
	public GroupData groupData ;
	public void SetGroupData(RES_GROUP_INFO res_group_info)
	{
		// A null response means no group: it clears the data and GroupID and calls
		// GroupData.SetLockGhost(true). Otherwise any existing GroupData is reused or created
		// once, and the response is applied to it.
		if(null == res_group_info) {
			groupData = null ;
			Global.Player.GroupID = string.Empty;
			GroupData.SetLockGhost(true);
			return ;
		}else
		{
			if(null == groupData)
			{
				groupData = new GroupData();
					
			}
			groupData.SetGroupInfo(res_group_info) ;
		}
	}
	
}
