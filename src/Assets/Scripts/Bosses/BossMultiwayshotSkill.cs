/*
 * Fires a fan of bullets from a row of the boss's shot points at a fixed rate, then removes
 * itself. Init must run before Start, which stops the skill when data or boss is missing.
 * Otherwise PrepareShot spawns a charge effect and starts a repeating FireBullet. Every effect and
 * marker spawned is recorded in refs, and OnDestroy despawns them.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossMultiwayshotSkill : MonoBehaviour {
	public GameObject prefabParticle;
	public GameObject prefabBullet;
	public GameObject prefabBulletZero;
	private int fireCount;
	private QDataBossSkill tData;
	
	private GameObject parentObj;
	private List<GameObject> refs = new List<GameObject>();
	
	// Use this for initialization
	void Start () 
	{
		if(null == tData || null == parentObj)
		{
			EndSkill();
			return ;
		}
		
		fireCount = 0;
		PrepareShot();
	}
	
	public void Init(int SkillID, GameObject ParentObj)
	{
		tData = GaldeVioDataMgr.Get.FindBossSkillData(SkillID);
		
		this.parentObj = ParentObj;
	}
	
	private void PrepareShot()
	{
		GameObject nowShot = Global.Util.GetChild(parentObj,"ShotPos" + tData.ShotPoint.ToString());
		if(null != nowShot)
		{
			GameObject eft = Global.PrefabMgr.Spawn(prefabParticle.transform);
			if(null != eft)
			{
				eft.transform.position = new Vector3(nowShot.transform.position.x,0,nowShot.transform.position.z);
				eft.transform.parent = nowShot.transform;
				refs.Add(eft);
			}
		}
		// The first shot comes after 1 s. The interval is SkillTime / BulletCount / 100 seconds;
		// SkillTime 300 with BulletCount 6 gives 0.5 s.
		InvokeRepeating("FireBullet",1f,tData.SkillTime / tData.BulletCount / 100f );
	}
	
	private void FireBullet()
	{
		// The sideways component cycles by fireCount % 3 through -0.3, 0 and 0.3, sweeping the
		// shots left, straight and right.
		float nowAngle = (-0.3f + fireCount % 3 * 0.3f);
		for(int i = 0; i < tData.PointCount ; i ++)
		{
			// Each of PointCount muzzles, "ShotPos" + ShotPoint through ShotPoint + PointCount -
			// 1, gets a marker effect and a bullet per tick.
			GameObject nowShot = Global.Util.GetChild(parentObj,"ShotPos" + (tData.ShotPoint + i).ToString());
			if(null != nowShot)
			{
				GameObject pos = Global.PrefabMgr.Spawn(prefabBulletZero.transform);
				if(null != pos)
				{
					pos.transform.position = nowShot.transform.position;
					pos.transform.parent = nowShot.transform;
					refs.Add(pos);
				}
				
				GameObject subobj = Global.PrefabMgr.EnemySpawn(prefabBullet.transform);
				
				if(null != subobj)
				{
					if(null != nowShot)
					{
						subobj.transform.position = nowShot.transform.position;
					}
					else
					{
						subobj.transform.position = transform.position;
					}
					
					MissileBullet _mib = subobj.GetComponent<MissileBullet>();
					if(null != _mib)
					{
						_mib.forwardVec = new Vector3(nowAngle, 0, -1);
						_mib.speed = tData.BulletSpeed;
					}
					DamageInfo _damageInfo = subobj.GetComponent<DamageInfo>();
					if(null != _damageInfo)
					{
						_damageInfo.Damage = tData.Damage;
					}
				}
			}
		}
		fireCount ++;
		// After BulletCount ticks the repeat stops, and the object is destroyed 2 s later.
		if(fireCount >= tData.BulletCount)
		{
			CancelInvoke("FireBullet");
			Invoke("EndSkill",2);
		}
	}
	
	void EndSkill()
	{
		Destroy(gameObject);
	}
		// Update is called once per frame
	void Update ()
	{
		
	}
	
	void OnDestroy()
	{
		// Only effects and markers are despawned here. Enemy bullets are not in refs and keep
		// flying.
		foreach(GameObject obj in refs)
		{
			if(null != obj)
			{
				Global.PrefabMgr.Despawn(obj);
			}
		}
	}
}
