/*
 * Places laser shooter enemies at spawn points found among this object's children. Start collects
 * children named Spawn1, Spawn2 and so on, stopping at the first missing number. fillSpawningQueue
 * builds a randomly permuted list of their indices. Each spawned enemy comes from the prefab
 * manager, is moved to its point and receives the given laser damage.
 */
using UnityEngine;
using System.Collections.Generic;

public class LaserSpawner : MonoBehaviour {
	
	public GameObject laserShooterPrefab;
	
	// the container
	private List<Transform> spawnPoints;
	
	// the waiting temporary object
	private List<int> spawningQueue = new List<int>();
	
	void Start()
	{
		this.spawnPoints = new List<Transform>();
		for (int iPos = 1; true; ++iPos)
		{
			Transform tran = this.transform.FindChild(string.Format("Spawn{0}", iPos));
			if (null == tran)
				break;
			this.spawnPoints.Add(tran);
		}
	}
	
	void Update()
	{
	}
	
	// refill queue with IDs
	private void fillSpawningQueue()
	{
		this.spawningQueue.Clear();
		for (int i = 0; i < this.spawnPoints.Count; ++i)
		{
			this.spawningQueue.Add(i);
		}
		// Makes as many random swaps as there are points; j and k may be equal, so some swaps
		// change nothing.
		for (int i = 0; i < this.spawningQueue.Count; ++i)
		{
			int j = Random.Range(0, this.spawningQueue.Count);
			int k = Random.Range(0, this.spawningQueue.Count);
			int temp = this.spawningQueue[k];
			this.spawningQueue[k] = this.spawningQueue[j];
			this.spawningQueue[j] = temp;
		}
	}
	
	// 使用queue來使敵機按順序出現在不同的位置.
	private void SpawnEnemy(int damage)
	{
		fillSpawningQueue();
		
		int se = this.spawningQueue[0];
		this.spawningQueue.RemoveAt(0);
		Transform tran = this.spawnPoints[se];
		GameObject enemy = Global.PrefabMgr.EnemySpawn( laserShooterPrefab.transform );
		enemy.transform.position = tran.position;
		LaserShooterBehavior bh = enemy.GetComponent<LaserShooterBehavior>();
		if (bh)
			bh.laserDamage = damage;
	}
	
	public void SpawnEnemies(int SpawCount, int damage)
	{
		// The queue is filled once per call, so SpawCount must not exceed the number of spawn
		// points; within one call every enemy gets a different point.
		fillSpawningQueue();
		for (int count = 0; count < SpawCount; ++count)
		{
			int se = this.spawningQueue[0];
			this.spawningQueue.RemoveAt(0);
			Transform tran = this.spawnPoints[se];
			GameObject enemy =  Global.PrefabMgr.EnemySpawn( laserShooterPrefab.transform );
			enemy.transform.position = tran.position;
			LaserShooterBehavior bh = enemy.GetComponent<LaserShooterBehavior>();
			if (bh)
				bh.laserDamage = damage;
		}
	}
}
