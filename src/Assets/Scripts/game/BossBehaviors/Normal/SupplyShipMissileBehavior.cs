/*
 * A supply-ship missile that moves in a straight line and damages the Player. Its speed and
 * heading come only from FireRotationTurret, which the supply ship calls right after spawning it.
 * The missile is despawned when it leaves the camera area or when it hits the player.
 */
using UnityEngine;

public class SupplyShipMissileBehavior : EnemyMissileBehavior
{
	private void Start()
	{
	}

	private void Update()
	{
		// Each frame the missile moves by dir times speed, scaled by the smoothed frame time.
		base.transform.position = base.transform.position + dir * speed * Time.smoothDeltaTime;
		if (!Global.Util.ContainsCamera(base.transform.position, 40f))
		{
			Global.PrefabMgr.Despawn(base.gameObject);
		}
	}

	public void FireRotationTurret(int mAttackCount, Vector3 mdir)
	{
		// Speed comes from missileSpeed2, which defaults to 250. The mAttackCount argument is not
		// read.
		speed = missileSpeed2;
		dir = mdir;
	}

	private void OnTriggerEnter(Collider other)
	{
		ProcessDamage(other);
	}

	private void OnTriggerStay(Collider other)
	{
		ProcessDamage(other);
	}

	private void ProcessDamage(Collider other)
	{
		// The other collider's DamageInfo is fetched before the tag check. It is only used for
		// Player-tagged objects, which are assumed to carry one.
		DamageInfo component = other.GetComponent<DamageInfo>();
		if (other.gameObject.CompareTag("Player"))
		{
			// targetTransform must be set before DestroyGameObject, because the explosion is
			// placed on it.
			targetTransform = other.gameObject.transform;
			DamageInfo damageInfo = GetComponent<DamageInfo>();
			component.OnDamage(damageInfo);
			DestroyGameObject();
		}
	}

	private void DestroyGameObject()
	{
		if (ExpPrefab != null)
		{
			GameObject gameObject = Global.PrefabMgr.ParticleSpawn(ExpPrefab.transform);
			if (null != gameObject)
			{
				// The explosion appears at the player that was hit, not at the missile.
				gameObject.transform.position = targetTransform.position;
				gameObject.transform.rotation = targetTransform.rotation;
			}
		}
		Global.PrefabMgr.Despawn(base.gameObject);
	}
}
