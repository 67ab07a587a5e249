/*
 * Feeds four tutorial enemy sequences, numbered 2 to 5, each with its own row index, row count and
 * timer loaded in Start. Update does nothing, so a sequence's timer moves only while a caller
 * keeps invoking its SpawnTutorialAppear method. Each call adds smoothDeltaTime until the row's
 * SpawnTime has passed, then spawns the row through Global.SpawnEnemy and loads the next row, or
 * wraps back to row 1. The remaining methods place a motionless tutorial item and trigger a boss
 * missile skill followed by the delayed tutorial action.
 */
using UnityEngine;

public class SpawnTutorialEnemyMgr : MonoBehaviour
{
	private static SpawnTutorialEnemyMgr instance;
	public static SpawnTutorialEnemyMgr Get
	{
    get { return instance; }
	}
  
   QDataEnemyAppear tutorial2AppearData; //튜토리얼2용
   QDataEnemyAppear tutorial3AppearData; //튜토리얼3용
   QDataEnemyAppear tutorial4AppearData; //튜토리얼4용
   QDataEnemyAppear tutorial5AppearData; //튜토리얼5용

   float tutorial2Timer; //튜토리얼2용 
   float tutorial3Timer; //튜토리얼3용  
   float tutorial4Timer; //튜토리얼4용  
   float tutorial5Timer; //튜토리얼5용  

   int tutorial2Index =0; //튜토리얼2용
   int tutorial3Index =0; //튜토리얼3용
   int tutorial4Index =0; //튜토리얼4용
   int tutorial5Index =0; //튜토리얼5용

   int tutorial2Count=0; //튜토리얼2용
   int tutorial3Count=0; //튜토리얼3용
   int tutorial4Count=0; //튜토리얼4용
   int tutorial5Count=0; //튜토리얼5용

   public bool isTutorialPlaying;

  // Use this for initialization
  void Start()
  {
    // Assigned in Start, so Get returns null until then.
    instance = this;

    DataTableType dataTableType;
    // Rows are 1-based; the second argument of FindTutorialAppearData matches the tutorial number
    // of the table whose count is read below.
    tutorial2Index = 1;
    tutorial3Index = 1; 
    tutorial4Index = 1;
    tutorial5Index = 1;

     dataTableType =GaldeVioDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eTutorial2Appear);
           tutorial2Count = dataTableType.Count;
     dataTableType =GaldeVioDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eTutorial3Appear);
           tutorial3Count = dataTableType.Count;
     dataTableType =GaldeVioDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eTutorial4Appear);
           tutorial4Count = dataTableType.Count;
     dataTableType =GaldeVioDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eTutorial5Appear);
           tutorial5Count = dataTableType.Count;

    tutorial2AppearData=GaldeVioDataMgr.Get.FindTutorialAppearData(tutorial2Index , 2);
    tutorial3AppearData=GaldeVioDataMgr.Get.FindTutorialAppearData(tutorial3Index , 3);
    tutorial4AppearData=GaldeVioDataMgr.Get.FindTutorialAppearData(tutorial4Index , 4);
    tutorial5AppearData=GaldeVioDataMgr.Get.FindTutorialAppearData(tutorial5Index , 5);

  }
 
  // Update is called once per frame
  void Update()
  {
    
  }
  
  public void TutorialPlaying()
  {
	isTutorialPlaying = true;
  }
  
  public void SpawnTutorialAppear2()
  {
    if (null == tutorial2AppearData)
    {
      return;
    }
    
    // SpawnTime is in hundredths of a second: 300 spawns the row once the timer exceeds 3 seconds.
    float fSpawnTime = ((float)tutorial2AppearData.SpawnTime) * 0.01f;
    
    if (fSpawnTime < tutorial2Timer)
    {
      // If SpawnEnemy returns false, the index and timer are kept, so the same row is tried again
      // on the next call.
      if (Global.SpawnEnemy.SpawnEnemy(tutorial2AppearData))
      {
        // After the last row the sequence restarts at row 1, so tutorial 2 repeats for as long as
        // it is called.
        if (tutorial2Count == tutorial2Index)
        {
        	tutorial2Index = 1;
          	tutorial2AppearData = GaldeVioDataMgr.Get.FindTutorialAppearData(tutorial2Index , 2);
          	tutorial2Timer = 0f;
        }
        else
        {
          	tutorial2AppearData = GaldeVioDataMgr.Get.FindTutorialAppearData(++tutorial2Index , 2);
          	tutorial2Timer = 0f; //여기선 발동시간이 0초 
        }
      }
    }
    else
    { 
      tutorial2Timer += Time.smoothDeltaTime;
    }
  }
  
  public void SpawnTutorialAppear3()
  {
    if (null == tutorial3AppearData)
    {
      return;
    }
    
    // Tutorials 3 and 4 follow the same timing and wrap rules as tutorial 2.
    float fSpawnTime = ((float)tutorial3AppearData.SpawnTime) * 0.01f;
    
    if (fSpawnTime < tutorial3Timer)
    {
      if (Global.SpawnEnemy.SpawnEnemy(tutorial3AppearData))
      {
        if (tutorial3Count == tutorial3Index)
        {
        	tutorial3Index = 1;
          tutorial3AppearData = GaldeVioDataMgr.Get.FindTutorialAppearData(tutorial3Index , 3);
          tutorial3Timer = 0f;
        }
        else
        {
          tutorial3AppearData = GaldeVioDataMgr.Get.FindTutorialAppearData(++tutorial3Index , 3);
          tutorial3Timer = 0f; //여기선 발동시간이 0초 
        }
      }
    }
    else
    { 
      tutorial3Timer += Time.smoothDeltaTime;
    }
  }
  
  public void SpawnTutorialAppear4()
  {
    if (null == tutorial4AppearData)
    {
      return;
    }
    
    float fSpawnTime = ((float)tutorial4AppearData.SpawnTime) * 0.01f;
    
    if (fSpawnTime < tutorial4Timer)
    {
      if (Global.SpawnEnemy.SpawnEnemy(tutorial4AppearData))
      {
        if (tutorial4Count == tutorial4Index)
        {
        	tutorial4Index = 1;
          tutorial4AppearData = GaldeVioDataMgr.Get.FindTutorialAppearData(tutorial4Index , 4);
          tutorial4Timer = 0f;
        }
        else
        {
          tutorial4AppearData = GaldeVioDataMgr.Get.FindTutorialAppearData(++tutorial4Index , 4);
          tutorial4Timer = 0f; //여기선 발동시간이 0초 
        }
      }
    }
    else
    { 
      tutorial4Timer += Time.smoothDeltaTime;
    }
  }
  
  public bool SpawnTutorialAppear5()
  {
    // Returns true when there is no row data, the same as while rows are still spawning; false
    // comes only from the call that spawned the final row and rewound to row 1.
    if (null == tutorial5AppearData)
    {
      return true;
    }
    
    float fSpawnTime = ((float)tutorial5AppearData.SpawnTime) * 0.01f;
    
    if (fSpawnTime < tutorial5Timer)
    {
      if (Global.SpawnEnemy.SpawnEnemy(tutorial5AppearData))
      {
        if (tutorial5Count == tutorial5Index)
        {
        	tutorial5Index = 1;
          tutorial5AppearData = GaldeVioDataMgr.Get.FindTutorialAppearData(tutorial5Index , 5);
          tutorial5Timer = 0f;
          return false;
        }
        else
        {
          tutorial5AppearData = GaldeVioDataMgr.Get.FindTutorialAppearData(++tutorial5Index , 5);
          tutorial5Timer = 0f; //여기선 발동시간이 0초 
        }
      }
    }
    else
    { 
      tutorial5Timer += Time.smoothDeltaTime;
    }
    
    return true;
  }
  
  
  public void SpawnTutorialItem(Vector3 pos, INGAME_ITEM_ID itemId)
  {
    GameObject itemObj = RewardInfo.CreateItem(pos, itemId);
    
    if (null != itemObj)
    {
      ItemBehavior pItemBhv = itemObj.GetComponent<ItemBehavior>();
      if (null != pItemBhv)
      {
        // Zero gravity and zero speed keep the item where it was created.
        pItemBhv.m_GravityYValue = 0;
        pItemBhv.m_Speed = Vector2.zero;
      }
    }
  }

  ///tutorialid : 6 
  public void SpawnShorkMissile(int SummonCount, int SummonLevel , bool isBoss)
  {
    SpawnEnemyMgr.Instance._YSpawnEnemyBossSkill.SpawnShorkMissile(SummonCount, SummonLevel , isBoss);
    // After three seconds InvokeShorkMissile runs the pending tutorial delay action; Invoke finds
    // that method by its name.
    Invoke("InvokeShorkMissile", 3.0f);
  }

  ///tutorialid : 6 : Shop
  public void InvokeShorkMissile()
  {
    // The action is read when the call fires, three seconds after the missile spawn, and is
    // skipped when none is set.
    if (null != Global.Player.GameInfo.m_TutorialDelayAction)
    {
      Global.Player.GameInfo.m_TutorialDelayAction();
    }
  }

}
