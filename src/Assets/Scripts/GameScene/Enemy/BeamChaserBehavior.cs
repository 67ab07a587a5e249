/*
 * Enemy that turns 180 degrees about y when spawned, schedules EventFire one second later and
 * moves toward its disappear position every frame. Its attack chain runs through zero-delay
 * Invokes down to FireRocket.
 */
using UnityEngine;

public class BeamChaserBehavior : EnemyBaseBehavior
{
	public override void Start()
	{
		base.Start();
	}
	
	public override void Update()
	{
		base.Update();
		
		moveHandler.MoveToDisAppearPosByDelay();
	}
	
	public override void AfterSpawned()
	{
		Invoke("EventFire", 1);
		
		Quaternion rotation = Quaternion.AngleAxis(180f, Vector3.up);
		transform.rotation = rotation;

		base.AfterSpawned();
	}

	public override void TransformAttackReady()
	{
		Invoke("FireReady", 0);
	}
	
	public override void FireReady()
	{
		Invoke("FireRocket", 0 );
	}
	
	public override void FireRocket()
	{
		GameObject missileObj = (GameObject)Global.PrefabMgr.EnemySpawn( enemyMissile.transform );
		
		missileObj.transform.position = new Vector3( enemyMissileFiringPosition.transform.position.x, 0, enemyMissileFiringPosition.transform.position.z );
		missileObj.transform.rotation = Quaternion.AngleAxis(180f, Vector3.up);
		
		// The missile sits at the firing point's x and z on y 0 and lives only 0.2 s.
		Destroy(missileObj, 0.2f);
	}

	public override void MoveToDisappearPos ()
	{
		base.MoveToDisappearPos ();
	}	
}
