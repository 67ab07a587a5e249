/*
 * Runs a dash-and-spray boss skill. The boss tweens 100 units back in z, then dashes to z = 0.
 * Bullets are then fired one at a time, sweeping an angle range while a child named "Gatling"
 * spins. The boss then tweens back to its appear z and the skill removes itself. Start picks the
 * sweep direction and timing. Invoke chains DashReady, DashAttack and FireReady. Update drives
 * firing and spinning once FireReady sets the flags, and the final bullet triggers DashReturn.
 */
using UnityEngine;
using System.Collections;

public class BossRearMultipleShotSkill : MonoBehaviour {
	public GameObject prefabBullet01;	
	private GameObject parentObj;
	private GameObject gatling;
	private QDataBossSkill tData;
	
	enum GATLING_DIR
	{
		RIGHT,	// counter clockwise
		LEFT	// clockwise
	};
	
	private GATLING_DIR rotDir = GATLING_DIR.RIGHT;
	
	private int fireCount;
	private float gapAngle;
	private float timePerFire;
	private float fireTimer;
	private float rotDegree;
	private bool startRotation;
	private bool startFire;
	
	
	// Use this for initialization
	public void Init(int SkillID, GameObject ParentObj)
	{
		tData = GaldeVioDataMgr.Get.FindBossSkillData(SkillID);

		this.parentObj = ParentObj;
	}
	
	// Use this for initialization
	void Start ()
	{
		if(null == tData)
		{
			Destroy(gameObject);
			return ;
		}
		else
		{
			startRotation = false;
		}
		
		gatling = Global.Util.GetChild(parentObj,"Gatling");
		
		startFire = false;
		
		// The step between shots is (EndAngle - StartAngle) / BulletCount. With -60 and 60 over 12
		// bullets the step is 10. A RIGHT sweep negates both the step and the starting angle,
		// giving 60, 50, … down to -50.
		gapAngle = (tData.EndAngle - tData.StartAngle) / (float)tData.BulletCount;
		
		// The value is an even or odd number from 0 to 99, giving about a 50/50 pick between RIGHT
		// and LEFT.
		rotDir = (GATLING_DIR)(Random.Range(0, 100) % 2);
		
		if(rotDir == GATLING_DIR.RIGHT)
		{
			gapAngle = -gapAngle;
		}

		// Seconds between bullets: SkillTime 600 with 12 bullets gives 0.5 s.
		timePerFire = tData.SkillTime / 100f / (float)tData.BulletCount;
		
		fireTimer = 0f;
		
		rotDegree = 0f;
		
		DashReady();
	} 
	
	void DashReady()
	{
		Vector3 vecReady = parentObj.transform.position;
		vecReady += new Vector3(0,0,100);
		
		Hashtable hParam = new Hashtable();    
	    hParam["time"] = 0.5f;
	    hParam["position"] = vecReady;
    	hParam["delay"] = 0f;
    	hParam["easeType"] = "easeInOutQuad";
	    iTween.MoveTo(parentObj, hParam);
		Invoke("DashAttack",0.5f);
	}
	
	void DashAttack()
	{
		Vector3 vecForward = parentObj.transform.position;
		vecForward = new Vector3(vecForward.x, vecForward.y, 0);
		// The dash lasts SkillTime / 100 seconds. Firing is enabled only when it ends.
		float speed = tData.SkillTime / 100f;
		Hashtable hParam = new Hashtable();    
	    hParam["time"] = speed;
	    hParam["position"] = vecForward;
    	hParam["delay"] = 0f;
    	hParam["easeType"] = "easeInOutQuad";
	    iTween.MoveTo(parentObj, hParam);
		Invoke("FireReady", speed);
		
	}
	
	void FireReady()
	{
		startFire = true;
		startRotation = true;
	}
	void FireBullet()
	{
		float tempAngle = tData.StartAngle;
		
		if(rotDir == GATLING_DIR.RIGHT)
		{
			tempAngle = -tData.StartAngle;
		}
		
		string strShotPos = "ShotPos" + tData.ShotPoint.ToString();
		GameObject shotObj = Global.Util.GetChild(parentObj, strShotPos);
		if(null != shotObj)
		{
			GameObject subBullet = Global.PrefabMgr.EnemySpawn(prefabBullet01.transform);
			if(null != subBullet)
			{
				subBullet.transform.position = shotObj.transform.position;
				subBullet.transform.position = new Vector3(subBullet.transform.position.x, 0, subBullet.transform.position.z);
				subBullet.transform.Rotate (new Vector3(0,1,0) * (tempAngle + fireCount * gapAngle) );
				MissileBullet _mib = subBullet.GetComponent<MissileBullet>();
				if(null != _mib)
				{
					_mib.forwardVec = -subBullet.transform.forward;
					_mib.speed = tData.BulletSpeed;
				}
				DamageInfo _damageInfo = subBullet.GetComponent<DamageInfo>();
				if(null != _damageInfo)
				{
					_damageInfo.Damage = tData.Damage;
				}
			}
		}
		
		fireCount ++;
		
		if(fireCount >= tData.BulletCount)
		{		
			startFire = false;
			startRotation = false;
			
			DashReturn();
		}
	}
	
	void DashReturn()
	{
		BossAttackBehavior bat = parentObj.GetComponent<BossAttackBehavior>();
		
		if(null != bat)
		{
			// Only when the boss has a BossAttackBehavior is the return scheduled. It takes three
			// times the dash duration, and EndSkill is called after it.
			Vector3 vecBack = parentObj.transform.position;
			vecBack = new Vector3(vecBack.x, vecBack.y, bat.m_AppearTranform.position.z);
			float speed = tData.SkillTime / 100f;
			Hashtable hParam = new Hashtable();    
		    hParam["time"] = 3.0f * speed;
		    hParam["position"] = vecBack;
	    	hParam["delay"] = 0f;
	    	hParam["easeType"] = "easeInOutQuad";
		    iTween.MoveTo(parentObj, hParam);
			Invoke("EndSkill", 3.0f * speed);
		}
		
	}
	void EndSkill()
	{
		Destroy(gameObject);
	}
	// Update is called once per frame
	void Update ()
	{
		if(startFire)
		{
			fireTimer += Time.smoothDeltaTime;
			
			if(fireTimer >= timePerFire)
			{
				FireBullet();
				// The timer resets to 0 rather than carrying over, so a frame's overshoot is
				// dropped and real spacing is slightly above timePerFire.
				fireTimer = 0;
			}
		}
		
		if(startRotation)
		{
			rotDegree += Time.smoothDeltaTime;
		
			// The rotation is rebuilt from identity each frame, so the spin angle is 360 degrees
			// times the seconds elapsed. That is one turn per second.
			gatling.transform.rotation = Quaternion.identity;
			
			gatling.transform.Rotate(new Vector3(0, 0, 360f * rotDegree));
		}
	}
}
