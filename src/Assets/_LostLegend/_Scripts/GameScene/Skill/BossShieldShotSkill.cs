/*
 * Spawns a shield particle at this object and, if a player exists, one boss bullet aimed at that
 * player, then destroys itself. Init must provide the skill data and parent before Start.
 */
using UnityEngine;

public class BossShieldShotSkill : MonoBehaviour {
	
	public GameObject shieldObj;
	public GameObject bulletObj;
	private GameObject parentObj;
	
	private QDataBossSkill bossSkillData;
	
	void Start () {
		if(bossSkillData == null)
		{
			Destroy(gameObject);
			return;
		}
		FireBullet();
	}
	
	public void Init(int SkillID , GameObject parentObj)
	{
		bossSkillData = GaldeVioDataMgr.Get.FindBossSkillData(SkillID);
		this.parentObj = parentObj;
	}
	
	void FireBullet()
	{
		GameObject skillEffect = Global.PrefabMgr.ParticleSpawn(shieldObj.transform);
		
		if(null != skillEffect)
		{
			skillEffect.transform.position = this.transform.position;
		}		
		
		 GameObject player = GameObject.FindGameObjectWithTag("Player");
		if(null != player)
		{
			GameObject bossBullet = Global.PrefabMgr.EnemySpawn(bulletObj.transform);
			bossBullet.transform.position = this.transform.position;
			// The rotation is reset before the yaw from ConstAngle is added, and the missile then
			// moves along the bullet's backward direction.
			bossBullet.transform.localRotation = Quaternion.identity;
			float angle = Global.Util.ConstAngle(this.transform.position , player.transform.position);
			bossBullet.transform.Rotate(new Vector3(0 , 1 , 0) , angle);
			
			MissileBullet missile = bossBullet.GetComponent<MissileBullet>();
			if(null != missile)
			{
				missile.speed = bossSkillData.BulletSpeed;
				missile.forwardVec = -bossBullet.transform.forward;
			}
			
			
			// Besides the skill damage, the bullet's MaxHP is set to 999999999.
			DamageInfo bulletInfo = bossBullet.GetComponent<DamageInfo>();
			if (null != bulletInfo)
			{
				bulletInfo.Damage = bossSkillData.Damage;
				bulletInfo.MaxHP = 999999999;
				bulletInfo.MaxHP = 999999999;
			}
			
		}
		
		Destroy(gameObject);
	}

	void Update () {
	
	}
}
