/*
 * Preloads parked, inactive enemy instances for a stage. CheckEnemyID reads appear records from
 * StageStartIndex onward until one has AppearPattern[0] == 100, collecting distinct nonzero enemy
 * ids and folding every id below 200 into the single key 100. CheckStageEnemyPrevToNext then
 * brings the persistent mNextStageEnemyIndexList in line with that set. EnemyLoad despawns cached
 * objects that are no longer listed and spawns the missing ones into mLoadedEnemyObjTB, keyed by
 * id. Key 100 expands into three cached planes under keys 100–102.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class SpawnEnemyLoader {
	private QDataEnemyAppear mAppearData;
	/// <summary>
	/// Maps an enemy id to its parked instance. Keys 100, 101 and 102 hold the three ship prefabs
	/// added by AddBrokenPlane.
	/// </summary>
	private Hashtable mLoadedEnemyObjTB = new Hashtable();
	/// <summary>
	/// Persists across stages so that already-loaded ids are kept.
	/// </summary>
	private List<int> mNextStageEnemyIndexList = new List<int>();
	/// <summary>
	/// Rebuilt on every CheckEnemyID call.
	/// </summary>
	private List<int> mEnemyIndexList = new List<int>();
	
	public SpawnEnemyLoader()
	{
		
	}

	public void CheckEnemyID(int StageStartIndex, ENEMY_APPEAR_TABLE_TYPE AppearTableType, ENEMY_APPEAR_TABLE_TYPE NextAppearTableType)
	{
		mEnemyIndexList.Clear();
			
		do
		{
			// On a failed lookup the method returns early, so neither the list sync nor the
			// loading runs for this call.
			mAppearData = GaldeVioDataMgr.Get.FindEnemyAppearData(StageStartIndex, AppearTableType);
			//OnError
			if (mAppearData == null){
				return;
			}
						
			for (int i = 0; i < mAppearData.Enemy.Length; i++)
			{
			if (!mEnemyIndexList.Contains(mAppearData.Enemy[i]) && mAppearData.Enemy[i] != 0)
			{
				// For example, ids 101 and 150 both become the single key 100.
				if (mAppearData.Enemy[i] < 200)
				{
					int UnitKeyTransform = 100;
					if (!mEnemyIndexList.Contains(UnitKeyTransform))
					{
						mEnemyIndexList.Add(UnitKeyTransform);
					}
					
		 
				}
				else
				{
					mEnemyIndexList.Add(mAppearData.Enemy[i]);
				}
				
			}
		}
			
		// A record with 99 in its first slot switches lookups to the next table for the following
		// indices, while StageStartIndex still advances.
		if (mAppearData.AppearPattern[0] == 99)
			AppearTableType = NextAppearTableType;

		StageStartIndex++;
				
		} while (mAppearData.AppearPattern[0] != 100);
		
		CheckStageEnemyPrevToNext();
		EnemyLoad();
		
	}

	
	/// <summary>
	/// The first call copies the current ids. Later calls add the new ids and then drop those
	/// absent from mEnemyIndexList, so the list ends up equal to it as a set, with surviving old
	/// ids first and new ids appended.
	/// </summary>
	void CheckStageEnemyPrevToNext()
	{
		// init
		if (mNextStageEnemyIndexList.Count == 0)
		{
			for (int i = 0; i < mEnemyIndexList.Count; i++)
			{
				mNextStageEnemyIndexList.Add(mEnemyIndexList[i]);
			}
			
			return;
		}	
		
		// array pulus
		for (int i = 0; i < mEnemyIndexList.Count; i++)
		{
			if (!mNextStageEnemyIndexList.Contains(mEnemyIndexList[i]))
			{
				int UnitKey = (int)(mEnemyIndexList[i]);
				mNextStageEnemyIndexList.Add(UnitKey);
			}
		}

		// j advances only when an item is kept, because Remove shifts the later items left onto
		// the same index.
		for (int j = 0; j < mNextStageEnemyIndexList.Count; )
		{			
			if (!mEnemyIndexList.Contains(mNextStageEnemyIndexList[j]))
			{										
				int UnitKey = (int)(mNextStageEnemyIndexList[j]);
				bool rst = 	 mNextStageEnemyIndexList.Remove(UnitKey);
			}
			else
				j++;
		}
	}
		
	void EnemyLoad()
	{		
		RemovePrevStageEnemyObject();
		SpawnNextStageEnemyObject();
	}

	/// <summary>
	/// Keys are collected first and removed afterwards, because changing a Hashtable during
	/// enumeration invalidates its enumerator.
	/// </summary>
	void RemovePrevStageEnemyObject()
	{
		if (mLoadedEnemyObjTB.Count == 0)return;

		ICollection unitKeys = mLoadedEnemyObjTB.Keys;

		IEnumerator mIter = unitKeys.GetEnumerator();
		int unit=0;
	
		//? Find unit key
		List<int> RemoveKeys = new List<int>();
		
		while (mIter.MoveNext()) {
			unit = (int)mIter.Current;
		
			// Keys 101 and 102 are checked as 100, so all three planes stay while key 100 is still
			// listed and all leave together once it is not.
			if (!mEnemyIndexList.Contains((unit > 100 && unit < 103) ? 100 : unit))
			{							
				RemoveKeys.Add(unit);
			}		
			
		}
		// delete
		for (int i=0; i<RemoveKeys.Count; i++)
		{
						
			GameObject obj = (GameObject)mLoadedEnemyObjTB[RemoveKeys[i]];
			mLoadedEnemyObjTB.Remove(RemoveKeys[i]);
			
		
			DestroyObject(obj);
		}
	}
	
	void DestroyObject(GameObject obj)
	{
			Global.PrefabMgr.Despawn(obj);
	}
		
	/// <summary>
	/// With an empty cache every listed id is spawned. Otherwise only ids without a cache key are
	/// spawned, so key 100 is skipped once the planes exist.
	/// </summary>
	void SpawnNextStageEnemyObject()
	{
		if (mLoadedEnemyObjTB.Count == 0)
		{
			for (int i =0; i < mNextStageEnemyIndexList.Count; i++)
			{
				SpawnEnemyObject(i);
			}
			return;
		}
	
		for (int i = 0; i < mNextStageEnemyIndexList.Count; i++)
		{
			if (!mLoadedEnemyObjTB.ContainsKey(mNextStageEnemyIndexList[i]))
			{
				SpawnEnemyObject(i);
			}
		}
	}	
	
	/// <summary>
	/// The instance is parked at height 1000, deactivated and stored under its id. A null prefab
	/// stores nothing, so that id is tried again on the next load.
	/// </summary>
	void SpawnEnemyObject(int idx)
	{
		int nId = (int)mNextStageEnemyIndexList[idx];

		GameObject EnemyObj = FindEnemyObjectforID(nId);
	
		if (EnemyObj != null)
		{	
			GameObject Obj = Global.PrefabMgr.EnemySpawn(EnemyObj.transform);
			
			Obj.transform.position = new Vector3(0,1000,0);
			Obj.gameObject.SetActiveRecursively(false);
			Obj.gameObject.tag = null;
			
			mLoadedEnemyObjTB.Add(mNextStageEnemyIndexList[idx], Obj);
				
		}
		
	
	}
	/// <summary>
	/// Spawns the first three ShipPrefabEnemy entries and stores them under keys 100, 101 and 102.
	/// Hashtable.Add throws if any of these keys is already present.
	/// </summary>
	void AddBrokenPlane()
	{
		//Broken 3 planes
		for (int j = 0; j < 3; j++)
		{
			GameObject EnemyObj = Global.PrefabMgr.preloader.ShipPrefabEnemy[j];
			if (EnemyObj != null)
			{					
			 	GameObject Obj = Global.PrefabMgr.EnemySpawn(EnemyObj.transform);
			
				Obj.transform.position = new Vector3(0,1000,0);
				Obj.gameObject.SetActiveRecursively(false);				
				Obj.gameObject.tag = null;
			
				mLoadedEnemyObjTB.Add(100+j, Obj);
			}
		}	
		
		
	}
	/// <summary>
	/// For id 100, the planes are added as a side effect and null is returned, so SpawnEnemyObject
	/// stores nothing further. Rider and RocketRider prefabs are chosen by id, and every other
	/// enemy is chosen by name.
	/// </summary>
	GameObject FindEnemyObjectforID(int id)
	{
		if (id == 100)
		{
			AddBrokenPlane();
			return null;
		}
		
		QDataEnemyAbility mEnemyAbility = GetEnemyAbility(id);

		if (mEnemyAbility != null)
		{		
			if (mEnemyAbility.EnemyName == "Rider" || mEnemyAbility.EnemyName == "RocketRider")
			{
		
					return GetEnemyPrefabforID(id);
				
			}
			else
			{
			
				return GetEnemyPrefabforName(mEnemyAbility.EnemyName);
			
			}
		}
		return null;
	}
	
	
	
	QDataEnemyAbility GetEnemyAbility(int EnemyIndex)
	{
		QDataEnemyAbility enemyAbilityData = Global.GameData.FindEnemyAbilityData(EnemyIndex);
		if (enemyAbilityData != null)
		{
			return enemyAbilityData;
		}
		
		return null;
	}
	
	
	/// <summary>
	/// Any name not listed returns null, so that enemy is not preloaded.
	/// </summary>
	GameObject GetEnemyPrefabforName(string EnemyName)
	{		
		switch (EnemyName)
		{
			case "GuardMachine":
				return SpawnEnemyMgr.Instance.pbGuardMachine;
			break;
			
			case "BeamChaser":
				return SpawnEnemyMgr.Instance.pbBeamChaser;
			break;

			case "ShorkMissile":
				return SpawnEnemyMgr.Instance.pbShorkMissile;
			break;
			
			case "BonusMissile":
				return SpawnEnemyMgr.Instance.pbBonusMissile;
			break;

			case "PowerUpRider":
				return SpawnEnemyMgr.Instance.pbPowerUpRider;
			break;

			case "Dron":
				return SpawnEnemyMgr.Instance.pbDron;
			break;

			case "Turtle":
				return SpawnEnemyMgr.Instance.pbTurtle;
			break;

			case "SupplyShip":
				return SpawnEnemyMgr.Instance.pbSupplyShip;
			break;

			case "Escort_A":
				return SpawnEnemyMgr.Instance.pbEscort_A;
			break;

			case "Escort_B":
				return SpawnEnemyMgr.Instance.pbEscort_B;
			break;			
		}
		
		return null;
	}
	
	/// <summary>
	/// Several ids share one prefab; for example, 305 and 316 both return NamedPrefabEnemy[4]. Ids
	/// that are not listed return null.
	/// </summary>
	GameObject GetEnemyPrefabforID(int EnemyID)
	{
		switch(EnemyID)
		{
			case 299:
			case 300:
			case 309:
			case 310:
			case 201:
			case 211:
					return Global.PrefabMgr.preloader.UnitPrefabEnemy[0];
			break;
			
			case 301:
			case 311:
				return  Global.PrefabMgr.preloader.NamedPrefabEnemy[0];
			break;
			
			case 302:
			case 312:
				return  Global.PrefabMgr.preloader.NamedPrefabEnemy[1];
			break;
			
			case 303:
			case 313:
				return  Global.PrefabMgr.preloader.NamedPrefabEnemy[2];
			break;
			
			case 304:
			case 314:
				return  Global.PrefabMgr.preloader.NamedPrefabEnemy[3];
			break;
				
			case 305:
			case 306:
			case 315:
			case 316:
				return  Global.PrefabMgr.preloader.NamedPrefabEnemy[4];
			break;
				
			case 307:
			case 308:
			case 317:
			case 318:
				return Global.PrefabMgr.preloader.NamedPrefabEnemy[5];
			break;
			
			case 202:
			case 212:
					return  Global.PrefabMgr.preloader.UnitPrefabEnemy[1];
			break;
			
			case 203:
			case 213:
				return  Global.PrefabMgr.preloader.UnitPrefabEnemy[2];
			break;
			
			case 204:
			case 214:
				return Global.PrefabMgr.preloader.UnitPrefabEnemy[3];
			break;
				
			case 205:
			case 206:
			case 215:
			case 216:
				return Global.PrefabMgr.preloader.UnitPrefabEnemy[4]; 
			break;
				
			case 207:
			case 208:
			case 217:
			case 218:
				return Global.PrefabMgr.preloader.UnitPrefabEnemy[5];
			break;
			default:
			break;	
			
		}
		
		return null;
	}
	
}
