/*
 * Holds hit points and outgoing damage for one object and resolves incoming hits. OnDamage takes
 * an attacker's DamageInfo, checks BuffInfo invincibility, scales collision damage by frame time
 * and lowers CurrentHP. It reports the outcome to the object's own scripts as OnDamaged,
 * OnHitDestroy, OnNoDamaged or OnCrisisAvoid. The CurrentHP setter clamps to 0..MaxHP and fires
 * onHit on any change.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu( "Game/Damage/Damage Info")]

public class DamageInfo : MonoBehaviour {
	public DAMAGE_OBJECT_TYPE objType;
	public int tmpDamage = 0;
	public int damage = 0;
	public int iMaxHP;
	private bool bUnkillable = false;
	public bool activeCrisisAvoid = false;
	public int currentHp = 0;
	public int damageType; 
	public enum DamageType { SHOT, COLLISION  }
	public float physicsPower = 1.0f;		// 물리공식의 값
	
	private List<int> hitEventCollection = new List<int>();
	public System.Action<int> onHit;
	
	bool mEnable = false;	
	
	public float chargeAmount = 0;		// 적중 시 채워지는 폭탄 게이지 양
	public int HitCnt = 0;
	public int ChangeModeNum = 0;
	public int CountProjectileDamage = 0;
	public bool weakShield = false;
	public CLASS_UPGRADE_STEP hitObjWorldClass;	// 때린 기체의 클래스
	public float m_DestroyDelayTime = 0f;
	
	
	
	
	public int Damage
	{
		// Outgoing damage includes the distance bonus tmpDamage; the setter writes damage only and
		// leaves tmpDamage as it is.
		get{ return this.damage + this.tmpDamage; }
		set{ this.damage = value; }
	}

	public bool Unkillable
	{
		get{ return this.bUnkillable; }
		set{ this.bUnkillable = value; }
	}

	public int MaxHP
	{
		get{ return this.iMaxHP; }
		// Setting MaxHP also refills current HP, writing the field directly so onHit does not
		// fire.
		set{ this.iMaxHP = value; this.currentHp = iMaxHP; }
	}

	public int CurrentHP
	{
		get{ return this.currentHp; }
		set { 
            // E.g. with MaxHP 100 and current 30, assigning -20 stores 0 and calls onHit(0);
            // assigning 0 again changes nothing and calls nothing.
            int fixedHp = Mathf.Clamp(value, 0, MaxHP);
            bool flag = fixedHp != this.currentHp;
            this.currentHp = fixedHp;
            if (flag == true &&
                this.onHit != null)
                this.onHit(fixedHp);
        }
    }

    public float HPRatio
    {
        get { return (float)CurrentHP / (float)iMaxHP; }
    }
	
	// Use this for initialization
	public void Start () {
		OnSpawned();
	}
	
	void OnSpawned()
	{
		tmpDamage = 0;
		CurrentHP = this.iMaxHP;
	}
	
	 // Update is called once per frame
	void Update () {
	
	}
	
	private void Reset()
	{
		CurrentHP = this.iMaxHP;
	}
	
	// 물리 공식에 의해 최종 데미지가 계산된 공격력
	public class DamageResult  
	{
		public float damage;
		public GameObject attacker;
		public float physicsPower;
		public Vector3 hitPosition;
		
		public DamageInfo ene
		{
			get { return attacker.GetComponent<DamageInfo>(); }
		}
	}
	
	// 적 DamageInfo
	public void OnDamage( DamageInfo attacker, Vector3 hitPos )
	{
		if( attacker == null )
			return;
		if( this.iMaxHP < currentHp
		   || 0 >= currentHp )
		{
			return;
		}
		

		bool isCrisisAvoid = false;
		// 무적 상태 체크
		BuffInfo[] buff4invincibility;
		buff4invincibility = GetComponents<BuffInfo>();
		// An invincible buff ends the hit at once. Crisis avoidance counts only buffs seen before
		// that, and only when activeCrisisAvoid is set.
		foreach(BuffInfo buffInfoInvincibility in buff4invincibility)
		{
			if (buffInfoInvincibility.isInvincibility)
			{
				gameObject.BroadcastMessage("OnNoDamaged", attacker, SendMessageOptions.DontRequireReceiver);
				return;
			}
			if (true == activeCrisisAvoid)
			{
				isCrisisAvoid |= buffInfoInvincibility.IsCrisisManagement;
				if (isCrisisAvoid)
				{
					Debug.Log("ActiveCrisisAvoid");
				}
			}
		}
		
		// 데미지 계산
		float damageResult = attacker.Damage;
		
		// An unkillable object keeps its HP, yet with positive attacker damage it still receives
		// OnDamaged with the unscaled amount.
		if (!this.bUnkillable)
		{
			if (attacker.damageType == (int)DamageType.COLLISION) {
				// Collision damage acts as a per-second rate: 600 at a 0.02 s frame deals 12.
				damageResult *= Time.smoothDeltaTime;
			}
			
			// 데미지 음수 방지
			damageResult = Mathf.Max(0, (int) damageResult);
			
			// 데미지 처리 - 피에서 data damage 만큼 계산.
			CurrentHP = CurrentHP - (int) damageResult;
		}
		
		// 데미지가 0인 경우 처리 종료
		if (damageResult <= 0.0f)
		{
			gameObject.BroadcastMessage("OnNoDamaged", attacker, SendMessageOptions.DontRequireReceiver);
			return;
		}
		
		DamageResult	dr = new DamageResult();
		
		dr.attacker = attacker.gameObject;
		dr.damage = damageResult;
		dr.physicsPower = attacker.physicsPower;
		dr.hitPosition = hitPos;

		// 체력 비교
		if( this.currentHp <= 0 )
		{
			// A crisis-avoid buff turns a lethal hit into 1 HP instead of OnHitDestroy.
			if (isCrisisAvoid == true)
			{
				CurrentHP = 1;
				gameObject.BroadcastMessage( "OnCrisisAvoid", attacker.gameObject, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				gameObject.SendMessage("OnHitDestroy", dr, SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			gameObject.SendMessage( "OnDamaged", dr, SendMessageOptions.DontRequireReceiver );
		}
	}
	
	public void OnDamage( DamageInfo attacker )
	{
		if( attacker == null )
			return;
		OnDamage( attacker, attacker.transform.position );
	}
	
	// 데미지 처리 값을 넘겨줌
	public void OnDamage( int Damage, GameObject attacker )
	{
		// This direct-amount variant has no collision scaling, zero clamp or crisis handling, and
		// it leaves physicsPower at its default; a negative amount raises HP, capped at MaxHP by
		// the setter.
		if( this.iMaxHP < currentHp || this.bUnkillable || 0 >= currentHp )
		{
			return;
		}
		BuffInfo[] buff4invincibility;
		buff4invincibility = GetComponents<BuffInfo>();
		foreach(BuffInfo buffInfoInvincibility in buff4invincibility)
		{
			if (buffInfoInvincibility.isInvincibility)
			{
				return;
			}
		}
		// 데미지 처리 - 피에서 data damage 만큼 계산.
		CurrentHP = CurrentHP - Damage;
		
		DamageResult dr = new DamageResult();
		dr.attacker = attacker;
		dr.damage = Damage;
		dr.hitPosition = attacker.transform.position;
		
		// 체력 비교
		if( this.currentHp <= 0 )
		{
			gameObject.SendMessage("OnHitDestroy", dr, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			gameObject.SendMessage("OnDamaged", dr, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	// 보호막 버프 개수
	public int GetShieldCount()
	{
		int count = 0;
		foreach(BuffInfo buffInfo in GetComponents<BuffInfo>())
		{
			if (buffInfo.HasShield)
				count++;
		}
		return count;
	}
	
	#region 활성비활성 처리
	public bool Enable
	{
		get { return this.mEnable; }
		set { this.mEnable = value; }
	}
	private void Disable(bool disable)
	{
		this.Enable = !disable;
	}
	#endregion
	
	#region 몬스터 HP 게이지 바
	public float getMaxHP_percent
	{
		get
		{
			return ((float)currentHp/ (float)iMaxHP) * 100.0f;
		}
	}
	// 데미지 입힘 : 인자 데미지 결과(서비스쪽과 연결)
	void ApplyDamage(DamageResult applyDamageResult)
	{
		// 현재 체력이 0 또는 최대 체력보다 높으면 데미지 처리 안함
		if( this.iMaxHP < currentHp
		   || this.bUnkillable 
		   || 0 >= currentHp )
		{
			return;
		}
		
		// 데미지 계산
		CurrentHP = CurrentHP - (int) applyDamageResult.damage;		// 데미지 처리
		
		// Only a lethal result is reported; a surviving target gets no message from this path.
		if( this.currentHp <= 0 )
		{
			gameObject.SendMessage("OnHitDestroy", applyDamageResult, SendMessageOptions.DontRequireReceiver);
		}
	}

	void OnHitDestroy()
	{
	}

	/// <summary>
	/// Lets each WiperLaserPlayerSubBullet count once. Its first hit stores the instance ID and
	/// returns false; later hits from it return true, and any other attacker returns false.
	/// </summary>
	public bool CheckHitCountBullet(GameObject hitObject)
	{
		GameObject attaker = hitObject;
		if( attaker.GetComponent<WiperLaserPlayerSubBullet>() != null )
		{
			if (hitEventCollection.Exists(hit => attaker.GetInstanceID() == hit))
			{
				return true;
			}

			hitEventCollection.Add(attaker.GetInstanceID());
			return false;
		}

		return false;
	}
	
	
	/// <summary>
	/// On a PlayerSubBullet whose Player has a SubWeaponEquip with non-zero DistanceDamage, sets
	/// tmpDamage by hit distance from the Player. Beyond 700, damage 10 gives tmpDamage 20 and
	/// Damage 30. Beyond 350 it adds damage once. Closer, tmpDamage is left unchanged.
	/// </summary>
	public void DistanceRevisionDamage(Vector3 hitPos)
	{
		if( this.gameObject.GetComponent<PlayerSubBullet>() == null )
			return;
			
		GameObject target = GameObject.FindWithTag("Player");
		if(target != null)
		{
			SubWeaponEquip[] subSkill;			//플레이어 서브 무기 종류 찾아오기
			subSkill = target.GetComponents<SubWeaponEquip>();
			
			foreach(SubWeaponEquip oSkill in subSkill)
			{
				if(oSkill != null )
				{
					if(oSkill.addShotData.DistanceDamage == 0)
					{
						continue;
					}
				}else
					continue;
				
				float length = Vector3.Distance(hitPos, target.transform.position);
				if( length > 700  )
				{
					tmpDamage = damage*2;
				}
				else if( length > 350 )
				{
					tmpDamage = damage;
				}
				else
				{
					return;
				}
			}
			
		}else
			return;
		return;
	}
	#endregion
}
