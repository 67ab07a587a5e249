/*
 * Counts kills per enemy spawn group and grants a sweep bonus once a whole group is destroyed.
 * Each AddEnemySweepItem call records one kill plus the latest position and scores. The first kill
 * opens a tracker in sweepItems and spawnIDs, and later kills raise its count. When the count
 * reaches the group's maximum, AchieveEnemySweep plays a sound, spawns a particle, adds bomb
 * energy and score, then schedules ShowScoreText. The positions, the bonus and the scores all come
 * from fields set by the most recent call.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemySweep : MonoBehaviour {

	public Vector3 enemyPos;
	
	public int score;
	
	public int originScore;
	
	private Vector3 scoreTextPos;
	
	private int sweepScore;
	
	public int totalSweepScore = 0;
	
	public List<EnemySweepItem> sweepItems = new List<EnemySweepItem>();
	
	public List<int> spawnIDs = new List<int>();
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	private bool IsExistSpawnID(int mSpawnID)
	{
		for(int i=0;i<sweepItems.Count;i++)
		{
			if(sweepItems[i].spawnID == mSpawnID)
			{
				return true;
			}
		}
		
		return false;
	}
	
	private int FindIndexSpawnID(int mSpawnID)
	{
		for(int i=0;i<sweepItems.Count;i++)
		{
			if(sweepItems[i].spawnID == mSpawnID)
			{
				return i;
			}
		}
		
		// Returns 0 when no item matches; AddEnemySweepItem only calls this after IsExistSpawnID
		// has succeeded.
		return 0;
	}
	
	public void AddEnemySweepItem(int mSpawnID, int mEnemyMaxCount, Vector3 mEnemyPos, int mScore, int mOriginScore)
	{
		// error spawn id return
		if(mSpawnID == 0)
			return;
		
		enemyPos = mEnemyPos;
		
		score = mScore;
		
		originScore = mOriginScore;
		
		if(IsExistSpawnID(mSpawnID))
		{
			int index = FindIndexSpawnID(mSpawnID);
			
			// EnemySweepItem is a value type, so the count is raised by building a copy and
			// replacing the stored item, which moves it to the end of the list.
			EnemySweepItem newESItem;
			newESItem.spawnID = sweepItems[index].spawnID;
			newESItem.enemyCount = sweepItems[index].enemyCount + 1;
			newESItem.enemyMaxCount = sweepItems[index].enemyMaxCount;
			
			sweepItems.RemoveAt(index);
			sweepItems.Add(newESItem);
			
			if(SearchEnemySweep(newESItem))
			{
				AchieveEnemySweep(newESItem.spawnID);
				
				int tempIndex = sweepItems.IndexOf(newESItem);
				
				spawnIDs.RemoveAt(spawnIDs.IndexOf(sweepItems[tempIndex].spawnID));
					
				sweepItems.RemoveAt(tempIndex);	
			}
		}
		else
		{
			// error enemy maxcount return
			if(mEnemyMaxCount <= 3)
			{
				return;
			}
			
			EnemySweepItem itemES;
			
			itemES.spawnID = mSpawnID;
			itemES.enemyCount = 1;
			itemES.enemyMaxCount = mEnemyMaxCount;
			
			sweepItems.Add(itemES);
			spawnIDs.Add(mSpawnID);
		}
	}
	
	private bool SearchEnemySweep(EnemySweepItem esItem)
	{
		int tempIndex = sweepItems.IndexOf(esItem);
		
		if(sweepItems[tempIndex].enemyCount == sweepItems[tempIndex].enemyMaxCount)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	
	public void DeleteEnemySweepItem(int mSpawnID)
	{
		for(int i=0;i<sweepItems.Count;i++)
		{
			if(sweepItems[i].spawnID == mSpawnID)
			{
				sweepItems.RemoveAt(i);
				spawnIDs.RemoveAt(spawnIDs.IndexOf(mSpawnID));
				
				break;
			}
		}
	}
	
	private void AchieveEnemySweep(int mSpawnID)
	{
		GameObject targetParticleObj = QSoundMgr.instance.Play("Sound/Sound/ComboSuccess_Obj");
		
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		
		if(player != null)
		{
				GameObject particleObj = Global.PrefabMgr.ParticleSpawn(Global.PrefabMgr.preloader._bombParticles.transform);
				
				enemyPos.z += 50.0f;
			
				enemyPos.y += 100.0f;
				
				// Positions beyond 300 to either side of centre are pulled 75 units inward.
				if(enemyPos.x < -300.0f)
				{
					enemyPos.x += 75.0f;
				}
				else if(enemyPos.x > 300.0f)
				{
					enemyPos.x -= 75.0f;
				}
				
				if(particleObj != null)
				{
					particleObj.transform.position = enemyPos;
				}
				
				PlayerBombInfo targetPlayerBombInfo = player.GetComponent<PlayerBombInfo>();
			
				targetPlayerBombInfo.Increase(50);
				
				sweepScore = score * 3;
				
				totalSweepScore += sweepScore;
				
				Global.Player.GameInfo._bombScore += (sweepScore);
				// Real score gains only the difference: with score 100 and originScore 80,
				// sweepScore is 300 and _realScore grows by 300 - 240 = 60.
				Global.Player.GameInfo._realScore += sweepScore - (originScore*3);
			
				enemyPos.x += 65.0f;
			
				enemyPos.z -= 35.0f;
			
				scoreTextPos = enemyPos;
			
				// ShowScoreText reads sweepScore and scoreTextPos when it runs 0.2 seconds later,
				// so it shows the values those fields hold at that moment.
				Invoke("ShowScoreText", 0.2f);
		}
	}
	
	private void ShowScoreText()
	{
		if(Global.PrefabMgr.preloader._uiBombLabelRoot == null)
		{
			return;
		}
		
		GameObject particleObj = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader._uiBombLabelRoot.transform);
		
		particleObj.transform.position = scoreTextPos;
		
		particleObj.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
		
		tk2dTextMesh targetTextmesh = particleObj.GetComponentInChildren<tk2dTextMesh>();
		
		targetTextmesh.text = string.Format("{0}", sweepScore);

		targetTextmesh.color = Color.cyan;

		targetTextmesh.Commit();
	}
}
