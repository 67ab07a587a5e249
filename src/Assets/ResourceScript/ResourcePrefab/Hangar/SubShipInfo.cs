/*
 * Holds one owned sub ship: four plain stored values plus three properties that look up the data
 * manager by id or levelId on every read, so changing id or levelId changes their results at once.
 */
using UnityEngine;
using System.Collections;

public class SubShipInfo
{
	public int Idx
	{
		get{return this.idx;}
		
		set{this.idx = value;}
	}
	
	public int Id
	{
		get{return this.id;}
		
		set{this.id = value;}
	}
	
	public int LevelId
	{
		get{return this.levelId;}
		
		set{this.levelId = value;}
	}
	
	public bool IsLocked
	{
		get{return this.isLocked;}
		
		set{this.isLocked = value;}
	}
	
	public QDataSubAbility SubData
	{
		get {return GaldeVioDataMgr.Get.FindSubAbilityData( this.id );}
	}
	
	public QDataUpGradeSub LevelData
	{
		get {return GaldeVioDataMgr.Get.FindUpgradeSubData( this.levelId );}
	}
	
	public bool IsMaxLevel
	{
		// Max when the level row has no next upgrade (0) or its Level has reached MaxUpgradeSub;
		// for example, max 5 and level 5 gives true.
		get { return LevelData.NextUpgrade == 0 || !(SubData.MaxUpgradeSub > LevelData.Level); }
	}
	
	public bool IsSubStepUp
	{
		get { return IsMaxLevel && SubData.StepUpSub != 0; }
	}
	
	private int idx;
	
	private int id;
	
	private int levelId;
	
	private bool isLocked;
}
