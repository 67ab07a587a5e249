using UnityEngine;

public class GameController : MonoBehaviour
{
    public float CalculateDefaultPickupShip_Air     = 60f;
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

        if ( Global.Instance.GameInfo == null )
        {
            Global.Instance.GameInfo = GameInfoFactory.Create();
        }
        else if( Application.loadedLevelName == "TutorialGameScene" )    // 스토리 모드 이어서 하기땜에 초기화가 안되여서 추가. PANG-4084 : Bazooka - 게임 플레이 화면, 초기화 문제(웨이브 정보 합산)
        {
            Global.Instance.GameInfo = GameInfoFactory.Create();
        }

        Global.Instance.GameInfo.lastRecordPlanes.Clear();

        // Init
        Global.Instance.GameInfo.IsCmpMemorialExp = 0;

        Global.Instance.GameInfo.EffectBonusRate_Air            = EffectExpCoinBonusRate_Air;
        Global.Instance.GameInfo.EffectHpItemBonusRate_Air      = EffectHpItemBonusRate_Air;
        Global.Instance.GameInfo.EffectHpItemBonusRate_Sea      = EffectHpItemBonusRate_Sea;

        Global.Instance.GameInfo.EffectBonusDuration_Air        = EffectShieldBonusDuration;
        Global.Instance.GameInfo.EffectBonusDuration_Sea        = EffectShieldBonusDuration_sea;

        Global.Instance.GameInfo.OnBossDestroyFunc              = new System.Action<GameObject>( OnBossDestroy );
        Global.Instance.GameInfo.OnPlayingFunc                  += new System.Action( OnPlayerPlay );

        //부품 드랍 - Init Data
        Global.Instance.GameInfo.InGamePartsInfo = new InGamePartsInfo();
        Global.Instance.GameInfo.PartsDropMgr = new PartsDropMgr();

        if (Global.Instance.GameInfo.PartsDropMgr != null)
        {
            if (SetupDataInfo.Instance.setupWorldType == (int)WORLD_TYPE.SEA)
            {
                Global.Instance.GameInfo.PartsDropMgr.SetDropPartsList(Global.Instance.GameInfo.PartsDropList, Global.Instance.GameInfo.GunnerDropList); //Sea
            }
            else
            {
                Global.Instance.GameInfo.PartsDropMgr.SetDropPartsList(Global.Instance.GameInfo.PartsDropList, null);  //Air
            }            
        }            
                
        // Debuimg On 상태에서 웨이브 선택하여 직접 참여하는 경우
        if (Global.Instance.warpMode == true)
        {
            Global.Instance.GameInfo.MainShipLevel                          = Global.Instance.warpData.mainShipLevel.GetSafty();	// float

            Global.Instance.GameInfo.CurrentGameStageIndex.SetWarp          ( Global.Instance.warpData.stageIndex.GetSafty() );

            Global.Instance.GameInfo.CurrentHunterScore                     = Global.Instance.warpData.currentHunterScore.GetSafty();
            Global.Instance.GameInfo.CurrentBossDestroyTotalCount           = Global.Instance.warpData.bossDestroyTotalCount.GetSafty();
            Global.Instance.GameInfo.CurrentBossDestroyCount                = Global.Instance.warpData.bossDestroyCount.GetSafty();
            Global.Instance.GameInfo.CurrentEnemyDestroyCount               = Global.Instance.warpData.enemyDestroyCount.GetSafty();

            SpawnEnemyMgr.Instance.lvUpMgr.SetAllClearStageIndex( Global.Instance.warpData.allClearStageIndex.GetSafty() );

        }

        if ( IsPlaneTutorialGamePlay() )
        {
            Global.Instance.IsGamePlayLobbyTutorial = true;
        }
    }

    // 게임 튜토리얼 플레이 중 인가 ?
    bool IsPlaneTutorialGamePlay()
    {
        if( Application.loadedLevelName == "MainGameScene" ) // 튜토리얼 플레이 중
        {
            if( Global.Instance.IsLobbyTutorial )
            {
                if( !Global.Instance.IsGamePlayLobbyTutorial )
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

        Global.Instance.GameInfo.pickupDistance = CalculateDefaultPickupShip_Air;

        if( Global.Instance.warpMode )
        {
            Transform spawnedObj = Global.FindObjectWithTag<Transform>(Global.TAG_SPAWNER, Global.NAME_BOSSSPAWNER);

            if( spawnedObj != null )
            {
                BossSpawner bo = spawnedObj.GetComponent<BossSpawner>();

                if( bo != null )
                {
                    bo.set_next_index(Global.Instance.warpData.nextBossIndex.GetSafty());
                }
            }

            SpawnEnemyMgr.Instance.SetAppearDataforIndex(Global.Instance.warpData.appearIndex.GetSafty());
            SpawnEnemyMgr.Instance.CheckStageAppearEnemy();
        }
    }

    void OnPlayerPlay()
    {
        // B102 21p - 오늘의 웨이브, 시즌 웨이브에 사용하기 위한 코드, 플레이 시에 본인 카운트 추가
        Global.Instance.GameInfo.lastRecordPlanes.Add(Global.Instance.GameInfo.CurrentMainShip.pureShipInfo.PlaneType);

        GameObject player = Global.FindObjectWithTag<Transform>(Global.TAG_PLAYER).gameObject;

        if (Global.Instance.GameInfo.IsActive(STOREITEM_VALUETYPE.SaveShield))
        { 
            BuffInfo sobj = BuffInfo.AddBuff(player, BuffInfo.Buff_Type.CrisisManagement);
        }
        
        // 경험치 자석
        if (Global.Instance.GameInfo.IsActive(STOREITEM_VALUETYPE.MagneticRange))
        {
            BuffInfo mag = BuffInfo.AddBuff(player, BuffInfo.Buff_Type.Magnetic);
            Global.Instance.GameInfo.pickupDistance   = CalculateDefaultpickupShip_Sea;
        }
    }

    void OnBossDestroy( GameObject boss)
    {
        BossAttackBehavior bo = boss.GetComponent<BossAttackBehavior>();

        if( bo == null ) return;
        if( bo.bossData == null ) return;

        if (Global.Instance.TodayBoss == bo.bossData.BossName)
        {
            Global.Instance.GameInfo.TodayBossKill++;
        }

        if (Global.Instance.SeasonBoss == bo.bossData.BossName)
        {
            Global.Instance.GameInfo.SeasonBossKill++;
        }

        if (bo.bossData.IsBoss)
        {
            Global.Instance.GameInfo.CurrentBossDestroyTotalCount++;
            Global.Instance.GameInfo.CurrentBossDestroyCount++;
        }
        else
        {
            Global.Instance.GameInfo.CurrentEnemyDestroyCount++;
        }
    }
}
