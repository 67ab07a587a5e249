/*
 * Turns a turret toward the player, then 0.1 s later fires one stun bullet along that heading and
 * destroys itself. Start destroys the object if Init never supplied data, and RotationTurret does
 * the same if no Player-tagged object exists.
 */
using UnityEngine;

public class BossStunShotSkill : MonoBehaviour 
{
	public GameObject bullet;

	private QDataBossSkill mData;

	private GameObject mRotObj;

	private float mShotAngle;
	// Use this for initialization
	void Start () 
	{
		if(mData == null)
		{
			Destroy(gameObject);
			return;
		}

		RotationTurret();
	}


	void RotationTurret()
	{
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if(null != player)
		{
			// This angle sets the turret's z rotation (x stays -90) and later the bullet's yaw.
			mShotAngle = Global.Util.ConstAngle(mRotObj.transform.position, player.transform.position);
			
			iTween.RotateTo(mRotObj, new Vector3(-90,0,mShotAngle), 0.1f);
			
			// The delay matches the 0.1 s tween, so the shot follows the finished turn.
			Invoke("ShotBullet", 0.1f);
		}

		else
		{
			Destroy(gameObject);
		}
	}
	
	public void Init( int SkillID, GameObject RotObj)
	{
		mData = GaldeVioDataMgr.Get.FindBossSkillData(SkillID);
		mRotObj = RotObj;
	}

	void ShotBullet()
	{
		GameObject __spawnedObject = Global.PrefabMgr.EnemySpawn(bullet.transform);
		
		string __shotPoint = "ShotPos"+mData.ShotPoint;
		GameObject point = Global.Util.GetChild(mRotObj, __shotPoint);
		if(null != point)
		{
			__spawnedObject.transform.position = point.transform.position;
		}
		else
		{
			__spawnedObject.transform.position = this.gameObject.transform.position ;
		}
		
		
		DamageInfo __damageInfo = __spawnedObject.GetComponent<DamageInfo>();
		if(null != __damageInfo)
		{
			__damageInfo.Damage =  mData.Damage;
		}

		BossBulletStun __bulletStun = __spawnedObject.GetComponent<BossBulletStun>();
		
		if(null != __bulletStun)
		{
			__bulletStun.m_speed = mData.BulletSpeed;
			// Example: AbnormalTime 150 gives a 1.5 s stun.
			__bulletStun.m_stunDuration = mData.AbnormalTime / 100.0f;
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			if(null != player)
			{
				Transform tr = __spawnedObject.transform;
				tr.Rotate(new Vector3(0, 1 , 0)  , mShotAngle);
				// The bullet travels along its negative forward after the yaw by mShotAngle.
				__bulletStun.forwardVec = -tr.forward;
			}
			else
			{
				// If the player is gone by firing time, the bullet is removed.
				Destroy(__spawnedObject);
			}
		}
		
		Destroy(gameObject);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
