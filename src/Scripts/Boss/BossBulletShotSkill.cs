/*
 * Aims a turret at the player and then fires a burst of enemy bullets in that direction, after
 * which the skill object removes itself. Init must supply the skill data and the turret object
 * before Start runs, otherwise Start destroys the object at once. Start turns the turret toward
 * the player over UseDelay / 100 seconds and schedules FireBullet for the same moment.
 */
using UnityEngine;

public class BossBulletShotSkill : MonoBehaviour
{
    public GameObject Projecttile;
    GameObject FireGameObject;
    QDataBossSkill ThisAttackData;
    float fAngle;

    void Start()
    {
        if (ThisAttackData == null)
        {
            Object.Destroy(this.gameObject);
            return;
        }

        RotationTurrent();
    }

    void RotationTurrent()
    {
        GameObject Player = GameObject.FindGameObjectWithTag("Player");

        if (null != Player)
        {
            // The aim angle is taken once here and reused by FireBullet, so the player moving
            // during the delay does not change it.
            fAngle = Global.Util.ConstAngle(this.gameObject.transform.position, Player.transform.position);
            iTween.RotateTo(FireGameObject, new Vector3(-90, 0, fAngle), ThisAttackData.UseDelay / 100f);
            Invoke("FireBullet", ThisAttackData.UseDelay / 100f);
        }
    }

    void FireBullet()
    {
        GameObject Player = GameObject.FindGameObjectWithTag("Player");
        if ( null != Player)
        {
            for (int i = 0; i < ThisAttackData.BulletCount; i++)
            {
                GameObject obj = Global.PrefabMgr.EnemySpawn(Projecttile.transform);
                obj.transform.position = new Vector3(transform.position.x, 0, transform.position.z);
                obj.transform.Rotate(new Vector3(0, 1, 0), fAngle);

                MissileBullet mb = obj.GetComponent<MissileBullet>();
                // Each bullet gets its own speed between BulletSpeed - 100 and BulletSpeed, so the
                // burst spreads out along its path.
                float speed = Random.Range(ThisAttackData.BulletSpeed - 100f, ThisAttackData.BulletSpeed);
                if (null != mb)
                {
                    mb.forwardVec = -obj.transform.forward;
                    mb.speed = speed;
                }

                DamageInfo dInfo = obj.GetComponent<DamageInfo>();
                if (null != dInfo)
                {
                    dInfo.Damage = ThisAttackData.Damage;
                }
            }
        }
        Object.Destroy(this.gameObject);
    }

    public void Init(int SkillID, GameObject RotObj)
    {
        ThisAttackData = GaldeVioDataMgr.Get.FindBossSkillData(SkillID);

        FireGameObject = RotObj;
    }

    void Update()
    {

    }
}
