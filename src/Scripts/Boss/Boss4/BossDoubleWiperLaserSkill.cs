/*
 * Sweeps lasers from two turret shot points of a boss back and forth. Init loads the data, picks
 * one of two shot-point pairs and a starting direction at random, and tilts the turrets with a
 * warning effect. It also registers this object with a BossHeavyGunnerBehavior if the boss has
 * one, then starts ReadyShot. ReadyShot shows charge particles; one second later LaserShot spawns
 * two-second lasers and sets mbLaser, which lets Update rotate the turrets. SkillDestroy runs two
 * seconds after that: it stops the sweep, turns the turrets back to neutral over five seconds, and
 * destroys the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossDoubleWiperLaserSkill : MonoBehaviour 
{
	List<GameObject>mLtWiperShotPosList = new List<GameObject>();
	/// <summary>
	/// Parts copied from the ArrayList in Init and searched by SetLaserShotPos.
	/// </summary>
	BossSkillManager.sBossPartsInfo[] mTurretObjList;
	QDataBossSkill 	mSkill;
	
	GameObject		mBossObject;
	DamageInfo		mBossDamageInfo;
	
	GameObject		mParent;
	
	// 특수 효과
	public GameObject 	Prefab_Particle;
	public GameObject 	Prefab_ShotParticle;
	public GameObject 	Prefab_Laser;
	public GameObject	Prefab_Effect;

	/// <summary>
	/// The sweep reverses direction after this many degrees have been added up.
	/// </summary>
	float			mWipeAngle			= 45f;
	float			mAccWiperAngle		= 0f;
	float			mTotalWipeAngle;
	
	float 			fRotatinDirection	= 1f;	// 회전 방향
	
	/// <summary>
	/// Once true, Update stops calling WiperTurret for good.
	/// </summary>
	bool 			mWipeEnd			= false;	// 회전 할 때 터렛을 원상태로 회전시키기 위해
	bool 			mbLaser				= false;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Called by other Skill
	public void Init(int SkillID, GameObject parentObj, ArrayList parentObjList)
	{
		mSkill = GaldeVioDataMgr.Get.FindBossSkillData(SkillID);
		
		mBossObject = parentObj;
		
		mBossDamageInfo	= mBossObject.GetComponent< DamageInfo >();
		
		mTurretObjList = new BossSkillManager.sBossPartsInfo[parentObjList.Count];

		for(int i=0; i<parentObjList.Count; ++i)
		{
			mTurretObjList[i] = (BossSkillManager.sBossPartsInfo)parentObjList[i];
		}
		
		// The integer Random.Range excludes its upper bound, so each pair is picked with equal
		// odds.
		int	iRand = Random.Range(0, 2);
		if(0 == iRand)
		{
			SetLaserShotPos ("ShotPos4");
			SetLaserShotPos ("ShotPos3");
			fRotatinDirection = 1f;
			// ShotPos4 and ShotPos3 tilt to -30 and sweep with positive rotation; the other pair
			// tilts to 30 and sweeps with negative rotation.
			ReadyTurret(-30f);
			mTotalWipeAngle = 330f; // 300 - 30 + 60
		}
		else
		{
			SetLaserShotPos ("ShotPos2");
			SetLaserShotPos ("ShotPos5");
			fRotatinDirection = -1f;
			ReadyTurret(30f);
			mTotalWipeAngle = 30f; // 60 - 30 = 30
		}

		mbLaser = false;
		
		PutInHeavyGunnerSkill();
		
		ReadyShot();
	}
	
	void ReadyTurret(float fAngle)
	{
		GameObject warningSound = QSoundMgr.instance.Play("Sound/Sound/WarningMissile_Obj", false);

		for(int i=0; i<mLtWiperShotPosList.Count; ++i)
		{
			// Each shot point's parent is the turret that rotates. The one-second tilt matches the
			// one-second delay in ReadyShot before LaserShot.
			iTween.RotateTo(mLtWiperShotPosList[i].transform.parent.gameObject, new Vector3(-90f, 0f, fAngle), 1f);
			
			// The thunder effect appears only if the preloader holds one, and is destroyed after
			// one second.
			if(null != Global.PrefabMgr.preloader.thunder)
			{
				GameObject thunder = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.thunder.transform);
				thunder.transform.position = new Vector3(mLtWiperShotPosList[i].transform.position.x, 200f, mLtWiperShotPosList[i].transform.position.z);
				thunder.transform.parent = mLtWiperShotPosList[i].transform;
				thunder.transform.eulerAngles = new Vector3(0f, mLtWiperShotPosList[i].transform.eulerAngles.y, 0f);
				Destroy(thunder, 1f);
			}
		}
	}

	void ReadyShot()
	{
		if(0 == mLtWiperShotPosList.Count)
		{
			return;
		}
		
		for(int i=0; i<mLtWiperShotPosList.Count; ++i)
		{
			if(null == mLtWiperShotPosList[i])
			{
				continue;
			}
			
			// Skips shot points whose turret is inactive.
			if(false == mLtWiperShotPosList[i].transform.parent.gameObject.active)
			{
				continue;
			}
			
			GameObject particle = Global.PrefabMgr.EnemySpawn(Prefab_ShotParticle.transform);
			if(null != particle)
			{
				particle.transform.position = mLtWiperShotPosList[i].transform.position;
				particle.transform.parent = mLtWiperShotPosList[i].transform;
				Destroy(particle, 1f);
			}
		}
		

		Invoke("LaserShot", 1f);
	}
	
	void LaserShot()
	{
		if(0 == mLtWiperShotPosList.Count)
		{
			return;
		}

		for(int i=0; i<mLtWiperShotPosList.Count; ++i)
		{
			if(null == mLtWiperShotPosList[i])
			{
				continue;
			}
			
			if(false == mLtWiperShotPosList[i].transform.parent.gameObject.active)
			{
				continue;

			}
			
			GameObject laser = Global.PrefabMgr.EnemySpawn(Prefab_Laser.transform);
			
			if(null != laser)
			{
				if(null != mLtWiperShotPosList[i])
				{
					laser.transform.position = new Vector3(mLtWiperShotPosList[i].transform.position.x, 0f, mLtWiperShotPosList[i].transform.position.z);
					laser.transform.parent = mLtWiperShotPosList[i].transform;
					laser.transform.localRotation = mLtWiperShotPosList[i].transform.parent.gameObject.transform.rotation;
					// The laser ends up turned 90 degrees about x relative to the shot point, so
					// parenting makes it follow the turret's sweep.
					laser.transform.localEulerAngles = new Vector3(90f, 0f, 0f);
				}

				// The DamageInfo is searched in children as well as on the laser root.
				DamageInfo damage = laser.GetComponentInChildren< DamageInfo >();
				if(null != damage)
				{
					damage.Damage = mSkill.Damage;
				}

				Destroy(laser, 2f);
			}

		}

		mbLaser = true;

		// Both calls land when the two-second lasers expire.
		Invoke("CancelWiper", 2f);
		
		Invoke("SkillDestroy", 2f);
	}

	void CancelWiper()
	{
		mbLaser = false;
	}

	void PutInHeavyGunnerSkill()
	{
		BossHeavyGunnerBehavior heavyGunner = mBossObject.GetComponent< BossHeavyGunnerBehavior >();
		
		if(null != heavyGunner)
		{
			// Reparenting makes the skill object move with the boss.
			this.gameObject.transform.parent = mBossObject.transform;
										
			heavyGunner.AddSkill(this.gameObject);
		}
	}
	
	/// <summary>
	/// Without Obj, parts are searched in order and the search stops at the first part holding the
	/// named child. If that part is destroyed, nothing is added and later parts are not searched.
	/// With Obj, the child is added directly.
	/// </summary>
	void SetLaserShotPos(string ShotNumber, GameObject Obj = null)
	{
		if(null == Obj)
		{
			// for문으로 파츠 갯수만큼 돌린다.
			for(int i=0; i<mTurretObjList.Length; ++i)
			{
				GameObject goShotPos = Global.Util.GetChild(mTurretObjList[i].mParentObject, ShotNumber);
				
				if(null != goShotPos)
				{
					if(false == mTurretObjList[i].mPartDestroyed)
					{
						mLtWiperShotPosList.Add(goShotPos);
					}
					break;
				}
			}
		}
		else
		{
			GameObject goShotPos = Global.Util.GetChild(Obj, ShotNumber);
			
			if(null != goShotPos)
			{
				mLtWiperShotPosList.Add(goShotPos);
				return ;
			}
		}
	}
	
	void Update () 
	{
		if(mWipeEnd) return;

		WiperTurret();
	}
	
	void ChangeDirection()
	{
		fRotatinDirection *= -1f;
	}
	
	void WiperTurret() 
	{
		if(false == mbLaser)
		{
			return;
		}
		
		if(0 == mLtWiperShotPosList.Count)
		{
			return;
		}
		
		for(int i=0; i<mLtWiperShotPosList.Count; ++i)
		{
			// Turns each turret about its local z axis at BulletSpeed degrees per second, in the
			// current direction.
			mLtWiperShotPosList[i].transform.parent.gameObject.transform.Rotate(new Vector3(0f, 0f, fRotatinDirection) * mSkill.BulletSpeed * Time.smoothDeltaTime);
		}
		
		// Example: BulletSpeed 90 adds up to 45 in half a second, so the direction flips and the
		// counter resets. The turret then swings between its start and 45 degrees from it.
		mAccWiperAngle += mSkill.BulletSpeed * Time.smoothDeltaTime;
		
		if(mAccWiperAngle >= mWipeAngle)
		{
			ChangeDirection();
			
			mAccWiperAngle = 0f;
		}
	}
	
	void WiperEnd()
	{
		for(int i=0; i<mLtWiperShotPosList.Count; ++i)
		{
			if(null != mLtWiperShotPosList[i])
			{
				iTween.RotateTo(mLtWiperShotPosList[i].transform.parent.gameObject, new Vector3(-90f, 0f, 0f), 5f);
			}
		}
		
		Destroy(this.gameObject, 2f);
	}
	
	void SkillDestroy()
	{
		// Also drops the pending CancelWiper, which was due at the same time.
		CancelInvoke();
		
		mWipeEnd = true;
		
		WiperEnd();
		
		Destroy(this.gameObject, 2f);
	}
}
