/*
 * Spins a turret continuously and fires one bullet at a time from its fire point at evenly spaced
 * intervals until BulletCount bullets are out, then resets the turret and removes itself. Init
 * must run before Start, which destroys the object if no skill data was set.
 */
using UnityEngine;

public class BossCircleShotSkill : MonoBehaviour
{
    public GameObject EnemyProjectile;
    GameObject FireGameObject;
    QDataBossSkill BossSkill;


    float UseSkillTimeCount;
    float BulletShotDelay;
    int ShotCount;


    void Start()
    {
        if (BossSkill == null)
        {
            Object.Destroy(this.gameObject);
            return;
        }

        UseSkillTimeCount = 0.0f;
        // Interval per bullet in seconds. For example, SkillTime 300 and 12 bullets give 0.25 s.
        BulletShotDelay = BossSkill.SkillTime / BossSkill.BulletCount / 100f;
    }

    void DestroySkill()
    {
        FireGameObject.transform.rotation = Quaternion.identity;
        Object.Destroy(this.gameObject);
    }

    public void Init(int SkillID, GameObject RotObj)
    {
        BossSkill = GaldeVioDataMgr.Get.FindBossSkillData(SkillID);

        FireGameObject = RotObj;
    }

    void Update()
    {
        // The turret turns 360 degrees per second whether or not a shot is due.
        FireGameObject.transform.Rotate(new Vector3(0, 360 * Time.smoothDeltaTime, 0));
        UseSkillTimeCount += Time.smoothDeltaTime;
        if ( UseSkillTimeCount > BulletShotDelay)
        {
            ShotBullet();
            // The timer is reset to zero rather than reduced, so any overshoot past the interval
            // is dropped.
            UseSkillTimeCount = 0.0f;
        }
    }

    void ShotBullet()
    {
        GameObject Projectile = Global.PrefabMgr.EnemySpawn(EnemyProjectile.transform);
        string ShotNumber = "ShotPos" + BossSkill.ShotPoint;
        GameObject FirePoint = Global.Util.GetChild(FireGameObject, ShotNumber);
        Projectile.transform.position = FirePoint.transform.position;
        Projectile.transform.position = new Vector3(Projectile.transform.position.x, 0, Projectile.transform.position.z);

        DamageInfo dInfo = Projectile.GetComponent<DamageInfo>();
        if (null != dInfo)
        {
            dInfo.Damage = BossSkill.Damage;
        }

        // Each bullet is turned a further 540 / BulletCount degrees, so the whole run covers one
        // and a half turns. For example, 12 bullets step by 45 degrees from 90 to 585.
        float Angle = 540 / BossSkill.BulletCount;

        MissileBullet Mb = Projectile.GetComponent<MissileBullet>();
        Transform RotTrans;
        if (null != Mb)
        {
            RotTrans = Projectile.transform;
            RotTrans.Rotate(new Vector3(0, 1, 0), 90 + ShotCount * Angle);
            Mb.forwardVec = RotTrans.forward;
            Mb.speed = BossSkill.BulletSpeed;
        }

        ShotCount++;
        if (ShotCount >= BossSkill.BulletCount)
        {
            DestroySkill();
        }
    }
}
