/*
 * A homing missile. For SeekDelay seconds it flies with its starting heading. After that it locks
 * onto the Player, speeds up, and turns toward the player at a fixed rate. The heading is kept as
 * a yaw angle, attitudeAngle, which sets both the movement direction and the rotation every frame.
 * The missile is despawned outside the camera area, and it is destroyed once lifeTime runs out.
 */
using UnityEngine;

public class EnemyMissileGuideBehavior : EnemyMissileBehavior
{
	private GameObject seekObject;

	private GameObject Player;

	private float currentTime;

	private float lifeTimeCount;

	private bool needSeek;

	public float lifeTime = 2f;

	/// <summary>
	/// The number of seconds before the missile locks on and starts speeding up.
	/// </summary>
	public float SeekDelay = 0.5f;

	public float accSpeed = 10f;

	public float attitudeAngle;

	/// <summary>
	/// The turn rate in degrees per second.
	/// </summary>
	public float RotateAngle = 90f;

	private float deltaAngle;

	private void Start()
	{
		// This calls this class's own AfterSpawned, which skips the base speed boost and aim.
		AfterSpawned();
	}

	private void Update()
	{
		MoveGuideMissile();
		if (!Global.Util.ContainsCamera(base.transform.position, 40f))
		{
			Global.PrefabMgr.Despawn(base.gameObject);
		}
	}

	public void AfterSpawned()
	{
		speed = initialSpeed;
		InitAngle();
	}

	public void InitAngle()
	{
		// The starting heading comes from the missile's current yaw.
		attitudeAngle = base.transform.eulerAngles.y;
		Player = GameObject.FindWithTag("Player");
		currentTime = 0f;
		seekObject = null;
		needSeek = false;
		lifeTimeCount = 0f;
		// A delay of zero or less sets the target at once. Acceleration still waits for the first
		// Update.
		if (SeekDelay <= 0f)
		{
			SeekTarget();
		}
	}

	private float GetRealAngle(float angle)
	{
		// Adds or subtracts 360 only once. For example, -20 becomes 340 and 370 becomes 10, so
		// only inputs within one turn of the range are fully brought into it.
		float num = angle;
		if (num > 360f)
		{
			num -= 360f;
		}
		else if (num < 0f)
		{
			num += 360f;
		}
		return num;
	}

	private void SeekTarget()
	{
		seekObject = Player;
	}

	private void MoveGuideMissile()
	{
		currentTime += Time.smoothDeltaTime;
		// currentTime is reset when the lock-on starts and is not used for timing after that.
		if (!needSeek && SeekDelay < currentTime)
		{
			currentTime = 0f;
			needSeek = true;
			SeekTarget();
		}
		if (needSeek)
		{
			// After lock-on, speed grows by accSpeed each second without a limit.
			speed += accSpeed * Time.smoothDeltaTime;
		}
		if (null != seekObject)
		{
			// The player's position is used only to find the angle to it. dir is rebuilt from
			// attitudeAngle below.
			dir = seekObject.transform.position - base.transform.position;
			float num = StreamModePlane.GetAngle(new Vector2(dir.x, dir.z));
			// The difference is moved into the range -180 to 180. For example, an attitude of 10
			// and a target angle of 30 gives -20, then 340, then -20 again.
			float num2 = GetRealAngle(attitudeAngle - num);
			if (num2 > 180f)
			{
				num2 = -(360f - num2);
			}
			// A positive difference lowers attitudeAngle and a non-positive one raises it, by
			// RotateAngle × frame time. The -20 example therefore raises it.
			if (num2 > 0f)
			{
				deltaAngle = RotateAngle * Time.smoothDeltaTime;
				attitudeAngle += (0f - RotateAngle) * Time.smoothDeltaTime;
			}
			else
			{
				deltaAngle = (0f - RotateAngle) * Time.smoothDeltaTime;
				attitudeAngle += RotateAngle * Time.smoothDeltaTime;
			}
			// The heading is converted to radians. A heading of 0 points along +z and 90 along +x.
			float f = Mathf.PI / 180f * attitudeAngle;
			dir.x = Mathf.Sin(f);
			dir.y = 0f;
			dir.z = Mathf.Cos(f);
			dir.Normalize();
		}
		// The rotation is rebuilt from identity, so the model always faces attitudeAngle.
		base.transform.rotation = Quaternion.identity;
		base.transform.Rotate(new Vector3(0f, 1f, 0f) * attitudeAngle);
		Vector3 vector = base.transform.position;
		vector += dir * speed * Time.smoothDeltaTime;
		base.transform.position = vector;
		lifeTimeCount += Time.smoothDeltaTime;
		if (lifeTimeCount >= lifeTime)
		{
			// When its lifetime ends, the missile is destroyed with Object.Destroy rather than
			// despawned through the prefab manager.
			Object.Destroy(base.gameObject);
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
