/*
 * A supply-ship enemy that fires a fan of missiles. TransformAttackReady chains through FireReady
 * and FireRocket by zero-delay Invoke calls into MissileTargetToFixed. That method spawns the
 * missiles, gives each one its direction through SupplyShipMissileBehavior.FireRotationTurret, and
 * then plays the Attack_ReadyBack animation.
 */
using UnityEngine;

public class SupplyShipBehavior : EnemyBaseBehavior
{
	public override void Start()
	{
		base.Start();
	}

	public override void Update()
	{
		base.Update();
		// Yaw is set to 180 degrees every frame after the base update, so any rotation the base
		// update applies is replaced.
		gameObject.transform.rotation = Quaternion.AngleAxis(180f, new Vector3(0f, 1f, 0f));
	}

	public override void AfterSpawned()
	{
		base.AfterSpawned();
	}

	public override void TransformAttackReady()
	{
		Invoke("FireReady", 0f);
	}

	public override void FireReady()
	{
		Invoke("FireRocket", 0f);
	}

	public override void FireRocket()
	{
		MissileTargetToFixed();
	}

	public override void MoveToDisappearPos()
	{
		base.MoveToDisappearPos();
	}

	public override void MissileTargetToFixed()
	{
		float num = 30f;
		enemyMissileFiringPosition.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
		// Integer division sets the range: missileCount 5 gives i from -2 to 2, with angles -60,
		// -30, 0, 30 and 60. An even count such as 4 also runs -2 to 2, so it spawns five
		// missiles.
		for (int i = -missileCount / 2; i <= missileCount / 2; i++)
		{
			GameObject gameObject = Global.PrefabMgr.EnemySpawn(this.enemyMissileArray[0].transform);
			gameObject.transform.position = new Vector3(enemyMissileFiringPosition.transform.position.x, 0f, enemyMissileFiringPosition.transform.position.z);
			if (i != 0)
			{
				num = 30f * (float)i;
				enemyMissileFiringPosition.transform.Rotate(new Vector3(0f, 1f, 0f) * num);
			}
			// The missile flies opposite to the rotated firing point's forward vector.
			Vector3 direction = -enemyMissileFiringPosition.transform.forward;
			// The firing point is reset after each shot, so each angle is measured from zero
			// instead of adding onto the previous one.
			enemyMissileFiringPosition.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
			gameObject.transform.rotation = Quaternion.AngleAxis(180f, Vector3.up);
			gameObject.GetComponent<DamageInfo>().ChangeModeNum = 1;
			gameObject.GetComponent<SupplyShipMissileBehavior>().FireRotationTurret(missileCount, direction);
		}
		PlayAnim(EnemyBaseBehavior.AnimationSet.Attack_ReadyBack);
	}
}
