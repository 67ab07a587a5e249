/*
 * Fires a timed series of bullet volleys from the boss and its sub-objects, then removes itself.
 * Init attaches this object to the boss. Start looks up four sub-objects named "Object01" to
 * "Object04", plays a sound and starts the repeating ShotBullet. On destruction it clears the boss
 * behaviour's added rotation speed and cancels any pending calls.
 */
using UnityEngine;


public class BossPopcornSkill : MonoBehaviour
{
	public GameObject prefabPopcorn_02;
	public GameObject prefabPopcorn_04;
	private QDataBossSkill tData;
	
	private GameObject parentObj;
	private int iHoldCount;

	GameObject[] phantom = new GameObject[4];

	public void Init(int SkillID, GameObject parentObj)
	{
		tData = GaldeVioDataMgr.Get.FindBossSkillData(SkillID);

		this.parentObj = parentObj;
		
		this.transform.position = this.parentObj.transform.position;
		this.transform.parent = this.parentObj.transform;
	}
	// Use this for initialization
	void Start ()
	{
		if(null == tData || null == parentObj)
		{
			Destroy(gameObject);
			return ;
		}
		// The loop runs i from 1 to 4, so phantom[0..3] hold "Object01".."Object04". Entries stay
		// null if a child is missing.
		for(int i = 1; i < 5; i ++)
		{
			phantom[i - 1] = Global.Util.GetChild(parentObj, "Object0" + i.ToString());
		}
		
		GameObject act = QSoundMgr.instance.Play("Sound/Sound/PopconShot_Obj", false);

		// The first volley comes after UseDelay / 100 s. Volleys then repeat every SkillTime /
		// SummonCount / 100 s; SkillTime 400 with SummonCount 4 gives 1 s.
		InvokeRepeating("ShotBullet", tData.UseDelay / 100f, tData.SkillTime / tData.SummonCount / 100f);
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	private void ShotBullet()
	{
		BossSkillManager bsm = parentObj.GetComponent<BossSkillManager>();
		if(null != bsm)
		{
			// Part i of the skill manager fires from phantom[i]'s "ShotPos", so the part count
			// should not exceed the four phantom slots. Destroyed parts are skipped.
			for(int i = 0; i < bsm.GetParstCount(); i ++)
			{	
				if(false == bsm.GetPartsInfo(i).mPartDestroyed )
				{
					GameObject nowShot = Global.Util.GetChild(phantom[i], "ShotPos" );
					if(null != nowShot)
					{
						GameObject subobj = Global.PrefabMgr.EnemySpawn(prefabPopcorn_02.transform);
						if(null != subobj)
						{
							
							subobj.transform.position = new Vector3(nowShot.transform.position.x,0,nowShot.transform.position.z);
							MissileBullet _mib = subobj.GetComponent<MissileBullet>();
							if(null != _mib)
							{
								_mib.forwardVec = nowShot.transform.forward;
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
			}
		}
		
		// Regardless of parts, four more bullets leave from the boss's "ShotPos1".."ShotPos4",
		// each along its muzzle's forward.
		for(int j = 1; j < 5; j ++)
		{
			GameObject nowShot = Global.Util.GetChild(parentObj,"ShotPos" + j.ToString());
			if(null != nowShot)
			{
				GameObject subobj = Global.PrefabMgr.EnemySpawn( prefabPopcorn_04.transform);
				if(null != subobj)
				{
                    subobj.transform.position = new Vector3(nowShot.transform.position.x, 0, nowShot.transform.position.z);

					MissileBullet _mib = subobj.GetComponent<MissileBullet>();
					if(null != _mib)
					{
						_mib.forwardVec = nowShot.transform.forward;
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
		
		iHoldCount ++;
		// The object is destroyed after SummonCount volleys.
		if(iHoldCount >= tData.SummonCount)
		{
			Destroy(gameObject);
		}
	}
	
	void OnDestroy()
	{
		if(null != parentObj)
		{
			BossAttackBehavior bat = parentObj.GetComponent<BossAttackBehavior>();
			if(null != bat)
			{
				bat.add_rotSpeed = 0.0f;
			}
		}
		CancelInvoke();
	}
}
