/*
 * Runs a boss shield that takes missile hits on its own DamageInfo and damages the player on
 * contact. It keeps a running total of missile damage to pass to the boss when it breaks. Particle
 * children show its state: a loop while active, a "20%" loop at low HP, an end effect on breaking
 * and a loop-end effect on timeout. deactive_effect stops all four before one is played. Init must
 * supply the boss and skill objects, because breaking damages the boss and every teardown ends in
 * destruct_shield, which asks the skill to destroy the shield.
 */
using UnityEngine;

public class BossFlameShield : MonoBehaviour {

	private DamageInfo damageInfo = null;
	/// <summary>
	/// Sum of missile damage taken, applied to the boss in one hit when the shield breaks.
	/// </summary>
	private int accumulateDamage = 0;
  
    private GameObject parent_;
    private GameObject skill_;

    /// <summary>
    /// Only the y value is used, as a depth reference in the missile check.
    /// </summary>
    private readonly Vector2 CAM_SCR_SIZE = new Vector2( 720, 1080);

	// Use this for initialization
	
    public void Init( GameObject parent, GameObject skill_obj )
    {
        parent_ = parent;
        skill_ = skill_obj;
    }

    void Start () {
		damageInfo = gameObject.GetComponent<DamageInfo>();
        accumulateDamage = 0;
        
        // Stops all four effects so that only the loop plays at start.
        deactive_effect();

        GameObject loopEndEffect = Global.Util.GetChild(gameObject, "Boss_Shield_Loop");
        if (null != loopEndEffect)
        {
            loopEndEffect.active = true;
            ParticleSystem particle = loopEndEffect.GetComponent<ParticleSystem>();
            if (null != particle) 
            {
                particle.Play();
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
	}
	/// <summary>
	/// Both entering and staying contacts are processed, so an overlapping collider deals damage on
	/// every physics step it stays.
	/// </summary>
	void OnTriggerEnter( Collider other) {
        OnProcessDamage( other );
	}
    void OnTriggerStay( Collider other )
    {
        OnProcessDamage( other );
    }
    private void OnProcessDamage( Collider other )
    {
        // When no DamageInfo can be found, the end effect plays and destruction is scheduled in
        // 1.5 s.
        if (null == damageInfo)
        {
            Debug.Log(gameObject.name + " damageInfo null");
            damageInfo = this.GetComponent<DamageInfo>();
            if (null == damageInfo)
            {
                deactive_effect();
                GameObject effectObj = Global.Util.GetChild(gameObject, "Boss_Shield_End");
                if (null != effectObj)
                {
                    effectObj.active = true;
                    ParticleSystem particle = effectObj.GetComponent<ParticleSystem>();
                    if (null != particle)
                    {
                        particle.Play();
                    }
                }

                this.Invoke("destruct_shield", 1.5f);
            }
        }

        DamageInfo otherDamageInfo = other.GetComponent<DamageInfo>();

        if (other.gameObject.CompareTag("Missile"))
        {

            // 데미지를 Boss 뒤에까지 적용하지 않기 위함.
            Collider collider = this.GetComponentInChildren<Collider>(); 
            if (collider)
            {
                Bounds bounds = collider.bounds;
                // Worked case: with the camera at z -500 the limit is 1580, so a collider whose
                // bounds start at z 1600 ignores the missile.
                if (CAM_SCR_SIZE.y-Camera.mainCamera.transform.position.z < bounds.min.z)
                {
                    return;
                }
            }

            // A counted missile damages the shield and adds its damage to the total.
            damageInfo.OnDamage(otherDamageInfo);
            accumulateDamage += otherDamageInfo.damage;
        }
        else if (other.gameObject.CompareTag("Player"))
        {
            // Touching the player damages the player with the shield's own DamageInfo.
            otherDamageInfo.OnDamage(damageInfo);
        }

        // This check runs on every processed contact, so the 20% effect is restarted each time
        // while HP stays below 20%.
        if (damageInfo.getMaxHP_percent < 20)
        {
            deactive_effect();
            GameObject loopEndEffect = Global.Util.GetChild(gameObject, "Boss_Shield_20%");
            if (null != loopEndEffect)
            {
                loopEndEffect.active = true;
                ParticleSystem particle = loopEndEffect.GetComponent<ParticleSystem>();
                if (null != particle)
                {
                    particle.Play();
                }
            }
        }
		
        if (damageInfo.CurrentHP <= 0 /* shield 파괴!*/)
        {
            // The boss takes the whole accumulated total in one hit, and its HP bar shows the same
            // amount.
            DamageInfo parent = parent_.GetComponent<DamageInfo>();
            parent.OnDamage(accumulateDamage, gameObject);
            BossAttackBehavior behavior = parent_.GetComponent<BossAttackBehavior>();
            if (null != behavior)
            {
                if (null != behavior.bossHpBar)
                {
                    behavior.bossHpBar.ReceiveDamage(accumulateDamage, true);
                }
            }

            deactive_effect();
            GameObject endEffect = Global.Util.GetChild(gameObject, "Boss_Shield_End");
            if (null != endEffect)
            {
                endEffect.active = true;
                ParticleSystem particle = endEffect.GetComponent<ParticleSystem>();
                if (null != particle)
                {
                    particle.Play();
                }
            }

            // Disabling the sphere collider stops further triggers while the end effect plays for
            // 4 s before destruction.
            SphereCollider boss_shield_collider = gameObject.GetComponent<SphereCollider>();
            if (null != boss_shield_collider)
            {
                boss_shield_collider.enabled = false;
            }
            this.Invoke("destruct_shield", 4.0f);
        }
   
    }

    public void Shield_TimeOver()
    {
        // Effects are stopped before the HP check, so a shield that has already broken also loses
        // its end effect here.
        deactive_effect();

        // A broken shield has already scheduled its own destruction, so the timeout does nothing
        // more.
        if (damageInfo.CurrentHP <= 0)
        {
            Debug.Log("Shield TimeOver but HP < 0 ( Already Deleting )");
            return;
        }

        SphereCollider boss_shield_collider = gameObject.GetComponent<SphereCollider>();
        if (null != boss_shield_collider)
        {
            boss_shield_collider.enabled = false;
        }

        GameObject endEffect = Global.Util.GetChild(gameObject, "Boss_Shield_Loop_End");
        if (null != endEffect)
        {
            endEffect.active = true;
            ParticleSystem particle = endEffect.GetComponent<ParticleSystem>();
            if (null != particle)
            {
                particle.Play();
            }
        }
        this.Invoke("destruct_shield", 1.5f );
    }

    private void destruct_shield()
    {
        // Destruction is delegated to the skill object given to Init.
        BossFlameShieldSkill skillScr = skill_.GetComponent<BossFlameShieldSkill>();
        if (null != skillScr)
        {
            skillScr.DestroyShield();
        }
    }
    private void deactive_effect()
    {
        // Each of the four named children, if present, has its particle stopped and is then
        // deactivated.
        GameObject loopEndEffect = Global.Util.GetChild(gameObject, "Boss_Shield_20%");
        if (null != loopEndEffect)
        {
            ParticleSystem particle = loopEndEffect.GetComponent<ParticleSystem>();
            if (null != particle)
            {
                particle.Stop();
            }
            loopEndEffect.active = false;
        }
        
        loopEndEffect = Global.Util.GetChild(gameObject, "Boss_Shield_Loop");
        if (null != loopEndEffect)
        {
            ParticleSystem particle = loopEndEffect.GetComponent<ParticleSystem>();
            if (null != particle)
            {
                particle.Stop();
            }
            loopEndEffect.active = false;
        }
        
        loopEndEffect = Global.Util.GetChild(gameObject, "Boss_Shield_End" );
        if (null != loopEndEffect)
        {
            ParticleSystem particle = loopEndEffect.GetComponent<ParticleSystem>();
            if (null != particle)
            {
                particle.Stop();
            }
            loopEndEffect.active = false;
        }
        loopEndEffect = Global.Util.GetChild(gameObject, "Boss_Shield_Loop_End");
        if (null != loopEndEffect)
        {
            ParticleSystem particle = loopEndEffect.GetComponent<ParticleSystem>();
            if (null != particle)
            {
                particle.Stop();
            }
            loopEndEffect.active = false;
        }
    }
    void OnDestroy()
    {
    }
}
