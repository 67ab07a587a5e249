/*
 * Prepares the shared per-run state in Global.Player.GameInfo when the scene wakes and keeps it
 * current during play. Awake recreates or reuses GameInfo, copies the inspector bonus values into
 * it, hooks this controller's handlers to its callbacks, creates fresh parts-drop state and, in
 * warp mode, restores saved progress. Start then reads store data and positions the spawners for
 * warp mode. While playing, Update accumulates GameTime, and the callbacks apply buffs, toggle
 * pause availability and count kills.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Copied into GameInfo.MagneticRange in Start as the range before any magnet buff.
    /// </summary>
    public float CalculateDefaultPickupShip_Air     = 60f;
    /// <summary>
    /// Start overwrites this with the store's MagneticRange value, which OnPlayerPlay applies when
    /// that item is active.
    /// </summary>
    public float CalculateDefaultpickupShip_Sea             = 150f;

    public float EffectExpCoinBonusRate_Air = 0.3f;

    public float EffectHpItemBonusRate_Air  = 0.3f;
    public float EffectHpItemBonusRate_Sea  = 0.3f;

    public int  EffectShieldBonusDuration   = 30;
    public int  EffectShieldBonusDuration_sea   = 30;

    float CalculateMagneticPickupShip       = 1.3f;
    float CalculateMagneticpickupShip_Sea   = 3f;

    void Awake()
    {
		Resources.UnloadUnusedAssets();    // fix of PANG-3884
		
        Debug.Log("GameControllerAwake");
        
        Global.FlyDistance      = 0;//거리증가를 위해 0으로 초기화

        // A new GameInfo is created only when none exists or in the tutorial scene. Otherwise the
        // previous run's object is reused, so fields that need clearing are cleared below.
        if ( Global.Player.GameInfo == null )
        {
            Global.Player.GameInfo = GameInfoFactory.Create();
        }
        else if( Application.loadedLevelName == "TutorialGameScene" )    // 스토리 모드 이어서 하기땜에 초기화가 안되여서 추가. PANG-4084 : Bazooka - 게임 플레이 화면, 초기화 문제(웨이브 정보 합산)
        {
            Global.Player.GameInfo = GameInfoFactory.Create();
        }

        // OnPlayerPlay appends the ship's plane type on each play, so a reused GameInfo would keep
        // earlier entries without this clear.
        Global.Player.GameInfo.LeftPlayerPlanes.Clear();

        // Init
        Global.Player.GameInfo.IsCmpMemorialExp = 0;

        Global.Player.GameInfo.EffectBonusRate_Air            = EffectExpCoinBonusRate_Air;
        Global.Player.GameInfo.EffectHpItemBonusRate_Air      = EffectHpItemBonusRate_Air;
        Global.Player.GameInfo.EffectHpItemBonusRate_Sea      = EffectHpItemBonusRate_Sea;

        Global.Player.GameInfo.EffectBonusDuration_Air        = EffectShieldBonusDuration;
        Global.Player.GameInfo.EffectBonusDuration_Sea        = EffectShieldBonusDuration_sea;

        Global.Player.GameInfo.HandlerBossBreakUp              = new System.Action<GameObject>( OnBossDestroy );
        Global.Player.GameInfo.OnPlayerPlay                  += new System.Action( OnPlayerPlay );
        Global.Player.GameInfo.OnPlayerDie                   += new System.Action( OnPlayerDie );

        //부품 드랍 - Init Data
        Global.Player.GameInfo.InGamePartsInfo = new InGamePartsInfo();
        Global.Player.GameInfo.PartsDropMgr = new PartsDropMgr();

        if (Global.Player.GameInfo.PartsDropMgr != null)
        {
            // Sea mode passes both the parts and gunner drop lists; every other mode passes null
            // for the gunner list.
            if (SetupDataInfo.Get.i_ModeLevel == (int)WORLD_TYPE.SEA)
            {
                Global.Player.GameInfo.PartsDropMgr.SetDropPartsList(Global.Player.GameInfo.PartsDropList, Global.Player.GameInfo.GunnerDropList); //Sea
            }
            else
            {
                Global.Player.GameInfo.PartsDropMgr.SetDropPartsList(Global.Player.GameInfo.PartsDropList, null);  //Air
            }            
        }            
                
        // Debuimg On 상태에서 웨이브 선택하여 직접 참여하는 경우
        if (Global.Player.warpMode == true)
        {
            // Warp mode restores saved progress from m_BestWarpInfo. remainCoupon gives the stage
            // index and the leveling's cleared stage, and maxCoupon sets both boss counters.
            Global.Player.GameInfo.MainShipLevel                          = Global.Player.m_BestWarpInfo.mainShipLevel.GetSafty();	// float

            Global.Player.GameInfo.CurrentGameStageIndex.SetWarp          ( Global.Player.m_BestWarpInfo.remainCoupon.GetSafty() );

            Global.Player.GameInfo.Score                                  = Global.Player.m_BestWarpInfo.goldSafeInt.GetSafty();
            Global.Player.GameInfo.CurrentBossDestroyTotalCount           = Global.Player.m_BestWarpInfo.maxCoupon.GetSafty();
            Global.Player.GameInfo.BossKill                = Global.Player.m_BestWarpInfo.maxCoupon.GetSafty();
            Global.Player.GameInfo.CurrentEnemyDestroyCount               = Global.Player.m_BestWarpInfo.enemyDestroyCount.GetSafty();

            SpawnEnemyMgr.Instance._YSpawnStageLeveling.SetAllClearStageIndex( Global.Player.m_BestWarpInfo.remainCoupon.GetSafty() );

        }

        // After this, IsPlaneTutorialGamePlay returns false until IsGamePlayLobbyTutorial is
        // cleared again.
        if ( IsPlaneTutorialGamePlay() )
        {
            Global.Player.IsGamePlayLobbyTutorial = true;
        }
    }

    // 게임 튜토리얼 플레이 중 인가 ?
    bool IsPlaneTutorialGamePlay()
    {
        // True only in MainGameScene while the lobby tutorial is on and its game play has not been
        // flagged yet.
        if( Application.loadedLevelName == "MainGameScene" ) // 튜토리얼 플레이 중
        {
            if( Global.Player.IsLobbyTutorial )
            {
                if( !Global.Player.IsGamePlayLobbyTutorial )
                {
                    return true;
                }
            }
        }

        return false;
    }

    void Start()
    {
        // 경험치 자석
        CalculateDefaultpickupShip_Sea = GaldeVioDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.MagneticRange).Value;

        Global.Variables<int>()["FastBulletCommander"]  = 0;
        Global.Variables<float>()["FastBullet"]         = 0.0f;

        Global.Player.GameInfo.MagneticRange = CalculateDefaultPickupShip_Air;

        // In warp mode the boss spawner jumps to the saved useCoupon index, and enemy appearance
        // is set from haveCoupon. A missing spawner or BossSpawner is skipped, but the enemy setup
        // still runs.
        if( Global.Player.warpMode )
        {
            Transform spawnedObj = Global.FindObjectWithTag<Transform>(Global.TAG_SPAWNER, Global.NAME_BOSSSPAWNER);

            if( spawnedObj != null )
            {
                BossSpawner bo = spawnedObj.GetComponent<BossSpawner>();

                if( bo != null )
                {
                    bo.set_next_index(Global.Player.m_BestWarpInfo.useCoupon.GetSafty());
                }
            }

            SpawnEnemyMgr.Instance.SetAppearDataforIndex(Global.Player.m_BestWarpInfo.haveCoupon.GetSafty());
            SpawnEnemyMgr.Instance.CheckStageAppearEnemy();
        }
    }

    void OnPlayerPlay()
    {
        // B102 21p - 오늘의 웨이브, 시즌 웨이브에 사용하기 위한 코드, 플레이 시에 본인 카운트 추가
        Global.Player.GameInfo.LeftPlayerPlanes.Add(Global.Player.GameInfo.CurrentMainShip.FindPlaneAbilityData.PlaneType);
        Global.Player.GameInfo.CanTakeItems = true;     // 플레이 중에만 아이템을 먹는다 (격추되면 PlayerBehavior 가 끈다)

        // Assumes an object tagged as the player exists; the buffs below are attached to it.
        GameObject player = Global.FindObjectWithTag<Transform>(Global.TAG_PLAYER).gameObject;

        if (Global.Player.GameInfo.IsActive(STOREITEM_VALUETYPE.SaveShield))
        { 
            BuffInfo sobj = BuffInfo.AddBuff(player, BuffInfo.Buff_Type.CrisisManagement);
        }
        
        // 경험치 자석
        if (Global.Player.GameInfo.IsActive(STOREITEM_VALUETYPE.MagneticRange))
        {
            BuffInfo mag = BuffInfo.AddBuff(player, BuffInfo.Buff_Type.Magnetic);
            // The magnet buff also raises the pickup range from the air default to the value Start
            // read from the store.
            Global.Player.GameInfo.MagneticRange   = CalculateDefaultpickupShip_Sea;
        }

        if (Global.Player.GameInfo.OnPauseActive != null) Global.Player.GameInfo.OnPauseActive();     // 플레이 중에만 일시정지 버튼
    }

    void OnPlayerDie()
    {
        // Pause is offered only while playing; this withdraws it if a listener is attached.
        if (Global.Player.GameInfo.OnPauseDeactive != null) Global.Player.GameInfo.OnPauseDeactive();
    }

    void Update()
    {
        if (Global.Player.GameInfo.m_bPlaying) Global.Player.GameInfo.GameTime += Time.deltaTime;    // 플레이 시간 (일시정지 중에는 멈춘다)
    }

    void OnBossDestroy( GameObject boss)
    {
        BossAttackBehavior bo = boss.GetComponent<BossAttackBehavior>();

        // Objects without BossAttackBehavior or BossData count toward nothing.
        if( bo == null ) return;
        if( bo.BossData == null ) return;

        // One kill can raise several counters. A boss named as both today's and the season's boss
        // increments both, and IsBoss then also raises the boss totals; with IsBoss false, the
        // enemy count is raised instead.
        if (Global.Player.TodayBoss == bo.BossData.BossName)
        {
            Global.Player.GameInfo.TodayBossKill++;
        }

        if (Global.Player.SeasonBoss == bo.BossData.BossName)
        {
            Global.Player.GameInfo.SeasonBossKill++;
        }

        if (bo.BossData.IsBoss)
        {
            Global.Player.GameInfo.CurrentBossDestroyTotalCount++;
            Global.Player.GameInfo.BossKill++;
        }
        else
        {
            Global.Player.GameInfo.CurrentEnemyDestroyCount++;
        }
    }
}
