/*
 * Spins a boss's gun parts and fires missiles from each on a fixed interval. The skill ends when
 * every part is destroyed, when the boss dies, or on a timeout. Init loads the data, copies the
 * part list, computes the shot interval, spawns a one-second muzzle particle, and schedules
 * DestroyDoubleSpinSkill after SkillTime plus 100, in hundredths of a second. Update waits out
 * mLimitPrepareTime, then turns live parts in steps and calls ShotBullet whenever mAccTime passes
 * mShotInterval. Once any part has fired BulletCount missiles, firing stops and the guns turn back
 * toward mStartForward. DestroySkill runs two seconds later, resets rotations and lets the boss
 * move again.
 */
using UnityEngine;
using System.Collections;

public class BossDoubleSpinShotSkill : MonoBehaviour 
{
	public GameObject	Prefab_MissileBullet;

	public GameObject	Prefab_SpinGatlingParticle;

	GameObject[] 		mParticleObj			= new GameObject[2];
	GameObject			mParentObj;
	/// <summary>
	/// Index-aligned with mParentShotCount and mParticleObj. Init and SpawnParticle read entries 0
	/// and 1 directly, so the list needs at least two parts.
	/// </summary>
	BossSkillManager.sBossPartsInfo[] mParent;
	QDataBossSkill		mSkill;
	float				mShotInterval;
	float				mAccTime;
	float				mPrepareTime;
	float 				mLimitPrepareTimeInit;
	/// <summary>
	/// Seconds to wait after Init before spinning and firing begin.
	/// </summary>
	float				mLimitPrepareTime		= 1f;
	int[]				mParentShotCount; // 배열의 항목은 mParent의 인덱스
	/// <summary>
	/// Set once any single part reaches BulletCount shots, and never cleared.
	/// </summary>
	bool				mCheckShotEnd;
	
	DamageInfo			mParentDamageInfo;
	
	float				mRotationInterval;

	Quaternion			mRotation;
	/// <summary>
	/// When true, Update stops firing and turns live guns back toward mStartForward.
	/// </summary>
	bool				mCloseGunForBossDestroy;
	Vector3				mStartForward;

	// Use this for initialization
	void Start () 
	{
		if(null == mSkill)
		{
		 	Destroy(this.gameObject);
			return;
		}
	}

	void DestroySkill()
	{
		for(int i=0; i<mParent.Length; i++)
		{
			if(true == mParent[i].mParentObject.active && false == mParent[i].mPartDestroyed)
			{
				mParent[i].mParentObject.transform.rotation = Quaternion.identity;
			}
		}
		
		BossAttackBehavior attack = mParentObj.GetComponent<BossAttackBehavior>();
		if(null != attack)
		{
			attack.SetMove(true);
		}

		Destroy(this.gameObject);
	}
	
	public void Init(int SkillID, GameObject parentObj, ArrayList parentObjList)
	{
		mSkill = GaldeVioDataMgr.Get.FindBossSkillData(SkillID);
		
		mParentObj = parentObj;
		
		mParent = new BossSkillManager.sBossPartsInfo[parentObjList.Count];
		mParentShotCount = new int[parentObjList.Count];
		mLimitPrepareTimeInit = (float)(mSkill.BulletCount * 2);
		// Captured at Init so the guns can return to the facing the skill started with.
		mStartForward = this.transform.forward;

		mParentDamageInfo = mParentObj.GetComponent< DamageInfo >();
		for(int i=0; i<parentObjList.Count; ++i)
		{
			mParent[i] = (BossSkillManager.sBossPartsInfo)parentObjList[i];
		}
		
		mAccTime = 0f;
		// Example: SkillTime 800 and BulletCount 10 give (800 - 300) / 10 = 50, times 0.01, so 0.5
		// seconds between shots.
		mShotInterval = (mSkill.SkillTime - 300) / mSkill.BulletCount * 0.01f;
		SpawnParticle();

		 // 스킬 발사 전에 부서진 부분이 있을 수 있다.
		if(true == mParent[0].mPartDestroyed && true == mParent[1].mPartDestroyed)
		{
			Destroy(this.gameObject);
		}

		// Example: SkillTime 800 ends the skill after 9 seconds, whether or not all shots were
		// fired.
		Invoke("DestroyDoubleSpinSkill", (float)(mSkill.SkillTime + 100) * 0.01f);
	}
	// 파티클 생성
	void SpawnParticle()
	{
		// The sound plays when at least one of the first two parts survives.
		if(false == mParent[0].mPartDestroyed || false == mParent[1].mPartDestroyed)
		{
			GameObject soundObject = QSoundMgr.instance.Play("Sound/Sound/SpinGatling_Obj", false);
		}

		for(int i=0; i<mParent.Length; i++)
		{
			if(false == mParent[i].mPartDestroyed)
			{
				if(null != Prefab_SpinGatlingParticle)
				{
					GameObject instantObj = Global.PrefabMgr.Spawn(Prefab_SpinGatlingParticle.transform);
					instantObj.transform.position = new Vector3(mParent[i].mParentObject.transform.position.x, 100f, mParent[i].mParentObject.transform.position.z);
					instantObj.transform.parent = mParent[i].mParentObject.transform;
					mParticleObj[i] = instantObj;
				}
			}
		}
		// DespawnParticle is scheduled only if some particle was spawned.
		if(null != mParticleObj[0] || null != mParticleObj[1])
		{
			Invoke("DespawnParticle", 1f);
		}
	}
	// 1초 후에 사라짐
	void DespawnParticle()
	{
		for(int i=0; i<mParent.Length; i++)
		{
			if(null != mParticleObj[i])
			{
				Global.PrefabMgr.Despawn(mParticleObj[i]);
				mParticleObj[i] = null;
			}
		}
	}
	
	bool IsPassPrepareTime()
	{
		if(mPrepareTime > mLimitPrepareTime)
		{
			return true;
		}
		else
		{
			// Time keeps adding up until it passes the limit; after that, each call returns true
			// without adding more.
			mPrepareTime += Time.smoothDeltaTime;
			
			return false;
		}
	}
	// 회전 인터벌
	bool RotationInterval()
	{
		// Returns true once each mShotInterval seconds and resets the counter.
		if(mShotInterval >= mRotationInterval)
		{
			mRotationInterval = 0f;
			return true;
		}
		else
		{
			mRotationInterval += Time.smoothDeltaTime;
		}
		return false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(true == IsPassPrepareTime())
		{
			for(int i=0; i<mParent.Length; ++i)
			{
				if(true == mParent[i].mParentObject.active && false == mParent[i].mPartDestroyed)
				{
					if(true == mCloseGunForBossDestroy)
					{
						mRotation = Quaternion.LookRotation(mStartForward, Vector3.up); 
	  					// Only yaw is kept so the gun stays level while turning back.
	  					mRotation.eulerAngles = new Vector3(0f, mRotation.eulerAngles.y, 0f);
						// 총구 회전
						mParent[i].mParentObject.transform.rotation = Quaternion.Slerp(mParent[i].mParentObject.transform.rotation, mRotation, Time.smoothDeltaTime * 5f);
					}
					else if(true == RotationInterval())
					{
						// Each step aims 720 / BulletCount degrees further in yaw, for example 72
						// for 10 bullets. Slerp moves only part of the way on each call.
						int iRotation = 720 / mSkill.BulletCount;
						// 총구 회전
						mRotation = mParent[i].mParentObject.transform.rotation;
						mRotation.eulerAngles = new Vector3(0f, mRotation.eulerAngles.y + iRotation, 0f);
						mParent[i].mParentObject.transform.rotation = Quaternion.Slerp(mParent[i].mParentObject.transform.rotation, mRotation, Time.smoothDeltaTime * (mSkill.BulletCount * 0.1f));
					}
				}
			}

			if(false == mCloseGunForBossDestroy)
			{
				mAccTime += Time.smoothDeltaTime;
				
				if(mAccTime > mShotInterval)
				{
					ShotBullet();
					
					mAccTime = 0f;
				}
			}
		}
		
		// Both checks run every frame, including during the prepare delay.
		CheckBossDestroy();
		CheckPartsDestroy();
	}
	
	void ShotBullet()
	{
		for(int i=0; i<mParent.Length; ++i)
		{
			if(true == mParent[i].mParentObject.active && false == mParent[i].mPartDestroyed)
			{
				GameObject bullet = Global.PrefabMgr.EnemySpawn(Prefab_MissileBullet.transform);
				
				// Part i fires from ShotPos numbered ShotPoint + i, so each part uses its own
				// child.
				int shotNumber = i + mSkill.ShotPoint;
				
				string shotPos = "ShotPos" + shotNumber;
				GameObject sP = Global.Util.GetChild(mParent[i].mParentObject, shotPos);
				
				bullet.transform.position = sP.transform.position;
				bullet.transform.position = new Vector3(bullet.transform.position.x, 0f, bullet.transform.position.z);
				DamageInfo damage = bullet.GetComponent<DamageInfo>();
				if(null != damage)
				{
					damage.Damage = mSkill.Damage;
				}
				// 앞 화살표 방향으로 발사한다.
				MissileBullet missileBullet = bullet.GetComponent<MissileBullet>();
				if(null != missileBullet)
				{
					GameObject sMissileDir = Global.Util.GetChild(mParent[i].mParentObject, "Boss_Trinity_sub_cannon");
					
					// Missiles travel opposite to the cannon child's forward axis.
					missileBullet.forwardVec = -sMissileDir.transform.forward;
					missileBullet.speed = mSkill.BulletSpeed;
				}

				mParentShotCount[i]++;
				
				if(mParentShotCount[i] >= mSkill.BulletCount)
				{
					mCheckShotEnd = true;
				}
			}
		}
		if(mCheckShotEnd)
		{
			mCloseGunForBossDestroy = true;
			// Setting mCloseGunForBossDestroy stops Update from calling ShotBullet again, so
			// DestroySkill is scheduled only once here.
			Invoke("DestroySkill", 2f);
			
		}
	}
	
	// 보스 쓰러셨나.
	void CheckBossDestroy()
	{
		// When the boss's HP is exactly zero, the parts are hidden and destroyed along with the
		// skill.
		if(mParentDamageInfo.CurrentHP == 0)
		{
			for(int i = 0; i < mParent.Length; ++i)
			{
				if(null != mParent[i].mParentObject)
				{
					mParent[i].mParentObject.SetActiveRecursively(false);
					Destroy(mParent[i].mParentObject);
				}
			}
			Destroy(this.gameObject);
		}
	}
	
	void CheckPartsDestroy()
	{
		// 보스가 부서질 때 스킬 종료
		bool bEndSkill = false;
		
		// bEndSkill becomes true if any part survives, so the skill ends only when all parts are
		// destroyed.
		for(int i=0; i<mParent.Length; ++i)
		{
			if(false == mParent[i].mPartDestroyed)
			{
				bEndSkill = true;
			}
		}
		
		if(!bEndSkill)
		{
			DestroySkill();
		}
	}
	
	void DestroyDoubleSpinSkill()
	{
		DestroySkill();
	}
}
