/*
 * Flies straight along forwardVec at mTurnSpeed until its timer runs out or it touches an
 * "Enemy"-tagged object. It then spawns the explosion prefab, configured with splash radius, hit
 * count, hit interval and gauge charge, and despawns itself. Crossing ZLimitPoint despawns it
 * without exploding, and the sign of ZLimitPoint decides which direction counts as out.
 */
using UnityEngine;
using System.Collections.Generic;

public class BusterBullet : BulletBase
{
	public GameObject 	ExplosionObject;	
	public float 		mDamageRange;
	public float 		mTurnSpeed 			= 10f;
	public float  		ZLimitPoint 		= 1024f;
	public float 		mBulletLifeTime 	= 2.1f;
	public int	 		mDamageCount;
	public float 		CommandChargeAmount;	// 폭발이 적중하면 채워지는 폭탄 게이지 양
	
	public float  		mInterval;
	public float 		mLifeTime			= 2f;
	
	private float 		mTimeCount;
	
	public List<string> ExcludeTagList;
	
	override protected void Start()
	{
		// 부활하면서 SimplePlane 의 로테이션이 원치 않는 값으로 초기화 되어버림
		Transform objBase = transform.FindChild("SimplePlane");
		if(objBase)
		{
			objBase.localRotation = Quaternion.identity;
			
			Transform obj = objBase.FindChild("plane");
			obj.transform.localRotation = Quaternion.identity;
		}
	}
	
	void OnSpawned()
	{
		// The timer is reset on each spawn from the pool, not only on first creation.
		mTimeCount = mBulletLifeTime;
	}
	
	override protected void Update () {
		
		Vector3 pos = transform.position;
		pos += forwardVec * mTurnSpeed * Time.smoothDeltaTime;
		
		transform.position = pos;
		
		mTimeCount -= Time.deltaTime;
		
		if(mTimeCount <= 0)
		{
			Explosion();
		}
		else if (ZLimitPoint < 0) {

			// A negative limit means the bullet travels toward -Z, so it is out once it falls
			// below the limit.
			if(pos.z < ZLimitPoint)
			{
				Global.PrefabMgr.EnemyDespawn(gameObject);
			}
		}
		else
		{
			if(pos.z > ZLimitPoint)
			{
				Global.PrefabMgr.EnemyDespawn(gameObject);
			}
		}
	}
	
	override protected void OnTriggerEnter(Collider other) {
				
		foreach(string tempString in ExcludeTagList)
		{
			if(other.gameObject.CompareTag(tempString))
			{
				return;
			}
		}
		
		// Excluded tags were already filtered, so only "Enemy" contacts trigger the explosion.
		if(other.gameObject.tag == "Enemy")
		{
			Explosion();
		}
	}
	
	/// <summary>
	/// The bullet is despawned whether or not an explosion prefab is set.
	/// </summary>
	void Explosion()
	{
		if(null != ExplosionObject)
		{
			GameObject newObj = Global.PrefabMgr.EnemySpawn(ExplosionObject.transform);
			newObj.transform.position = transform.position;
			
			SplashDamageOnce sdo = newObj.GetComponent<SplashDamageOnce>();
			if(null != sdo)
			{
				sdo.splashDamageRadius = mDamageRange;
				
				sdo.SetInfo( mDamageCount, mInterval );
			}
			
			DamageInfo di = newObj.GetComponent<DamageInfo>();
			if(null != di)
			{
				di.chargeAmount = CommandChargeAmount;
			}
		}
		
		Global.PrefabMgr.EnemyDespawn(gameObject);
	}
}
