/*
 * Spawns mines at random spots near the far z edge of the play bounds over a skill's duration,
 * then removes itself. Init must run before Start; otherwise Start destroys the object. Start
 * schedules SummonMine to repeat, and SummonMine counts its calls.
 */
using UnityEngine;
public class BossSpreadMine : MonoBehaviour {
	public GameObject m_mine;
	
	private QDataBossSkill mData = null;
	
	private GameObject mParentObj;
	
	private int mMissileCount;
	
	// Use this for initialization
	void Start () 
	{
		if(null == mData  || null == mParentObj)
		{
			Destroy(gameObject);
			return;
		}
		
		mMissileCount = 0;
		
		// Example: SkillTime 300 and SummonCount 5 give one call every 0.6 s, with the first call
		// at once.
		InvokeRepeating("SummonMine",0, mData.SkillTime/mData.SummonCount/100.0f);
	}

	public void Init( int SkillID, GameObject parentObj)
	{
		mData = GaldeVioDataMgr.Get.FindBossSkillData(SkillID);
		mParentObj = parentObj;
		
		transform.position = mParentObj.transform.position;
		transform.parent = mParentObj.transform;
	}

	void SummonMine()
	{
		Bounds __bound = Global.Bound.GetBound();
		// x falls between -300 and 300, z within 200 units of the far bound, and y is 0.
		float __randX = Random.Range(-300.0f,300.0f);
		float __randZ = Random.Range(__bound.max.z-200.0f, __bound.max.z);
		GameObject __spawnedObject = Global.PrefabMgr.EnemySpawn(m_mine.transform);
		if(null != __spawnedObject)
		{
			__spawnedObject.transform.position = new Vector3(__randX, 0 , __randZ );
			SpreadMineBullet _mine = __spawnedObject.GetComponent<SpreadMineBullet>();
			if(null != _mine)
			{
				_mine.m_fSpeed = mData.BulletSpeed;
			}
			
			DamageInfo __damageinfo = __spawnedObject.GetComponent<DamageInfo>();
			if(null != __damageinfo)
			{
				__damageinfo.Damage = mData.Damage;
				__damageinfo.CurrentHP = mData.HP;
				__damageinfo.MaxHP = mData.HP;
			}
		}
						
		mMissileCount++;
		
		// The test is strictly greater, so SummonCount + 1 calls run: with SummonCount 5, the
		// sixth call destroys the object.
		if(mMissileCount > mData.SummonCount)
		{
			Destroy(gameObject);
		}
	}

	void OnDestroy()
	{
		// Stops the repeating SummonMine.
		CancelInvoke();
	}

	// Update is called once per frame
	void Update () {
		
	}
}
