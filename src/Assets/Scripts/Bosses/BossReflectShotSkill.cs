/*
 * Fires a single spread of reflecting bullets from consecutive boss shot points, then removes
 * itself in the same frame. Init supplies the data and the boss. Start fires only if the data was
 * found.
 */
using UnityEngine;

public class BossReflectShotSkill : MonoBehaviour {
	public GameObject prefabReflectBullet;	
	private GameObject parentObj;
	private QDataBossSkill tData;
	
	// Use this for initialization
	public void Init(int SkillID, GameObject parentObj)
	{
		tData = GaldeVioDataMgr.Get.FindBossSkillData(SkillID);
		this.parentObj = parentObj;
	}
	// Use this for initialization
	void Start ()
	{
		if(null == tData)
		{
			Destroy(gameObject);
			return ;
		}

		FireBullet();
	}
	
	private void FireBullet()
	{
		float tempAngle = -45.0f;
		
		for(int i = 0 ; i < tData.PointCount ; i ++)
		{
			GameObject subBullet = Global.PrefabMgr.EnemySpawn(prefabReflectBullet.transform);
			
			// Bullet i leaves from "ShotPos" + (ShotPoint + i). It falls back to this object's
			// position if that child is missing.
			string strShotPos = "ShotPos" + (tData.ShotPoint + i).ToString();
			GameObject shotObj = Global.Util.GetChild(parentObj, strShotPos);
			if(null != shotObj)
			{
				subBullet.transform.position = shotObj.transform.position;
			}
			else 
			{
				subBullet.transform.position = gameObject.transform.position;
			}
			subBullet.transform.Rotate (new Vector3(0,1,0), tempAngle);
			
			ReflectBullet _rib = subBullet.GetComponent<ReflectBullet>();
			if(null != _rib)
			{
				_rib.forwardVec = -subBullet.transform.forward;
				_rib.speed = tData.BulletSpeed;
			}
			
			// Yaw alternates -45, 45, -45, … per bullet, and each bullet flies along the reverse
			// of its rotated forward.
			tempAngle = -tempAngle;
			
			DamageInfo _damageInfo = subBullet.GetComponent<DamageInfo>();
			if(null != _damageInfo)
			{
				_damageInfo.Damage = tData.Damage;
			}
		}
		
		Destroy(gameObject);
	}
	// Update is called once per frame
	void Update ()
	{
		
	}
}
