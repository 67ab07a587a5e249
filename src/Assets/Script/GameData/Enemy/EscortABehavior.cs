/*
 * Escort enemy that turns each frame through its move handler and, when told to attack, fires the
 * base class's fixed-lane missile spread.
 */
using UnityEngine;

public class EscortABehavior : EnemyBaseBehavior {
	
	
	// Use this for initialization
	public override void Start () {
		base.Start();
	}
	
	// Update is called once per frame
	public override void Update () {
		// There is no null check, so a handler must exist before the first frame.
		moveHandler.AngleRotate(); 
		base.Update();
	}
	
	
	public override void AfterSpawned ()
	{
		base.AfterSpawned();
	}
	
	/// <summary>
	/// The chain runs by method name through Invoke with zero delay, so renaming FireReady or
	/// FireRocket stops the attack without an error.
	/// </summary>
	public override void TransformAttackReady()
	{
		Invoke ( "FireReady", 0.0f);
	}
	public override void FireReady()
	{
		Invoke ( "FireRocket", 0.0f);
	}
	public override void FireRocket()
	{
		MissileTargetToFixed();
	}
	
	public override void MoveToDisappearPos()
	{
		base.MoveToDisappearPos();
	}
	
	/// <summary>
	/// Each missile faces the player's yaw as seen from this enemy, plus 10 degrees per index, so
	/// three missiles leave at 0, 10 and 20 degrees. The loop returns as soon as no object is
	/// tagged Player.
	/// </summary>
	public void GuideMissileTargetToPlayer()
	{
		for ( int i=0; i<missileCount; i++)
		{
			GameObject missileInstance = Global.PrefabMgr.EnemySpawn(enemyMissileArray[0].transform);
			missileInstance.transform.position = new Vector3 ( enemyMissileFiringPosition.transform.position.x, 0.0f, enemyMissileFiringPosition.transform.position.z);
			
			Vector3 posToTarget;
			GameObject playerObj = GameObject.FindGameObjectWithTag("Player");
			if( playerObj == null)
			{
				return;
			}
			
			posToTarget = playerObj.transform.position - transform.position; 
			Quaternion targetRotation = Quaternion.LookRotation( posToTarget );
			missileInstance.transform.eulerAngles = new Vector3( 0f, targetRotation.eulerAngles.y + i*10, 0f);
			
			
			missileInstance.GetComponent<DamageInfo>().damageType = 1;
			
			missileInstance.BroadcastMessage( "AfterSpawned");			
		}
		
		PlayAnim( AnimationSet.Attack_ReadyBack);
	}
}
