/*
 * Fires two interleaved streams of missiles, normal and crack, from one shot point of the parent
 * over the skill's duration, then destroys itself. Start splits BulletCount between the streams
 * and gives each its own repeat interval. Each summon method counts its shots and cancels its own
 * repeat at its cap. EndSkill removes the object 0.1 s after SkillTime. Init must run before
 * Start, or the object is destroyed.
 */
using UnityEngine;

public class BossSurpisingShotSkill : MonoBehaviour 
{
	public GameObject m_normalMissile;
	
	public GameObject m_crackMissile;
	
	private QDataBossSkill mData;
	
	private GameObject mParentObj;
	
	private int mNormalBulletCount;
	private int mCrackBulletCount;
	private int mNormalBulletMax;
	private int mCrackBulletMax;
	// Use this for initialization
	void Start () 
	{
		if( mData == null )
		{
			Destroy(gameObject);
			return;
		}
		
		// Normal gets 60% of BulletCount, truncated, and crack gets the rest. Example: 10 gives 6
		// and 4; 7 gives 4.2, truncated to 4, and 3.
		float __crackPercentage = mData.BulletCount / 10.0f;
		
		mNormalBulletMax = (int)(__crackPercentage * 6);
		mCrackBulletMax = mData.BulletCount  - mNormalBulletMax;
		
		// Example: SkillTime 300 gives normal shots every 0.5 s (6 shots) and crack shots every
		// 0.75 s (4 shots).
		InvokeRepeating("SummonNormalBullet",0.0001f, mData.SkillTime/100.0f / mNormalBulletMax);
		
		InvokeRepeating("SummonCrackBullet",0.0001f, mData.SkillTime/100.0f / mCrackBulletMax);
		
		// Shots fall at about 0, T/n, …, (n-1)T/n, so both streams finish before this fires at T +
		// 0.1 s.
		Invoke("EndSkill",mData.SkillTime /100.0f +0.1f);
	}

	void SummonNormalBullet()
	{
		string __shotPointName = "ShotPos"+mData.ShotPoint.ToString();
		
		GameObject __shotPoint = Global.Util.GetChild(mParentObj, __shotPointName );
		
		GameObject __spawnedObject = Global.PrefabMgr.EnemySpawn(m_normalMissile.transform);
		
		// Spawns at the shot point, flattened to y = 0.
		__spawnedObject.transform.position = __shotPoint.transform.position;
		__spawnedObject.transform.position = new Vector3(__spawnedObject.transform.position.x, 0 , __spawnedObject.transform.position.z);
		
		// Random yaw between StartAngle and EndAngle, which then sets the flight direction.
		float __randAngle = Random.Range(mData.StartAngle, mData.EndAngle);		
		
		__spawnedObject.transform.Rotate(new Vector3(0,1,0) * (__randAngle));
		
		MissileBullet __missileBullet = __spawnedObject.GetComponent<MissileBullet>();
		if(null != __missileBullet)
		{
			__missileBullet.speed = mData.BulletSpeed;
			__missileBullet.forwardVec = __spawnedObject.transform.forward;
		}
		
		DamageInfo __damageInfo = __spawnedObject.GetComponent<DamageInfo>();
		if(null != __damageInfo)
		{
			__damageInfo.Damage = mData.Damage;
		}
		
		mNormalBulletCount++;

		// After mNormalBulletMax shots, this stream's repeat is cancelled.
		if(mNormalBulletCount >= mNormalBulletMax)
		{
			CancelInvoke("SummonNormalBullet");
		}
	}
	
	
	void SummonCrackBullet()
	{
		string __shotPointName = "ShotPos"+mData.ShotPoint.ToString();
		
		GameObject __shotPoint = Global.Util.GetChild(mParentObj, __shotPointName );
		
		GameObject __spawnedObject = Global.PrefabMgr.EnemySpawn(m_crackMissile.transform);
		
		__spawnedObject.transform.position = __shotPoint.transform.position;
		__spawnedObject.transform.position = new Vector3(__spawnedObject.transform.position.x, 0 , __spawnedObject.transform.position.z);
		
		float __randAngle = Random.Range(mData.StartAngle, mData.EndAngle);			
		
		__spawnedObject.transform.Rotate(new Vector3(0,1,0) * (__randAngle));
		
		Transform tr = __spawnedObject.transform;
		
		MissileBullet __missileBullet = __spawnedObject.GetComponent<MissileBullet>();
		if(null != __missileBullet)
		{
			__missileBullet.speed = mData.BulletSpeed;
			__missileBullet.forwardVec = tr.forward ; 
		}
		
		DamageInfo __damageInfo = __spawnedObject.GetComponent<DamageInfo>();
		if(null != __damageInfo)
		{
			// Unlike normal missiles, crack missiles also get HP from the skill data.
			__damageInfo.CurrentHP = mData.HP;
			__damageInfo.MaxHP = mData.HP;
			__damageInfo.Damage = mData.Damage;
		}
		
		mCrackBulletCount++;
		
		// After mCrackBulletMax shots, this stream's repeat is cancelled.
		if(mCrackBulletCount >= mCrackBulletMax)
		{
			CancelInvoke("SummonCrackBullet");
		}
	}

	void EndSkill()
	{
		Destroy(gameObject);
	}

	void SummonBullet()
	{
		
	}

	public void Init( int SkillID, GameObject parentObj)
	{
		mData = GaldeVioDataMgr.Get.FindBossSkillData(SkillID);
		mParentObj = parentObj;
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
