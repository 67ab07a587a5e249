/*
 * Fires fans of boss bullets from a range of shot points on the parent, all in one go. Init
 * supplies the skill data and parent before Start; Start fires, and the object destroys itself
 * right after.
 */
using UnityEngine;
using QDataAccess;

public class BossSectionShotSkill : MonoBehaviour
{
	public GameObject bulletObj;

	private QDataBossSkill bossSkillData;
	private GameObject parentObj;
	
    public void Init(int SkillID , GameObject ParetnObj)
    {
	    bossSkillData = GaldeVioDataMgr.Get.FindBossSkillData(SkillID);
	    parentObj = ParetnObj;
    }
	
    void Start()
    {
	    if (bossSkillData == null)
	    {
		    Destroy(gameObject);
		    return;
	    }
		
		FireBullet();
    }
	
    void FireBullet ()
    {
		// Shot points ShotPoint through ShotPoint + PointCount - 1 each fire BulletCount bullets;
		// a missing child falls back to this object's position.
		for (int i = bossSkillData.ShotPoint; i < (bossSkillData.ShotPoint + bossSkillData.PointCount); ++i)
		{
			string shotTxt = "ShotPos" + i;
			GameObject shotPos = Global.Util.GetChild(parentObj, shotTxt);
			for(int j = 0; j < bossSkillData.BulletCount; ++j)
			{
				GameObject bulletClone = Global.PrefabMgr.EnemySpawn(bulletObj.transform);
				
				DamageInfo bulletInfo = bulletClone.GetComponent<DamageInfo>();
				if (null != bulletInfo)
				{
					bulletInfo.Damage = bossSkillData.Damage;
				}
				
				if (null != shotPos)
				{
					bulletClone.transform.position = shotPos.transform.position;
				}
				else
				{
					bulletClone.transform.position = this.transform.position;
				}
				bulletClone.transform.position = new Vector3(bulletClone.transform.position.x , 0 , bulletClone.transform.position.z);
                
                // Bullets fan out 10 degrees apart, mirrored for every point after the first. For
                // example, ShotPoint 0, PointCount 2 and BulletCount 3 give 0, 10 and 20 degrees
                // at ShotPos0 and 0, -10 and -20 at ShotPos1. The bullets travel along their
                // backward direction.
                int epsAngle = j * 10;
				if(i != bossSkillData.ShotPoint)
				{
					epsAngle = -epsAngle;
				}
				
				bulletClone.transform.Rotate(new Vector3(0, 1, 0) * epsAngle);
				
				MissileBullet missile = bulletClone.GetComponent<MissileBullet>();
				if (null != missile)
				{
					missile.forwardVec = -bulletClone.transform.forward;
					missile.speed = bossSkillData.BulletSpeed;
				}
			}
		}
		Destroy(gameObject);
    }

    void Update()
    {
	 
    }
}
