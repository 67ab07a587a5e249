/*
 * Runs a timed loop that triggers five child spawners in shuffled rounds. After a 2.5-second
 * delay, StartSpawn refills spawnQueue with 1 to 5 in random order whenever it empties. DoSpawn
 * takes the first number and messages the matching SpawnN child. The wait between spawns shrinks
 * after each one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpawnController : MonoBehaviour {
	
	public float spawnInterval = 3.0f;
	
	public float intervalDelta = -0.05f;
	
	private List<int> spawnQueue = new List<int>();
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	IEnumerator StartSpawn() {
		yield return new WaitForSeconds(2.5f);
		
		while (true) {
			
			if(this.spawnQueue.Count == 0)
			{
				this.spawnQueue.Add(1);
				this.spawnQueue.Add(2);
				this.spawnQueue.Add(3);
				this.spawnQueue.Add(4);
				this.spawnQueue.Add(5);
				
				for(int shuffleCount=0;shuffleCount<5;shuffleCount++)
				{
					int r1 = Random.Range( 0, 5 );
					int r2 = Random.Range( 0, 5 );
		
					// 暫存1
					int mTempInt = spawnQueue[r2];
					// 次序交換
					spawnQueue[r2] = spawnQueue[r1];
					spawnQueue[r1] = mTempInt;
				}					
			}
			
			DoSpawn();
			
			yield return new WaitForSeconds(this.spawnInterval);
			
			// With the defaults the interval goes 3.0, 2.95, 2.9 and so on, reaching the 0.1 floor
			// after about 58 steps.
			this.spawnInterval = Mathf.Max(this.spawnInterval + this.intervalDelta, 0.1f);
		}
	}
	
	
	
	void DoSpawn()
	{
		int se = this.spawnQueue[0];
		
		this.spawnQueue.RemoveAt(0);
		
		Transform trans = this.transform.FindChild(string.Format("Spawn{0}", se));
		
		BossSpawner bs = trans.gameObject.GetComponent<BossSpawner>();
		
		bs.SendMessage("____DoSpawn");
	}
}
