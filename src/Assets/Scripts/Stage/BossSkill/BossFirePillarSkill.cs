/*
 * Summons one fire pillar that sweeps along the negative z axis, in a column taken from a spawner.
 * Init must run first to load the skill data and attach this object to the boss. Start destroys
 * the object if either of these is missing; otherwise it picks a random spawn point and calls
 * Fire_Pillar. Fire_Pillar spawns the pillar at z 795 and turns on movement, and Update then moves
 * it each frame. Once the pillar passes z -100, it slows down and end_pillar is scheduled three
 * seconds later, and OnDestroy hands the pillar back through EnemyDespawn.
 */
using UnityEngine;

// 화염 기둥 소환 스킬
public class BossFirePillarSkill : MonoBehaviour {
    public GameObject Prefab;
    private QDataBossSkill data = null;
    private GameObject ParentObj;
    private GameObject Pillar;
    private Vector3 StartPos;
    private Vector3 EndPos;
    /// <summary>
    /// Speed is in units per second along -z: it starts at NormalSpeed and switches to MoveSpeed
    /// once the pillar reaches EndPos.
    /// </summary>
    private float Speed = NormalSpeed;
    private const float NormalSpeed = 400f;
    private const float MoveSpeed = 250f;
    private CapsuleCollider col;
    /// <summary>
    /// Set only when a pillar was actually spawned, so Update does nothing if spawning failed.
    /// </summary>
    private bool MoveCol = false;
    
    public void Init( int SkillID, GameObject parentObj )
    {
        data = GaldeVioDataMgr.Get.FindBossSkillData( SkillID ); // 스킬 정보 얻기
        ParentObj = parentObj;
        transform.position = ParentObj.transform.position;
        transform.parent = ParentObj.transform;
    }
    
    void Start(){
        if( data == null
            || null == ParentObj )
        {
            GameObject.Destroy( this.gameObject );
            return;
        }
        // 각각 시작위치가 다른 LaserSpawner에서 위치정보 찾기
        GameObject Spawner = GameObject.Find("LaserSpawner");
        // If no object named LaserSpawner exists, no pillar is spawned and this method does not
        // destroy the object.
        if( Spawner ) {
            // Random.Range with int arguments excludes the upper bound, so Num is 1 to 5, naming
            // Spawn1 through Spawn5.
            int Num = Random.Range( 1 , 6 );
            // 스포너의 특정 위치가져오기
            GameObject SpawnPos = Global.Util.GetChild( Spawner , "Spawn" + Num.ToString() );
            // Falls back to the boss's own x when the chosen spawn child is missing.
            float PosX = ParentObj.transform.position.x;
            if( null != SpawnPos ) {
                PosX = SpawnPos.transform.position.x;
            }
            Fire_Pillar( PosX );
        }
    }

    // 화염 기둥 소환
    void Fire_Pillar( float x_pos )
    {
        // Only x varies: the pillar travels 895 units from z 795 to z -100, which takes about 2.2
        // seconds at NormalSpeed 400.
        StartPos = new Vector3( x_pos , 0 , 795 );
        EndPos = new Vector3( x_pos , 0 , -100 );

        Pillar = Global.PrefabMgr.EnemySpawn( Prefab.transform );
        if( null != Pillar ) {
            Pillar.transform.position = StartPos;
	        col = Pillar.GetComponent<CapsuleCollider>();
            MoveCol = true;
            DamageInfo dInfo = Pillar.GetComponent<DamageInfo>();
            if( null != dInfo ) {
                dInfo.Damage = data.Damage;
            }
        }
        GameObject sound = QSoundMgr.instance.Play("Sound/Sound/FireWall_Obj",false);
    }
    void end_pillar() {
        // 기둥 제거
        GameObject.Destroy( this.gameObject );
    }
    void OnDestroy() {        
        // Runs however this object ends, including the early exit in Start.
        Global.PrefabMgr.EnemyDespawn( Pillar );
    }
    void Update () {
        if( MoveCol ) {
            if( Pillar ) {
                Vector3 Pos = Pillar.transform.position;
                Vector3 dir = new Vector3( 0 , 0 , -1 );
                // Uses Time.smoothDeltaTime, the smoothed frame time, so a single long frame does
                // not make the pillar jump far.
                Pos = Pos + ( dir * Speed * Time.smoothDeltaTime );
                Pillar.transform.position = Pos;
                if( Pos.z <= EndPos.z ) {
                    //스피드 낮춤
                    Speed = MoveSpeed;                  
                    Invoke("end_pillar", 3f);
                }
            }
        }
	}
}
