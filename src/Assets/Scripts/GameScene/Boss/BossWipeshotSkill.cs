/*
 * Fires two mirrored fans of bullets from every shot point of the boss, then destroys itself.
 * Start, which needs skill data from Init, sets up the first fan's angles and fires; FireBullet
 * flips the angles and schedules itself once more.
 */
using UnityEngine;

public class BossWipeshotSkill : MonoBehaviour
{
	public GameObject	m_SpreadBullet;
	
	public GameObject	m_LaserReady;
	public GameObject	m_LaserFire;

	GameObject			m_ParentBoss;

	QDataBossSkill		m_QData_BossSkill;
	
	float				m_CenterAngle;
	
	float				m_AngleTmp;
	
	int					m_nCnt;
	
	void Start ()
	{
		if(m_QData_BossSkill == null)
		{
			Destroy(gameObject);
			return;
		}

		m_nCnt = 0;
			
		m_CenterAngle = m_QData_BossSkill.StartAngle;
		
		// Step between bullets: StartAngle -30, EndAngle 30 and 6 bullets give a step of 10 and
		// angles -30 to 20, so EndAngle itself is not reached; BulletCount must be non-zero.
		m_AngleTmp = (m_QData_BossSkill.EndAngle - m_QData_BossSkill.StartAngle) / m_QData_BossSkill.BulletCount;
		
		FireBullet();
	}
	
	public void Init(int SkillID, GameObject parentObj)
	{
		m_QData_BossSkill = GaldeVioDataMgr.Get.FindBossSkillData(SkillID);
		
		m_ParentBoss = parentObj;
	}
	
	void FireBullet()
	{
		for(int l_State = m_QData_BossSkill.ShotPoint; l_State < m_QData_BossSkill.ShotPoint + m_QData_BossSkill.PointCount; ++l_State)
		{
			string SearchStr = "ShotPos" + l_State.ToString();
			GameObject ParentObj = Global.Util.GetChild( m_ParentBoss, SearchStr );
			
			GameObject Laser;
			// The first pass shows the laser-ready effect at each point, the second the laser-fire
			// effect.
			if( m_nCnt == 0)
			{
				Laser = (GameObject)Global.PrefabMgr.ParticleSpawn( m_LaserReady.transform );
			}
			else
			{
				Laser = (GameObject)Global.PrefabMgr.ParticleSpawn( m_LaserFire.transform );
			}
			if( null != Laser )
			{
				Laser.transform.position = ParentObj.transform.position;
			}

			for( int l_Cnt = 0; l_Cnt < m_QData_BossSkill.BulletCount; ++l_Cnt)
			{
				GameObject bullet = (GameObject)Global.PrefabMgr.EnemySpawn( m_SpreadBullet.transform);
				
				if( null != bullet )
				{
					bullet.transform.position = ParentObj.transform.position;
					bullet.transform.position = new Vector3(bullet.transform.position.x, 0, bullet.transform.position.z);
					bullet.transform.Rotate(new Vector3(0,1,0) * (m_CenterAngle + m_AngleTmp * l_Cnt));
					
					MissileBullet bulletScript = (MissileBullet)bullet.GetComponent<MissileBullet>();
					if( null != bulletScript )
					{
						bulletScript.speed = m_QData_BossSkill.BulletSpeed;
						bulletScript.forwardVec = -bullet.transform.forward;
					}
					
					DamageInfo damageInfo = (DamageInfo)bullet.GetComponent<DamageInfo>();
					if(null != damageInfo)
					{
						damageInfo.Damage = m_QData_BossSkill.Damage;
					}
				}
			}		
		}
	
		// Negating both mirrors the second fan, giving 30 down to -20 for the example above.
		m_CenterAngle *= -1f;
		m_AngleTmp *= -1f;

		m_nCnt += 1;
		if( 2 <= m_nCnt)
		{
			Destroy(gameObject);
		}
		else
		{
			// UseDelay is halved and divided by 100, so a UseDelay of 100 waits 0.5 s before the
			// second fan.
			Invoke("FireBullet",  m_QData_BossSkill.UseDelay / 2.0f / 100.0f );
		}		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
