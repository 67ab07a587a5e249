/*
 * Fires one arc of boss bullets from a single shot point on the parent, then destroys itself. Init
 * must set the data and parent before Start, which otherwise destroys the object without firing.
 */
using UnityEngine;
using QDataAccess;

public class BossSemiCircleShotSkill : MonoBehaviour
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
		// The spacing puts the first and last bullets on StartAngle and EndAngle: from -60 to 60
		// with 5 bullets, the step is 30, giving -60, -30, 0, 30 and 60 degrees.
		float angleInterval = (bossSkillData.EndAngle - bossSkillData.StartAngle) / (bossSkillData.BulletCount - 1);
		
		string shotTxt = "ShotPos" + bossSkillData.ShotPoint;
		GameObject shotPos = Global.Util.GetChild(parentObj, shotTxt);

		for(int j = 0; j < bossSkillData.BulletCount; ++j)
		{
			GameObject bulletClone = Global.PrefabMgr.EnemySpawn(bulletObj.transform);
			
			DamageInfo bulletInfo = bulletClone.GetComponent<DamageInfo>();
			if (null != bulletInfo)
			{
				bulletInfo.Damage = bossSkillData.Damage;
			}

			MissileBullet missile = bulletClone.GetComponent<MissileBullet>();
			if(null != missile)
			{				
				// Placement and heading are applied only to bullets that have a MissileBullet; the
				// spawn point is flattened to y = 0.
				if (null != shotPos)
				{
					bulletClone.transform.position = shotPos.transform.position;
				}
				else
				{
					bulletClone.transform.position = this.transform.position;
				}
				bulletClone.transform.position = new Vector3(bulletClone.transform.position.x , 0 , bulletClone.transform.position.z);
				bulletClone.transform.Rotate(new Vector3(0, 1, 0) * (bossSkillData.StartAngle + (angleInterval * j)));
				missile.speed = bossSkillData.BulletSpeed;
				missile.forwardVec = bulletClone.transform.forward;
			}
		}
		Destroy(gameObject);
    }

    void Update()
    {
	 
    }
}
