/*
 * Counts repeated hits per spawn ID within a five-second window and tests for SWEEP_COUNT hits.
 * The first hit for an ID adds an entry with count 1, queues the ID and schedules
 * DeleteEnemySweepData. Later hits rebuild the entry with a higher count. Each scheduled delete
 * drops the entry for the oldest queued ID, if it is still present, and dequeues that ID, so IDs
 * expire in first-seen order.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemySweepold : MonoBehaviour {

	private const int SWEEP_COUNT = 5;
	
	public List<EnemySweepData> sweepDataList = new List<EnemySweepData>();
	
	public List<int> spawnIDQueue = new List<int>();
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void AddEnemySweepData(int mSpawnId)
	{
		if(!SearchSpawnID(mSpawnId))
		{
			EnemySweepData esData;
			
			esData.spawnID = mSpawnId;
			esData.count = 1;
			
			sweepDataList.Add(esData);
			
			spawnIDQueue.Add(mSpawnId);
			
			Invoke("DeleteEnemySweepData",5.0f);
		}
		else
		{
			EnemySweepCountPlus(mSpawnId);
		}
	}

	public bool SearchSpawnID(int mSpawnId)
	{
		foreach(EnemySweepData esData in sweepDataList)
		{
			if(esData.spawnID == mSpawnId)
			{
				return true;
			}
		}
		
		return false;
	}
	
	public bool SearchEnemySweep(EnemySweepData mEsData)
	{
		if(mEsData.count == SWEEP_COUNT)
		{
			return true;
		}
		else 
		{
			return false;
		}
	}
	
	public void EnemySweepCountPlus(int mSpawnId)
	{
		bool tempBool;
		
		for(int i=0;i<sweepDataList.Count;i++)
		{
			if(sweepDataList[i].spawnID == mSpawnId)
			{
				EnemySweepData tempEsData;
			
				tempEsData.spawnID = mSpawnId;
				tempEsData.count = sweepDataList[i].count + 1;
			
				// The new entry is added before the old one is removed, so index i is still valid
				// and the updated entry ends up last, where the check below reads it.
				sweepDataList.Add(tempEsData);
			
				sweepDataList.RemoveAt(i);
				
				tempBool = SearchEnemySweep(sweepDataList[sweepDataList.Count-1]);
				
				if(tempBool == true)
				{
					AchieveEnemySweep();
					
					sweepDataList.RemoveAt(sweepDataList.Count-1);
				}
				
				break;
			}
		}
	}
	
	public void DeleteEnemySweepData()
	{
		for(int i=0;i<sweepDataList.Count;i++)
		{
			if(sweepDataList[i].spawnID == spawnIDQueue[0])
			{
				sweepDataList.RemoveAt(i);
				break;
			}
		}
		
		spawnIDQueue.RemoveAt(0);
	}
	
	public void AchieveEnemySweep()
	{
	}
}
