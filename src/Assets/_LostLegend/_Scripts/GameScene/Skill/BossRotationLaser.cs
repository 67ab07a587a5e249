/*
 * Aims a boss turret part at the player and fires lasers from half of its shot points. Init, which
 * must run before Start, loads the skill data, reads which side the part is on, and parents this
 * object to the part. Start then tweens the part toward the player over the use delay and
 * schedules FireLaser. The object removes itself one second after firing.
 */
using UnityEngine;
using QDataAccess;

public class BossRotationLaser : MonoBehaviour
{
	public GameObject laserObj;
	
	private QDataBossSkill bossSkillData;
	private GameObject turrentObj;
	private GameObject laserEffect;
	private float UseDelay;
	private float attackAngle;
	private bool IsRight;

    void Start()
    {
	    RotiontToPlayer();
    }
	
	public void Init(int SkillID , GameObject turrentObj)
	{
		bossSkillData = GaldeVioDataMgr.Get.FindBossSkillData(SkillID);
		if (bossSkillData == null)
		{
			return;
		}
		
		BossPartBehavior bossPartBehavior = turrentObj.GetComponent<BossPartBehavior>();
		if( null != bossPartBehavior )
		{
			IsRight = bossPartBehavior.mRightSide;
		}
		
		this.turrentObj = turrentObj;
		
		// UseDelay is stored in hundredths of a second: 150 becomes 1.5 seconds, used both as the
		// turn time and as the firing delay.
		UseDelay = bossSkillData.UseDelay * 0.01f;

		this.transform.position = new Vector3(this.turrentObj.transform.position.x , 0 , this.turrentObj.transform.position.z);
		this.transform.parent = this.turrentObj.transform;
	}

    void Update()
    {

    }

    void RotiontToPlayer()
    {
        GameObject playerObj = GameObject.FindGameObjectWithTag("Player");
        if (null != playerObj)
        {
	        attackAngle = Global.Util.ConstAngle(this.gameObject.transform.position , playerObj.transform.position);

			iTween.RotateTo(turrentObj , new Vector3(-90 , 0 , attackAngle) , UseDelay);
			
	        Invoke("FireLaser", UseDelay);
        }
        else
        {
	        // Without a player, nothing is fired and the object is removed at once.
	        DestroySelf();
        }
    }

    void FireLaser()
    {
	    // Integer division splits the shot points between the sides: with PointCount 4 and
	    // ShotPoint 1, a right-side part uses ShotPos1 and ShotPos2, and the other side uses
	    // ShotPos3 and ShotPos4.
	    int pointCount = bossSkillData.PointCount / 2;
	    int shotNum = bossSkillData.ShotPoint;
	    
	    if( !IsRight )
	    {
		    shotNum += pointCount;
	    }
	    
        for (int i = shotNum ; i < (shotNum + pointCount); ++i)
        {
	        string shotTxt = "ShotPos" + i;
	        GameObject shotPos = Global.Util.GetChild(turrentObj, shotTxt);

	        laserEffect = Global.PrefabMgr.EnemySpawn(laserObj.transform);
	        
	        if (null != shotPos)
	        {
	        	laserEffect.transform.position = new Vector3(shotPos.transform.position.x , 0 , shotPos.transform.position.z);
	        }
	        else
	        {
	        	laserEffect.transform.position = this.transform.position;
	        }
	        
	        // Lasers lie on the y = 0 plane and are turned about Y by 180 plus the aim angle; the
	        // laserEffect field keeps only the last one spawned.
	        laserEffect.transform.Rotate(new Vector3(0, 1, 0) * (180 + attackAngle));	
	        
	        DamageInfo laserInfo = laserEffect.GetComponent<DamageInfo>();
	        if (null != laserInfo)
	        {
	        	laserInfo.Damage = bossSkillData.Damage;
	        }
	
	        MissileBullet missile = laserEffect.GetComponent<MissileBullet>();
	        if(null != missile)
	        {
	        	missile.speed = bossSkillData.BulletSpeed;
				missile.forwardVec = laserEffect.transform.forward;
	        }        	     
        }
		
		Invoke("DestroySelf" , 1.0f);
    }
	
	void DestroySelf()
	{
		Destroy(gameObject);
	}

    void OnDestroy()
    {
		// Cancels a pending FireLaser or DestroySelf if the object goes away early.
		CancelInvoke();
    }
}
