/*
 * Scene singleton, found lazily, that picks a random background from BackGrounds_List and drives a
 * stream-mode transition. It also offers helpers to clear enemies and bullets and to jump to a
 * stage. Start hides every background, then ChangeBackground picks one, stores it in
 * prev_use_index and initialises its BackgroundControllerExtend. ActiveBackground then shows that
 * background and starts its flow objects. prev_use_index is the state shared by all of these
 * methods, and StartStreamMode reschedules ChangeBackground by timer.
 */
using UnityEngine;
using System.Collections.Generic;

public class BackGroundControlMgr : MonoBehaviour
{
	public static BackGroundControlMgr Get
	{
		get
		{
			// The lookup result is cached; it stays null while no such component exists in the
			// scene.
			if( null == instance )
			{
				instance = FindObjectOfType( typeof( BackGroundControlMgr ) ) as BackGroundControlMgr;
			}
			
			return instance;
		}
	}
	static BackGroundControlMgr instance = null;
	
	public List<GameObject> BackGrounds_List;

	public List<GameObject> BGPlanes_List;
	
	public GameObject FXBackObject;

	private BackgroundControllerExtend BackgroundController_Extend;

	/// <summary>
	/// -1 means no background has been chosen yet; ChangeBackground and GetRandomIndex treat it as
	/// the first pick.
	/// </summary>
	private int prev_use_index = -1;

	public StreamModePlane StreamPlane;

	// Use this for initialization
	void Start ()
	{
		// With an empty list the method returns early and StreamPlane stays unresolved, so
		// StartStreamMode and EndStreamMode look it up again themselves.
		if( BackGrounds_List.Count == 0 )
			return;

		for( int index = 0; index < BackGrounds_List.Count; index++ )
		{
			BackGrounds_List[index].SetActiveRecursively( false );
		}

		// ChangeBackground leaves the chosen background inactive; ActiveBackground must follow to
		// show it and start its flow objects.
		ChangeBackground();
		ActiveBackground();

		// Plane Info
		Transform _found = transform.Find( "StreamBackGround");
		if( null != _found )
		{
			StreamPlane = _found.GetComponent<StreamModePlane>();
			StreamPlane.gameObject.SetActiveRecursively( false );
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	/// <summary>
	/// Called by Invoke from StartStreamMode to drop the current background's flow objects once the
	/// transition is under way.
	/// </summary>
	void ClearFlowObject()
	{
		var _religeFlowObjectController = BackGrounds_List[prev_use_index].transform.FindChild( "Background").gameObject;
		if( _religeFlowObjectController != null )
		{
			var _FlowObject = _religeFlowObjectController.GetComponent<BackGroundFlowObjectController>();
			if( _FlowObject != null )
			{
				_FlowObject.RemoveFlowObjectInfo();
			}
		}
	}
	
	void OnSpawnFlowObject()
	{
		var _religeFlowObjectController = BackGrounds_List[prev_use_index].transform.FindChild( "Background").gameObject;
		if( _religeFlowObjectController != null )
		{
			var _FlowObject = _religeFlowObjectController.GetComponent<BackGroundFlowObjectController>();
			if( _FlowObject != null )
			{
				_FlowObject.InitFlowObjectInfo();
			}
		}
	}
	
	public void StartStreamMode( bool auto = true )
	{
		// Flow objects are cleared 1.5 seconds after stream mode starts, independently of the
		// background change timed below.
		Invoke( "ClearFlowObject", 1.5f);
		
		// A manual start also plays the FXBackObject particle, moved to z 500 with its x kept.
		if(false == auto )
		{
			var _particle = Global.PrefabMgr.ParticleSpawn( FXBackObject.gameObject.transform );
			if( null != _particle )
			{
	            _particle.transform.position = new Vector3( _particle.transform.position.x, 0.0f, 500.0f );
				ParticleSystem _particleSystem = _particle.GetComponent<ParticleSystem>();
				
				_particleSystem.Play();
			}
		}
		
		if ( null == StreamPlane)
		{
			Transform _found = transform.Find( "StreamBackGround");
			if( null != _found )
			{
				StreamPlane = _found.GetComponent<StreamModePlane>();
			}
		}

		if( null != StreamPlane )
		{
			StreamPlane.gameObject.SetActiveRecursively( true );
			StreamPlane.FadeIn(true, auto);

			// Cancelling first keeps a single pending background change if stream mode is
			// restarted before the earlier timer fires.
			CancelInvoke( "ChangeBackground" );
			Invoke( "ChangeBackground", StreamPlane.IntroTime );
		}
	}

	public void EndStreamMode()
	{
		// The end event fires before the plane fades out, and fires even if no plane is found.
		if( Global.Player.GameInfo.StreamModeEndEvent != null )
		{
			Global.Player.GameInfo.StreamModeEndEvent();
		}

		if( null == StreamPlane )
		{
			Transform _found = transform.Find( "StreamBackGround");
			if( null != _found )
			{
				StreamPlane = _found.GetComponent<StreamModePlane>();
			}
		}

		if( null != StreamPlane )
		{
			StreamPlane.FadeOut();
		}
	}

	public void ClearEnemy()
	{	// 화면 내의 모든 적 터트리기
		// Delegates to the PlayerBehavior on the object tagged Player; nothing happens if there is
		// none.
		GameObject _player = GameObject.FindGameObjectWithTag("Player");
		if( null == _player )
		{
			return;
		}
		
		PlayerBehavior _playerBehavior = _player.GetComponent<PlayerBehavior>();
		
		_playerBehavior.ClearEnemy();
	}

	public void ClearEnemyBullet()
	{
		GameObject[] _objectlist = GameObject.FindGameObjectsWithTag("EnemyBullet");

		foreach( var _enemyBullet in _objectlist )
		{
			// Each bullet goes back through PrefabMgr rather than being destroyed directly.
			Global.PrefabMgr.Despawn( _enemyBullet );
		}
	}

	public void ClearAll()
	{
		ClearEnemy();
		ClearEnemyBullet();
	}

	public void StopShot( float time )
	{	
		GameObject _player = GameObject.FindGameObjectWithTag("Player");
		if( null == _player )
		{
			return;
		}

		PlayerBehavior _playerBehavior = _player.GetComponent<PlayerBehavior>();

		_playerBehavior.OnStopShot( time );
	}

	public void ChangeEnemyIndex( int enemyIndex )
	{
		SpawnEnemyMgr.Instance.SetAppearDataforIndex( (int)enemyIndex );
	}

	public void ChangeBossIndex( int bossIndex )
	{
		var _bossSpawner = GameObject.Find("BossSpawner");
		if( _bossSpawner != null )
		{
			var _bossSpawnerComp = _bossSpawner.GetComponent<BossSpawner>();
			if( _bossSpawnerComp != null )
			{
				_bossSpawnerComp.set_next_index( bossIndex );
			}
		}
	}

	public void ActiveBackground()
	{
		BackGrounds_List[prev_use_index].SetActiveRecursively( true );

		OnSpawnFlowObject();
	}

	/// <summary>
	/// Avoids repeating the previous background by stepping to the next index with wrap-around.
	/// Example: with 3 backgrounds, a previous index of 2 and a roll of 2, the index becomes 3 and
	/// then wraps to 0. With a single background the result is always 0.
	/// </summary>
	int GetRandomIndex()
	{
		var _randIndex = Random.Range( 0, BackGrounds_List.Count );
		if( prev_use_index != -1 )
		{
			if( _randIndex == prev_use_index )
			{
				_randIndex += 1;
				if( _randIndex >= BackGrounds_List.Count )
					_randIndex = 0;
			}
		}

		return _randIndex;
	}

	void ChangeBackground()
	{
		if( prev_use_index == -1 )
		{
			prev_use_index = GetRandomIndex();
		}
		else
		{
			// The outgoing background is hidden and its extended controller asked to remove its
			// backgrounds before the new index is chosen.
			BackGrounds_List[prev_use_index].SetActiveRecursively( false );
			BackgroundController_Extend.RemoveBackgrounds();

			prev_use_index = GetRandomIndex();
		}

		var _religeController = BackGrounds_List[prev_use_index].transform.FindChild( "Background").gameObject;
		if( _religeController != null )
		{
			// If the new background has no BackgroundControllerExtend, GetComponent yields null
			// and FadeIn and FadeOut then do nothing.
			BackgroundController_Extend = _religeController.GetComponent<BackgroundControllerExtend>();
		}
		if( BackgroundController_Extend != null )
		{
			BackgroundController_Extend.Init();
		}

		BackGrounds_List[prev_use_index].SetActiveRecursively( false );
	}

	public void FadeIn()
	{
		if( null == BackgroundController_Extend )
		{
			return;
		}

		BackgroundController_Extend.FadeIn();
	}

	public void FadeOut()
	{
		if( null == BackgroundController_Extend )
		{
			return;
		}

		BackgroundController_Extend.FadeOut();
	}

	/// <summary>
	/// Stages above 1000 are ignored. Stages are folded into levels of 20: stage 45 becomes stage
	/// 25 at level 2, then stage 5 at level 3. The boss index is 5*2-1 = 9.
	/// </summary>
	public void GotoStage( int stage )
	{
		if( 1000 < stage )
			return;
		
		int _levelIndex = 1;
		int _fixMaxStageIndex = 20;	// 한 레벨에 포함되는 stage 수

		while( _fixMaxStageIndex < stage )
		{
			stage -= _fixMaxStageIndex;
			_levelIndex++;
		}

		int _fixMaxApperIndex = 2;	// 한 스테이지에 생성되는 보스 수
		int _bossIndex = stage * _fixMaxApperIndex - 1;

		QDataBossApper _apprData = GaldeVioDataMgr.Get.FindBossAppearData( _bossIndex );
		QDataStageLeveling _stageLevel = GaldeVioDataMgr.Get.FindStageLeveling( _levelIndex );

		// Mode level 0 always uses leveling row 0, whatever level the stage folded into.
		if( SetupDataInfo.Get.i_ModeLevel == 0 )
		{
			_levelIndex	= 0;
			_stageLevel = GaldeVioDataMgr.Get.FindStageLeveling( _levelIndex );
		}

		int _cont = 1;
		int _index = 1;
		
		QDataEnemyAppear _appearData;
		// Walks enemy-appear rows from 1, counting rows whose first AppearPattern is 100, until
		// the count reaches the boss data's Stage. For Stage 1 the loop is skipped and _index
		// stays 1. For Stage 2, row 1 is read, and if it is a marker _index ends at 2.
		while( _cont != _apprData.Stage )
		{
			_appearData = GaldeVioDataMgr.Get.FindEnemyAppearData( _index, SpawnEnemyMgr.Instance._YTableType );
			if( _appearData.AppearPattern[0] == 100 )
			{
				_cont++;
			}
			
			_index++;
		}
		
		var _bossSpawner = GameObject.Find("BossSpawner");
		
		if( null != _bossSpawner)
		{
			var _bossSpawnerComp = _bossSpawner.GetComponent<BossSpawner>();
			if( null != _bossSpawnerComp )
			{
				_bossSpawnerComp.set_next_index( _bossIndex );
			}
		}
		
		SpawnStageLeveling _saveClear = SpawnEnemyMgr.Instance._YSpawnStageLeveling;
		
		// Marks levels as cleared up to _levelIndex before spawning resumes at _index.
		_saveClear.SetAllClearStageIndex( _levelIndex );
		_saveClear.AddLevelingMaxBP();
		
		SpawnEnemyMgr.Instance.SetAppearDataforIndex( _index );

		// Starts stream mode with the particle effect, then ends it 2 seconds later through
		// TestEndStream.
		Get.StartStreamMode( false );

		Invoke( "TestEndStream", 2.0f );
	}
	
	void TestEndStream()
	{
		Get.EndStreamMode();
	}

}
