/*
 * Fires one volley of crescendo bullets from a boss part and destroys itself at the end of Init.
 * Init loads the skill data and finds the object tagged Player. Only if one exists, it picks a
 * pattern by the part's z position: below 500 it calls FireBullet, otherwise FireBulletToPlayer,
 * which also sets acceleration and turning on each bullet. Both patterns walk PointCount shot
 * points starting at ShotPoint and spawn a group of bullets at each one. Update only destroys an
 * object that never received data.
 */
using UnityEngine;

public class BossCrescendoShotSkill : MonoBehaviour 
{
	public GameObject	Prefab_CrescendoBullet;

	QDataBossSkill		mSkill;

	GameObject			mShotPos;

	GameObject			mPlayerObj;

	// Use this for initialization
	void Start () 
	{

	}
	
	// Update is called once per frame
	void Update () 
	{
		// Catches an object created without Init; after Init the object is already being
		// destroyed.
		if(mSkill == null || null == mShotPos)
		{
			Destroy(this.gameObject);
			return;
		}
	}

	public void Init(int SkillID, GameObject parentObj)
	{
		mSkill = GaldeVioDataMgr.Get.FindBossSkillData(SkillID);
		
		mShotPos = parentObj;
		
		mPlayerObj = GameObject.FindWithTag("Player");

		if(null != mPlayerObj)
		{
			float z = mShotPos.transform.position.z;

			if(z < 500f)
			{
				FireBullet();
			}
			else
			{
				FireBulletToPlayer();
			}
		}

		// 생성시 바로 파괴
		Destroy(this.gameObject);
	}

	void FireBulletToPlayer()
	{
		// The integer Random.Range excludes its upper bound, so ranAngle is 1, 2 or 3. The z part
		// of every bullet's direction in the volley is then 0.2, 0.4 or 0.6.
		int ranAngle = Random.Range(1, 4);
		
		bool bSign = false;
		
		// Example: BulletCount 5 gives a half of 2, and j runs from -2 to 2 for five bullets.
		// BulletCount 4 gives a half of 1, so only three bullets spawn. j only sets the count;
		// every bullet in a group gets the same direction.
		int nBulletCountHalf = (mSkill.BulletCount - 1) / 2;
		
		for(int i=mSkill.ShotPoint; i<mSkill.ShotPoint+mSkill.PointCount; ++i)
		{
			// Even shot point indices send bullets toward -x with startCollider true; odd indices
			// send them toward +x with startCollider false.
			bSign = (i % 2 == 0) ? true : false;
			
			string shotPos = "ShotPos" + i.ToString();
			GameObject sP = Global.Util.GetChild(mShotPos, shotPos);
			// Moves the shot point child itself down to y 0, so the change stays on the part.
			sP.transform.position = new Vector3(sP.transform.position.x, 0f, sP.transform.position.z);
			for(int j=-nBulletCountHalf; j<=nBulletCountHalf; ++j )
			{
				GameObject bullet = Global.PrefabMgr.EnemySpawn(Prefab_CrescendoBullet.transform);
				
				if(null != sP)
				{
					bullet.transform.position = sP.transform.position;
				}
				else
				{
					bullet.transform.position = this.transform.position;
				}
				// Flattened to y 0 so the bullet starts in the ground plane.
				bullet.transform.position = new Vector3(bullet.transform.position.x, 0f, bullet.transform.position.z);
				BossCrescendoBullet crescendoBullet = bullet.GetComponent<BossCrescendoBullet>();
				if(null != crescendoBullet)
				{
					crescendoBullet.speed = mSkill.BulletSpeed;
					crescendoBullet.addSpeed = mSkill.AddSpeed;
					// Only the player-aimed pattern sets addSpeed, addAngularPower and
					// Checkspecial.
					crescendoBullet.addAngularPower = 0.0005f;
					
					if(bSign)
					{
						crescendoBullet.dir = new Vector3(-1f, 0f, (float)0.2f * ranAngle);
					}
					else
					{
						crescendoBullet.dir = new Vector3(1f, 0f, (float)0.2f * ranAngle);
					}
					crescendoBullet.startCollider = bSign;
					crescendoBullet.Checkspecial = false;
				}
				DamageInfo damage = bullet.GetComponent<DamageInfo>();
				if(null != damage)
				{
					damage.Damage 		= mSkill.Damage;
					// Each bullet starts at full HP taken from the skill data.
					damage.CurrentHP 			= mSkill.HP;
					damage.MaxHP 	= mSkill.HP;
				}
			}
		}		
	}

	void FireBullet()
	{
		int ranAngle = Random.Range(1, 4);

		bool bSign = false;

		int nBulletCountHalf = (mSkill.BulletCount - 1) / 2;

		for(int i=mSkill.ShotPoint; i<mSkill.ShotPoint+mSkill.PointCount; ++i)
		{
			bSign = (i % 2 == 0) ? true : false;

			string shotPos = "ShotPos" + i.ToString();
			GameObject sP = Global.Util.GetChild(mShotPos, shotPos);
			sP.transform.position = new Vector3(sP.transform.position.x, 0f, sP.transform.position.z);
			for(int j=-nBulletCountHalf; j<=nBulletCountHalf; ++j )
			{
				GameObject bullet = Global.PrefabMgr.EnemySpawn(Prefab_CrescendoBullet.transform);
				
				if(null != sP)
				{
					bullet.transform.position = sP.transform.position;
				}
				else
				{
					bullet.transform.position = this.transform.position;
				}
				bullet.transform.position = new Vector3(bullet.transform.position.x, 0f, bullet.transform.position.z);
				BossCrescendoBullet crescendoBullet = bullet.GetComponent<BossCrescendoBullet>();
				if(null != crescendoBullet)
				{
					// Only speed, dir and startCollider are assigned in this pattern.
					crescendoBullet.speed 		= mSkill.BulletSpeed;

					if(bSign)
					{
						crescendoBullet.dir = new Vector3(-1f, 0f, (float)0.2f * ranAngle);
					}
					else
					{
						crescendoBullet.dir = new Vector3(1f, 0f, (float)0.2f * ranAngle);
					}
					crescendoBullet.startCollider = bSign;
				}
				DamageInfo damage = bullet.GetComponent<DamageInfo>();
				if(null != damage)
				{
					damage.Damage 		= mSkill.Damage;
					damage.CurrentHP 			= mSkill.HP;
					damage.MaxHP 	= mSkill.HP;
				}
			}
		}		
	}
}
