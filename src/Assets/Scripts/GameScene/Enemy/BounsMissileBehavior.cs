/*
 * Enemy whose attack chain is timed by its animations: Attack_Ready plays in full, then Attack_Gun
 * starts and the missile fires halfway through it.
 */
using UnityEngine;

public class BounsMissileBehavior : EnemyBaseBehavior
{
	public override void Start ()
	{
		base.Start ();
	}
	
	public override void Update ()
	{
		base.Update ();
	}
	
	public override void AfterSpawned()
	{
		PlayAnim( AnimationSet.Idle );
		
		base.AfterSpawned();
	}
	
	public override void TransformAttackReady()
	{
		PlayAnim( AnimationSet.Attack_Ready );
		
		Invoke("FireReady", enemyAnimation[AnimationSet.Attack_Ready.ToString()].length);
	}
	
	public override void FireReady ()
	{
		PlayAnim( AnimationSet.Attack_Gun );
		// With a 0.8 s Attack_Gun clip the missile spawns 0.4 s into it.
		Invoke("FireRocket",enemyAnimation[AnimationSet.Attack_Gun.ToString()].length * 0.5f);
	}
	
	public override void FireRocket ()
	{
		GameObject missileObj = (GameObject)Global.PrefabMgr.EnemySpawn( enemyMissile.transform );
		
		missileObj.transform.position = new Vector3( transform.position.x, 0, transform.position.z );
		missileObj.transform.rotation = Quaternion.AngleAxis(180f, Vector3.up);
		
		// The missile receives AfterSpawned so its own spawn setup runs, then this enemy plays
		// Attack_ReadyBack.
		missileObj.BroadcastMessage("AfterSpawned");
		
		PlayAnim( AnimationSet.Attack_ReadyBack );	
	}
	
	public override void MoveToDisappearPos ()
	{
		base.MoveToDisappearPos ();
	}	
}
