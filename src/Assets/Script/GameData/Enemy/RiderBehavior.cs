/*
 * Rider that can gain a shield when it attacks, then fires repeatedly at the handler's fire delay.
 * Each shot waits for the Attack_Ready clip, then half of Attack_Gun, before spawning missiles
 * chosen by missileType.
 */
using UnityEngine;

public class RiderBehavior : EnemyBaseBehavior {
	
	
	public bool m_bShield = false;
	
	public override void OnBuffShield()
	{
		if( m_bShield)
		{
			DamageInfo damageInfo = gameObject.GetComponent<DamageInfo>();
			damageInfo.weakShield = true;
			
			// The shell comes from the game rule's spawn list and is parented at this object's
			// origin so it moves with the rider.
			GameObject shieldHolder = Global.PrefabMgr.EnemySpawn(Global.Instance.m_GameRule.enemySpawnObj[(int)ETCEnemy.BossB_Shell].transform);
			
			shieldHolder.transform.parent = gameObject.gameObject.transform;
			shieldHolder.transform.localPosition = Vector3.zero;
		}
	}
	
	public override void Start ()
	{
		base.Start();
	}
	
	// Update is called once per frame
	public override void Update () {
		base.Update();
	}
	
	public override void AfterSpawned ()
	{
		// Resets the facing and idle pose before the base turns the rider 180 degrees, which
		// happens only when a handler exists.
		transform.rotation = Quaternion.identity;
		PlayAnim(AnimationSet.Idle);
		
		base.AfterSpawned();
	}
	
	
	public override void TransformAttackReady()
	{
		OnBuffShield();
		gameObject.BroadcastMessage("OnAppearPos", SendMessageOptions.DontRequireReceiver);
		// The repetition does not stop on its own; CancelFire ends it.
		InvokeRepeating("FireOn", 0.0f, moveHandler.GetFireDelayTime());
	}
	
	void CancelFire()
	{
		CancelInvoke("FireOn");
	}
	
	public void FireOn()
	{
		// Shots are skipped while z is below 350, but the repetition keeps running.
		if( gameObject.transform.position.z < 350f)
		{
			return;
		}
		PlayAnim( AnimationSet.Attack_Ready);
		Invoke ( "FireReady", enemyAnimation[AnimationSet.Attack_Ready.ToString()].length);
	}
	
	
	public override void FireReady()
	{
		PlayAnim( AnimationSet.Attack_Gun);
		Invoke( "FireRocket", enemyAnimation[AnimationSet.Attack_Gun.ToString()].length*0.5f);
	}
	
	public override void FireRocket()
	{
		if( missileType ==1)
		{
			MissileTargetToPlayer();
		}
		else if( missileType == 2)
		{
			MissileTargetToFixed();
		}
	}
	
	public override void MoveToDisappearPos()
	{
		base.MoveToDisappearPos();
	}
}
