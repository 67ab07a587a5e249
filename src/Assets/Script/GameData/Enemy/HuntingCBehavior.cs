/*
 * Fires bursts of missileCount straight shots spaced evenly across the handler's fire delay, and
 * spins in place while a burst runs. shootingState chooses between handler turning and spinning
 * each frame. HuntingShotMissile reschedules itself by name until the burst ends, then returns the
 * enemy to idle.
 */
using UnityEngine;

public class HuntingCBehavior : EnemyBaseBehavior {
	
	private int FireCount = 0;
	
	private enum HuntingCState
	{
		HUNTINGC_IDLE,
		HUNTINGC_SHOOT,
	}
	
	private HuntingCState shootingState;
	
	/// <summary>
	/// The sign flips after each burst, so successive bursts spin in opposite directions at 100
	/// degrees per second.
	/// </summary>
	private float shootRotateAngle = 1f;
	private float shootRotateSpeed = 100f;
	
	// Use this for initialization
	public override void Start () {
		
		base.Start();
	}
	
	// Update is called once per frame
	public override void Update () {
		
		if( shootingState == HuntingCState.HUNTINGC_IDLE)
		{
			moveHandler.AngleRotate();
		}
		else
		{
			ShootRotate();
		}
		
		
		base.Update();
	}
	
	public override void AfterSpawned ()
	{
		base.AfterSpawned();
	}
	
	public override void TransformAttackReady()
	{
		Invoke ( "FireReady", 0.0f);
	}
	
	public override void FireReady()
	{
		Invoke ("FireRocket", 0.0f);
	}
	
	public override void FireRocket()
	{
		HuntingShotMissile();
	}
	
	public override void MoveToDisappearPos()
	{
		base.MoveToDisappearPos();
	}
	
	
	public void HuntingShotMissile()
	{
		shootingState = HuntingCState.HUNTINGC_SHOOT;
		GameObject missileInstance = Global.PrefabMgr.EnemySpawn(enemyMissileArray[0].transform);
		missileInstance.transform.position = new Vector3 ( enemyMissileFiringPosition.transform.position.x, 0.0f, enemyMissileFiringPosition.transform.position.z);
		missileInstance.transform.rotation = Quaternion.AngleAxis( 180, Vector3.up);
		
		missileInstance.GetComponent<DamageInfo>().damageType = 1;
		
		EnemyMissileBehavior missileMove = missileInstance.GetComponent<EnemyMissileBehavior>();
		if ( missileMove != null)
		{
			missileMove.speed = missileMove.initialSpeed;
			
			// Each shot flies along the enemy's forward direction at the moment of firing, so the
			// spin between shots fans the burst out.
			missileMove.dir = transform.forward;
			missileMove.IsCrossRotateMove = false;
		}
		
		FireCount++;
		// The count is checked after firing, so at least one shot leaves even when missileCount is
		// 0 or 1.
		if( FireCount < missileCount)
		{
			// The delay is truncated to hundredths and then integer-divided. A 1.0 second fire
			// delay with 3 missiles gives 100 / 3 = 33, so shots come 0.33 seconds apart.
			float PerPiaceDelayTime = (int)(moveHandler.GetFireDelayTime()*100) / missileCount;
			Invoke( "HuntingShotMissile", PerPiaceDelayTime*0.01f);
		}
		else
		{
			FireCount = 0;
			shootingState = HuntingCState.HUNTINGC_IDLE;
			shootRotateAngle *= -1;
		}
	}
	
	public void ShootRotate()
	{
		transform.Rotate(new Vector3( 0f, 1f, 0f) * Time.smoothDeltaTime *shootRotateAngle*shootRotateSpeed);
	}
}
