/*
 * Straight-flying enemy that, on spawn, shows a warning and waits one second. It then flies at
 * 1600 units per second toward a point 2000 units lower in z than where it appeared. It despawns
 * when it passes that z or touches the player. Update moves it directly once m_BMoveState is set,
 * instead of relying on the handler's appear move.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShorkMissileBehavior : EnemyBaseBehavior {
	
	private float m_MissileSpeed;
	
	private bool m_bMoveState = false;
	
	private Vector3 m_InitDisAppearPos;
	
	public GameObject soundShortMissileWarning;
	
	public List<string> explodeSoundNames;
	public GameObject explode;
	// Use this for initialization
	public override void Start ()
	{
		// Requires the handler and its disappear position to be set before Start; the target is
		// captured only once here.
		m_InitDisAppearPos = moveHandler.GetDisAppearPosition();
		
		base.Start();
	}
	
	// Update is called once per frame
	public override void Update () {
		base.Update();
		
		if( m_bMoveState)
		{
			// The direction is recomputed each frame toward the fixed target. A trip from z 1000
			// to z -1000 takes about 1.25 seconds.
			Vector3 shootLaneDir = m_InitDisAppearPos - transform.position;
			shootLaneDir.Normalize();
			Vector3 nexPos = transform.position;
			
			nexPos += shootLaneDir * m_MissileSpeed * Time.smoothDeltaTime;
			
			transform.position = nexPos;
			
			// Passing below the target z despawns the object, so overshoot on the last frame still
			// ends the flight.
			if( transform.position.z < m_InitDisAppearPos.z)
			{
				DespawnSelf();
			}
		}
	}
	
	
	public override void AfterSpawned ()
	{
		// The base AfterSpawned is not called, so the handler's appear move never starts; without
		// a handler, nothing happens.
		if( moveHandler != null)
		{
			m_MissileSpeed = 1600.0f;
			
			moveHandler.SetSpeed( m_MissileSpeed);
			
			MoveToDisappearPos();
		}
	}
	
	
	public override void MoveToDisappearPos()
	{
		transform.rotation = Quaternion.identity;
		transform.rotation = Quaternion.AngleAxis( 180, Vector3.up);
		
		//Notice Warnning Missile
		
		GameObject warnningLane = Global.PrefabMgr.EnemySpawn(soundShortMissileWarning.transform);
		// The warning object is placed at this enemy's x, height 200 and z 0, and is destroyed
		// after one second.
		warnningLane.transform.position = new Vector3 ( transform.position.x, 200.0f, 0.0f);
		Destroy( warnningLane, 1.0f);
		
		// The global flag limits the warning sound to one play for as long as the flag stays set.
		if( !Global.Instance.m_GameRule.isWarnningMissile)
		{
			GameObject WarningMissile = QSoundMgr.instance.Play("Sound/Sound/WarningMissile_Obj", false);
			Global.Instance.m_GameRule.isWarnningMissile = true;
		}
		
		Invoke ( "ShorkMoveStart", 1.0f);
	}
	
	public void ShorkMoveStart()
	{
		m_bMoveState = true;
	}
	
	/// <summary>
	/// The Spawn argument is ignored and the object jumps to Appear; an appear z of 1200 gives a
	/// disappear z of -800.
	/// </summary>
	public override void SetMovePosition ( Vector3 Appear, Vector3 Disappear, Vector3 Spawn)
	{
		AppearPos = Appear;
		transform.position = AppearPos;
		
		DisAppearPos = AppearPos;
		DisAppearPos.z -= 1000.0f*2;
		
		if ( moveHandler != null)
		{
			moveHandler.SetAppearPosition( AppearPos);
			moveHandler.SetDisAppearPosition( DisAppearPos);
		}
		
	}

	void OnTriggerEnter( Collider other )
	{
		// Only contact with an object tagged Player destroys the missile.
		if( !other.gameObject.CompareTag("Player")){
			return;	
		}
		
		DestroyGameObject();
	}
	
	/// <summary>
	/// Plays the explosion at the current position and rotation when explode is set, then returns
	/// the object to the pool.
	/// </summary>
	void DestroyGameObject()
	{
		Transform autoTransform = GetComponent<Transform>();
		
		if ( explode != null)
		{
			GameObject temp = Global.PrefabMgr.ParticleSpawn(explode.transform);
			if( null != temp) {
				temp.transform.position = autoTransform.position;
				temp.transform.rotation = autoTransform.rotation;
			}
		}
		
		Global.PrefabMgr.Despawn(gameObject);
	}
	
	/// <summary>
	/// Removes the object without an explosion.
	/// </summary>
	void OnClearBullet() {
		Global.PrefabMgr.Despawn(gameObject);
	}
	
	
}
