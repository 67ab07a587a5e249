/*
 * Puts a timed flame shield on the boss and makes the boss ignore damage while the shield lasts.
 * Init loads the skill data and parents this object to the boss. Start then sets the boss's
 * m_NoDamage flag, spawns the shield, links it to the boss and to this object, and computes the
 * end time from the data. Update tells the shield once that its time is over. DestroyShield ends
 * the skill, and OnDestroy clears m_NoDamage and despawns the shield.
 */
using UnityEngine;

// 보스 화염 쉴드 스킬
public class BossFlameShieldSkill : MonoBehaviour {
    public GameObject shield;
    private QDataBossSkill data = null;
    private GameObject ParentObj;
    private GameObject shieldObj;
    private float shieldEndTime;
    private bool endIsShield = true;

    public void Init( int SkillID, GameObject parentObj ){
        data = GaldeVioDataMgr.Get.FindBossSkillData( SkillID ); // 스킬 정보 얻기
        ParentObj = parentObj;
        transform.position = ParentObj.transform.position;
        transform.parent = ParentObj.transform;
    }
    
	void Start () {
        if( data == null
            || null == ParentObj )
        {
            GameObject.Destroy( this.gameObject );
            return;
        }
        BossAttackBehavior shieldCheck = ParentObj.GetComponent<BossAttackBehavior>();
        if( shieldCheck != null ) {
            shieldCheck.m_NoDamage = true;
        }
        shieldObj = Global.PrefabMgr.EnemySpawn( shield.transform );
        BossFlameShield bossFlameShield = shieldObj.GetComponent<BossFlameShield>();
        if( null != bossFlameShield )
        {
            bossFlameShield.Init( ParentObj , this.gameObject );
        }
        shieldObj.transform.position = ParentObj.transform.position;
        shieldObj.transform.parent = ParentObj.transform;
       
        DamageInfo dInfo = shieldObj.GetComponent<DamageInfo>();
        if( dInfo != null ) {
            dInfo.MaxHP = data.HP;
            dInfo.MaxHP = data.HP;
            dInfo.Damage = data.Damage;
        }

        // AbnormalTime is scaled by 1/100 into seconds; for example, 500 gives a shield that lasts
        // 5 seconds.
        shieldEndTime = Time.time + data.AbnormalTime / 100f;
        endIsShield = true;
	}
	
	void Update () {

        // endIsShield works as a one-shot latch, so Shield_TimeOver is sent only once.
        if( false == endIsShield ) {
            return;
        }
        // 화염쉴드 시간 종료 됐을 때
        if( shieldEndTime <= Time.time ) {
            if( null != shieldObj ) {
                BossFlameShield sheild = shieldObj.GetComponent<BossFlameShield>();
                if( null != sheild )
                    sheild.Shield_TimeOver();
            }
            endIsShield = false;
        }
	}

    public void DestroyShield() {
        GameObject.Destroy(this.gameObject);
    }

    /// <summary>
    /// m_NoDamage is reset here and not in Update, so the boss stays immune until this object is
    /// actually destroyed, not merely until the time runs out.
    /// </summary>
    void OnDestroy() {
        BossAttackBehavior shieldCheck = ParentObj.GetComponent<BossAttackBehavior>();
        if( shieldCheck != null ) {
            shieldCheck.m_NoDamage = false;
        }
        Global.PrefabMgr.EnemyDespawn( shieldObj );
    }

}
