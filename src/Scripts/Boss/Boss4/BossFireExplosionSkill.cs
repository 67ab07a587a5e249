/*
 * Lobs explosion bullets from one shot point of a boss part toward random ground targets, all
 * within Start. Init must run first: it loads the data and attaches this object to the part. Start
 * destroys the object without firing if the data or parent is missing. Position_calculate spawns
 * BulletCount bullets in a single frame and then destroys the skill object.
 */
using UnityEngine;

public class BossFireExplosionSkill : MonoBehaviour 
{
	public GameObject Prefab_ExplosionBullet;	// 터지는거.
	
	QDataBossSkill mSkill;
	
	GameObject		mParentObj;
	
	public void Init(int SkillID, GameObject parentObj)
	{
		mSkill = GaldeVioDataMgr.Get.FindBossSkillData(SkillID);
		
		mParentObj = parentObj;

		this.transform.position = mParentObj.transform.position;
		this.transform.parent = mParentObj.transform;
	}

	// Use this for initialization
	void Start ()
	{
		if(mSkill == null || null == mParentObj)
		{
			Destroy(this.gameObject);
			return;
		}

		Position_calculate();
	}
	
	void Position_calculate()
	{
		for(int i=0; i<mSkill.BulletCount; ++i)
		{
			// Each target is a world point at y 0, with x from -300 to 300 and z from -50 to 500.
			float x = UnityEngine.Random.Range(-300f, 300f);
			float z = UnityEngine.Random.Range(-50f, 500f);
			Vector3 target_pos = new Vector3(x, 0f, z);
			
			ShotBullet(target_pos);
		}

		Destroy(this.gameObject);
	}
	
	void ShotBullet(Vector3 target_pos)
	{
		// Every bullet starts from the same shot point.
		string shotPos = "ShotPos" + mSkill.ShotPoint.ToString();
		
		GameObject sP = Global.Util.GetChild(mParentObj, shotPos);
		
		GameObject bullet = Global.PrefabMgr.EnemySpawn(Prefab_ExplosionBullet.transform);
		
		if(null != bullet)
		{
			bullet.transform.position = new Vector3(sP.transform.position.x, 0f, sP.transform.position.z);
			
			ExplosionBullet explosionBullet = bullet.GetComponent< ExplosionBullet >();
			if(null != explosionBullet)
			{
				explosionBullet.target_position = target_pos;
				// Peak height of the arc toward the target.
				explosionBullet.mMaxHeight = 250f;
			}
			// 데미지
			DamageInfo damage = bullet.GetComponent< DamageInfo >();
			if(null != damage)
			{
                damage.Damage = mSkill.Damage;
			}
		}
	}

	// Update is called once per frame
	void Update () 
	{	
	}
	
	void OnDestroy()
	{
	}
}
