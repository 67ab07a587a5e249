/*
 * The base enemy missile. It takes its speed and aim from AfterSpawned, flies in a straight line,
 * and damages the Player on contact. It is despawned on a hit or when it leaves the camera area.
 * Subclasses reuse its fields (speed, dir, targetTransform, ExpPrefab) and often supply their own
 * movement and setup.
 */
using UnityEngine;

public class EnemyMissileBehavior : MonoBehaviour
{
	public float initialSpeed;

	public float speed;

	public Vector3 targetDir;

	public Vector3 dir;

	public Transform targetTransform;

	public GameObject ExpPrefab;

	public Vector3 missileDir;

	public float missileSpeed = 150f;

	public float missileSpeed2 = 250f;

	/// <summary>
	/// When this is false, Start skips AfterSpawned and the spawner must call it.
	/// </summary>
	public bool AfterSpawnOnStart = true;

	public bool IsCrossRotateMove;

	private void Start()
	{
		if (AfterSpawnOnStart)
		{
			AfterSpawned();
		}
	}

	private void Update()
	{
		// The heading is fixed at spawn time, so this missile does not follow the player.
		base.transform.position = base.transform.position + dir * speed * Time.smoothDeltaTime;
		if (!Global.Util.ContainsCamera(base.transform.position, 40f))
		{
			Global.PrefabMgr.Despawn(base.gameObject);
		}
	}

	public virtual void AfterSpawned()
	{
		speed = initialSpeed;
		if (Global.Variables<int>()["FastBulletCommander"] != 0)
		{
			// FastBullet is a fraction added on top of the base speed. For example, initialSpeed
			// 100 with FastBullet 0.2 gives 120.
			speed += speed * Global.Variables<float>()["FastBullet"];
		}
		GameObject gameObject = GameObject.FindGameObjectWithTag("Player");
		if (gameObject == null)
		{
			// If there is no player, the missile flies toward negative z.
			targetDir = -Vector3.forward;
			dir = targetDir.normalized;
		}
		else
		{
			// The missile aims at the player's position at the moment it spawns.
			targetDir = gameObject.transform.position - base.gameObject.transform.position;
			dir = targetDir.normalized;
		}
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
		if (other.gameObject.CompareTag("Player"))
		{
			// Enter and Stay both come here, so a player already inside the trigger still takes
			// the hit.
			targetTransform = other.gameObject.transform;
			other.GetComponent<DamageInfo>().OnDamage(GetComponent<DamageInfo>());	// 맞은 기체에 데미지 (EnemyMissileLevelingBehavior 와 같이)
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
				// The explosion is placed on the hit target, which ProcessDamage stores just
				// before this call.
				gameObject.transform.position = targetTransform.position;
				gameObject.transform.rotation = targetTransform.rotation;
			}
		}
		Global.PrefabMgr.Despawn(base.gameObject);
	}

	/// <summary>
	/// Clearing a bullet despawns it without spawning an explosion.
	/// </summary>
	protected virtual void OnClearBullet()
	{
		Global.PrefabMgr.Despawn(base.gameObject);
	}
}
