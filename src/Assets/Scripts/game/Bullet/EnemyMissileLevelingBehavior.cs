/*
 * A straight-flying missile whose AfterSpawned(float) first aims at the Player with the same speed
 * boost as the base class. If the argument is nonzero, TargetSetDistance then re-aims it at a
 * point beside the player. The offset depends on how far the missile is from the player on the x
 * and z axes and on the sign of the argument. Hits and leaving the camera area are handled as in
 * the other missiles.
 */
using UnityEngine;

public class EnemyMissileLevelingBehavior : EnemyMissileBehavior
{
	private void Start()
	{
	}

	private void Update()
	{
		base.transform.position = base.transform.position + dir * speed * Time.smoothDeltaTime;
		if (!Global.Util.ContainsCamera(base.transform.position, 40f))
		{
			Global.PrefabMgr.Despawn(base.gameObject);
		}
	}

	/// <summary>
	/// The dir parameter hides the inherited field, so the movement vector is written as base.dir.
	/// </summary>
	public void AfterSpawned(float dir)
	{
		speed = initialSpeed;
		if (Global.Variables<int>()["FastBulletCommander"] != 0)
		{
			speed += speed * Global.Variables<float>()["FastBullet"];
		}
		GameObject gameObject = GameObject.FindGameObjectWithTag("Player");
		if (gameObject == null)
		{
			targetDir = -Vector3.forward;
			base.dir = targetDir.normalized;
		}
		else
		{
			targetDir = gameObject.transform.position - base.gameObject.transform.position;
			base.dir = targetDir.normalized;
		}
		// A zero argument or no player keeps the aim straight at the player.
		if (dir != 0f && null != gameObject)
		{
			TargetSetDistance(dir, gameObject);
		}
	}

	private void TargetSetDistance(float dir, GameObject target)
	{
		// Exactly -1 or 1 doubles every offset, and any other nonzero value uses single offsets.
		int num = 1;
		if (dir == -1f || dir == 1f)
		{
			num = 2;
		}
		Vector3 vector = default(Vector3);
		Vector3 position = base.gameObject.transform.position;
		Vector3 position2 = target.transform.position;
		float num2 = 0f;
		float num3 = 0f;
		// num2 and num3 are the absolute distances to the player on x and z.
		if (position.x < position2.x)
		{
			num2 = position2.x - position.x;
		}
		else
		{
			num2 = position.x - position2.x;
		}
		if (position.z < position2.z)
		{
			num3 = position2.z - position.z;
		}
		else
		{
			num3 = position.z - position2.z;
		}
		// Far away on z (more than 300) the aim shifts sideways on x by 200, or 400 when doubled.
		// For example, a missile at (0,0,500) aiming at a player at (50,0,0) with dir -1 aims at
		// (-350,0,0).
		if (num3 > 300f)
		{
			if (dir < 0f)
			{
				// A negative sign shifts the point toward -x and a positive sign toward +x.
				vector = new Vector3(target.transform.position.x - 200 * num, target.transform.position.y, target.transform.position.z);
			}
			else
			{
				vector = new Vector3(target.transform.position.x + 200 * num, target.transform.position.y, target.transform.position.z);
			}
		}
		else if (num2 < 100f)
		{
			// When the missile is close on both axes (under 100), the point moves along z by 75. A
			// negative sign gives +z and a positive sign gives -z.
			if (num3 < 100f)
			{
				if (dir < 0f)
				{
					vector = new Vector3(target.transform.position.x, target.transform.position.y, target.transform.position.z + 75 * num);
				}
				else
				{
					vector = new Vector3(target.transform.position.x, target.transform.position.y, target.transform.position.z - 75 * num);
				}
			}
			else if (dir < 0f)
			{
				// Close on x but 100 to 300 away on z, the point moves along x by 75 in the
				// direction of the sign.
				vector = new Vector3(target.transform.position.x - 75 * num, target.transform.position.y, target.transform.position.z);
			}
			else
			{
				vector = new Vector3(target.transform.position.x + 75 * num, target.transform.position.y, target.transform.position.z);
			}
		}
		else if (dir < 0f)
		{
			// At 100 or more on x, within the z limit, the point moves along z as in the close
			// case.
			vector = new Vector3(target.transform.position.x, target.transform.position.y, target.transform.position.z + 75 * num);
		}
		else
		{
			vector = new Vector3(target.transform.position.x, target.transform.position.y, target.transform.position.z - 75 * num);
		}
		// The aim includes any height difference, so the direction can have a y component.
		targetDir = vector - base.gameObject.transform.position;
		base.dir = targetDir.normalized;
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
		DamageInfo component = other.GetComponent<DamageInfo>();
		if (other.gameObject.CompareTag("Player"))
		{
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
				gameObject.transform.position = targetTransform.position;
				gameObject.transform.rotation = targetTransform.rotation;
			}
		}
		Global.PrefabMgr.Despawn(base.gameObject);
	}
}
