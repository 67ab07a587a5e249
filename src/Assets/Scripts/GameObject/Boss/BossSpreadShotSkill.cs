/*
 * Fires one fan of homing missiles from a run of shot points as soon as it starts, then destroys
 * itself. Init must supply the skill data first; without it, Start destroys the object without
 * firing.
 */
using UnityEngine;

public class BossSpreadShotSkill : MonoBehaviour 
{
	public GameObject m_homingMissile;
	
	private QDataBossSkill mData;
	
	private GameObject mParentObj;
	
	// Use this for initialization
	void Start () 
	{
		if(mData == null )
		{
			Destroy(gameObject);
			return;
		}
		
		FireBullet();
	}

	public void Init( int SkillID, GameObject ParetnObj)
	{
		mData = GaldeVioDataMgr.Get.FindBossSkillData(SkillID);
		mParentObj = ParetnObj;
	}

	void FireBullet()
	{
		Vector3 __moveDir = new Vector3(0,0,-1);
		
		
		// Example: BulletCount 5 gives half 2 and x offsets from -0.4 to 0.4. An even count rounds
		// down: 4 gives half 1 and only 3 missiles per point.
		int __halfCount = ( mData.BulletCount - 1 ) / 2;

		// PointCount consecutive points starting at ShotPos{ShotPoint}.
		for(int i = mData.ShotPoint ; i < mData.ShotPoint+mData.PointCount ; i ++)
		{
			string __shotPointName = "ShotPos"+i.ToString();
			GameObject shotPoint = Global.Util.GetChild(mParentObj, __shotPointName );
			if(null != shotPoint)
			{
				// Moves the shot point object itself down to y = 0.
				shotPoint.transform.position = new Vector3(shotPoint.transform.position.x, 0 ,shotPoint.transform.position.z  );
			}
			for(int j = -__halfCount ; j <= __halfCount ; j ++)
			{
				// Only x changes and z stays -1. Vector3 is a struct, so each missile keeps its
				// own copy.
				__moveDir.x = (float)j* 0.2f;
				
				GameObject __spawnedObject = Global.PrefabMgr.EnemySpawn(m_homingMissile.transform);
				if(null != shotPoint)
				{
					__spawnedObject.transform.position = shotPoint.transform.position;
				}
				else
				{
					__spawnedObject.transform.position = this.transform.position;
				}
				__spawnedObject.transform.position = new Vector3(__spawnedObject.transform.position.x, 0 , __spawnedObject.transform.position.z);
				
				
				MissileBullet __bulletScript = __spawnedObject.GetComponent<MissileBullet>();
				if(null != __bulletScript)
				{
					__bulletScript.forwardVec = __moveDir;
				}
				
				DamageInfo __damageInfo = __spawnedObject.GetComponent<DamageInfo>();
				if(null != __damageInfo)
				{
					__damageInfo.Damage = mData.Damage;
					__damageInfo.CurrentHP = mData.HP;
					__damageInfo.MaxHP = mData.HP;
				}
			}
		}
		Destroy(gameObject);
	}
	
	// Update is called once per frames
	void Update () 
	{
		
	}
}
