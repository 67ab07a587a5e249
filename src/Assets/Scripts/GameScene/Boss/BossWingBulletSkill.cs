/*
 * Fires a single volley of player-aimed bullets from one half of the boss part's shot points, then
 * destroys itself. Init must run before Start, since Start removes the object when no skill data
 * was found; isRight, read from BossPartBehavior and false without it, selects the half.
 */
using UnityEngine;

public class BossWingBulletSkill : MonoBehaviour
{
	public GameObject	m_BossMissileBullet;
	
	GameObject			m_ParentBoss;
	QDataBossSkill		m_QData_BossSkill;
	
	bool				isRight;

	void Start ()
	{
		if(m_QData_BossSkill == null)
		{
			Destroy(gameObject);
			return;
		}
		
		ShotBullet();
	}
	
	public void Init(int SkillID, GameObject parentObj)
	{
		m_QData_BossSkill = GaldeVioDataMgr.Get.FindBossSkillData(SkillID);
		
		m_ParentBoss = parentObj;
		
		BossPartBehavior script = m_ParentBoss.GetComponent<BossPartBehavior>();
		if( null != script)
		{
			isRight = script.mRightSide;
		}
	}
	
	void ShotBullet()
	{
		// With PointCount 4 and ShotPoint 1 the right side fires from ShotPos1 and ShotPos2, the
		// left from ShotPos3 and ShotPos4; an odd PointCount leaves the last point unused.
		int ComputeCount = m_QData_BossSkill.PointCount / 2;
		int ShotPoint = m_QData_BossSkill.ShotPoint;
		
		if ( !isRight )
		{
			ShotPoint = ShotPoint + ComputeCount;
		}
		
		for( int l_State = ShotPoint; l_State < ShotPoint + ComputeCount; ++l_State)
		{
			string SearchStr = "ShotPos" + l_State.ToString();
			GameObject ParentObj = Global.Util.GetChild( m_ParentBoss, SearchStr );
			
			for( int l_Cnt = 0; l_Cnt < m_QData_BossSkill.BulletCount; ++l_Cnt)
			{
				GameObject player = GameObject.FindGameObjectWithTag("Player");
				GameObject bullet = (GameObject)Global.PrefabMgr.EnemySpawn( m_BossMissileBullet.transform);
				
				if( null != bullet )
				{
					bullet.transform.position = ParentObj.transform.position;
					// Bullets are flattened onto y 0 before aiming.
					bullet.transform.position = new Vector3(bullet.transform.position.x, 0, bullet.transform.position.z);
								
					if( null != player )
					{
						float forwardAngle = Global.Util.ConstAngle(bullet.transform.position, player.transform.position);
						bullet.transform.Rotate(new Vector3(0,1,0) * forwardAngle);
						
						MissileBullet bulletScript = (MissileBullet)bullet.GetComponent<MissileBullet>();
						if( null != bulletScript )
						{
							// Speed is randomised within 100 below BulletSpeed; direction is the
							// negated forward after rotating toward the player.
							bulletScript.speed = Random.Range(m_QData_BossSkill.BulletSpeed-100, m_QData_BossSkill.BulletSpeed);
							bulletScript.forwardVec = -bullet.transform.forward;
						}
						
						DamageInfo damageInfo = (DamageInfo)bullet.GetComponent<DamageInfo>();
						if(null != damageInfo)
						{
							damageInfo.Damage = m_QData_BossSkill.Damage;
						}
					}
					else
					{
						// Without a player to aim at, the bullet is removed at once.
						Destroy(bullet);
					}
				}
			}
		}
		
		Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
