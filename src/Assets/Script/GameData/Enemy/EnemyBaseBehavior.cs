/*
 * Drives one enemy object by handing movement to a MoveState handler and running attacks through
 * virtual hooks that subclasses override. SetMoveHandler or SetStreamMoveHandler must create the
 * handler first. After that, SetMovePosition, SetBezierPosition, SetMovePattern and
 * SetSquadronType pass spawn data on to it, and AfterSpawned starts the appear move. Update
 * advances the handler once per frame. EventFire starts the subclass chain TransformAttackReady,
 * FireReady, FireRocket, which usually ends in MissileTargetToPlayer or MissileTargetToFixed.
 * Those spawn pooled missiles from enemyMissileArray. DespawnSelf removes the enemy's sweep entry
 * and returns the object to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyBaseBehavior : MonoBehaviour {
	
	
	
	/// <summary>
	/// Each member name goes through ToString to Animation.Play, so it must match a clip name on
	/// enemyAnimation; renaming a member breaks playback of that clip.
	/// </summary>
	public enum AnimationSet
	{
		Idle,
		Attack_Ready,
		Attack_Gun,
		Attack_ReadyBack,
		Attack_Laser,
		
	}
	
	public GameObject enemyMissile;
	/// <summary>
	/// MissileTargetToPlayer and the subclass aimed attacks spawn entry 0, and MissileTargetToFixed
	/// spawns entry 1. SetMissileAbility writes the shot speed into every entry.
	/// </summary>
	public List<GameObject> enemyMissileArray = new List<GameObject>();
	
	public Animation enemyAnimation;
	
	protected Vector3 AppearPos;
	protected Vector3 DisAppearPos;
	protected Vector3 SpawnPos;
	/// <summary>
	/// Created by SetMoveHandler or SetStreamMoveHandler. Most methods here check it for null, but
	/// DelayBeamChaserDisAppear does not, and neither does SetMissileAbility when AttackStart is
	/// nonzero.
	/// </summary>
	protected MoveState moveHandler;
	
	protected float Speed;
	public float dropBonus;
	
	public Transform enemyMissileFiringPosition;
	
	
	/// <summary>
	/// Subclasses that test missileType fire aimed missiles for 1 and fixed-lane missiles for 2;
	/// missileCount is the number of shots per attack.
	/// </summary>
	public int missileType;
	public int missileCount;
	public float quickShotTime;
	
	public float appearTime;
	public int enemyMaxCount;
	public int enemySpawnID;
	public int enemyLevel;
	public int enemyPrefabNum;
	public float attackDelay;
	
	public MOVE_TYPE MoveType;
	
	
	
	public virtual void OnBuffShield()
	{
	}
	
	public void SetMissileType( int type, int count)
	{
		missileType = type;
		missileCount = count;
	}
	
	public void SetQuickShotTime ( float mQuickShotTime)
	{
		quickShotTime = mQuickShotTime;
	}
	
	public float GetQuickShotTime()
	{
		return quickShotTime;
	}
	
	public void SetAppearTime( float mAppearTime)
	{
		appearTime = mAppearTime;
	}
	
	public float GetAppearTime()
	{
		return appearTime;
	}
	
	public void SetEnemyMaxCount( int mEnemyMaxCount)
	{
		enemyMaxCount = mEnemyMaxCount;
	}
	
	public int GetEnemyMaxCount()
	{
		return enemyMaxCount;
	}
	
	public void SetEnemySpawnID( int mSpawnID)
	{
		enemySpawnID = mSpawnID;
	}
	
	public int GetEnemySpawnID()
	{
		return enemySpawnID;
	}
	
	public void SetEnemyLevel (int level)
	{
		enemyLevel = level;
	}
	public int GetEnemyLevel()
	{
		return enemyLevel;
	}
	
	public void SetEnemyPrefabNum( int num)
	{
		enemyPrefabNum = num;
	}
	
	public int GetEnemyPrefabNum()
	{
		return enemyPrefabNum;
	}
	
	public MoveState GetMoveHandler()
	{
		return moveHandler;
	}
	
	public void SetMoveType( MOVE_TYPE type)
	{
		MoveType = type;
	}
	
	public void DelayBeamChaserDisAppear()
	{
		moveHandler.DelayBeamChaserDisAppear();
	}
	
	public void StreamDelayMove()
	{
		if (moveHandler != null)
		{
			moveHandler.DelayBeeMoveToAppear();
		}
	}
	
	/// <summary>
	/// Rewinds the ease timer to its full duration, then restarts the appear move that matches
	/// MoveType. For move types other than BeeLine, None and Bezier, only the timer is reset.
	/// </summary>
	public void DelayMoveFunc()
	{
		if (moveHandler != null)
		{
			moveHandler.easeRemainTime = moveHandler.easeDuration;
			
			if (( MoveType == MOVE_TYPE.BeeLine) ||
				( MoveType == MOVE_TYPE.None))
			{
				moveHandler.DelayBeeMoveToAppear();		
			}
			else if( MoveType == MOVE_TYPE.Bezier )
			{
				moveHandler.DelayBezierMoveToAppear();		
			}
		}
		
	}
	
	
	
	
	// Use this for initialization
	public virtual void Start () {
		
		
			
			
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Subclasses call their rotation before or after this, so the handler's movement advances
		// exactly once per frame here.
		if( moveHandler != null)
		{
			moveHandler.MoveToState();
		}
		
	}
	
	/// <summary>
	/// Returns without attacking in the scene named TutorialGameScene and in stream mode; otherwise
	/// it starts the subclass attack chain.
	/// </summary>
	public void EventFire()
	{
		if (Application.loadedLevelName == "TutorialGameScene")
		{
			return;
		}
		if( !Global.Player.GameInfo.IsStreamMode )
		{
			TransformAttackReady();	
		}
	}
	
	
	/// <summary>
	/// Faces the enemy 180 degrees about Y and rewinds the ease timer so that MoveToAppear starts
	/// from the beginning of its curve. Without a handler, nothing changes.
	/// </summary>
	public virtual void AfterSpawned ()
	{
		
		if( moveHandler != null)
		{
			moveHandler.SetAppearState( true);
			moveHandler.enemyMoveState = ENEMY_MOVESTATE.ENEMY_MOVESTATE_BEEMOVETOAPPEAR;
			transform.rotation = Quaternion.Euler ( new Vector3( 0.0f, 180.0f, 0.0f ) );
			moveHandler.easeRemainTime = moveHandler.easeDuration;
			moveHandler.MoveToAppear();
		}
	}
	
	public Vector3 GetAppearPosition()
	{
		return AppearPos;
	}
	
	public Vector3 GetDisappearPosition()
	{
		return DisAppearPos;
	}
	
	/// <summary>
	/// The positions are stored even without a handler and stay readable through GetAppearPosition
	/// and GetDisappearPosition; only the handler's copies drive movement.
	/// </summary>
	public virtual void SetMovePosition ( Vector3 Appear, Vector3 Disappear, Vector3 Spawn)
	{
		AppearPos = Appear;
		DisAppearPos = Disappear;
		SpawnPos = Spawn;
		
		if ( moveHandler != null)
		{
			moveHandler.SetEnemyPosition( AppearPos, DisAppearPos,SpawnPos);
			
			moveHandler.SetAppearPosition( AppearPos);
			moveHandler.SetDisAppearPosition( DisAppearPos);
		}
		
	}
	
	public virtual void SetBezierPosition( Vector2[] Position)
	{
		if( moveHandler != null)
		{
			moveHandler.SetBezierPosition( Position);
		}
	}
	
	public void SetMovePattern ( SPAWNPOSITION_PATTERN Pattern, int Index)
	{
		if ( moveHandler != null)
		{
			moveHandler.SetMovePattern( Pattern, Index);
		}
	}
	
	public void SetSquadronType( SQUADRON_TYPE type)
	{
		if( moveHandler != null)
		{
			moveHandler.SetSquadronType( type);
		}
	}
	
	/// <summary>
	/// The sweep entry is removed by enemySpawnID before the object goes back to the pool, so the
	/// spawn ID must still be the one assigned at spawn.
	/// </summary>
	public void DespawnSelf() {
		SpawnEnemyMgr.Instance._YEnemySweep.DeleteEnemySweepItem( enemySpawnID);
		Global.PrefabMgr.EnemyDespawn(gameObject);
	}
	
	public void PlayAnim( AnimationSet Seq )
	{
		if( enemyAnimation != null){
			enemyAnimation.Play( Seq.ToString());
		}
	}
	
	
	/// <summary>
	/// Replaces any existing handler with the stream bee-line mover, with the spawn position at the
	/// origin. It then schedules StreamDelayMove by name after the delay the handler computes from
	/// index and SpawnID.
	/// </summary>
	public void SetStreamMoveHandler ( Vector3 AppearPosition, Vector3 DisAppearPosition, int index, int SpawnID)
	{
		moveHandler = new MoveTopBeeLineStream ( this);
		
		SetMovePosition( AppearPosition, DisAppearPosition, new Vector3 ( 0.0f, 0.0f, 0.0f) );
		if( moveHandler != null)
		{
			float DelayTime = moveHandler.SetStreamDelayTime( index, SpawnID);
			
			Invoke( "StreamDelayMove",DelayTime);
		}
		
	}
	
	/// <summary>
	/// The move type picks a handler family, and the pattern picks the handler within it.
	/// Combinations not listed leave moveHandler as it was, which can be null; for example, Bezier
	/// with GUARD_MACHINE assigns nothing. Move types outside None, BeeLine and Bezier get
	/// MoveBeeLine.
	/// </summary>
	public void SetMoveHandler ( SPAWNPOSITION_PATTERN Pattern, MOVE_TYPE MoveType, SQUADRON_TYPE SpawnType)
	{
		switch( MoveType)
		{
			// Normal Spawn
			case MOVE_TYPE.None:
			{
				if( Pattern == SPAWNPOSITION_PATTERN.BEELINE)
				{
					moveHandler = new MoveTopBeeLineBrokenPlan( this);
				}
				else if( (Pattern == SPAWNPOSITION_PATTERN.FORMATION_S_RIGHT)
				        ||(Pattern == SPAWNPOSITION_PATTERN.FORMATION_S_LEFT)
				        ||(Pattern == SPAWNPOSITION_PATTERN.FORMATION_S_STOP))
				{
					moveHandler = new MoveSupplyFormAppear( this);
				}
				break;
			}
			
			case MOVE_TYPE.BeeLine:
			{
				// Disruptor squadrons take this handler whatever the pattern, because this test
				// comes before any pattern check.
				if( SpawnType == SQUADRON_TYPE.DISRUPTOR_STOP_FIRE
				   ||(SpawnType == SQUADRON_TYPE.DISRUPTOR_FRENZY_MODE))
				{
					moveHandler = new MoveDisrupterAppear( this);
				}
				else if( Pattern == SPAWNPOSITION_PATTERN.BEELINE)
				{
					moveHandler = new MoveTopBeeLine( this);
				}
				else if( (Pattern == SPAWNPOSITION_PATTERN.FORMATION_V)
					|| (Pattern == SPAWNPOSITION_PATTERN.FORMATION_U))
				{
					// Missile and infinite V/A squadrons use the appear variant, and every other
					// squadron type uses the plain side mover; the Bezier branch below repeats
					// this split.
					switch (SpawnType)
					{
						case SQUADRON_TYPE.MISSILE_V_FORMATION:
						case SQUADRON_TYPE.MISSILE_A_FORMATION:
						case SQUADRON_TYPE.MISSILE_STOP_SHOT_0_FIRE:
						case SQUADRON_TYPE.MISSILE_STOP_SHOT_0_5_FIRE:
						case SQUADRON_TYPE.INFINITE_V_FORMATION:
						case SQUADRON_TYPE.INFINITE_A_FORMATION:
						{
							moveHandler = new MoveSideBeeLineAppear( this);
							break;
						}
						default:
						{
							moveHandler = new MoveSideBeeLine( this);
							break;
						}
					}
					
					
				}
				else if( Pattern == SPAWNPOSITION_PATTERN.GUARD_MACHINE)
				{
					moveHandler = new MoveSideBeeLineGuardMachine( this);
				}
				else if( Pattern == SPAWNPOSITION_PATTERN.BEAM_CHASER)
				{
					moveHandler =  new MoveSideBeeLineBeamChaser( this);
					
				}
				else if( Pattern == SPAWNPOSITION_PATTERN.TURTLE)
				{
					moveHandler =  new MoveSideBeeLineTurtle( this);
					
				}
				break;
			}
			
			case MOVE_TYPE.Bezier:
			{
				if( Pattern == SPAWNPOSITION_PATTERN.BEELINE)
				{
					moveHandler = new MoveTopBezier( this);
				}
				else if ( Pattern == SPAWNPOSITION_PATTERN.BEZIER_APPEAR)
				{
					moveHandler = new MoveTopBezierAppear( this);
				}
				else if( (Pattern == SPAWNPOSITION_PATTERN.FORMATION_V)
				         || (Pattern == SPAWNPOSITION_PATTERN.FORMATION_U))
				{
					switch (SpawnType)
					{
						case SQUADRON_TYPE.MISSILE_V_FORMATION:
						case SQUADRON_TYPE.MISSILE_A_FORMATION:
						case SQUADRON_TYPE.MISSILE_STOP_SHOT_0_FIRE:
						case SQUADRON_TYPE.MISSILE_STOP_SHOT_0_5_FIRE:
						case SQUADRON_TYPE.INFINITE_V_FORMATION:
						case SQUADRON_TYPE.INFINITE_A_FORMATION:
						{
							moveHandler = new MoveSideBezierAppear( this);
							break;
						}
						default:
						{
							moveHandler = new MoveSideBezier( this);
							break;
						}
					}
					
					
				}
				break;
			}
				
			default:
			{
				moveHandler = new MoveBeeLine( this);
				break;
			}
		}
		
	}
	
	public virtual void MoveToDisappearPos()
	{
		if( moveHandler != null)
		{
			moveHandler.MoveToDisAppear();
		}
	}
	
	public virtual void TransformAttackReady()
	{
		
	}
	public virtual void MoveToAppearPos()
	{
		
	}
	
	public virtual void FireReady()
	{
		
	}
	
	public virtual void FireRocket()
	{
		
	}
	
	public virtual void MissileTargetToPlayer()
	{
		// Spawns missileCount copies of entry 0 at the firing point, each turned 180 degrees about
		// Y. A count of 0 spawns nothing but still plays ReadyBack.
		int i;
		for ( i=0; i<missileCount; i++)
		{
			GameObject missileInstance = Global.PrefabMgr.EnemySpawn(enemyMissileArray[0].transform);
			missileInstance.transform.position = enemyMissileFiringPosition.transform.position;
			missileInstance.transform.rotation = Quaternion.AngleAxis( 180, Vector3.up);
			missileInstance.GetComponent<DamageInfo>().damageType = 1;
			
			missileInstance.BroadcastMessage( "AfterSpawned");			
		}
		
		PlayAnim( AnimationSet.Attack_ReadyBack);
	}
	
	public virtual void TwoLineMissileTargetToPlayer()
	{
		
	}
	
	
	/// <summary>
	/// Spawns from entry 1 at the firing point flattened to y 0 and passes each missile a spread
	/// value in steps of 0.5 through AfterSpawned. Count 2 gives -0.5 and 0.5, count 3 gives -0.5,
	/// 0 and 0.5, and count 5 gives -1 through 1. Any other count spawns nothing and plays no
	/// animation.
	/// </summary>
	public virtual void MissileTargetToFixed()
	{
		if (missileCount == 1)
		{
			GameObject missileInstance = Global.PrefabMgr.EnemySpawn(enemyMissileArray[1].transform);
			missileInstance.transform.position = new Vector3 ( enemyMissileFiringPosition.transform.position.x, 0.0f, enemyMissileFiringPosition.transform.position.z);
			missileInstance.transform.rotation = Quaternion.AngleAxis( 180, Vector3.up);
			missileInstance.GetComponent<DamageInfo>().damageType = 1;
			
			missileInstance.BroadcastMessage( "AfterSpawned", 0.0f);
			PlayAnim( AnimationSet.Attack_ReadyBack);
		}
		else if ( missileCount == 2)
		{
			for ( int i=-1; i<2; i+=2)
			{
				GameObject missileInstance = Global.PrefabMgr.EnemySpawn(enemyMissileArray[1].transform);
				missileInstance.transform.position = new Vector3 ( enemyMissileFiringPosition.transform.position.x, 0.0f, enemyMissileFiringPosition.transform.position.z);
				missileInstance.transform.rotation = Quaternion.AngleAxis( 180, Vector3.up);
				missileInstance.GetComponent<DamageInfo>().damageType = 1;
				
				missileInstance.BroadcastMessage( "AfterSpawned", i*0.5f);
			}
			
			PlayAnim( AnimationSet.Attack_ReadyBack);
		}
		else if ( missileCount == 3)
		{
			for ( int i=-1; i<2; i++)
			{
				GameObject missileInstance = Global.PrefabMgr.EnemySpawn(enemyMissileArray[1].transform);
				missileInstance.transform.position = new Vector3 ( enemyMissileFiringPosition.transform.position.x, 0.0f, enemyMissileFiringPosition.transform.position.z);
				missileInstance.transform.rotation = Quaternion.AngleAxis( 180, Vector3.up);
				missileInstance.GetComponent<DamageInfo>().damageType = 1;
				
				missileInstance.BroadcastMessage( "AfterSpawned", i*0.5f);
			}
			
			PlayAnim( AnimationSet.Attack_ReadyBack);
		}
		else if ( missileCount == 5)
		{
			for ( int i=-2; i<=2; i++)
			{
				GameObject missileInstance = Global.PrefabMgr.EnemySpawn(enemyMissileArray[1].transform);
				missileInstance.transform.position = new Vector3 ( enemyMissileFiringPosition.transform.position.x, 0.0f, enemyMissileFiringPosition.transform.position.z);
				missileInstance.transform.rotation = Quaternion.AngleAxis( 180, Vector3.up);
				missileInstance.GetComponent<DamageInfo>().damageType = 1;
				
				missileInstance.BroadcastMessage( "AfterSpawned", i*0.5f);
			}
			
			PlayAnim( AnimationSet.Attack_ReadyBack);
		}
		
		
	}
	
	
	
	/// <summary>
	/// Timing values arrive in hundredths of a second. For example, AttackStart 150 gives a first
	/// shot after 1.5 + 0.0 to 0.5 + 0.5, that is 2.0 to 2.5 seconds, and AttackCool 200 gives a
	/// 2.0 second fire delay.
	/// </summary>
	public void SetMissileAbility ( QDataEnemyAbility data)
	{
		if (enemyMissileArray.Count != 0)
		{
			for ( int i=0; i<enemyMissileArray.Count; i++)
			{
				enemyMissileArray[i].GetComponent<EnemyMissileBehavior>().speed = data.ShotSpeed;
			}
		}
		
		// A zero AttackStart leaves the handler's timing untouched; the shot speed has already
		// been applied above.
		if ( data.AttackStart == 0)
			return;
		
		// Random.Range with int arguments excludes the upper bound, so this adds 0.0 to 0.5
		// seconds in steps of 0.1.
		float addedDelayTime = UnityEngine.Random.Range(0, 6) * 0.1f;
		moveHandler.fireStartDelay = data.AttackStart * 0.01f + addedDelayTime + 0.5f;
		moveHandler.SetFireDelayTime( data.AttackCool * 0.01f);
		
		
	}
	
	
}
