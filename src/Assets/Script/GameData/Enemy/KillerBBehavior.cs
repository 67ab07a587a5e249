/*
 * Fires a quick burst straight ahead with 0.1 seconds between shots and freezes its turning while
 * the burst runs. TransformAttackReady sets the shoot state, and ChangeStateTarget clears it 0.1
 * seconds after the last shot.
 */
using UnityEngine;

public class KillerBBehavior : EnemyBaseBehavior {
	
	private int FireCount = 0;
	
	private enum KillerBState
	{
		KILLERB_IDLE,
		KILLERB_SHOOT,
	}
	
	private KillerBState shootState;
	
	// Use this for initialization
	public override void Start () {
		base.Start();
	}
	
	// Update is called once per frame
	public override void Update () {
		// Turning is skipped while shooting, so every shot in the burst leaves along the same
		// forward direction.
		if( shootState == KillerBState.KILLERB_IDLE)
		{
			moveHandler.AngleRotate();
		}
		
		base.Update();
	}
	
	
	public override void AfterSpawned ()
	{
		base.AfterSpawned();
	}
	
	public override void TransformAttackReady()
	{
		shootState = KillerBState.KILLERB_SHOOT;
		
		Invoke ("FireReady", 0.0f);
	}
	
	public override void FireReady()
	{
		Invoke ( "FireRocket", 0.0f);
	}
	
	public override void FireRocket()
	{
		
		KillerMissileTargetToPlayer();
		
	}
	
	public override void MoveToDisappearPos()
	{
		base.MoveToDisappearPos();
	}
	
	
	public void KillerMissileTargetToPlayer()
	{
		GameObject missileInstance = Global.PrefabMgr.EnemySpawn(enemyMissileArray[0].transform);
		missileInstance.transform.position = new Vector3 ( enemyMissileFiringPosition.transform.position.x, 0.0f, enemyMissileFiringPosition.transform.position.z);
		missileInstance.transform.rotation = Quaternion.AngleAxis( 180, Vector3.up);
		
		missileInstance.GetComponent<DamageInfo>().damageType = 1;
		
		EnemyMissileBehavior missileMove = missileInstance.GetComponent<EnemyMissileBehavior>();
		if ( missileMove != null)
		{
			missileMove.speed = missileMove.initialSpeed;
			
			missileMove.dir = transform.forward;
			missileMove.IsCrossRotateMove = false;
		}
		
		FireCount++;
		// With 3 missiles, shots fire at 0, 0.1 and 0.2 seconds and turning resumes at 0.3. At
		// least one shot fires even when missileCount is 0.
		if( FireCount < missileCount)
		{
			Invoke( "KillerMissileTargetToPlayer", 0.1f);
		}
		else
		{
			FireCount = 0;
			Invoke( "ChangeStateTarget",0.1f);
		}
	}
	
	
	private void ChangeStateTarget()
	{
		shootState = KillerBState.KILLERB_IDLE;
	}
}
