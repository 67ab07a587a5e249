/*
 * Sweeps bullets from one half of a boss part's shot points, firing at even time steps and turning
 * the angle a step further with each volley. Init loads the data, records the boss part and reads
 * its leftAttack flag. Start then computes the angle step and the time step. Update adds up frame
 * time and calls FireBullet whenever a step has passed. FireBullet destroys the object after
 * BulletCount volleys.
 */
using UnityEngine;

// 보스 개틀링 스킬
public class BossGatlingSkill : MonoBehaviour {
    public GameObject Bullet;
    private QDataBossSkill data = null;
    private GameObject ParentObj;
    private bool isLeft = false;
    private float bulletGap;
    private float bulletTimer;
    private float bulletTimeGap;
    /// <summary>
    /// Counts the volleys fired; it starts at 0 and also serves as the index of the angle step.
    /// </summary>
    private int bulletDir;

    void Start()
    {
        if( data == null
            || null == ParentObj )
        {
            GameObject.Destroy( this.gameObject );
            return;
        }
        // Example: StartAngle -30, EndAngle 30 and BulletCount 6 give a 10 degree step, which
        // becomes -10 for a left-side part so the sweep is mirrored.
        bulletGap = (data.EndAngle - data.StartAngle) / data.BulletCount;
        if( isLeft ) {
            bulletGap = -bulletGap;
        }
        // Example: SkillTime 300 and BulletCount 6 give a volley every 0.5 seconds, spreading all
        // volleys over SkillTime/100 seconds.
        bulletTimeGap = data.SkillTime / 100f / data.BulletCount;
        bulletTimer = 0f;
    }

    public void Init( int SkillID, GameObject parentObj )
    {
        data = GaldeVioDataMgr.Get.FindBossSkillData( SkillID ); // 스킬 정보 얻기
        ParentObj = parentObj;
        transform.position = ParentObj.transform.position;
        BossPartBehavior bossPartCheck = ParentObj.GetComponent<BossPartBehavior>();
        if (null != bossPartCheck)
        {
            isLeft = bossPartCheck.leftAttack;
        }
    }

    void FireBullet()
    {
        // The shot points are split in halves: a right part uses the upper half, starting at
        // ShotPoint + PointCount/2, and a left part uses the lower half, starting at ShotPoint.
        // Because of integer division, an odd PointCount leaves the last point unused.
        int BulletCount = data.PointCount / 2;
        int Point = data.ShotPoint;
        float StartAngle = data.StartAngle;
        if (false == isLeft) {
            Point = Point + BulletCount;
        } else {
            // The left side also negates the start angle, so both sides sweep symmetrically.
            StartAngle = -data.StartAngle;
        }

        for( int i = Point; i < Point + BulletCount; ++i )
        {
            string shotPointName = "ShotPos" + i.ToString();
            GameObject ShotPoint = Global.Util.GetChild(ParentObj, shotPointName);
            if (null != ShotPoint)
            {
                GameObject NewBullet = Global.PrefabMgr.EnemySpawn(Bullet.transform);
                if (null != NewBullet)
                {
                    NewBullet.transform.position = ShotPoint.transform.position;
                    // 날아가는 탄은 y축이 항상 0 이어야 한다.
                    NewBullet.transform.position = new Vector3( NewBullet.transform.position.x , 0 , NewBullet.transform.position.z );
                    // Volley n turns the bullet by StartAngle + n * bulletGap about the y axis,
                    // relative to the rotation it had when spawned.
                    NewBullet.transform.Rotate(new Vector3(0f, 1f, 0f) * (StartAngle + (bulletDir * bulletGap)));

                    MissileBullet missileBullet = NewBullet.GetComponent<MissileBullet>();
    				if (null != missileBullet)
    				{
    					missileBullet.forwardVec = NewBullet.transform.forward;
    					missileBullet.speed = data.BulletSpeed;
    				}
    				DamageInfo dInfo = NewBullet.GetComponent<DamageInfo>();
    				if( null != dInfo ) {
    					dInfo.Damage = data.Damage;
    				}
                }
            }
        }

        ++bulletDir;
        if (bulletDir >= data.BulletCount)
        {
            GameObject.Destroy(this.gameObject);
        }
    }

    void Update()
    {
        bulletTimer += Time.smoothDeltaTime;
        if (bulletTimer >= bulletTimeGap)
        {
            FireBullet();
            // Reset to zero instead of subtracting the step, so leftover time is dropped and an
            // interval can run slightly long.
            bulletTimer = 0;
        }
    }
}
