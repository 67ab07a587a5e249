/*
 * Drifts toward -z until its fuse time runs out or it passes z -80, then destroys itself.
 * OnDestroy turns every destruction into an explosion of three bullets plus an effect.
 */
using UnityEngine;

public class SpreadMineBullet : BulletBase
{
	public GameObject		m_BulletObj;
	
	public GameObject		m_Explosion;
	
	public float			m_fSpeed				= 10;
	public float			m_fExplosionDelayTime	= 1;	
	float					m_fCalcTime;
	
	protected override void Start ()
	{
		m_fCalcTime = 0;
		// Direction is forced to -z here, replacing any value set before Start.
		forwardVec = new Vector3(0, 0, -1);
	}
	
	protected override void Update ()
	{
		Vector3 pos = transform.position;

		pos += forwardVec * m_fSpeed * Time.smoothDeltaTime;

		this.gameObject.transform.position = pos;
		
		m_fCalcTime +=  Time.smoothDeltaTime;
		
		if( m_fCalcTime >= m_fExplosionDelayTime || pos.z < -80f )
		{
			Destroy(gameObject);
		}
	}
	
	void Explosion()
	{
		// 폭발!!!!!!!
		
		float MainAngle = Random.Range(-360, 360);

		float DirectionAngle = 120;
		
		DamageInfo tmpDamage = (DamageInfo)gameObject.GetComponent<DamageInfo>();
		
		// Without a DamageInfo on the mine nothing is spawned, since the child bullets copy its
		// damage.
		if( null != tmpDamage )
		{
			for(int l_Cnt = 0; l_Cnt < 3; l_Cnt++)
			{
				GameObject bullet = (GameObject)Global.PrefabMgr.EnemySpawn( m_BulletObj.transform );
			
				if( null != bullet )
				{
					bullet.transform.position = gameObject.transform.position;
					bullet.transform.Rotate(new Vector3(0,1,0) * (MainAngle + (l_Cnt*DirectionAngle)) );	
					
					MissileBullet MissileBullet = (MissileBullet)bullet.GetComponent<MissileBullet>();
					if( null != MissileBullet )
					{
						MissileBullet.forwardVec = bullet.transform.forward;
						// Child bullets fly at twice the mine's speed along their rotated forward.
						MissileBullet.speed = m_fSpeed*2;
					}
					
					DamageInfo tmpInfo = (DamageInfo)bullet.GetComponent<DamageInfo>();
					if(null != tmpInfo)
					{
						tmpInfo.Damage = tmpDamage.Damage;
					}
				}
			}
			
			GameObject particle2 = (GameObject)Global.PrefabMgr.Spawn(m_Explosion.transform);
			if(null != particle2)
			{
				particle2.transform.position = gameObject.transform.position;
			}
		}
	}
	
	void OnDestroy()
	{
		Explosion();
	}
}
