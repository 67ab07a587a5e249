/*
 * Runs stream-mode enemy waves: Update runs the booster routine and then the hyper routine. Each
 * routine walks the 1-based rows of an appear table, waits out each row's SpawnTime on the shared
 * delayTimer, and spawns one enemy per non-zero lane across five spawn and despawn point pairs.
 * ReadyStreamMode and ReadyStartBooster start these runs after a delay through Invoke, which takes
 * method names as strings, so those methods must keep their names. SetBoosterData has to run
 * before a booster run starts.
 */
using System;
using UnityEngine;
public class SpawnStreamEnemyMgr : MonoBehaviour
{

  private static SpawnStreamEnemyMgr instance = null;
  public static SpawnStreamEnemyMgr Get { get { return instance; } }

  public int startWay = 1;///1 좌 2 우 
   

  QDataStreamAppear streamAppearData = null;
  /// <summary>
  /// Slots 0 to 4 hold the spawn points and slots 5 to 9 the despawn points of the same lanes, so
  /// lane i moves from slot i to slot i+5.
  /// </summary>
  Transform[] appearPositions = null;
  float streamSpawnTimer = 0f;
  float streamSpawnDelay = 0f;

  int streamAppearIndex = 0;
  int streamAppearCount = 0;

  //하이퍼
  QDataStreamAppear hyperAppearData = null;

  //하이퍼 보조석
  QDataStreamAppear boosterAppearData = null;


  //하이퍼 
  int hyperTableNum = 0;
  int hyperAppearIndex = 0;
  /// <summary>
  /// Row count of hyper table 1, loaded once in Start; every hyper table number is walked up to
  /// this same row count.
  /// </summary>
  int hyperAppearCount = 0;

  //하이퍼 보조석
  int boosterTableNum = 0;
  int boosterAppearIndex = 0;
  /// <summary>
  /// Row count of the eType table passed to SetBoosterData, used as the index of the booster's last
  /// row.
  /// </summary>
  int boosterAppearCount = 0;


  //하이퍼 보조석 패턴 종료시 true

  public bool isBoosterStreaming = false; //보조석시 스트림 진행 여부

  /// <summary>
  /// Shared by the booster and hyper routines; only one of them advances it in a frame, because the
  /// hyper routine returns while isBoosterStreaming is set.
  /// </summary>
  float delayTimer = 0f; ///DelayTiemr
  float boosterDelayTimer = 0f;

  public bool isStreamReady = false; //이지만 월드모드에서 들어가 진행됨? 즉 최초시작

  public bool isStreaming = false; //스트림 중이냐

  /// <summary>
  /// Enemy-appear row at which normal spawning resumes after the booster; SetBoosterData finds it
  /// and EndBoosterMode passes it to SpawnEnemyMgr.JumpStage.
  /// </summary>
  int boosterJumpIndex = 0; ///보조석 끝나고 뛰어넘을 시점

  public int boosterJumpStageCount = 0; /// 보조석 JUST1이 적용되고 2단계 진행 1,2를 체크하는 변수

  public bool isPerfectClear = false;
  public GameObject perfectEffectObject;
  public Transform perfectEffectPosition;

  /// <summary>
  /// Hyper table numbers cycle from 1 to 3; for example, table 3 plus a jump of 2 gives 5, which
  /// the loop in EndBoosterMode reduces to 2.
  /// </summary>
  readonly int hyperTableCount = 3; /// 하이퍼 테이블에서 1을 뺀 디폴트 값


  public void SetStreamStartWay()
  {
        // Unity's integer Random.Range excludes its upper bound, so this yields only 1 or 2.
        startWay = UnityEngine.Random.Range(1, 3);

        Debug.Log(startWay);
  }

  // Use this for initialization
  void Start()
  {
    instance = this;

    InitStreamAppearPosition();

    // Row indices are 1-based, and each table walk here starts at row 1 and wraps back to it.
    streamAppearIndex = 1;
    DataTableType dataTableType = GaldeVioDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eStreamAppear);
    streamAppearData = GaldeVioDataMgr.Get.FindStreamAppearData(streamAppearIndex);
    streamAppearCount = dataTableType.Count;

    //하이퍼
    hyperTableNum = 1;
    hyperAppearIndex = 1;
    dataTableType = GaldeVioDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eHyperAppear1);
    hyperAppearData = GaldeVioDataMgr.Get.FindHyperAppearData(hyperAppearIndex, hyperTableNum);
    hyperAppearCount = dataTableType.Count;

    Global.Player.GameInfo.OnPlayerPlay += OnHyperMode;
  }

  /// <summary>
  /// 하이퍼모드 보조석 데이터 셋팅하기
  /// </summary>
  /// <param name="boostertableNum">boostertableNum 보조석 데이터의 테이블 인덱스</param>
  public void SetBoosterData(GAME_DATA_TYPE eType , int boostertableNum , int jumpstageCount)
  {
    // Row data comes from the table numbered boostertableNum, while eType supplies only the row
    // count, so both must describe the same table.
    boosterAppearIndex = 1;
    DataTableType dataTableType = GaldeVioDataMgr.Get.GetDataTable(eType);
    boosterTableNum = boostertableNum;
    boosterAppearData = GaldeVioDataMgr.Get.FindHyperAppearData(boosterAppearIndex, boosterTableNum);
    boosterAppearCount = dataTableType.Count;
    boosterJumpStageCount = jumpstageCount;

    // Counts enemy-appear rows whose first AppearPattern entry is 100, starting at row 1 and
    // wrapping past the end; the row after the jumpstageCount-th match becomes boosterJumpIndex.
    // With jumpstageCount 2 and matches at rows 3 and 7, the loop stops at index 8, or at 1 if row
    // 8 does not exist; with jumpstageCount 0 the index stays 1.
    int onutCount = 0;
    int index = 1;

    while (onutCount != jumpstageCount)
    {
        QDataEnemyAppear pdata = GaldeVioDataMgr.Get.FindEnemyAppearData(index);

        if (100 == pdata.AppearPattern[0])
        {
              onutCount++;
        }

        index++;
        if (null == GaldeVioDataMgr.Get.FindEnemyAppearData(index)) index = 1;	// 테이블 끝이면 처음부터 (SpawnEnemyMgr 처럼)

        
    }

       boosterJumpIndex = index;
  }

  private void OnHyperMode()
  {
    if (false == isStreaming)
    {
      return;
    }

    // Swaps the player's box collider for the stream-mode collider object, which is activated
    // together with all its children; each missing piece stops the swap at that step.
    GameObject gObj = GameObject.FindWithTag("Player");
    if (null == gObj)
    {
      return;
    }
    
    ///하이퍼모드가되면 박스콜리더를 꺼줌
    BoxCollider pCollider = gObj.GetComponent<BoxCollider>();
    if (pCollider != null)
    {
      pCollider.enabled = false;
    }

    PlayerBehavior pPlayerBehavior = gObj.GetComponent<PlayerBehavior>();
    if(null == pPlayerBehavior)
    {
      return;
    }

    GameObject gObjStreamBox = pPlayerBehavior.GetStreamModeColiderObject();
    if(null == gObjStreamBox)
    {
      return;
    }
    gObjStreamBox.SetActiveRecursively(true);
  }

  void InitStreamAppearPosition()
  {
    // Looks up children named Spawn01 to Spawn05 and DeSpawn01 to DeSpawn05, since the {0:00}
    // format pads the lane number to two digits; a missing child leaves its slot null.
    appearPositions = new Transform[10];
    
    for (int i = 0; i < 5; ++i)
    {
      appearPositions[i] = transform.FindChild(string.Format("Spawn{0:00}", i + 1));
      appearPositions[i + 5] = transform.FindChild(string.Format("DeSpawn{0:00}", i + 1));
    }
  }

  // Update is called once per frame
  void Update()
  {
    //보조석 스타트
    BoosterSpawnRoutine();

    ///하이퍼모드용
    HyperSpawnRoutine();
  }

  public void ReadyStartBooster()
  {
    // Waits 1.5 seconds before the booster starts; BoosterSpawnRoutine does nothing until
    // SetBoosterData has loaded boosterAppearData.
    Invoke("StartBoosterMode", 1.5f);
  }

  void StartBoosterMode()
  {
    SetStreamStartWay();
    isBoosterStreaming = true;   
  }

    

  public void ReadyStreamMode()
  {
    if (Global.Player.GameInfo.IsStreamMode)
    {
      if (isStreamReady == false)
      {
        isStreamReady = true;
        Invoke("GoStreamMode", 1f);
      }
    }    
  }

  void GoStreamMode()
  {
    SetStreamStartWay();
    // Every stream starts marked as a perfect clear; the end of a hyper or booster table checks
    // this flag to choose between the perfect-clear effect and a plain background end.
    isPerfectClear = true;
    isStreaming = true;
  }

  public void EndStreamMode()
  {
    isStreamReady = false;
    isStreaming = false;
  }

  void EndBackgroundStreamMode()
  {
    BackGroundControlMgr.Get.EndStreamMode();
  }

  void EndBoosterMode(int JumpIndexCount)
  {
    isBoosterStreaming = false;
    
    boosterAppearIndex = 1;
    boosterAppearData = GaldeVioDataMgr.Get.FindHyperAppearData(boosterAppearIndex, boosterTableNum);
    delayTimer = 0;

    //하이퍼
    hyperAppearIndex = 1;
    // The hyper sequence resumes at the table lying boosterJumpStageCount tables ahead, wrapped
    // into the range 1 to hyperTableCount.
    hyperTableNum += boosterJumpStageCount;

    while (hyperTableNum > hyperTableCount)
    {
      hyperTableNum -= hyperTableCount;
    }
    
    hyperAppearData = GaldeVioDataMgr.Get.FindHyperAppearData(hyperAppearIndex, hyperTableNum);
    
    ///보조석이 시작할때 테이블 넘값과은 다른 넘버로 시작해아함으로 점프시키기
    SpawnEnemyMgr.Instance.JumpStage(boosterJumpStageCount, JumpIndexCount);
  }

  void ShowPerfectEffect()
  {
    GameObject obj = Global.PrefabMgr.ParticleSpawn(perfectEffectObject.transform);

    if (null != obj)
    {
      obj.transform.position = perfectEffectPosition.position;
    }


    ///여기에서 보조석 글씨를 보여줌
    PerfectClearHandler script = GameObject.Find("IngamePerfectClearPanel").GetComponent<PerfectClearHandler>();

    if (script != null)
    {
      script.PerfectClearScorePop();
    }
    
    GameObject snd = QSoundMgr.instance.Play("Sound/Sound/PerfectClear_Obj", false);
    // Background stream mode ends two seconds after the effect, which is three seconds after the
    // last row, given the 1-second Invoke that calls this method.
    Invoke("EndBackgroundStreamMode" , 2);
  }

  //스트림 보조석 이벤트
  void BoosterSpawnRoutine()
  {
    if (null == boosterAppearData)
    {
      return;
    }

    if (isBoosterStreaming)
    {
      // SpawnTime is in hundredths of a second: a value of 150 spawns the row once delayTimer
      // passes 1.5 seconds.
      float fSpawnTime = ((float)boosterAppearData.SpawnTime) * 0.01f;
      if (fSpawnTime < delayTimer)
      {
        // On the last row the booster ends, and the stream either ends with the perfect effect one
        // second later or only leaves background stream mode; on any other row the next row loads
        // and the timer restarts.
        if (SpawnStreamEnemy(boosterAppearData, boosterAppearIndex))
        {
          if (boosterAppearCount == boosterAppearIndex)
          {
            if (isPerfectClear)
            {
              EndBoosterMode(boosterJumpIndex);
              EndStreamMode();
              Invoke("ShowPerfectEffect", 1f);            
            }
            else
            {
              EndBoosterMode(boosterJumpIndex);
              Invoke("EndBackgroundStreamMode", 0f);
            }
          }
          else
          {
            boosterAppearData = GaldeVioDataMgr.Get.FindHyperAppearData(++boosterAppearIndex, boosterTableNum);
            delayTimer = 0f;
          }
        }
      }
      else
      {
        delayTimer += Time.smoothDeltaTime;
      }
    }
  }

  //하이퍼 모드 이벤트
  void HyperSpawnRoutine()
  {
    //보조석이 활성화 될때는 하이퍼모드도 진행이 안되아야함 
    if (isBoosterStreaming)
    {
      return;
    }

    if (null == hyperAppearData)
    {
      return;
    }

    if (false == isStreaming)
    {
      return;
    }

    float fSpawnTime = ((float)hyperAppearData.SpawnTime) * 0.01f;
    if (fSpawnTime < delayTimer)
    {
      if (SpawnStreamEnemy(hyperAppearData, hyperAppearIndex))
      {
        if (hyperAppearCount == hyperAppearIndex)
        {
          delayTimer = 0f;
          hyperAppearIndex = 1;
          // After the last row the table number advances and wraps, so 3 becomes 4 and then resets
          // to 1, and row 1 of that table is loaded.
          ++hyperTableNum;

          if (hyperTableNum > hyperTableCount)
          {
            hyperTableNum = 1;
          }

          hyperAppearData = GaldeVioDataMgr.Get.FindHyperAppearData(hyperAppearIndex, hyperTableNum);

          if (isPerfectClear)
          {
            EndStreamMode();
            Invoke("ShowPerfectEffect", 1f);
          }
          else
          {
            // Without a perfect clear isStreaming stays set, so the next frames run straight on
            // into the newly loaded table.
            Invoke("EndBackgroundStreamMode", 0f);
          }
        }
        else
        {
          hyperAppearData = GaldeVioDataMgr.Get.FindHyperAppearData(++hyperAppearIndex, hyperTableNum);
          delayTimer = 0f;
        }
      }
    }
    else
    {
      delayTimer += Time.smoothDeltaTime;
    }
  }



  //일반 스트림 스폰
  void SpawnRoutine()
  {
    if (null == streamAppearData)
    {
      return;
    }

    if (isStreaming)
    {
      if (streamAppearCount == streamAppearIndex)
      {
        streamAppearIndex = 1;
      }

      float fSpawnTime = ((float)streamAppearData.SpawnTime) * 0.01f;
      if (fSpawnTime < streamSpawnTimer)
      {
        if (SpawnStreamEnemy(streamAppearData, streamAppearIndex))
        {
          streamAppearData = GaldeVioDataMgr.Get.FindStreamAppearData(++streamAppearIndex);
          streamSpawnTimer = 0f;
        }
      }
      else
      {
        streamSpawnTimer += Time.smoothDeltaTime;
      }
    }
  }

  bool SpawnStreamEnemy(QDataStreamAppear appeardata, int SpawnIndex)
  {
    Vector3 appearPosition = new Vector3();
    Vector3 disAppearPosition = new Vector3();

    // Each row spawns across all five lanes, and a lane whose Enemy value is 0 stays empty; the
    // method returns true once the loop finishes.
    for (int i = 0; i < 5; ++i)
    {
      appearPosition = appearPositions[i].position;
      disAppearPosition = appearPositions[i + 5].position;

      SpawnStreamEnemyObject(appearPosition, disAppearPosition, i, appeardata, SpawnIndex);
    }
    return true;
  }

  void SpawnStreamEnemyObject(Vector3 AppearPosition, Vector3 DisAppearPosition, int index, QDataStreamAppear appeardata, int SpawnIndex)
  {
    int nEnemyType = appeardata.Enemy[index];

    if (0 == nEnemyType)
    {
      return;
    }

    GameObject gObjEnemy = SetByLevelEnemyObject(nEnemyType);
    Quaternion rotation = Quaternion.AngleAxis(180, new Vector3(0, 1, 0));

    gObjEnemy.transform.position = AppearPosition;
    gObjEnemy.transform.rotation = rotation;

    QDataEnemyAbility pEnemyData = Global.GameData.FindEnemyAbilityData(nEnemyType);

    /// 능력치 삽입
    EnemyInfo pEnemyinfo = gObjEnemy.GetComponent<EnemyInfo>();
    if (null != pEnemyinfo)
    {
      if (null != pEnemyData)
      {
        pEnemyinfo.m_enemyInfo = pEnemyData;
      }
      else
      {
        Debug.Log("enemyType" + nEnemyType);
      }
    }

    /// 보상 삽입
    RewardInfo pReward = gObjEnemy.GetComponent<RewardInfo>();
    // Reward fields are filled only when both the component and the ability data exist; Score
    // feeds both CoreReward and RecollectionScoreReward.
    if (null != pReward && null != pEnemyData)
    {
      pReward.SpawnProbability = pEnemyData.LootCount;
      pReward.TrackerScoreType = pEnemyData.EnemyID;
      pReward.EnemyID = pEnemyData.EnemyID;
      pReward.LootZemDataId = pEnemyData.LootZem;
      pReward.LootItemDataId = pEnemyData.LootItem;
      pReward.CoreReward = pEnemyData.Score;
      pReward.RecollectionScoreReward = pEnemyData.Score;

    }

    EnemyBaseBehavior enemy = gObjEnemy.GetComponent<EnemyBaseBehavior>();

    enemy.SetStreamMoveHandler(AppearPosition, DisAppearPosition, index, SpawnIndex);
  }

  GameObject SetByLevelEnemyObject(int enemyType)
  {
    GameObject pObj;

    switch (enemyType)
    {
      // default shares the 2001 case, so any unlisted enemy type, such as 9999, spawns the fkj
      // prefab.
      default:
      case 2001:
        pObj = Global.PrefabMgr.preloader.fkj;
        return Global.PrefabMgr.EnemySpawn(pObj.transform);
      case 2101:
        pObj = Global.PrefabMgr.preloader.fkk;
        return Global.PrefabMgr.EnemySpawn(pObj.transform);
      case 2201:
        pObj = Global.PrefabMgr.preloader.fkl;
        return Global.PrefabMgr.EnemySpawn(pObj.transform);
      case 2301:
        pObj = Global.PrefabMgr.preloader.fkm;
        return Global.PrefabMgr.EnemySpawn(pObj.transform);
      case 2401:
        pObj = Global.PrefabMgr.preloader.fkn;
        return Global.PrefabMgr.EnemySpawn(pObj.transform);
      case 2501:
        pObj = Global.PrefabMgr.preloader.fko;
        return Global.PrefabMgr.EnemySpawn(pObj.transform);
      case 2601:
        pObj = Global.PrefabMgr.preloader.fkp;
        return Global.PrefabMgr.EnemySpawn(pObj.transform);
      case 3001:
        pObj = Global.PrefabMgr.preloader.fkq;
        return Global.PrefabMgr.EnemySpawn(pObj.transform);
      case 3101:
        pObj = Global.PrefabMgr.preloader.fkr;
        return Global.PrefabMgr.EnemySpawn(pObj.transform);
      case 3201:
        pObj = Global.PrefabMgr.preloader.fks;
        return Global.PrefabMgr.EnemySpawn(pObj.transform);
      case 3301:
        pObj = Global.PrefabMgr.preloader.fkt;
        return Global.PrefabMgr.EnemySpawn(pObj.transform);
      case 3401:
        pObj = Global.PrefabMgr.preloader.fku;
        return Global.PrefabMgr.EnemySpawn(pObj.transform);
      case 3501:
        pObj = Global.PrefabMgr.preloader.fkv;
        return Global.PrefabMgr.EnemySpawn(pObj.transform);
    }
  }

}
