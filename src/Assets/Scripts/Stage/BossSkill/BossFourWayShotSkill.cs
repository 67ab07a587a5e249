/*
 * Fires one volley of straight bullets from a range of the boss's numbered shot points, then
 * removes itself. Init loads the data and parents this object to the boss. Start destroys the
 * object if the data or the boss is missing, or if an active object named
 * BossMovementHandler(Clone) exists. Otherwise it schedules ShotBullet after UseDelay/100 seconds.
 * ShotBullet spawns one bullet per shot point it finds, aimed along that point's rotation, and
 * schedules EndSkill to destroy the object after SkillTime/100 seconds.
 */
using UnityEngine;

// 보스 4향 탄환 스킬
public class BossFourWayShotSkill : MonoBehaviour {
    public GameObject Bullet;
    private QDataBossSkill data = null;
    private GameObject ParentObj;

    public void Init( int SkillID, GameObject parentObj )
    {
        data = GaldeVioDataMgr.Get.FindBossSkillData( SkillID ); // 스킬 정보 얻기
        ParentObj = parentObj;
        transform.position = ParentObj.transform.position;
        transform.parent = ParentObj.transform;
    }

    void Start()
    {
        if( data == null
            || null == ParentObj )
        {
            GameObject.Destroy( this.gameObject );
            return;
        }
        // 내려가는 타입 불가!! ( tag : BossDownType , name : BossMovementHandler(Clone) ) 
        if( null == GameObject.Find( "BossMovementHandler(Clone)" ) ) {
            Invoke("ShotBullet", data.UseDelay/100f );
        }
        // 불가능해서 바로 어퍼지게 하기
        else {
            GameObject.Destroy( this.gameObject );
        }
    }
    
    void ShotBullet() {        
        GameObject sound = QSoundMgr.instance.Play("Sound/Sound/FlameShot_Obj",false);

        // Covers PointCount points starting at ShotPoint; for example, ShotPoint 1 and PointCount
        // 4 visit ShotPos1 to ShotPos4, and missing children are skipped.
        for( int Point = data.ShotPoint; Point < data.ShotPoint + data.PointCount; ++Point )
        {
            string shotPointName = "ShotPos" + Point.ToString();
            GameObject ShotPoint = Global.Util.GetChild(ParentObj, shotPointName);
            if (null != ShotPoint)
            {
                GameObject NewBullet = Global.PrefabMgr.EnemySpawn(Bullet.transform);
                if (null != NewBullet)
                {
                    NewBullet.transform.position = ShotPoint.transform.position;
                    // 날아가는 탄은 y축이 항상 0 이어야 한다.
                    NewBullet.transform.position = new Vector3( NewBullet.transform.position.x , 0 , NewBullet.transform.position.z );
                    NewBullet.transform.rotation = ShotPoint.transform.rotation;

                    MissileBullet missileBullet = NewBullet.GetComponent<MissileBullet>();
                    if (null != missileBullet)
                    {
                        // The flight direction is read after the rotation is set, so it matches
                        // the shot point's facing.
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
        // The bullets are separate spawned objects; nothing in this class despawns them when it is
        // destroyed.
        Invoke("EndSkill" , data.SkillTime/100f );
    }
	
	void Update () {
	
	}

    void EndSkill() {
        GameObject.Destroy( this.gameObject );
    }

    void OnDestroy()
    {
    }
}
