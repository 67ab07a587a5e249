/*
 * Drives a SpecialWeapon component on the boss. After Init supplies the data and the boss, Start
 * destroys the object if either is missing. Otherwise PrepareLaser triggers the warning and the
 * shot preparation and schedules FireLaser two seconds later. FireLaser shoots with the skill's
 * damage and then destroys this object.
 */
using UnityEngine;

// 보스 레이저 스킬
public class BossLaserSkill : MonoBehaviour
{
    private QDataBossSkill data = null;
    private GameObject ParentObj;

    public void Init( int SkillID , GameObject ParentObj )
    {
        data = GaldeVioDataMgr.Get.FindBossSkillData( SkillID ); // 스킬 정보 얻기
        this.ParentObj = ParentObj;
    }

    void Start()
    {
        if( data == null
            || null == ParentObj )
        {
            GameObject.Destroy( this.gameObject );
            return;
        }
        PrepareLaser();
    }

    void Update()
    {
    }
    void PrepareLaser()
    {
        SpecialWeapon weapon = ParentObj.GetComponent<SpecialWeapon>();
        // Without a SpecialWeapon, nothing is scheduled and this class does not destroy the
        // object.
        if( weapon )
        {
            weapon.Warnig();
            weapon.PrepareShot();
            // 2초 뒤에 발사
            Invoke("FireLaser",2f);
        }
    }

    void FireLaser()
    {
        SpecialWeapon weapon = ParentObj.GetComponent<SpecialWeapon>();
        if( weapon )
        {
            weapon.Shot(data.Damage);
            GameObject.Destroy( this.gameObject );
        }
    }

    void OnDestroy()
    {
        // Cancels a pending FireLaser if the object is destroyed during the two-second wait.
        CancelInvoke();
    }
}
