/*
 * Fires volleys of missiles from one half of a parent part's numbered shot points and destroys
 * itself after the configured bullet count. Init attaches the object to the parent, reads the side
 * from BossPartBehavior and derives the interval. Update adds up elapsed time and calls Shot once
 * per interval.
 */
using UnityEngine;

public class BossSpreadMissile : MonoBehaviour 
{
	public GameObject m_missile;
	
	private GameObject mParentObj;
	
	private int mMissileCount;
	
	private int mMaxMissileCount = 10;
	
	private float mShotTime;
	
	private float mShotInterval = 0.5f;
	protected QDataBossSkill mData = null;

	private bool mRightSideArm = false;
	// Use this for initialization
	void Start () 
	{
	}

	public void Init( int SkillID, GameObject parentObj)
	{
		mData = GaldeVioDataMgr.Get.FindBossSkillData(SkillID);
		if(null != mData)
		{
			// Example: SkillTime 200 and BulletCount 4 give one volley every 0.5 s. Without data,
			// the 0.5 s default is kept.
			mShotInterval = mData.SkillTime  / 100.0f / mData.BulletCount;

		}
		mParentObj = parentObj;
		
		gameObject.transform.position = mParentObj.transform.position;
		gameObject.transform.parent = mParentObj.transform;

		BossPartBehavior _partBehavior = mParentObj.GetComponent<BossPartBehavior>();
		if(null != _partBehavior)
		{
			mRightSideArm = _partBehavior.mRightSide;
		}
		
		mMaxMissileCount = mData.BulletCount;
	}
	
	// Update is called once per frame
	void Update () 
	{
		mShotTime += Time.deltaTime;
		
		if(mShotTime >= mShotInterval)
		{
			Shot();
			// Resetting to 0 drops any overshoot, and the first volley waits one full interval.
			mShotTime = 0;
		}
	}

	void Shot()
	{
		// Example: ShotPoint 1 and PointCount 6 give a half of 3; a right arm uses ShotPos1 to
		// ShotPos3, a left arm ShotPos4 to ShotPos6. With an odd PointCount, the last point goes
		// unused.
		int __halfPointCount = mData.PointCount / 2;
		
		int __startPoint = mData.ShotPoint;
		
		if(!mRightSideArm)
		{
			__startPoint += __halfPointCount;
		}
		for(int i = __startPoint ; i < __startPoint+__halfPointCount ; i++)
		{
			
			
			string __shotPointName = "ShotPos" + i.ToString();
			GameObject __shotPoint = Global.Util.GetChild(mParentObj, __shotPointName);
			GameObject __spawnedObject = Global.PrefabMgr.EnemySpawn(m_missile.transform);
			
			if(null != __spawnedObject)
			{
				DamageInfo __damageInfo = __spawnedObject.GetComponent<DamageInfo>();
				if(null != __damageInfo)
				{
					__damageInfo.CurrentHP = mData.HP;
					__damageInfo.MaxHP = mData.HP;
					__damageInfo.Damage = mData.Damage;
				}
				
				if(null != __shotPoint)
				{
					__spawnedObject.transform.position = __shotPoint.transform.position;
				}
				else
				{
					__spawnedObject.transform.position = this.transform.position;
				}
				
				// Random yaw between StartAngle and EndAngle.
				float __angle = Random.Range(mData.StartAngle, mData.EndAngle);
				__spawnedObject.transform.Rotate(new Vector3(0,1,0) * (__angle));
				
				BossRocketMissile rocket = __spawnedObject.GetComponent<BossRocketMissile>();
				if(null != rocket)
				{
					rocket.forwardVec = __spawnedObject.transform.forward;
					rocket.mSpeed = mData.BulletSpeed;
				}
				
				// Only missiles that actually spawn are counted.
				mMissileCount++;
			}
		}
		
		// Checked after a whole volley, so the last volley can overshoot: BulletCount 4 with 3
		// points per volley fires 6 missiles.
		if(mMissileCount >= mMaxMissileCount)
		{
			Destroy(gameObject);
		}
	}
}
