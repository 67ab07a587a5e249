/*
 * Fires lasers from two shot points on the boss's parts after a one-second warning, then removes
 * itself. Init does all the setup: it loads the data, copies the part list, and picks the pair
 * ShotPos4/ShotPos3 or ShotPos2/ShotPos5 at random. It also registers the skill with a
 * BossHeavyGunnerBehavior on the boss if one is present, then calls ReadyShot. ReadyShot shows a
 * warning at each usable point and schedules LaserShot one second later. LaserShot spawns one
 * laser per point, removes each after UseDelay/100 seconds, and schedules SkillDestroy after
 * SkillTime/100 seconds. Start and Update are empty, so nothing happens unless Init is called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using QLib;

public class BossHoldLaserSkill : MonoBehaviour
{
	/// <summary>
	/// The shot points that will fire, filled by SetLaserShotPos with at most one entry per name.
	/// </summary>
	private List<GameObject> holdLaserPos = new List<GameObject>();
	private BossSkillManager.sBossPartsInfo[] PartInfoTemp;

	public GameObject laserWarning;
	public GameObject laserWarningTest;
	public GameObject explo;
	public GameObject laserShot;

	private QDataBossSkill data;
	private GameObject ParentObj;
	private DamageInfo ParentDamageInfo;
	private GameObject NewLaser;

	public void Init(int SkillID, GameObject parentObj, ArrayList parentObjList)
	{
		data = GaldeVioDataMgr.Get.FindBossSkillData(SkillID);
		ParentObj = parentObj;
		ParentDamageInfo = ParentObj.GetComponent<DamageInfo>();

		// Each element of the ArrayList must be a boxed sBossPartsInfo, or the cast throws
		// InvalidCastException.
		PartInfoTemp = new BossSkillManager.sBossPartsInfo[parentObjList.Count];
		for(int i = 0 ; i < parentObjList.Count ; ++i)
		{
			PartInfoTemp[i] = (BossSkillManager.sBossPartsInfo)parentObjList[i];
		}

		// Integer Random.Range excludes 2, so each pair has an even chance of being picked.
		if( Random.Range(0,2) == 0) 
		{
			SetLaserShotPos("ShotPos4");
			SetLaserShotPos("ShotPos3");
		}
		else
		{
			SetLaserShotPos("ShotPos2");
			SetLaserShotPos("ShotPos5");
		}
		PutInHeavyGunnerSkill();
		ReadyShot(); //레이저 발사 준비
	}

	void ReadyShot()
	{
		// With no points, nothing is scheduled and this class does not destroy the object.
		if (holdLaserPos.Count == 0)
		{
			return;
		}
		for (int i = 0; i < holdLaserPos.Count; i++)
		{
			if (holdLaserPos[i] == null)
				continue;
			// A point whose parent object is inactive is skipped here and checked again in
			// LaserShot, since the part can be disabled during the one-second warning.
			if (!holdLaserPos[i].transform.parent.gameObject.active)
				continue;

			GameObject laserWarningClone = Global.PrefabMgr.EnemySpawn(laserWarningTest.transform);
			if (laserWarningClone != null)
			{
				laserWarningClone.transform.position = holdLaserPos[i].transform.position;
				laserWarningClone.transform.parent = holdLaserPos[i].transform;

				// The warning lives one second, matching the delay before LaserShot.
				Destroy(laserWarningClone, 1f);
			}
		}
		Invoke("LaserShot", 1);
	}

	void LaserShot()
	{
		for (int i = 0; i < holdLaserPos.Count; i++)
		{
			if (holdLaserPos[i] == null )
				continue;
			if (!holdLaserPos[i].transform.parent.gameObject.active)
				continue;

			NewLaser = Global.PrefabMgr.EnemySpawn(laserShot.transform);
			if (NewLaser != null)
			{
				// 위치정렬 ( 부모와 같은 위치에 스폰되게끔 )
				if(holdLaserPos[i] != null) {
					NewLaser.transform.position = new Vector3( holdLaserPos[i].transform.position.x , 0 , holdLaserPos[i].transform.position.z );
						
					NewLaser.transform.parent = holdLaserPos[i].transform;
					NewLaser.transform.localRotation = holdLaserPos[i].transform.parent.gameObject.transform.rotation;
					// This overwrites the localRotation set just above, so the laser ends up at a
					// fixed 90 degrees about x relative to the point.
					NewLaser.transform.localEulerAngles = new Vector3(90, 0, 0);
				}
				DamageInfo dInfo = NewLaser.GetComponentInChildren<DamageInfo>();
				if( dInfo ) {
					dInfo.Damage = data.Damage;
				}
				// Example: UseDelay 150 keeps each laser for 1.5 seconds.
				Destroy( NewLaser , ( data.UseDelay * 0.01f ) );
			}
		}
		Invoke("SkillDestroy", data.SkillTime * 0.01f);		
	}

	void PutInHeavyGunnerSkill()
	{
		BossHeavyGunnerBehavior movement = ParentObj.GetComponent<BossHeavyGunnerBehavior>();
		if (movement != null)
		{
			// 스킬오브젝트의 부모를 붙인다
			gameObject.transform.parent = ParentObj.transform;
			movement.AddSkill(gameObject);
		}
	}

	void SetLaserShotPos(string ShotNumber, GameObject Obj = null)
	{
		
		if( null == Obj ) {
			foreach (BossSkillManager.sBossPartsInfo part in PartInfoTemp)
			{
				GameObject FindParent = Global.Util.GetChild(part.mParentObject, ShotNumber);
				if (FindParent != null)
				{
					// The first part that has the named child ends the search, and its point is
					// added only if that part is not destroyed.
					if (part.mPartDestroyed == false)
					{
						holdLaserPos.Add(FindParent);
					}
					return;
				}
			}
		} else {
			// When Obj is given, the child is looked up directly under Obj and the part list is
			// ignored.
			GameObject laserParent = Global.Util.GetChild( Obj , ShotNumber );
			if( null != laserParent ) {
				holdLaserPos.Add( laserParent );
				return;
			}
		}
	}


	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{

	}

	void SkillDestroy()
	{
		// Cancels anything still pending before the object is destroyed.
		CancelInvoke();
		GameObject.Destroy(this.gameObject);
	}
}
