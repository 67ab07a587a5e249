/*
 * Spawns boss-skill enemy waves through SpawnEnemyMgr.Instance. Each skill builds a
 * QDataEnemyAppear record with BossSkill_SetSpawnEnemyType, filling slot Index 0 and its block of
 * five enemy entries. It then resolves the spawn position pattern and loops over the entries,
 * computing a spawn point and a disappear point for each one and calling Spawn for every nonzero
 * enemy id. The DisappearPosition and mBezierPosition fields persist between skill calls and are
 * fed back into the manager on each spawn.
 */
using UnityEngine;

/// <summary>
/// 보스의 변신스킬, 필살기 등을 담당하는 클래스
/// </summary>
public class SpawnEnemyBossSkill {

	/// <summary>
	/// Carried across spawns and skill calls: each SetDisAppearPosition call receives the previous
	/// value and its result replaces it.
	/// </summary>
	private Vector3 DisappearPosition;
	/// <summary>
	/// Two control points. Only the three rider skills overwrite them via SetBezierPosition;
	/// ShorkMissile and GuardMachine pass along whatever value the field currently holds.
	/// </summary>
	private Vector2[] mBezierPosition = new Vector2[2];
	
	public SpawnEnemyBossSkill()
	{
	}
	
	public void BossSp()
	{
	}	

	public SpawnEnemyData BossSkill_SetSpawnEnemyData()
	{
		return new SpawnEnemyData()
		{
			id = 0,
		};
	}
	
	/// <summary>
	/// Fills a fresh record for one slot. The per-slot fields are written at Index, and the enemy
	/// and move entries go to the five-wide block starting at Index*5 (Index 0 uses entries 0–4,
	/// Index 1 uses 5–9). EnemyType and MoveType are read at positions 0 to 4, so shorter arrays
	/// throw IndexOutOfRangeException.
	/// </summary>
	public QDataEnemyAppear BossSkill_SetSpawnEnemyType(int SpawnPattern, int SquadronType, int DisappearType, int[] EnemyType, int[] MoveType, int Index)
	{
		QDataEnemyAppear appearData = new QDataEnemyAppear();
		appearData.SpawnPosition[Index] = SpawnPattern; //	START_POS1, START_POS2, START_RANDOM, START_SCREENOUT, START_VERT
		appearData.AppearPattern[Index] = SquadronType; //	SINGLE,SQUADRON_01, SQUADRON_02, SQUADRON_03, SQUADRON_04
		appearData.DisappearType[Index] = DisappearType; //	DISAPPEAR_DIRECTION AppearPattern	DISAPPEAR_ANGLE DISAPPEAR_TYPE
		
		// All five entries are always copied, so unused entries carry 0, which the spawn loops
		// skip.
		for(int i=0; i <5; i++)
		{
		appearData.Enemy[i+(Index*5)] =  EnemyType[i];
		appearData.MoveType[i+(Index*5)]  = MoveType[i]; //	MOVE_BEZIER01, MOVE_BEZIER02, MOVE_BEZIER02, MOVE_DIRTY, MOVE_CIRCLE01, MOVE_CIRCLE02, MOVE_STRAIGHT, MOVE_DIVE
		}
		return appearData;	
	}
	////
	//< @brief Boss skill "ShorkMissile"  
	////
	public void SpawnShorkMissile(int SummonCount, int SummonLevel, bool isBoss)
	{			
		if (SummonLevel < 1)
			SummonLevel = 1;
		
		int SpawnPattern = 1; //	START_POS1, START_POS2, START_RANDOM, START_SCREENOUT, START_VERT
		int AppearPattern = 13; //	SINGLE,SQUADRON_01, SQUADRON_02, SQUADRON_03, SQUADRON_04
		int DisappearType = 0; //	DISAPPEAR_DIRECTION DisappearType AppearPattern	DISAPPEAR_ANGLE DISAPPEAR_TYPE
						
		// Missile count: a boss always gets 1, and a non-boss with level 1–5 gets that many. A
		// level above 5 leaves max at 1. For example, level 3 gives three missiles and level 7
		// gives one.
		int max = 1;
		if (isBoss) max = 1;
		else if(SummonLevel <= 5)max = SummonLevel;	
		
	
		// Entries at max and above stay 0 and are not spawned.
		int[] EnemyType 							= new int[5];
		int[] MoveType 							= new int[5];

		for(int i=0;i < max;i++)
		{
		EnemyType[i] 		= 601;//	ShorkMissile
		MoveType[i] 		= 1;//	MOVE_BEZIER01, MOVE_BEZIER02, MOVE_BEZIER02, MOVE_DIRTY, MOVE_CIRCLE01, MOVE_CIRCLE02, MOVE_STRAIGHT, MOVE_DIVE
		}
		int Index = 0;	
		QDataEnemyAppear data = new QDataEnemyAppear();		
		data = this.BossSkill_SetSpawnEnemyType(SpawnPattern, AppearPattern, DisappearType, EnemyType,MoveType,  Index);

   		SPAWNPOSITION_PATTERN spawnPattern = SpawnEnemyMgr.Instance.GetSpawnPositionPattern((SPAWNPOSITION_PATTERN)data.SpawnPosition[Index]);
		// The manager is given the wave size before any missile of the wave is spawned.
		SpawnEnemyMgr.Instance.SetRandomIndex(max);
	
		for (int i = 0; i < max; i++)
		{
			int EnemyIndex =data.Enemy[i];  // 적 기체 식별 번호

			// The integer Random.Range excludes its upper bound, so each missile independently
			// picks a location column from 0 to 3. Two missiles can land on the same column.
			Vector3 spawnpos = SpawnEnemyMgr.Instance._YSpawnPositionTable.GetSpawnLocation(spawnPattern , (SQUADRON_TYPE)data.AppearPattern[Index], (int)Random.Range(0, 4));	
			// The loop index i is passed as the formation position, and the previous
			// DisappearPosition is fed back in.
			DisappearPosition =  SpawnEnemyMgr.Instance.SetDisAppearPosition(spawnPattern, (DISAPPEAR_TYPE)data.DisappearType[Index],(SQUADRON_TYPE)data.AppearPattern[Index], spawnpos, i, DisappearPosition);
			
			if (EnemyIndex != 0)
			{				
				// The move type is read from the same Index*5 block layout that
				// BossSkill_SetSpawnEnemyType wrote.
				GameObject EnemyObj = SpawnEnemyMgr.Instance.Spawn(EnemyIndex, spawnpos, i, (SQUADRON_TYPE)data.AppearPattern[Index], spawnPattern, (MOVE_TYPE)data.MoveType[i+(Index * 5)], (DISAPPEAR_TYPE)data.DisappearType[Index], DisappearPosition, mBezierPosition);
			}
		}
	}

	////
	//< @brief Boss skill "GuardMachine"  
	////
	public void SpawnGuardMachine(int SummonCount, int SummonLevel, bool isBoss)
	{	
		if (SummonLevel < 1)
			SummonLevel = 1;
		
		// GameObject.Find only sees active objects. While an active instance with this exact clone
		// name exists, the skill returns without spawning anything.
		GameObject machine = GameObject.Find("EnemyTemplate_Enemy_GuardMachine(Clone)"); 
		
		if(machine != null)
			return;
				
		int SpawnPattern 		= 6; //	START_POS1, START_POS2, START_RANDOM, START_SCREENOUT, START_VERT
		int AppearPattern 	= 14; //	SINGLE,SQUADRON_01, SQUADRON_02, SQUADRON_03, SQUADRON_04
		int DisappearType 	= 0;
		
		int[] EnemyType 							= new int[5];
		int[] MoveType 							= new int[5];
		
		// Both machines use id 1800 + level, so level 2 yields 1802 for each.
		EnemyType[0] 		= 1800 + SummonLevel; //	GuardMachine
		MoveType[0] 		= 1;//	MOVE_BEZIER01, MOVE_BEZIER02, MOVE_BEZIER02, MOVE_DIRTY, MOVE_CIRCLE01, MOVE_CIRCLE02, MOVE_STRAIGHT, MOVE_DIVE
		
		EnemyType[1] 		= 1800 + SummonLevel; //	GuardMachine
		MoveType[1] 		= 1;//	MOVE_BEZIER01, MOVE_BEZIER02, MOVE_BEZIER02, MOVE_DIRTY, MOVE_CIRCLE01, MOVE_CIRCLE02, MOVE_STRAIGHT, MOVE_DIVE
			
		int Index = 0;

		QDataEnemyAppear data = new QDataEnemyAppear();		
		data = this.BossSkill_SetSpawnEnemyType(SpawnPattern, AppearPattern, DisappearType, EnemyType,MoveType,  Index);
   		SPAWNPOSITION_PATTERN spawnPattern = SpawnEnemyMgr.Instance.GetSpawnPositionPattern((SPAWNPOSITION_PATTERN)data.SpawnPosition[Index]);
			
		// Exactly two machines are spawned. The first uses table position 10 with formation index
		// 0, and the second uses position 14 with formation index 4.
		for (int i = 0; i < 2; i++)
		{
			int EnemyIndex =data.Enemy[i];  // 적 기체 식별 번호	
			// Defaults to the zero vector, but both branches of the loop assign it before use.
			Vector3 spawnpos = new Vector3 ();				
			if (i == 0)
			{
				spawnpos = SpawnEnemyMgr.Instance._YSpawnPositionTable.GetSpawnPosition(10);

				DisappearPosition =  SpawnEnemyMgr.Instance.SetDisAppearPosition(spawnPattern, (DISAPPEAR_TYPE)data.DisappearType[Index],(SQUADRON_TYPE)data.AppearPattern[Index], spawnpos, 0, DisappearPosition);
			}
			else if (i == 1)
			{
				spawnpos = SpawnEnemyMgr.Instance._YSpawnPositionTable.GetSpawnPosition(14);
				DisappearPosition =  SpawnEnemyMgr.Instance.SetDisAppearPosition(spawnPattern, (DISAPPEAR_TYPE)data.DisappearType[Index],(SQUADRON_TYPE)data.AppearPattern[Index], spawnpos, 4, DisappearPosition);

			}
			if (EnemyIndex != 0)
			{				
				GameObject EnemyObj = SpawnEnemyMgr.Instance.Spawn(EnemyIndex, spawnpos, i, (SQUADRON_TYPE)data.AppearPattern[Index], spawnPattern, (MOVE_TYPE)data.MoveType[i+(Index * 5)], (DISAPPEAR_TYPE)data.DisappearType[Index], DisappearPosition, mBezierPosition);
			}
		}
	}
	
	////
	//< @brief Boss skill "RocketRider"  
	////
	public void SpawnRocketRider(int SummonCount, int SummonLevel, bool isBoss)
	{	
		if (SummonLevel < 1)
			SummonLevel = 1;
		
		// These defaults are replaced by the random branch below, and DisappearType is replaced
		// again after it.
		int SpawnPattern 		= 2; 
		int AppearPattern 	= 3; 					
		int DisappearType 	= 3;
		
		// Gives 0 or 1 with equal chance. A 0 selects spawn pattern 2 with appear pattern 4, and a
		// 1 selects spawn pattern 3 with appear pattern 3.
		int SPattern 					= Random.Range(0, 2); // 0 ,1
		{
			if (SPattern == 0)
			{
				SpawnPattern 		= 2; //	START_POS1, START_POS2, START_RANDOM, START_SCREENOUT, START_VERT
				AppearPattern 	= 4; //	SINGLE,SQUADRON_01, SQUADRON_02, SQUADRON_03, SQUADRON_04
					DisappearType = 3; //	DISAPPEAR_DIRECTION DisappearType AppearPattern	DISAPPEAR_ANGLE DISAPPEAR_TYPE
	
			}
			else 
			{
				SpawnPattern 		= 3; 							
				AppearPattern 	= 3;
					DisappearType = 3; //	DISAPPEAR_DIRECTION DisappearType AppearPattern	DISAPPEAR_ANGLE DISAPPEAR_TYPE
							}				
		}      	
		// This overrides the DisappearType set in the branch above, leaving a random choice of 1
		// or 2.
		int AType = Random.Range(0, 2);       
		if (AType == 0)DisappearType = 1;
		else DisappearType = 2;
		
		// SummonCount is not clamped. A value of 0 or less spawns nothing, and a value above 5
		// throws IndexOutOfRangeException on the five-slot arrays below.
		int max =  SummonCount;
						
		int[] EnemyType 							= new int[5];
		int[] MoveType 							= new int[5];

		for(int i=0;i < max;i++)
		{
		// For example, level 1 gives 301 and level 4 gives 304.
		EnemyType[i] 		= 300 + SummonLevel; //	RocketRider
		MoveType[i] 		= 2;//	MOVE_BEZIER01, MOVE_BEZIER02, MOVE_BEZIER02, MOVE_DIRTY, MOVE_CIRCLE01, MOVE_CIRCLE02, MOVE_STRAIGHT, MOVE_DIVE
		}
		int Index = 0;
		
		QDataEnemyAppear data = new QDataEnemyAppear();		
		data = this.BossSkill_SetSpawnEnemyType(SpawnPattern, AppearPattern, DisappearType, EnemyType,MoveType,  Index);

   		SPAWNPOSITION_PATTERN spawnPattern = SpawnEnemyMgr.Instance.GetSpawnPositionPattern((SPAWNPOSITION_PATTERN)data.SpawnPosition[Index]);
		// The Bezier control points are recomputed once per wave from the chosen pattern and
		// shared by every rider in it.
		mBezierPosition = SpawnEnemyMgr.Instance.SetBezierPosition(spawnPattern);
		
		for (int i = 0; i < max; i++)
		{
			int EnemyIndex =data.Enemy[i];  // 적 기체 식별 번호
			
			// The formation slot i is used as the location index, so the riders fill consecutive
			// formation positions instead of random ones.
			Vector3 spawnpos = SpawnEnemyMgr.Instance._YSpawnPositionTable.GetSpawnLocation(spawnPattern , (SQUADRON_TYPE)data.AppearPattern[Index], i);			
			DisappearPosition =  SpawnEnemyMgr.Instance.SetDisAppearPosition(spawnPattern, (DISAPPEAR_TYPE)data.DisappearType[Index],(SQUADRON_TYPE)data.AppearPattern[Index], spawnpos, i, DisappearPosition);

			if (EnemyIndex != 0)
			{				
				GameObject EnemyObj = SpawnEnemyMgr.Instance.Spawn(EnemyIndex, spawnpos, i, (SQUADRON_TYPE)data.AppearPattern[Index], spawnPattern, (MOVE_TYPE)data.MoveType[i+(Index * 5)], (DISAPPEAR_TYPE)data.DisappearType[Index], DisappearPosition, mBezierPosition);
			}
		}
	}
	
	////
	//< @brief Boss skill "Rider"  
	////
	public void SpawnRider(int SummonCount, int SummonLevel, bool isBoss)
	{
		// Follows the same random pattern choice as SpawnRocketRider and differs only in the enemy
		// id base.
		if (SummonLevel < 1)
			SummonLevel = 1;
		
		int SpawnPattern 		= 2; 
		int AppearPattern 	= 3; 					
		int DisappearType 	= 3;
		
		int SPattern 					= Random.Range(0, 2); // 0 ,1
		{
			if (SPattern == 0)
			{
				SpawnPattern 		= 2; //	START_POS1, START_POS2, START_RANDOM, START_SCREENOUT, START_VERT
				AppearPattern 	= 4; //	SINGLE,SQUADRON_01, SQUADRON_02, SQUADRON_03, SQUADRON_04
				DisappearType = 3; //	DISAPPEAR_DIRECTION DisappearType AppearPattern	DISAPPEAR_ANGLE DISAPPEAR_TYPE

			}
			else 
			{
				SpawnPattern 		= 3; 							
				AppearPattern 	= 3;
				DisappearType = 3; //	DISAPPEAR_DIRECTION DisappearType AppearPattern	DISAPPEAR_ANGLE DISAPPEAR_TYPE
			}				
		}      	
		
		int AType = Random.Range(0, 2);       
		if (AType == 0)DisappearType = 1;
		else DisappearType = 2;
		
		int max =  SummonCount;

		int[] EnemyType 							= new int[5];
		int[] MoveType 							= new int[5];

		for(int i=0;i < max;i++)
		{
		// For example, level 1 gives 201.
		EnemyType[i] 		= 200 + SummonLevel; //	Rider
		MoveType[i] 		= 2;//	MOVE_BEZIER01, MOVE_BEZIER02, MOVE_BEZIER02, MOVE_DIRTY, MOVE_CIRCLE01, MOVE_CIRCLE02, MOVE_STRAIGHT, MOVE_DIVE
		}
		int Index = 0;
		
		QDataEnemyAppear data = new QDataEnemyAppear();		
		data = this.BossSkill_SetSpawnEnemyType(SpawnPattern, AppearPattern, DisappearType, EnemyType,MoveType,  Index);

   		SPAWNPOSITION_PATTERN spawnPattern = SpawnEnemyMgr.Instance.GetSpawnPositionPattern((SPAWNPOSITION_PATTERN)data.SpawnPosition[Index]);
		mBezierPosition = SpawnEnemyMgr.Instance.SetBezierPosition(spawnPattern);
		
		for (int i = 0; i < max; i++)
		{
			int EnemyIndex =data.Enemy[i];  // 적 기체 식별 번호
						
			Vector3 spawnpos = SpawnEnemyMgr.Instance._YSpawnPositionTable.GetSpawnLocation(spawnPattern , (SQUADRON_TYPE)data.AppearPattern[Index], i);			
			
			DisappearPosition =  SpawnEnemyMgr.Instance.SetDisAppearPosition(spawnPattern, (DISAPPEAR_TYPE)data.DisappearType[Index],(SQUADRON_TYPE)data.AppearPattern[Index], spawnpos, i, DisappearPosition);
			
			if (EnemyIndex != 0)
			{				
				GameObject EnemyObj = SpawnEnemyMgr.Instance.Spawn(EnemyIndex, spawnpos, i, (SQUADRON_TYPE)data.AppearPattern[Index], spawnPattern, (MOVE_TYPE)data.MoveType[i+(Index * 5)], (DISAPPEAR_TYPE)data.DisappearType[Index], DisappearPosition, mBezierPosition);
			}
		}
	}
      	
	////
	//< @brief Boss skill "ShieldRider"  
	////
	public void SpawnShieldRider(int SummonCount, int SummonLevel, bool isBoss)
	{
		// Uses the same ids and random pattern flow as SpawnRider. In addition, it turns on the
		// shield of the second rider.
		if (SummonLevel < 1)
			SummonLevel = 1;
		
		int SpawnPattern 		= 2; 
		int AppearPattern 	= 3; 					
		int DisappearType 	= 3;
		
		int SPattern 					= Random.Range(0, 2); // 0 ,1
		{
			if (SPattern == 0)
			{
				SpawnPattern 		= 2; //	START_POS1, START_POS2, START_RANDOM, START_SCREENOUT, START_VERT
				AppearPattern 	= 4; //	SINGLE,SQUADRON_01, SQUADRON_02, SQUADRON_03, SQUADRON_04
				DisappearType = 3;
			}
			else 
			{
				SpawnPattern 		= 3; 							
				AppearPattern 	= 3;
				DisappearType = 3;
			}				
		}      	
		int AType = Random.Range(0, 2);       
		if (AType == 0)DisappearType = 1;
		else DisappearType = 2;
		
		int max =  SummonCount;
						
		int[] EnemyType 							= new int[5];
		int[] MoveType 							= new int[5];

		for(int i=0;i < max;i++)
		{
		EnemyType[i] 		= 200 + SummonLevel; //	Rider
		MoveType[i] 		= 2;//	MOVE_BEZIER01, MOVE_BEZIER02, MOVE_BEZIER02, MOVE_DIRTY, MOVE_CIRCLE01, MOVE_CIRCLE02, MOVE_STRAIGHT, MOVE_DIVE
		}
		int Index = 0;
		
		QDataEnemyAppear data = new QDataEnemyAppear();		
		data = this.BossSkill_SetSpawnEnemyType(SpawnPattern, AppearPattern, DisappearType, EnemyType,MoveType,  Index);

   		SPAWNPOSITION_PATTERN spawnPattern = SpawnEnemyMgr.Instance.GetSpawnPositionPattern((SPAWNPOSITION_PATTERN)data.SpawnPosition[Index]);
		mBezierPosition = SpawnEnemyMgr.Instance.SetBezierPosition(spawnPattern);
		
		for (int i = 0; i < max; i++)
		{
			int EnemyIndex =data.Enemy[i];  // 적 기체 식별 번호
							
			Vector3 spawnpos = SpawnEnemyMgr.Instance._YSpawnPositionTable.GetSpawnLocation(spawnPattern , (SQUADRON_TYPE)data.AppearPattern[Index], i);			
			DisappearPosition =  SpawnEnemyMgr.Instance.SetDisAppearPosition(spawnPattern, (DISAPPEAR_TYPE)data.DisappearType[Index],(SQUADRON_TYPE)data.AppearPattern[Index], spawnpos, i, DisappearPosition);
			
			if (EnemyIndex != 0)
			{				
				GameObject EnemyObj = SpawnEnemyMgr.Instance.Spawn(EnemyIndex, spawnpos, i, (SQUADRON_TYPE)data.AppearPattern[Index], spawnPattern, (MOVE_TYPE)data.MoveType[i+(Index * 5)], (DISAPPEAR_TYPE)data.DisappearType[Index], DisappearPosition, mBezierPosition);
				// Only the rider at index 1 is shielded, so SummonCount must be at least 2 for any
				// shield to appear. The cast and field write assume the spawned object has a
				// RiderBehavior component.
				if (i == 1)
				{
						RiderBehavior rider = (RiderBehavior)EnemyObj.GetComponent("RiderBehavior");
						rider.m_bShield = true;
				}
			}
		}
	}
	
}
