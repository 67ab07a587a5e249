/*
 * Summons a temporary turret that slides 350 units toward negative z over one second, then
 * replaces it with a ring of boss bullets. SetSkill must supply the skill data before Start, which
 * otherwise destroys this object. Start spawns and tweens the turret, an Invoke fires the ring
 * when the tween ends, and the skill object destroys itself after firing.
 */
using UnityEngine;
using System.Collections;
using QDataAccess;

public class BossRotTurretSkill : MonoBehaviour
{
	
	public GameObject turrectObj;
	public GameObject bulletObj;

	private GameObject trurrectEffect;

	private QDataBossSkill bossSkillData;

	void Start()
	{
		if( bossSkillData == null )
		{
			Destroy(gameObject);
			return;
		}
		SummonRoationTurret();
   	}
	
	public void SetSkill(int SkillID)
	{
		bossSkillData = GaldeVioDataMgr.Get.FindBossSkillData(SkillID);
	}
	
	void SummonRoationTurret()
	{
		trurrectEffect = Global.PrefabMgr.EnemySpawn(turrectObj.transform);
		// The turret is spawned inactive and is switched back on by this object's next Update.
		trurrectEffect.SetActiveRecursively(false);
        trurrectEffect.transform.position = new Vector3(this.transform.position.x , 0 , this.transform.position.z);
		Vector3 goalPos = trurrectEffect.transform.position + new Vector3(0 , 0 , -350);
		
		float time = 1;
		
		Hashtable args = new Hashtable ();
		args ["time"] = time;
		args ["position"] = goalPos;
		args ["delay"] = 0.0001f;
		args ["easeType"] = "easeInOutQuad";
		iTween.MoveTo(trurrectEffect, args);

        Invoke("FireBullet", time);
	}
	
    void FireBullet()
    {
		Destroy(trurrectEffect);

        // Before its forward is read, each bullet turns this transform a further 360 / BulletCount
        // degrees; 8 bullets therefore fan out every 45 degrees, the first at 45 degrees from the
        // starting facing.
        float offsetAngle = 360f / bossSkillData.BulletCount;
        Transform parentTr = this.transform;
		
        for (int i = 0; i < bossSkillData.BulletCount; ++i)
        {
	        GameObject bullet = Global.PrefabMgr.EnemySpawn(bulletObj.transform);
		
	        DamageInfo bulletInfo = bullet.GetComponent<DamageInfo>();
	        if (null != bulletInfo)
	        {
	        	bulletInfo.Damage = bossSkillData.Damage;
	        }
	
	        MissileBullet missile = bullet.GetComponent<MissileBullet>();
	        if(null != missile)
	        {
		        // Position, speed and heading are set only when the bullet has a MissileBullet.
		        bullet.transform.position = new Vector3(parentTr.position.x , 0 , parentTr.position.z) + new Vector3(0 , 0 , -350);
		        parentTr.Rotate(new Vector3(0, 1, 0) * offsetAngle);
		        missile.speed = bossSkillData.BulletSpeed;
		        missile.forwardVec = parentTr.forward;
	        }
        }
		Destroy(this.gameObject);
    }

    void Update()
    {
	    if (trurrectEffect != null)
	    {
		    if (!trurrectEffect.active)
		    {
			    trurrectEffect.SetActiveRecursively(true);
		    }				
	    }		
    }

    void OnDestroy()
    {
	    Destroy(trurrectEffect);
    }
}
