/*
 * Deals area damage to objects tagged Enemy around this object, once or repeatedly, then despawns
 * it. OnSpawned schedules SplashDamage through Invoke or InvokeRepeating, plus a separate Despawn.
 * Update stops the repetition after repeatTotalTime. Each pass runs every Enemy through the shape
 * test chosen by splashPatern. It writes the damage into this object's own DamageInfo and hands
 * that to the target's OnDamage.
 */
using UnityEngine;

public class SplashDamageBullet : MonoBehaviour
{
	private DamageInfo damageInfo;
	public SplashDamageCheckPatern splashPatern;
	public SplashDamageType damageType = SplashDamageType.ONE_SHOT;
	public float splashRadius = 100.0f;
	public float size_z = 200.0f;
	public int splashDamage = 30;
	public float initInvokeTime = 0.1f;
	public float repeatInvokeTime = 0.1f;
	/// <summary>
	/// Remaining time of the repeating pass, reset to repeatTotalTime on each spawn and counted
	/// down in Update.
	/// </summary>
	private float repeatCheckTime; 
	public float repeatTotalTime = 2;
	public float despawnTime = 2;
	public int addDamage = 0;
	public float irregularity;
	public float minDistance;
	public float range;
	public float explosionForce;

	void Start ()
	{
		damageInfo = GetComponent<DamageInfo>();
	}
	
	/// <summary>
	/// Fetches DamageInfo if Start has not already done so, so the scheduled splash has a component
	/// to write into.
	/// </summary>
	void OnSpawned ()
	{
		if (null == damageInfo)
		{
			damageInfo = GetComponent<DamageInfo>();
		}
		
		if( damageType == SplashDamageType.ONE_SHOT )
			Invoke("SplashDamage", initInvokeTime);
		else
			InvokeRepeating("SplashDamage", initInvokeTime, repeatInvokeTime);
		repeatCheckTime = repeatTotalTime;
		
		Invoke("Despawn", despawnTime);
	}
	
	void SplashDamage ()
	{
		GameObject[] allEnemies = GameObject.FindGameObjectsWithTag("Enemy");
		foreach (GameObject oEnemy in allEnemies)
		{
			if (CheckPosition(oEnemy) == false)
			{
				continue;
			}
			
			DamageInfo oDamageInfo;
			oDamageInfo = oEnemy.GetComponent<DamageInfo>();
			if (null == oDamageInfo)
			{
				continue;
			}
			// The shared DamageInfo is overwritten for each target: splashDamage plus addDamage
			// (30 + 5 = 35), with the player's SplashCoefficient as physicsPower.
			damageInfo.damage = splashDamage + addDamage;
			damageInfo.physicsPower = Global.Player.GameInfo.SplashCoefficient;
			oDamageInfo.OnDamage(damageInfo, oEnemy.transform.position); 
			
			// Damage reads damage plus tmpDamage, so the bar gets the unscaled sum OnDamage
			// started from.
			Global.Util.ReceiveDamageBossHPBar(damageInfo.Damage, oEnemy);
		}
	}
	
	bool CheckPosition(GameObject dst)
	{
		if (null == dst)
		{
			return false;
		}
		
		switch(splashPatern)
		{
		case SplashDamageCheckPatern.CIRCLE :
			return CheckCirlce(dst);

		case SplashDamageCheckPatern.CAPSULE :
			return CheckCapsule(dst);
			
		case SplashDamageCheckPatern.BOX :
			return CheckBox(dst);
		}
		
		// A pattern without a case above rejects every target.
		return false;
	}
	
	bool CheckCirlce(GameObject dst)
	{
		SphereCollider collider;
		collider = dst.GetComponentInChildren<SphereCollider>();

		float dstRadius = 0;
		if (null != collider)
		{
			dstRadius = collider.radius;
		}
		else
		{
			BoxCollider boxCollider;
			boxCollider = dst.GetComponentInChildren<BoxCollider>();
			if (null != boxCollider)
			{
				// Without a sphere, the box's full size diagonal serves as the radius, e.g. size
				// (3,4,0) gives 5.
				dstRadius = boxCollider.size.magnitude;
			}
		}
		
		Vector3 diff = dst.transform.position - transform.position;
		// A target is hit when centre distance minus its radius is within splashRadius, e.g.
		// distance 150 minus radius 60 is 90, which is within 100.
		if (diff.magnitude - dstRadius > splashRadius)
		{
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Tests a strip ahead of this object. The x offset must be under splashRadius plus a target
	/// term, and the target must be ahead in z, with its centre inside size_z or its near edge
	/// reaching it. Targets at or behind this object's z never pass.
	/// </summary>
	bool CheckCapsule(GameObject dst)
	{
		SphereCollider sphereCollider;
		sphereCollider = dst.GetComponentInChildren<SphereCollider>();

		float totalRadius = splashRadius;
		Vector3 srcPos = transform.position;
		Vector3 dstPos = dst.transform.position;
		Vector3 diff = dstPos - srcPos;
		if (null != sphereCollider)
		{
			totalRadius += sphereCollider.radius / 2;
			if (Mathf.Abs(diff.x) < totalRadius)
			{
				if (dstPos.z > srcPos.z && dstPos.z < srcPos.z + size_z)
				{
					return true;
				}
				if (dstPos.z > srcPos.z)
				{
					if ( (dstPos.z - ( sphereCollider.radius / 2)) < srcPos.z + size_z)
					{
						return true;
					}
				}
			}
		}
		else
		{
			BoxCollider boxCollider;
			boxCollider = dst.GetComponentInChildren<BoxCollider>();
			if(null != boxCollider)
			{
				Vector3 size = boxCollider.size;
				totalRadius += size.magnitude;
				if (Mathf.Abs(diff.x) < totalRadius)
				{
					if (dstPos.z > srcPos.z && dstPos.z < srcPos.z + size_z)
					{
						return true;
					}
					if (dstPos.z > srcPos.z)
					{
						if ( (dstPos.z - (boxCollider.size.z / 2)) < srcPos.z + size_z)
						{
							return true;
						}
					}
				}
			}
			else
			{
				return false;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Axis-aligned test on x and z only, e.g. splashRadius 100, size_z 200 and sphere radius 20
	/// accept x within ±120 and z from -120 to +320 relative to this object.
	/// </summary>
	bool CheckBox(GameObject dst)
	{
		SphereCollider sphereCollider;
		sphereCollider = dst.GetComponentInChildren<SphereCollider>();
		
		float totalRadius = splashRadius;
		if (null != sphereCollider)
		{
			totalRadius += sphereCollider.radius;
		}
		else
		{
			BoxCollider boxCollider;
			boxCollider = dst.GetComponentInChildren<BoxCollider>();
			if(null != boxCollider)
			{
				Vector3 size = boxCollider.size;
				totalRadius += size.magnitude;
			}
		}
		
		
		if (dst.transform.position.x < transform.position.x - totalRadius)
		{
			return false;
		}
		if (dst.transform.position.x > transform.position.x + totalRadius)
		{
			return false;
		}
		if (dst.transform.position.z < transform.position.z - totalRadius)
		{
			return false;
		}
		if (dst.transform.position.z > transform.position.z + size_z + totalRadius)
		{
			return false;
		}
		
		return true;
	}
	
	void Despawn ()
	{
		Global.PrefabMgr.EnemyDespawn(gameObject);
	}

	void Update ()
	{
		// The repeat cutoff applies only to the repeating mode; ONE_SHOT has no timer to cancel.
		if( damageType == SplashDamageType.ONE_SHOT )
			return;

		if (repeatCheckTime > 0)
		{
			repeatCheckTime -= Time.deltaTime;
			if(repeatCheckTime < 0)
			{
				CancelInvoke("SplashDamage");
			}
		}
	}
}
