/*
 * Repeats a timed flame attack from the boss's ShotPos child a set number of times. Init must
 * supply the skill data and the boss before Start schedules Fire, which runs at once and then
 * every (UseDelay + SkillTime)/100 + 1 seconds. Each cycle spawns the active flame. After
 * SkillTime/100 seconds, EndSkill swaps it for the off effect, and one second later
 * Delete_off_effect removes that effect and counts the cycle. After SummonCount cycles the repeat
 * is cancelled and the object destroys itself a second later. OnDestroy cancels pending calls and
 * despawns any flame still out.
 */
using UnityEngine;

// 보스 화염 스킬
public class BossFlameSkill : MonoBehaviour {
    public GameObject fire;
    public GameObject fire_off;
    private GameObject PreFire;
    private GameObject NewFire;
    private QDataBossSkill data = null;
    private GameObject ParentObj;
    private GameObject ShotPoint;
    private int FireOnOffCount = 0;

    public void Init( int SkillID, GameObject parentObj )
    {
	    data = GaldeVioDataMgr.Get.FindBossSkillData( SkillID ); // 스킬 정보 얻기
	    ParentObj = parentObj;
    }
    
    void Start(){
        FireOnOffCount = 0;
        // Example: UseDelay 200 and SkillTime 300 give a 6 second period: the flame lasts 3
        // seconds, the off effect 1 second, and 2 seconds stay idle before the next cycle.
        InvokeRepeating("Fire",0 ,(data.UseDelay + data.SkillTime)/100f + 1f );
    }

    void Fire()
    {
        // Looked up on every shot; EndSkill reuses this stored point to place the off effect at
        // the same spot.
        ShotPoint = Global.Util.GetChild( ParentObj , "ShotPos" );
        if( null != ShotPoint ) {
            PreFire = Global.PrefabMgr.EnemySpawn( fire.transform );
            if( null != PreFire ) {
                PreFire.transform.position= ShotPoint.transform.position;
                PreFire.transform.rotation= ShotPoint.transform.rotation;
                // The flame shares ShotPos's parent, so it follows that part while keeping the
                // position and rotation copied here.
                PreFire.transform.parent = ShotPoint.transform.parent;
                DamageInfo dInfo = PreFire.GetComponent<DamageInfo>();
                if( null != dInfo ) {
                    dInfo.Damage = data.Damage;
                }
                
                GameObject sound = QSoundMgr.instance.Play("Sound/Sound/FireRotation_Obj",false);
                                
            }
        }
        // Scheduled even when ShotPos was not found, so the off step and the cycle count still
        // advance.
        Invoke("EndSkill" , data.SkillTime/100f );
    }
	
	void Update () {
	
	}

    void EndSkill()
    {
        Global.PrefabMgr.EnemyDespawn( PreFire );
        PreFire = null;
        NewFire = Global.PrefabMgr.EnemySpawn( fire_off.transform );
        if( null != NewFire ) {
            NewFire.transform.position= ShotPoint.transform.position;
            NewFire.transform.rotation= ShotPoint.transform.rotation;
            NewFire.transform.parent = ShotPoint.transform.parent;
        }
        Invoke("Delete_off_effect", 1f);
    }
    
    void Delete_off_effect() {
        Global.PrefabMgr.EnemyDespawn( NewFire );
        NewFire = null;
        
        ++FireOnOffCount;
        // The count goes up only after the off effect is removed, so the last cycle plays out
        // fully before the one-second wait to destroy.
        if( FireOnOffCount >= data.SummonCount ) {
            CancelInvoke("Fire");
            Invoke("DestroySelf" , 1f );
        }
    }

    void DestroySelf()
    {
        GameObject.Destroy( this.gameObject );
    }

    void OnDestroy()
    {
        CancelInvoke();        
        if( PreFire ) {
            Global.PrefabMgr.EnemyDespawn( PreFire );
            PreFire = null;
        }
        if( NewFire ) {
            Global.PrefabMgr.EnemyDespawn( NewFire );
            NewFire = null;
        }
    }
}
