/*
 * Spawns decorative objects from inspector-configured groups at random intervals, moves them
 * toward negative z, and despawns them past a threshold. InitFlowObjectInfo builds per-group timer
 * arrays and sets _bSetInfo. Update first advances the timers and spawns, then moves every live
 * object. RemoveFlowObjectInfo despawns all live objects and clears the timers, so spawning stops
 * until the next InitFlowObjectInfo.
 */
using UnityEngine;
using System.Collections.Generic;

public class BackGroundFlowObjectController : MonoBehaviour
{
	[System.Serializable]
	public class TestFlowObjectClass
	{
		public ObjectDepthLevel depthlevel;
		public GameObject[] FlowObjects;
		public float ObjectScaleMin;
		public float ObjectScaleMax;
		public float SpawnIntervalMin;
		public float SpawnIntervalMax;
		public float MoveSpeedMin;
		public float MoveSpeedMax;
		public float RotationSpeedMin;
		public float RotationSpeedMax;
		public bool isRotation;
		public bool isOnlyOne;	// depthlevel 의 오브젝트가 2개 이상 적용됐을때 설정하면 한번에 한개씩만 출현함
	}
	
	public TestFlowObjectClass[] FlowObjectList_TextField;
	
	public struct BackGroundFlowObjectInfo
	{
		public GameObject SpawnObject;
		
		public float MoveSpeed;
		public float RotationSpeed;

		public float ObjectScale;

		public Vector3 MoveDir;
		public bool isRotation;
		public bool isOnlyOne;

		public ObjectDepthLevel SpawnDepthLevel;
	}

	/// <summary>
	/// Struct copies of each live object's data. Only SpawnObject, a reference, is changed after
	/// insertion.
	/// </summary>
	List<BackGroundFlowObjectInfo> BackGroundFlowObjectInfo_List = new List<BackGroundFlowObjectInfo>();

	public enum ObjectDepthLevel
	{
		Level_0 = 0,
		Level_1 = 1,
		Level_2 = 2,
		Level_3 = 3,
		Level_4 = 4,
		Level_5 = 5,
	};

	/// <summary>
	/// The arrays below run parallel to FlowObjectList_TextField and are indexed by group.
	/// </summary>
	private int FlowObjectCount;

	private float[] MinSpawnInterval;
	private float[] MaxSpawnInterval;
	private float[] CheckTime;
	private float[] SpawnTime;
	private bool[] CheckSpawnOnlyOne;

	private bool _bSetInfo = false;

	/// <summary>
	/// Vertical spacing per depth level: y = level * -100 - 100, so Level_2 spawns at y -300.
	/// </summary>
	readonly float FixCenter = 100.0f;
	
	public void InitFlowObjectInfo()
	{
		// Cleared first so that an empty configuration leaves spawning disabled after the early
		// return.
		_bSetInfo = false;

		FlowObjectCount = FlowObjectList_TextField.Length;
		MinSpawnInterval = new float[FlowObjectCount];
		MaxSpawnInterval = new float[FlowObjectCount];
		SpawnTime = new float[FlowObjectCount];
		CheckTime = new float[FlowObjectCount];
		CheckSpawnOnlyOne = new bool[FlowObjectCount];

		if ( FlowObjectCount <= 0 )
		{
			Debug.Log("BackGroundFlowObjectController : FlowObjectList is Empty");
			return;
		}

		for( int i = 0; i < FlowObjectCount; i++ )
		{
			MinSpawnInterval[i] = FlowObjectList_TextField[i].SpawnIntervalMin;
			MaxSpawnInterval[i] = FlowObjectList_TextField[i].SpawnIntervalMax;
			// Even the first spawn waits a random delay within the group's interval.
			SpawnTime[i] = Random.Range( MinSpawnInterval[i], MaxSpawnInterval[i] );
			CheckTime[i] = 0;
			CheckSpawnOnlyOne[i] = false;
		}

		_bSetInfo = true;
	}
	
	public void RemoveFlowObjectInfo()
	{
		FlowObjectCount = 0;
		MinSpawnInterval = null;
		MaxSpawnInterval = null;
		SpawnTime = null;
		CheckTime = null;
		CheckSpawnOnlyOne = null;

		_bSetInfo = false;

		for ( int i = 0; i < BackGroundFlowObjectInfo_List.Count; i++ )
		{
			Global.PrefabMgr.Despawn( BackGroundFlowObjectInfo_List[i].SpawnObject );
		}

		BackGroundFlowObjectInfo_List.Clear();
	}

	// Update is called once per frame
	void Update ()
	{
		UpdateSpawnTime();
		MoveFlowObject();
	}
	
	void UpdateSpawnTime()
	{	
		if( _bSetInfo == false )
			return;

		for ( int i = 0; i < FlowObjectCount; i++ )
		{
			CheckTime[i] += Time.smoothDeltaTime;
			
			if ( CheckTime[i] >= SpawnTime[i] )
			{
				// An isOnlyOne group spawns only while its flag is clear; the timer is re-rolled
				// either way, so the next attempt waits a full interval.
				if ( FlowObjectList_TextField[i].isOnlyOne == true )
				{
					if ( CheckSpawnOnlyOne[i] == false )
					{
						OnSpawnFlowObject( i );
						CheckSpawnOnlyOne[i] = true;
					}
				}
				else
				{
					OnSpawnFlowObject( i );
				}

				SpawnTime[i] = Random.Range( MinSpawnInterval[i], MaxSpawnInterval[i] );
				CheckTime[i] = 0.0f;
			}
		}
	}

	void OnSpawnFlowObject( int Index )
	{
		// A group with no prefabs never spawns.
		if( FlowObjectList_TextField[Index].FlowObjects.Length < 1 )
			return;

		Bounds visibleRect = Global.Bound.GetBound();
		
		// Keeps the spawn x at least 20 units inside the visible bounds on each side.
		var xPos = Random.Range( visibleRect.min.x + 20.0f, visibleRect.max.x - 20.0f );

		var FlowObjectRandom = Random.Range( 0, FlowObjectList_TextField[Index].FlowObjects.Length );

		BackGroundFlowObjectInfo _backinfo = new BackGroundFlowObjectInfo();
		
		_backinfo.SpawnObject = Global.PrefabMgr.EnemySpawn( FlowObjectList_TextField[Index].FlowObjects[FlowObjectRandom].transform );

		_backinfo.SpawnDepthLevel = FlowObjectList_TextField[Index].depthlevel;
		_backinfo.MoveSpeed = Random.Range( FlowObjectList_TextField[Index].MoveSpeedMin, FlowObjectList_TextField[Index].MoveSpeedMax );

		_backinfo.RotationSpeed = Random.Range( FlowObjectList_TextField[Index].RotationSpeedMin, FlowObjectList_TextField[Index].RotationSpeedMax );
		
		_backinfo.ObjectScale = Random.Range( FlowObjectList_TextField[Index].ObjectScaleMin, FlowObjectList_TextField[Index].ObjectScaleMax );
		
		_backinfo.SpawnObject.transform.localScale = new Vector3( _backinfo.ObjectScale, _backinfo.ObjectScale, _backinfo.ObjectScale );
		
		// z is 900 plus half the truncated scale, using integer division: a scale of 50.7 gives
		// 50/2 = 25, so z is 925.
		_backinfo.SpawnObject.transform.position = new Vector3( xPos,  (int)_backinfo.SpawnDepthLevel * -FixCenter - 100.0f,  900 + (int)_backinfo.ObjectScale / 2 );
		
		// Each axis is -1 or 1, which gives a random diagonal rotation axis.
		_backinfo.MoveDir = new Vector3( ChooseDir (), ChooseDir (), ChooseDir() );
		
		_backinfo.isRotation = FlowObjectList_TextField[Index].isRotation;
		
		_backinfo.isOnlyOne = FlowObjectList_TextField[Index].isOnlyOne;

		if ( null != _backinfo.SpawnObject )
		{
			_backinfo.SpawnObject.renderer.castShadows = false;
			_backinfo.SpawnObject.renderer.receiveShadows = false;
		}
		
		BackGroundFlowObjectInfo_List.Add( _backinfo );
	}
	
	void MoveFlowObject()
	{
		for ( int i = 0; i < BackGroundFlowObjectInfo_List.Count; i++ )
		{
			// Editing the struct copy is enough here, because the changes go through its
			// SpawnObject reference.
			BackGroundFlowObjectInfo _backinfo = BackGroundFlowObjectInfo_List[i];
			
			_backinfo.SpawnObject.transform.position = new Vector3( BackGroundFlowObjectInfo_List[i].SpawnObject.transform.position.x, 
			                                                       BackGroundFlowObjectInfo_List[i].SpawnObject.transform.position.y,
			                                                       BackGroundFlowObjectInfo_List[i].SpawnObject.transform.position.z - BackGroundFlowObjectInfo_List[i].MoveSpeed * Time.smoothDeltaTime );

			if ( BackGroundFlowObjectInfo_List[i].isRotation == true )
			{
				_backinfo.SpawnObject.transform.Rotate( BackGroundFlowObjectInfo_List[i].MoveDir * BackGroundFlowObjectInfo_List[i].RotationSpeed * Time.smoothDeltaTime );
			}
			
			// An object is despawned once z drops below -(scale) - 100, for example -150 for scale
			// 50. Its depth level's isOnlyOne groups are then released.
			if( BackGroundFlowObjectInfo_List[i].SpawnObject.transform.position.z < -BackGroundFlowObjectInfo_List[i].ObjectScale - 100.0f )
			{
				if ( true == BackGroundFlowObjectInfo_List[i].isOnlyOne )
				{
					RefreshOnlyOneInfo( BackGroundFlowObjectInfo_List[i].SpawnDepthLevel );
				}

				Global.PrefabMgr.Despawn( BackGroundFlowObjectInfo_List[i].SpawnObject );
				
				BackGroundFlowObjectInfo_List.RemoveAt( i );
			}
		}
	}
	
	/// <summary>
	/// Clears the flag for every group at that depth level, not only the one that spawned the
	/// object.
	/// </summary>
	void RefreshOnlyOneInfo( ObjectDepthLevel depthlevel )
	{
		for ( int i = 0; i < FlowObjectList_TextField.Length; i++ )
		{
			if ( FlowObjectList_TextField[i].depthlevel == depthlevel )
			{
				CheckSpawnOnlyOne[i] = false;
			}
		}
	}
	
	float ChooseDir()
	{		
		// The integer Range excludes its max, so it yields -1, 0 or 1; since 0 maps to 1, the
		// result is 1 two times in three.
		var _dir = Random.Range(-1,2);
		if (_dir == 0 )
		{
			_dir = 1; // -1, 1
		}
		
		return _dir;
	}
}
