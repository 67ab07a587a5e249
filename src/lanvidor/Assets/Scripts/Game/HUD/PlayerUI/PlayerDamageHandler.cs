using UnityEngine;

/// <summary>
/// Player damage handler.
/// Controlls all behaviors when the player gets damaged
/// </summary>
[AddComponentMenu("Game/Damage/PlayerDamageHandler")]
public class PlayerDamageHandler : MonoBehaviour
{
	/// <summary>
	/// the time period that player  gets immortal 
	/// </summary>
	private float imortalTime = 2;
	
	/// <summary>
	/// screen effect when the player gets hit by a bullet from boss
	/// </summary>
	private ScreenEffect screenEffect;
	
	private float nextFxTime = 0;
	private float nextSoundFxTime = 0;
	private float imortalTimeRemain = 0;
	
	public Renderer damagedShipModel;
    
    private DamageInfo myDamage;
    private DamageInfo MyDamage { get { return myDamage; } set { myDamage = value;} }
	
	void Start ()
	{
        MyDamage = this.GetComponent<DamageInfo>();
		setupFx();
	}
	
	/// <summary>
	/// Update effect.
	/// </summary>
	void Update ()
	{
		// Both cooldowns count down and clamp at zero, so a long frame never leaves them negative.
		this.nextFxTime = Mathf.Max(this.nextFxTime - Time.smoothDeltaTime, 0.0f);
		this.nextSoundFxTime = Mathf.Max(this.nextSoundFxTime - Time.smoothDeltaTime, 0.0f);
	}
		

	void OnHitDestroy()
	{
		DestroyShip();
	}

	public void PlayEffect (Vector3 hitPos)
	{
		// At most one hit effect every 0.1 s. Hits inside that window get neither the effect nor
		// the sound.
		if (0.0f < this.nextFxTime) {
			return;
		}

		this.nextFxTime = 0.1f;

		if (null != Global.PrefabMgr.preloader.DamageBoomObj) {
			GameObject fxObj = Global.PrefabMgr.ParticleSpawn (Global.PrefabMgr.preloader.DamageBoomObj.transform);
			if (null != fxObj) {
				fxObj.transform.position = hitPos;
			}
		}

		PlaySound (Global.PrefabMgr.preloader.soundFXDamageObj);
	}
	
	public void PlaySound(GameObject soundObj)
	{
		if (null == soundObj) {
			return;
		}
		
		// Sound has its own 0.05 s cooldown, shared by the damage and invincible sounds.
		if (0.0f < this.nextSoundFxTime) {
			return;
		}

		this.nextSoundFxTime = 0.05f;
		GameObject soundInst = QSoundMgr.instance.Play(soundObj, false);
	}
	
	/// <summary>
	/// Raises the damaged event.
	/// </summary>
	void OnDamaged(DamageInfo.DamageResult damageResult)
	{
		if( damageResult == null ) return;
		
		if(null != Global.PrefabMgr.preloader.DamageBoomObj) {
			DamageInfo damageInfo = damageResult.ene;
			if (damageInfo != null) {
				// 폭파 이펙트를 생성하고, 포지션을 설정하자.
				Collider damageCollider = damageInfo.GetComponent<Collider>();
				
				if (damageCollider) {
					
					// The ray runs from the player toward the attacker, placing the effect on the
					// attacker's collider surface within 100 units.
					Ray ray = new Ray(gameObject.transform.position, (damageInfo.transform.position - gameObject.transform.position).normalized);
					RaycastHit hit = new RaycastHit();
					
					bool isHit = damageCollider.Raycast(ray, out hit, 100.0f);
					PlayEffect (hit.point);
				}
			}
		}
		
		// HACK: 월미도, 추석용 긴급 수정
		if (null != screenEffect)
        {
			screenEffect.gameObject.SetActiveRecursively (true);
			screenEffect.OnEffect();
		}

		// set RiskShield Buff
		BuffInfo buff = BuffInfo.AddBuff(this.gameObject, BuffInfo.Buff_Type.RiskShield);
		// HitSafetyTime is scaled by 0.001, so 1500 becomes a shield value of 1.5.
		buff.fValue = Global.Player.GameInfo.CurrentMainShip.FindPlaneAbilityData.HitSafetyTime * 0.001f;
		
		// Damage resets RiskCount to zero before OnHittedByEnemies listeners run.
		Global.Player.GameInfo.RiskCount = 0;
		
		if( Global.Player.GameInfo.OnHittedByEnemies != null )
			Global.Player.GameInfo.OnHittedByEnemies();
		
		Handheld.Vibrate();
	}
	
	/// <summary>
	/// Raises the damaged event.
    /// 적과 충돌되었지만 무적상태라서 데미지가 들어오지 않을때
	/// </summary>
	void OnNoDamaged()
	{
		if(BuffInfo.HasBuff(this.gameObject, BuffInfo.Buff_Type.RiskControlShield) )
		{
			if( null != Global.PrefabMgr.preloader.soundFXInvincibleObj )
			{
				PlaySound(Global.PrefabMgr.preloader.soundFXInvincibleObj);
			}
		}
	}
	
	/// <summary>
	/// kills this player
	/// </summary>
	void DestroyShip ()
	{
		// disable RiskArea (패배 조건에 맞추어 RiskArea도 끄도록 함)
		RiskArea riskArea = GetComponentInChildren<RiskArea>();
		if (riskArea) {
			riskArea.enabled = false;
		}

		// 폭파 이펙트를 생성하고, 포지션을 설정하자.
		if(null != Global.PrefabMgr.preloader.ShipBoomObj)
		{
			GameObject fxObj = Global.PrefabMgr.ParticleSpawn(Global.PrefabMgr.preloader.ShipBoomObj.transform);
			if( null != fxObj)
			{
				fxObj.transform.position = this.transform.position;
				fxObj.transform.rotation = Quaternion.identity;
			}
		}
		
		// SendMessage needs a SetState receiver on this object, or Unity logs an error.
		gameObject.SendMessage("SetState",PlayerBehavior.PLAY_STATE.FAILED);

		// 셋업바이너리 이펙트 처럼 비어있는 레포런스에 대해서는 NULL참조오류 발생하지 않도록 Play함수에 처리되어 있습니다.
		QSoundMgr.instance.Play("Sound/Sound/PlayerDie_Obj", false);
	}

    /// <summary>
    /// The screen effect starts hidden and is shown again only from OnDamaged.
    /// </summary>
    private void setupFx()
    {
        // HACK: 월간도나 명절 같은 이벤트 때문에 하는 수정
        screenEffect = Object.FindObjectOfType(typeof(ScreenEffect)) as ScreenEffect;
        if (null != screenEffect)
        {
            screenEffect.gameObject.SetActiveRecursively(false);
        }

        // HACK: 버스터에서 사용하는 FX를 모델링에 부착 : 성능 이슈로 인하여 평상시에는 사용하지 않음
        Transform trFx = this.transform.Find("BusterFx");
        if (trFx)
        {
            if (this.damagedShipModel)
            {
                // Reparenting makes BusterFx follow the damaged ship model. Nothing changes if
                // either one is missing.
                trFx.parent = this.damagedShipModel.transform;
            }
        }
    }

    private void updateImotal()
    {
        // HACK: 보스전투중 플레이어 1UP(별 아이템...)를 하면 발동 되는 문제 수정
        if (null != MyDamage)
        {
            // Unkillable stays true until imortalTimeRemain runs out, then is set false on every
            // call.
            if (imortalTimeRemain > 0)
            {
                imortalTimeRemain -= Time.smoothDeltaTime;
                MyDamage.Unkillable = true;
            }
            else
            {
                MyDamage.Unkillable = false;
            }
        }
    }
}
