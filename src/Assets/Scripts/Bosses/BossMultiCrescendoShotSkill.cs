/*
 * Fires repeated volleys of crescendo bullets from the boss's numbered shot points until the skill
 * time is used up, then removes itself. Init must be called with the skill ID and the boss; it
 * loads the data and fires the first volley at once. Each later volley is scheduled with Invoke.
 * Update destroys the skill if the data or the boss is missing.
 */
using UnityEngine;
using System;

// spawn cres
public class BossMultiCrescendoShotSkill : MonoBehaviour {
	public GameObject prefabCrescendoBullet;
	
	private QDataBossSkill tData;

	private GameObject parentObj;

	private bool rightMove;
	private int shotPoint;
	private int shotCount;
	
	
	void Start ()
	{
	}

	void Update ()
	{
		if(null == tData || null == parentObj)
		{
			Destroy(gameObject);
			return ;
		}
	}
	
	public void Init(int SkillID, GameObject parentObj)
	{
		tData = GaldeVioDataMgr.Get.FindBossSkillData(SkillID);
		this.parentObj = parentObj;
		FireMultiCrescendo();
	}
	void FireMultiCrescendo()
	{
		shotPoint = tData.ShotPoint;
		ShotCrescendo();
	}
	private void ShotCrescendo()
	{
		for(int i = 0; i < tData.BulletCount; i ++)
		{
			int iAngle = UnityEngine.Random.Range(1,10);		
			
			GameObject subBullet = Global.PrefabMgr.EnemySpawn(prefabCrescendoBullet.transform);
			
			// Range(0,3) returns 0, 1 or 2, so each bullet comes from shotPoint, shotPoint + 2 or
			// shotPoint + 4.
			int _shotPoints = UnityEngine.Random.Range(0,3) * 2 + shotPoint;
			string strShotPos = "ShotPos" + _shotPoints.ToString();
			GameObject shotObj = Global.Util.GetChild(parentObj,strShotPos);
			if(null != shotObj)
			{
				// The shot child's own y is flattened to 0 before its position is copied. A
				// missing child falls back to this object's position.
				shotObj.transform.position = new Vector3(shotObj.transform.position.x, 0 , shotObj.transform.position.z);
				subBullet.transform.position = shotObj.transform.position;
			}
			else
			{
				subBullet.transform.position = this.transform.position;
			}
			subBullet.transform.position = new Vector3(subBullet.transform.position.x,0,
													   subBullet.transform.position.z);
			BossCrescendoBullet outBullet = subBullet.GetComponent<BossCrescendoBullet>();
			if(null != outBullet)
			{
				outBullet.speed = tData.BulletSpeed;
				outBullet.addSpeed = tData.AddSpeed;
				outBullet.RandShotData();
				// An even shot point sends bullets toward -x and sets startCollider. An odd one
				// sends them toward +x. iAngle from 1 to 9 gives a z tilt between 0.1 and 0.9.
				rightMove = ((shotPoint % 2) == 0) ? true : false;
				if(rightMove)
				{
					outBullet.dir = new Vector3(-1,0,0.1f * iAngle);
				}
				else
				{
					outBullet.dir = new Vector3(1,0,0.1f * iAngle);
				}
				outBullet.startCollider = rightMove;
			}
			
			DamageInfo _damageInfo = subBullet.GetComponent<DamageInfo>();
			if(null != _damageInfo)
			{
				_damageInfo.Damage = tData.Damage;
				_damageInfo.MaxHP = tData.HP;
				_damageInfo.MaxHP = tData.HP;
			}

		}
		
		// shotPoint alternates each volley between ShotPoint and ShotPoint + 1, so consecutive
		// volleys flip direction.
		shotPoint = shotPoint != tData.ShotPoint ? tData.ShotPoint : tData.ShotPoint + 1;
		
		shotCount ++;
		// The volley count is SkillTime / UseDelay. For example, 500 / 100 gives 5 volleys spaced
		// 1 s apart.
		if(shotCount >= tData.SkillTime / tData.UseDelay)
		{
			Destroy(gameObject);
		}
		else
		{
			Invoke("ShotCrescendo", tData.UseDelay * 0.01f);
		}
	}
}
