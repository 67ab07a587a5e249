/*
 * Launches guided missiles from a range of the boss's shot points in one burst and then destroys
 * itself. Init must run before Start to load the data and attach the spawner to the boss. Start
 * gives each shot point it finds SummonCount missiles, each with a random angle between StartAngle
 * and EndAngle. Shot spawns each missile, turns it by that angle, and passes the angle, direction,
 * speed, damage and HP to its components.
 */
using UnityEngine;

public class BossGuidMissileSpawner : MonoBehaviour
{
    public GameObject Missile;
    private QDataBossSkill data = null;
    private GameObject ParentObj;
    void Start()
    {
        if( data == null )
        {
            GameObject.Destroy( this.gameObject );
            return;
        }
        else
        {
            for(int i = data.ShotPoint; i < data.PointCount + data.ShotPoint ; ++i)
            {
                string shotPointName = "ShotPos" + i.ToString();
                GameObject ShotPoint = Global.Util.GetChild( ParentObj , shotPointName );
                if( null != ShotPoint ) {
                    for (int j = 0; j < data.SummonCount; ++j)
                    {
                        // Float Random.Range includes both ends, so the angle lies in [StartAngle,
                        // EndAngle].
                        float angle = Random.Range(data.StartAngle, data.EndAngle);
                        Shot(angle,ShotPoint.transform.position);
                    }
                }
            }
        }
        // Reached after the loops as well, so the spawner lives for only one Start call while the
        // missiles carry on as separate objects.
        GameObject.Destroy(this.gameObject);
    }

    // 스폰위치 초기화
    public void Init( int SkillID, GameObject parentObj )
    {
        data = GaldeVioDataMgr.Get.FindBossSkillData( SkillID ); // 스킬 정보 얻기
        ParentObj = parentObj;
        transform.position = ParentObj.transform.position;
        transform.parent = ParentObj.transform;
    }

    // 가이드 미사일 발사
    void Shot(float angle, Vector3 Pos)
    {
        GameObject NewMissile = Global.PrefabMgr.EnemySpawn( Missile.transform );
        NewMissile.transform.position = Pos;
        BossGuidedBullet missile = NewMissile.GetComponent<BossGuidedBullet>();

        // Rotating before reading transform.forward makes forwardVec point along the chosen angle.
        NewMissile.transform.Rotate(new Vector3(0f, 1f, 0f) * angle);

        if( missile )
        {
            missile.targetAngle = angle;
            missile.forwardVec = NewMissile.transform.forward;
            missile.mSpeed = data.BulletSpeed;
        }
        DamageInfo dInfo = NewMissile.GetComponent<DamageInfo>();
        if( dInfo ) {
            dInfo.Damage = data.Damage;
            dInfo.MaxHP = data.HP;
            dInfo.MaxHP = data.HP;
        }
    }
    
    void Update()
    {
    }
}
