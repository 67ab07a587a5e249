/*
 * Runs one attached part of a boss. It sets the part's HP from parts-ability data, and it passes
 * every hit the part takes on to the parent boss's HP bar. It also fires skills by spawning a
 * skill prefab at one of the part's shot positions. The parent object in mParent is the shared
 * state. Its BossAttackBehavior supplies the scale, the movement reversal and the HP bar, and its
 * DamageInfo.Unkillable decides whether hits count at all. DestroyShip reads
 * m_PartsAblilty.BlindType, so InitAbility must have found ability data before the part is
 * destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossPartBehavior : EnemyBehavior
{
	public GameObject mParent;
	
	public BOSS_PARTS_TYPE mShotType;
	public bool mFlick = false;
	/// <summary>
	/// ShotBullet uses this to find the child "ShotPos" + mRootSkillID for bullet-shot skills; for
	/// example, 3 looks up "ShotPos3".
	/// </summary>
	public int mRootSkillID = 0;
	/// <summary>
	/// ShotBullet sets this before any of its early returns, so it holds the requested ID even when
	/// nothing spawned; CancelSkill resets it to 0.
	/// </summary>
	public int mNowSkillID = 0;
	/// <summary>
	/// While true, CollisionRoutine ignores every contact.
	/// </summary>
	public bool mIsTransform = false;
	public bool mRightSide = false;		// 보스의 오른쪽에 붙은 파츠인지
	
	/// <summary>
	/// ShotBullet indexes these anchors with its index argument; an index at or past Count makes
	/// ShotBullet return without spawning.
	/// </summary>
	public List<GameObject> eShotPos;
	
	/// <summary>
	/// Holds only the most recent spawn from ShotBullet; a newer shot overwrites it, so CancelSkill
	/// and DestroyShip destroy only the latest one.
	/// </summary>
	GameObject	mCurSkill;
	
	/// <summary>
	/// Filled lazily from mParent on the first collision or HP-bar call, then reused.
	/// </summary>
	DamageInfo m_ParentDamageInfo = null;
	
	QDataBossPartsAbility		mPartsAbility = null;
	public QDataBossPartsAbility m_PartsAblilty
	{
		get { return mPartsAbility; }
		set { mPartsAbility = value; }
	}
	
	public bool IsFlick
	{
		get { return mFlick; }
	}
	
	// 왼쪽에 붙은 파츠인지
	public bool leftAttack
	{
		get { return !mRightSide; }
	}
	
	public void Start()
	{
		base.Start();
	}
	
	/// <summary>
	/// If no data is found for the ID, the DamageInfo is left unchanged; otherwise MaxHP goes
	/// through stage leveling and contact Damage is fixed at 1.
	/// </summary>
	public void InitAbility(int PastsID)
	{
		m_PartsAblilty = Global.GameData.FindBossPartsAbilityData(PastsID);
		if(null != m_PartsAblilty)
		{
			DamageInfo di = this.gameObject.GetComponent<DamageInfo>();
			if(null != di)
			{
				// BossSpawner.AppearBoss stores the spawn level in Global.BossLevel; levels 0 and
				// 1 take the regular leveling path, and 2 and up pass the level to the edit-mode
				// path.
				if ( Global.BossLevel < 2 )
				{
					di.MaxHP = SpawnEnemyMgr.Instance._YSpawnStageLeveling.AddBossPartsLevelingHp(m_PartsAblilty.HP);
				}
				else
				{
					di.MaxHP = SpawnEnemyMgr.Instance._YSpawnStageLeveling.AddBossPartsLevelingHpforEditMode(m_PartsAblilty.HP, Global.BossLevel);
				}
				di.Damage = 1;
			}
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		Vector3 parentPos;
		parentPos = new Vector3();
		if(null != mParent)
		{
			parentPos = mParent.transform.position;
		}
		
		// Failsafe for parts going outside the border.
		
		// Player Boundary
		Bounds mPlayBoundary = Global.Bound.GetBound();
		
		SphereCollider sphereCollider = this.gameObject.GetComponent<SphereCollider> () as SphereCollider;
		if (null != sphereCollider) {
			// Half the collider radius is scaled by the boss's eScale.x and added to the parent's
			// x; for example, radius 100 and scale 1.5 test a point 75 plus center.x to the right.
			// While that point is out of bounds, the boss reverses direction every frame.
			float colliderRadius = sphereCollider.radius / 2;
			if (null != mParent) {
				BossAttackBehavior newBossAtk = mParent.GetComponent<BossAttackBehavior> () as BossAttackBehavior;
				if (null != newBossAtk) {
					colliderRadius *= newBossAtk.eScale.x;
					Vector3 checkRightSideOutsideBoundaryPos = new Vector3 (parentPos.x + colliderRadius + sphereCollider.center.x, parentPos.y, parentPos.z);
					if (Global.Util.OutOfBound (mPlayBoundary, checkRightSideOutsideBoundaryPos)) {
						newBossAtk.change_move_direction ();
					}
				}
			}
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		CollisionRoutine(other);
	}
	
	void OnTriggerStay(Collider other)
	{
		CollisionRoutine(other);
	}
	
	void CollisionRoutine(Collider other)
	{
		// Guards run in order: transforming part, inactive parent, then an unkillable parent; each
		// one drops the hit before any damage is applied.
		if ( mIsTransform )
			return;
		
		if( this.mParent != null )
		{
			if( this.mParent.active == false )
			{
				return;
			}
		}
			
		if( m_ParentDamageInfo == null )
		{
			m_ParentDamageInfo = mParent.GetComponent<DamageInfo>();
		}
		
		if( m_ParentDamageInfo != null )
		{
			if( m_ParentDamageInfo.Unkillable == true )
				return;
		}

		// di belongs to the other collider; despite its name, parentinfo is this part's own
		// DamageInfo, and its CheckHitCountBullet rejects a bullet that already counted.
		DamageInfo di = other.GetComponent<DamageInfo>();
		
		DamageInfo parentinfo = this.gameObject.GetComponent<DamageInfo>();
		
		// 중복 타격 막기
		if(parentinfo != null)
		{
			if(parentinfo.CheckHitCountBullet(other.gameObject))
				return;
		}
	    		
		// The part takes the damage first, and then the same amount goes to the boss HP bar.
		// Zeroing the other collider's Damage afterwards means that further OnTriggerStay calls or
		// other parts touched by the same object apply nothing.
		ProcessDamage(other);
		
		ReceiveDamageHPBar( other );
		
		if(di != null)
		{
			di.Damage = 0;
		}
	}

	/// <summary>
	/// This overload takes an explicit amount instead of reading it from a collider; it has the
	/// same Unkillable gate and does nothing without an HP bar.
	/// </summary>
	public void ReceiveDamageHPBar(int damage)
	{
		BossAttackBehavior pBossAtk = mParent.GetComponent<BossAttackBehavior>();
		if(null != pBossAtk)
		{
			if(null != pBossAtk.bossHpBar)
			{
				if( m_ParentDamageInfo == null)
				{
					m_ParentDamageInfo = mParent.GetComponent<DamageInfo>();
				}
				
				if(m_ParentDamageInfo != null )
				{
					if(!m_ParentDamageInfo.Unkillable)
					{
						pBossAtk.bossHpBar.ReceiveDamage(damage, false);
					}
				}
				
			}
		} 
    }
	
	/// <summary>
	/// Nothing happens when the collider has no DamageInfo.
	/// </summary>
	private void ReceiveDamageHPBar( Collider other )
	{
		DamageInfo enemyinfo = other.GetComponent<DamageInfo>();
		
		if(enemyinfo != null )
		{
			BossAttackBehavior pBossAtk = mParent.GetComponent<BossAttackBehavior>();
			if(null != pBossAtk)
			{
				if(null != pBossAtk.bossHpBar)
				{
				
					if( m_ParentDamageInfo == null)
					{
						m_ParentDamageInfo = mParent.GetComponent<DamageInfo>();
					}
						
					if(m_ParentDamageInfo != null )
					{
						if(!m_ParentDamageInfo.Unkillable)
						{
							pBossAtk.bossHpBar.ReceiveDamage(enemyinfo.Damage, false);
						}
					}
				
				}
			}
		}
	}

	public void CancelSkill()
	{
		if(null != mCurSkill)
		{
			Destroy(mCurSkill);
		}
		
		mNowSkillID = 0;
	}
	
	/// <summary>
	/// The base destroy runs with false, whatever despawn says. Disabling the collider and
	/// DamageInfo stops further hits. BlindType 0 also hides only this part, and the final enabled
	/// = false stops Update.
	/// </summary>
	protected void DestroyShip(bool despawn = true)
	{
		base.DestroyShip(false);
		
		if(null != base.collider)
		{
			base.collider.enabled = false;
		}
		
		DamageInfo di = base.GetComponent<DamageInfo>();
		if(null != di)
		{
			di.enabled = false;
		}
			
		// blind type 에 따른 상황처리 : 0-파괴피격부위만, 1-통째로
		if(m_PartsAblilty.BlindType == 0)
		{	
			// 죽은 파츠 비활성화
			base.gameObject.active = false;
			
			// 죽은 아이들은 렌더러를 꺼준다
			MeshRenderer[] meshes = base.gameObject.GetComponentsInChildren<MeshRenderer>();
			foreach(MeshRenderer mesh in meshes)
			{
				mesh.enabled = false;
			}
		}
		
		// 스킬도 같이 파괴
		if(null != mCurSkill)
		{
			Destroy(mCurSkill);
		}
		
		enabled = false;
	}
	
	
	/// <summary>
	/// The skill ID is recorded first. The prefab is then spawned at eShotPos[index], and each
	/// known skill component found on it is initialised with this part as owner; a prefab carrying
	/// several components gets all of them initialised.
	/// </summary>
	public void ShotBullet(int skillID, int index = 0)
	{
		// 스킬 ID 등록해두기
		mNowSkillID 		= 	skillID;
		
		if(index >= eShotPos.Count)
			return;
		
		QDataBossSkill data = GaldeVioDataMgr.Get.FindBossSkillData(skillID);
		if(data == null) return;
		
		// 발사지점위치 계산
		GameObject newPos = Global.PrefabMgr.EnemySpawn(eShotPos[index].transform);
		
		if(null == newPos)
		{
			return;
		}
		mCurSkill 	= newPos;
	
		// 기관총 날리는건  부품마다 탄환수를 다르게 할 수 있도록 스킬파일의 Count를 보도록 수정
		BossVulcanSpawner vulcansc = newPos.GetComponentInChildren<BossVulcanSpawner>();
		if(null != vulcansc)
		{
			vulcansc.SetBossSkill(skillID);
		}
		
		BossSpreadMissile spreadmsc = newPos.GetComponent<BossSpreadMissile>();
		if(null != spreadmsc)
		{
			spreadmsc.Init(skillID, this.gameObject);
		}
		
		BossGuidMissileSpawner guidMissileSpawner = newPos.GetComponent<BossGuidMissileSpawner>();
		if(null != guidMissileSpawner)
		{
			guidMissileSpawner.Init(skillID, this.gameObject);
		}
		
		BossRotationLaser rotLaser = newPos.GetComponent<BossRotationLaser>();
		if(null != rotLaser)
		{
			rotLaser.Init(skillID, this.gameObject);
		}
		
		BossCrossLaserSkill crossLaser = newPos.GetComponent<BossCrossLaserSkill>();
		if(null != crossLaser)
		{
			crossLaser.Init(skillID, this.gameObject);
		}
		
		// 날개 미사일.
		BossWingBulletSkill wingBulletSkill = newPos.GetComponent<BossWingBulletSkill>();
		if(null != wingBulletSkill)
		{
			wingBulletSkill.Init(skillID, this.gameObject);
		}
		
		BossBulletShotSkill bulletShotSkill	= newPos.GetComponent<BossBulletShotSkill>();
		if(null != bulletShotSkill)
		{
			// Bullet-shot skills are moved and re-parented onto the named ShotPos child so that
			// they follow the part.
			GameObject tmpParent = Global.Util.GetChild(this.gameObject, "ShotPos" + mRootSkillID);
			
			newPos.transform.position = tmpParent.transform.position;
			
			newPos.transform.parent = tmpParent.transform;
			
			bulletShotSkill.Init(skillID, this.gameObject);
		}
		
		// 기관총.
		BossGatlingSkill gatlingSkill 		= newPos.GetComponent<BossGatlingSkill>();
		if(null != gatlingSkill)
		{
			gatlingSkill.Init (skillID, this.gameObject);
		}
		
		// 화염 방사.
		BossFlameSkill flameSkill			= newPos.GetComponent<BossFlameSkill>();
		if(null != flameSkill)
		{
			flameSkill.Init(skillID, this.gameObject);
		}
		
		// 원형 샷건
		BossCircleShotSkill circleShotSkill = newPos.GetComponent<BossCircleShotSkill>();
		if(null != circleShotSkill)
		{
			circleShotSkill.Init(skillID, this.gameObject);
		}
	}
}
