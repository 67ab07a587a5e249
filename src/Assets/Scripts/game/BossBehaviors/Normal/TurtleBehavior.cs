/*
 * A short-lived turtle enemy that fires a full ring of missiles and then destroys itself. Start
 * schedules SelfDestroyTurtle after SelfDestroyTime seconds. That method spawns the death effect
 * and despawns the turtle 0.3 seconds later. The attack runs through zero-delay Invoke calls into
 * MissileTargetToFixed, which spaces the missiles evenly around the firing point.
 */
using UnityEngine;

public class TurtleBehavior : EnemyBaseBehavior
{
	/// <summary>
	/// The number of seconds after Start before the turtle destroys itself.
	/// </summary>
	public float SelfDestroyTime = 5f;

	private void SelfDestroyTurtle()
	{
		// The death effect is taken from the EnemyBehavior component on the same object.
		GameObject gameObject = Global.PrefabMgr.ParticleSpawn(GetComponent<EnemyBehavior>().myDeathEffect.transform);
		if (null != gameObject)
		{
			gameObject.transform.position = base.gameObject.transform.position;
		}
		// The 0.3-second delay lets the effect start before the turtle is removed.
		Invoke("DespawnSelf", 0.3f);
	}

	public override void Start()
	{
		base.Start();
		Invoke("SelfDestroyTurtle", SelfDestroyTime);
	}

	public override void Update()
	{
		// AngleRotate runs before the base update every frame, and again just before each volley.
		moveHandler.AngleRotate();
		base.Update();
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
		moveHandler.AngleRotate();
		MissileTargetToFixed();
	}

	public override void MoveToDisappearPos()
	{
		base.MoveToDisappearPos();
	}

	public override void MissileTargetToFixed()
	{
		// The spacing uses integer division, so missileCount 8 gives 45 degrees and 7 gives 51.
		// missileCount must not be zero.
		float num = 360 / missileCount;
		for (int i = 1; i <= missileCount; i++)
		{
			GameObject gameObject = Global.PrefabMgr.EnemySpawn(this.enemyMissileArray[0].transform);
			gameObject.transform.position = new Vector3(enemyMissileFiringPosition.transform.position.x, 0f, enemyMissileFiringPosition.transform.position.z);
			// The firing point is not reset between shots. Each rotation adds to the last one, so
			// the shots sweep around the circle.
			enemyMissileFiringPosition.transform.Rotate(new Vector3(0f, 1f, 0f) * num);
			// Unlike the supply ship, the missile flies along the firing point's forward vector,
			// not its reverse.
			Vector3 direction = enemyMissileFiringPosition.transform.forward;
			gameObject.transform.rotation = Quaternion.AngleAxis(180f, Vector3.up);
			gameObject.GetComponent<DamageInfo>().ChangeModeNum = 1;
			gameObject.GetComponent<TurtleMissileBehavior>().FireRotationTurret(missileCount, direction);
		}
		enemyMissileFiringPosition.transform.Rotate(enemyMissileFiringPosition.forward);
	}
}
