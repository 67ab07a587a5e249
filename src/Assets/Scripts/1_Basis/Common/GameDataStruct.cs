/*
 * Turns rows of a game data table into plain serializable records: sub weapons, upgrades, added
 * shots, enemies, bosses and their skills and parts, loot tables, spawn waves and in-game items.
 * Each record type has a static Create that takes a GaldeVioDataTable and one row as an ArrayList.
 * Create reads every field by column name through GetDataByInt, GetDataByFloat or GetDataByString
 * and returns a new instance, and no state is shared between calls. Enum fields are filled with
 * System.Enum.Parse on a column's text, so a cell that is neither a member name nor a number makes
 * Create throw instead of returning. Several records also read discounted prices, one column per
 * entry of QDataPlaneAbility.saleStepRate, into arrays sized from that same table when the record
 * is constructed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

#region 서브무기
/// <summary>
/// Holds a sub weapon's stats, unlock price and step-up data. Create fills every field, so a record
/// built any other way holds only zeros, nulls and zero-filled sale arrays.
/// </summary>
[System.Serializable]
public class QDataSubAbility
{
	public int SubID;

	public string SubName;

	public SUB_TYPE SubType;

	public int AttackDamage;

	public int Speed;

	public int BaseSubID;

	public int UpgradeBase;

	public int MaxUpgradeSub;

	public int FullUpgradePrice;

	public BUY_TYPE BuyType;

	public int Price;
	/// <summary>
	/// Holds one discounted unlock price per entry of QDataPlaneAbility.saleStepRate, in the same
	/// order. The array is sized at construction and Create's loop writes every slot, so both must
	/// keep using that table's length.
	/// </summary>
	public int[] PriceSale = new int[QDataPlaneAbility.saleStepRate.Length];

	public bool IsLock;

	public CLASS_UPGRADE_STEP Step;

	public STEPUP_TYPE StepUPType;

	public int StepUpSub;

	public int StepUpPrice;
	public int[] StepUpPriceSale = new int[QDataPlaneAbility.saleStepRate.Length];

	public int FreeStepUpPrice;

	public STEPUP_RESULT_TYPE StepUpResult;

	public string Icon_Resource;

	public string Script;

	public string Class;

	/// <summary>
	/// Reads the columns in field order. SubType, BuyType, StepUpType and StepUpResult come from
	/// Enum.Parse on the column text, which is case-sensitive and throws ArgumentException on text
	/// that names no member, so one bad cell aborts the whole row.
	/// </summary>
	public static QDataSubAbility Create(GaldeVioDataTable dataTable, ArrayList arrayData)
	{
		QDataSubAbility data = new QDataSubAbility();

		data.SubID = dataTable.GetDataByInt(arrayData, "SubID");
		data.SubName = dataTable.GetDataByString(arrayData, "SubName");
		data.SubType = (SUB_TYPE)System.Enum.Parse(typeof(SUB_TYPE), dataTable.GetDataByString(arrayData, "SubType"));

		data.AttackDamage = dataTable.GetDataByInt(arrayData, "AttackDamage");
		data.Speed = dataTable.GetDataByInt(arrayData, "Speed");

		data.BaseSubID = dataTable.GetDataByInt(arrayData, "BaseSubID");
		data.UpgradeBase = dataTable.GetDataByInt(arrayData, "UpgradeBase");
		data.MaxUpgradeSub= dataTable.GetDataByInt(arrayData, "MaxUpgradeSub");
		data.FullUpgradePrice = dataTable.GetDataByInt(arrayData, "FullUpgradePrice");


		data.BuyType = (BUY_TYPE)System.Enum.Parse(typeof(BUY_TYPE), dataTable.GetDataByString(arrayData, "BuyType"));
		// Price is filled from the "UnLockPrice" column, not from a column named Price.
		data.Price = dataTable.GetDataByInt(arrayData, "UnLockPrice");
        // Each column name is "UnLockPrice_" followed by the rate as string.Format renders it. A
        // rate of 30 would read "UnLockPrice_30", so the sheet needs one such column per rate.
        for( int i = 0; i < QDataPlaneAbility.saleStepRate.Length; i++ ) {
            data.PriceSale[i] = dataTable.GetDataByInt( arrayData, string.Format( "UnLockPrice_{0}", QDataPlaneAbility.saleStepRate [i] ) );
        }


		// Only the integer 1 locks the entry; 0, 2 or any other value leaves IsLock false.
		data.IsLock = dataTable.GetDataByInt(arrayData, "IsLock") == 1 ? true : false;

		// Step is cast straight from the integer column rather than parsed from text, so any
		// number is stored as is, including one that matches no CLASS_UPGRADE_STEP member.
		data.Step = (CLASS_UPGRADE_STEP)dataTable.GetDataByInt(arrayData, "Step");
		data.StepUPType = (STEPUP_TYPE)System.Enum.Parse(typeof(STEPUP_TYPE), dataTable.GetDataByString(arrayData, "StepUpType"));
		data.StepUpSub = dataTable.GetDataByInt(arrayData, "StepUpSub");
		data.StepUpPrice = dataTable.GetDataByInt(arrayData, "StepUpPrice");
        // Follows the same rate-suffixed pattern as the unlock price and fills StepUpPriceSale
        // from "StepUpPrice_" plus each rate.
        for( int i = 0; i < QDataPlaneAbility.saleStepRate.Length; i++ ) {
            data.StepUpPriceSale [i] = dataTable.GetDataByInt( arrayData, string.Format( "StepUpPrice_{0}", QDataPlaneAbility.saleStepRate [i] ) );
        }
		data.FreeStepUpPrice = dataTable.GetDataByInt(arrayData, "FreeStepUpPrice");
		data.StepUpResult = (STEPUP_RESULT_TYPE)System.Enum.Parse(typeof(STEPUP_RESULT_TYPE), dataTable.GetDataByString(arrayData, "StepUpResult"));

		data.Icon_Resource = dataTable.GetDataByString(arrayData, "Icon_Resource");

		data.Script = dataTable.GetDataByString(arrayData, "Script");
		data.Class = dataTable.GetDataByString(arrayData, "Class");
		
		return data;
	}
}
#endregion
#region 스테이지적출현

/// <summary>
/// Holds one spawn row: an ID, a spawn time in whole numbers and five enemy slots.
/// </summary>
[System.Serializable]
public class QDataStreamAppear
{
	public int SpawnID;

	public int SpawnTime;

	/// <summary>
	/// Create's loop runs to Enemy.Length, so resizing this array changes how many Enemy columns
	/// are read.
	/// </summary>
	public int[] Enemy = new int[5];

	public static QDataStreamAppear Create(GaldeVioDataTable dataTable, ArrayList arrayData)
	{
		QDataStreamAppear data = new QDataStreamAppear();

		data.SpawnID = dataTable.GetDataByInt(arrayData, "SpawnID");
		data.SpawnTime = dataTable.GetDataByInt(arrayData, "SpawnTime");

		for (int i = 0; i < data.Enemy.Length; ++i)
		{
			// The {0:00} format pads to two digits, so i = 0 reads "Enemy01" and i = 4 reads
			// "Enemy05".
			data.Enemy[i] = dataTable.GetDataByInt(arrayData, string.Format("Enemy{0:00}", i + 1));
		}

		return data;
	}

}
#endregion


/// <summary>
/// Shared base of the weapon, bomb and ability upgrade records. It has no Create of its own. Each
/// subclass fills PartsID from its own ID column ("WeaponID", "BombID" or "AbilityID") and
/// PartsLevel from "Level".
/// </summary>
[System.Serializable]
public class QPartsData
{
	public int PartsID;

	public int PartsLevel;

	public int RequireCore;
	/// <summary>
	/// Holds discounted core costs indexed like QDataPlaneAbility.saleStepRate. Every subclass
	/// fills it from "RequireCore_" plus the rate.
	/// </summary>
	public int[] RequireCoreSale = new int[QDataPlaneAbility.saleStepRate.Length];

	/// <summary>
	/// Every subclass fills this from the "Script" column.
	/// </summary>
	public string UpgardeScript;

}

// 플레이어 무기 Upgrade 클래스
#region Weapon UpgradeData
[System.Serializable]
public class QDataUpGradeWeapon : QPartsData
{
	public MAIN_PLANE_TYPE PlaneType;

	public int PlaneID;

	public int NextUpgrade;

	public string Bullet;

	public int BulletDamage;

	public float ColliderSize;

	public float BombChargeMain;

	/// <summary>
	/// Reads one weapon upgrade row. PlaneType goes through Enum.Parse and throws on text that
	/// matches no MAIN_PLANE_TYPE member. ColliderSize and BombChargeMain are the only float reads.
	/// </summary>
	public static QDataUpGradeWeapon Create(GaldeVioDataTable dataTable, ArrayList arrayData)
	{
		QDataUpGradeWeapon data = new QDataUpGradeWeapon();

		data.PartsID = dataTable.GetDataByInt(arrayData, "WeaponID");
		data.PlaneType = (MAIN_PLANE_TYPE)System.Enum.Parse(typeof(MAIN_PLANE_TYPE), dataTable.GetDataByString(arrayData, "PlaneType"));
		data.PlaneID = dataTable.GetDataByInt(arrayData, "PlaneID");
		data.PartsLevel = dataTable.GetDataByInt(arrayData, "Level");
		data.NextUpgrade = dataTable.GetDataByInt(arrayData, "NextUpgrade");
		data.Bullet = dataTable.GetDataByString(arrayData, "Bullet");
		data.BulletDamage = dataTable.GetDataByInt(arrayData, "BulletDamage");
		data.ColliderSize = dataTable.GetDataByFloat(arrayData, "ColliderSize");
		data.BombChargeMain = dataTable.GetDataByFloat(arrayData, "BombChargeMain");
		data.RequireCore = dataTable.GetDataByInt(arrayData, "RequireCore");
        // This loop relies on RequireCoreSale having been allocated by the QPartsData field
        // initializer with the same length it iterates over.
        for( int i = 0; i < QDataPlaneAbility.saleStepRate.Length; i++ ) {
            data.RequireCoreSale [i] = dataTable.GetDataByInt( arrayData, string.Format( "RequireCore_{0}", QDataPlaneAbility.saleStepRate [i] ) );
        }
		data.UpgardeScript = dataTable.GetDataByString(arrayData, "Script");
	
		return data;
	}
}
#endregion

#region Bomb UpgradeData
/// <summary>
/// Holds one bomb upgrade level for a plane, built on the shared part fields of QPartsData.
/// </summary>
[System.Serializable]
public class QDataUpGradeBomb : QPartsData
{
	public MAIN_PLANE_TYPE PlaneType;
	
	public int PlaneID;
	
	public int NextUpgrade;
	
	public int AddBombPower;
	
	public int AddBombTickDamage;

	public int ReduceBP;
	
	public static QDataUpGradeBomb Create(GaldeVioDataTable dataTable, ArrayList arrayData)
	{
		QDataUpGradeBomb data = new QDataUpGradeBomb();
		
		// The part ID for bombs comes from "BombID", so a lookup by PartsID across part types must
		// also know which table a record came from.
		data.PartsID = dataTable.GetDataByInt(arrayData, "BombID");
		data.PlaneType = (MAIN_PLANE_TYPE)System.Enum.Parse(typeof(MAIN_PLANE_TYPE), dataTable.GetDataByString(arrayData, "PlaneType"));
		data.PlaneID = dataTable.GetDataByInt(arrayData, "PlaneID");
		data.PartsLevel = dataTable.GetDataByInt(arrayData, "Level");
        data.NextUpgrade = dataTable.GetDataByInt(arrayData, "NextUpgrade");
		data.AddBombPower = dataTable.GetDataByInt(arrayData, "AddBombPower");
		// The field AddBombTickDamage is read from the shortened column "AddBombTicDam". The
		// column name, not the field name, is what gets looked up.
		data.AddBombTickDamage = dataTable.GetDataByInt(arrayData, "AddBombTicDam");
		data.ReduceBP = dataTable.GetDataByInt (arrayData, "ReduceBP");
		data.RequireCore = dataTable.GetDataByInt(arrayData, "RequireCore");
        for( int i = 0; i < QDataPlaneAbility.saleStepRate.Length; i++ ) {
            data.RequireCoreSale [i] = dataTable.GetDataByInt( arrayData, string.Format( "RequireCore_{0}", QDataPlaneAbility.saleStepRate [i] ) );
        }
		data.UpgardeScript = dataTable.GetDataByString(arrayData, "Script");

		return data;
	}
}
#endregion

#region Ability UpgradeData
/// <summary>
/// Holds one ability upgrade level for a plane, built on QPartsData.
/// </summary>
[System.Serializable]
public class QDataUpGradeAbility : QPartsData
{
	public MAIN_PLANE_TYPE PlaneType;
	
	public int PlaneID;
	
	public int NextUpgrade;

	public int SuperShotTime;
	
	public int SuperShotDamage;

	public int AddSuperShotDamage;

	public int AddRiskDamage;

	public int AddStream;

	/// <summary>
	/// Every numeric value here is an integer read, SuperShotTime included. Only PlaneType is
	/// parsed as an enum.
	/// </summary>
	public static QDataUpGradeAbility Create(GaldeVioDataTable dataTable, ArrayList arrayData)
	{
		QDataUpGradeAbility data = new QDataUpGradeAbility();
		
		data.PartsID = dataTable.GetDataByInt(arrayData, "AbilityID");
		data.PlaneType = (MAIN_PLANE_TYPE)System.Enum.Parse(typeof(MAIN_PLANE_TYPE), dataTable.GetDataByString(arrayData, "PlaneType"));
		data.PlaneID = dataTable.GetDataByInt(arrayData, "PlaneID");
		data.PartsLevel = dataTable.GetDataByInt(arrayData, "Level");
		data.NextUpgrade = dataTable.GetDataByInt(arrayData, "NextUpgrade");
		data.SuperShotTime = dataTable.GetDataByInt(arrayData, "SuperShotTime");
		data.SuperShotDamage = dataTable.GetDataByInt(arrayData, "SuperShotDamage");
		data.AddSuperShotDamage = dataTable.GetDataByInt(arrayData, "AddSuperShotDamage");
		data.AddRiskDamage = dataTable.GetDataByInt(arrayData, "AddRiskDamage");
		data.AddStream = dataTable.GetDataByInt(arrayData, "AddStream");
		data.RequireCore = dataTable.GetDataByInt(arrayData, "RequireCore");
        for( int i = 0; i < QDataPlaneAbility.saleStepRate.Length; i++ ) {
            data.RequireCoreSale [i] = dataTable.GetDataByInt( arrayData, string.Format( "RequireCore_{0}", QDataPlaneAbility.saleStepRate [i] ) );
        }
		data.UpgardeScript = dataTable.GetDataByString(arrayData, "Script");
		
		return data;
	}
}
#endregion

#region 플레이어 샷추가
/// <summary>
/// Holds an added shot for a plane at a given level. Unlike the upgrade records it does not derive
/// from QPartsData and carries no core cost.
/// </summary>
[System.Serializable]
public class QDataWeaponAddShot
{
	public int AddShotID;

	public MAIN_PLANE_TYPE PlaneType;
	
	public int PlaneID;

	public int Level;

	public int NextUpgrade;

	public PLAYER_SUBWEAPON_TYPE ShotType;

	public int ShotCount;

	public int ShotCooltime;

	public string ShotFX;

	public int ShotDamage;

	public int DistanceDamage;

	public float ColliderSize;

	/// <summary>
	/// The shot refers to another shot by ID and level. Create only stores the two integers, and
	/// resolving them is up to the caller.
	/// </summary>
	public int SupportShotID;

	public int SupportShotLevel;

	/// <summary>
	/// Reads the row field by field. Two fields go through Enum.Parse: PlaneType against
	/// MAIN_PLANE_TYPE and ShotType against PLAYER_SUBWEAPON_TYPE.
	/// </summary>
	public static QDataWeaponAddShot Create(GaldeVioDataTable dataTable, ArrayList arrayData)
	{
		QDataWeaponAddShot data = new QDataWeaponAddShot();
		
		data.AddShotID = dataTable.GetDataByInt(arrayData, "AddShotID");

		data.PlaneType = (MAIN_PLANE_TYPE)System.Enum.Parse(typeof(MAIN_PLANE_TYPE), dataTable.GetDataByString(arrayData, "PlaneType"));

		data.PlaneID = dataTable.GetDataByInt(arrayData, "PlaneID");

		data.Level = dataTable.GetDataByInt(arrayData, "Level");

		// ShotType is parsed against PLAYER_SUBWEAPON_TYPE, not SUB_TYPE, so its cell text must
		// use that enum's member names.
		data.ShotType = (PLAYER_SUBWEAPON_TYPE)System.Enum.Parse(typeof(PLAYER_SUBWEAPON_TYPE), dataTable.GetDataByString(arrayData, "ShotType"));

		data.ShotCount = dataTable.GetDataByInt(arrayData, "ShotCount");

		data.ShotCooltime = dataTable.GetDataByInt(arrayData, "ShotCooltime");

		data.ShotFX = dataTable.GetDataByString(arrayData, "ShotFX");

		data.ShotDamage = dataTable.GetDataByInt(arrayData, "ShotDamage");

		data.DistanceDamage = dataTable.GetDataByInt(arrayData, "DistanceDamage");

		data.ColliderSize = dataTable.GetDataByFloat(arrayData, "ColliderSize");

		data.SupportShotID = dataTable.GetDataByInt(arrayData, "SupportShotID");

		data.SupportShotLevel = dataTable.GetDataByInt(arrayData, "SupportShotLevel");

		return data;
	}
}
#endregion

#region 서브무기 업그레이드
/// <summary>
/// Holds one sub weapon upgrade level. It declares its own RequireCore and RequireCoreSale rather
/// than deriving from QPartsData, but they are filled the same way.
/// </summary>
[System.Serializable]
public class QDataUpGradeSub
{
	public int UpgradeID;

	public int Level;

	public SUB_TYPE SubType;

	public int SubID;

	public int NextUpgrade;

	public int ShotDamage;

	public string ShotFx;

	public float ColliderSize;

	public int Shot_Cool;

	public float BombChargeSub;

	public int ShotSpeed;

	public int RequireCore;
	/// <summary>
	/// This array is sized from QDataPlaneAbility.saleStepRate at construction, exactly like the
	/// QPartsData array, and Create's loop depends on that match.
	/// </summary>
	public int[] RequireCoreSale = new int[QDataPlaneAbility.saleStepRate.Length];

	public string UpgardeScript;

	/// <summary>
	/// The stat columns carry a "1" suffix (ShotDamage1, ShotFx1, ColliderSize1, Shot_Cool1,
	/// ShotSpeed1). BombChargeSub, RequireCore and Script have no suffix.
	/// </summary>
	public static QDataUpGradeSub Create(GaldeVioDataTable dataTable, ArrayList arrayData)
	{
		QDataUpGradeSub data = new QDataUpGradeSub();

		data.UpgradeID = dataTable.GetDataByInt(arrayData, "UpgradeID");

		data.SubType = (SUB_TYPE)System.Enum.Parse(typeof(SUB_TYPE), dataTable.GetDataByString(arrayData, "SubType"));

		data.SubID = dataTable.GetDataByInt(arrayData, "SubID");

		data.Level = dataTable.GetDataByInt(arrayData, "Level");

		data.NextUpgrade = dataTable.GetDataByInt(arrayData, "NextUpgrade");

		data.ShotDamage = dataTable.GetDataByInt(arrayData, "ShotDamage1");

		data.ShotFx = dataTable.GetDataByString(arrayData, "ShotFx1");

		data.ColliderSize = dataTable.GetDataByFloat(arrayData, "ColliderSize1");

		data.Shot_Cool = dataTable.GetDataByInt(arrayData, "Shot_Cool1");

		data.BombChargeSub = dataTable.GetDataByFloat(arrayData, "BombChargeSub");

		data.ShotSpeed = dataTable.GetDataByInt(arrayData, "ShotSpeed1");

		data.RequireCore = dataTable.GetDataByInt(arrayData, "RequireCore");
        for( int i = 0; i < QDataPlaneAbility.saleStepRate.Length; i++ ) {
            data.RequireCoreSale [i] = dataTable.GetDataByInt( arrayData, string.Format( "RequireCore_{0}", QDataPlaneAbility.saleStepRate [i] ) );
        }
		data.UpgardeScript = dataTable.GetDataByString(arrayData, "Script");

		return data;
	}
}

#endregion

#region 적 능력치
/// <summary>
/// Holds an enemy's stats for one ID and level. EnemyType and AttackType stay raw integers here
/// rather than enums, so no parse can fail on them.
/// </summary>
[System.Serializable]
public class QDataEnemyAbility
{
	public int EnemyID;

	public string EnemyName;

	public int EnemyType;

	public int Level;

	public int HP;

	public int AttackType;

	public int AttackCount;

	public int Attack;

	public float AttackStart;

	public float AttackCool;

	public int BodyDamage;
	
	public string ShotFX;

	public float ShotSpeed;

	public float QuickshotTime;

	public int StreamPoint;

	public int Score;

	public int LootCount;

	public int LootZem;

	public int LootItem;


	/// <summary>
	/// Reads each column once. AttackStart, AttackCool, QuickshotTime and ShotSpeed are float
	/// reads, and every other field is an integer or a string.
	/// </summary>
	public static QDataEnemyAbility Create(GaldeVioDataTable dataTable, ArrayList arrayData)
	{
		QDataEnemyAbility data = new QDataEnemyAbility();

		data.EnemyID = dataTable.GetDataByInt(arrayData, "EnemyID");

		data.EnemyName = dataTable.GetDataByString(arrayData, "EnemyName");

		data.EnemyType = dataTable.GetDataByInt(arrayData, "EnemyType");

		data.Level = dataTable.GetDataByInt(arrayData, "Level");

		data.HP = dataTable.GetDataByInt(arrayData, "HP");

		data.AttackType = dataTable.GetDataByInt(arrayData, "AttackType");

		data.AttackCount = dataTable.GetDataByInt(arrayData, "AttackCount");

		data.Attack = dataTable.GetDataByInt(arrayData, "Attack");

		data.AttackStart = dataTable.GetDataByFloat(arrayData, "AttackStart");

		data.AttackCool = dataTable.GetDataByFloat(arrayData, "AttackCool");
		
		data.BodyDamage = dataTable.GetDataByInt(arrayData, "BodyDamage");

		data.QuickshotTime = dataTable.GetDataByFloat(arrayData, "QuickshotTime");

		data.ShotFX = dataTable.GetDataByString(arrayData, "ShotFX");

		data.ShotSpeed = dataTable.GetDataByFloat(arrayData, "ShotSpeed");

		data.StreamPoint = dataTable.GetDataByInt(arrayData, "StreamPoint");

		data.Score = dataTable.GetDataByInt(arrayData, "Score");

		data.LootCount = dataTable.GetDataByInt(arrayData, "LootCount");

		data.LootZem = dataTable.GetDataByInt(arrayData, "LootZem");

		data.LootItem = dataTable.GetDataByInt(arrayData, "LootItem");

		return data;
	}
}

#endregion

#region 보스 능력치
/// <summary>
/// Holds a boss's stats, with fixed slots for ten skill IDs and five part IDs.
/// </summary>
[System.Serializable]
public class QDataBossAbility
{
	public int BossID;

	public string BossName;

	public BOSS_TYPE BossType;

	public int Level;

	public int HP;

	public int Armor;

	public int BodyDamage;

	/// <summary>
	/// Slot i holds column "Skill" plus i + 1, so SkillID[0] reads "Skill1" and SkillID[9] reads
	/// "Skill10". Create assigns each index by hand, so resizing this array needs matching lines
	/// there.
	/// </summary>
	public int[] SkillID = new int[10];

	/// <summary>
	/// Parts[0] through Parts[4] come from "Parts1" through "Parts5", also assigned one line per
	/// index.
	/// </summary>
	public int[] Parts = new int[5];

	public int Score;

	public int LootCount;

	public int LootZem;

	public int LootItem;

	public bool IsBoss;



	public static QDataBossAbility Create(GaldeVioDataTable dataTable, ArrayList arrayData)
	{
		QDataBossAbility data = new QDataBossAbility();

		data.BossID = dataTable.GetDataByInt(arrayData, "BossID");

		data.BossName = dataTable.GetDataByString(arrayData, "BossName");

		// BossType is parsed by name against BOSS_TYPE, so this cell must hold a member name or
		// number, unlike the plain integer type columns in QDataEnemyAbility.
		data.BossType = (BOSS_TYPE)System.Enum.Parse(typeof(BOSS_TYPE), dataTable.GetDataByString(arrayData, "BossType"));

		data.Level = dataTable.GetDataByInt(arrayData, "Level");

		data.HP = dataTable.GetDataByInt(arrayData, "HP");

		data.Armor = dataTable.GetDataByInt(arrayData, "Armor");

		data.BodyDamage = dataTable.GetDataByInt(arrayData, "BodyDamage");

		data.SkillID[0] = dataTable.GetDataByInt(arrayData, "Skill1");
		data.SkillID[1] = dataTable.GetDataByInt(arrayData, "Skill2");
		data.SkillID[2] = dataTable.GetDataByInt(arrayData, "Skill3");
		data.SkillID[3] = dataTable.GetDataByInt(arrayData, "Skill4");
		data.SkillID[4] = dataTable.GetDataByInt(arrayData, "Skill5");
		data.SkillID[5] = dataTable.GetDataByInt(arrayData, "Skill6");
		data.SkillID[6] = dataTable.GetDataByInt(arrayData, "Skill7");
		data.SkillID[7] = dataTable.GetDataByInt(arrayData, "Skill8");
		data.SkillID[8] = dataTable.GetDataByInt(arrayData, "Skill9");
		data.SkillID[9] = dataTable.GetDataByInt(arrayData, "Skill10");

		data.Parts[0] = dataTable.GetDataByInt(arrayData, "Parts1");
		data.Parts[1] = dataTable.GetDataByInt(arrayData, "Parts2");
		data.Parts[2] = dataTable.GetDataByInt(arrayData, "Parts3");
		data.Parts[3] = dataTable.GetDataByInt(arrayData, "Parts4");
		data.Parts[4] = dataTable.GetDataByInt(arrayData, "Parts5");
	
		data.Score = dataTable.GetDataByInt(arrayData, "Score");

		data.LootCount = dataTable.GetDataByInt(arrayData, "LootCount");

		data.LootZem = dataTable.GetDataByInt(arrayData, "LootZem");

		data.LootItem = dataTable.GetDataByInt(arrayData, "LootItem");

		// Any positive value in the "Isboss" column (lower-case b) sets IsBoss, and zero or a
		// negative value leaves it false. IsLock in QDataSubAbility, by contrast, needs exactly 1.
		data.IsBoss = dataTable.GetDataByInt(arrayData, "Isboss") > 0;
		
		return data;
	}
}

#endregion

#region 보스 스킬
/// <summary>
/// Holds one boss skill's parameters: movement, attack type, damage, bullets, summons, timing and
/// firing angles.
/// </summary>
[System.Serializable]
public class QDataBossSkill
{
	public int SkillID;

	public int SkillType;

	public BOSS_PARTS_TYPE DestroyParts;

	public int MoveType;

	public BOSS_ATTACK_TYPE AttackType;

	public int Damage;

	public int UseCount;

	public int UseDelay;

	public int BulletCount;

	public int SummonCount;

	public int SummonLevel;

	public int SkillTime;

	public int AbnormalValue;

	public int AbnormalTime;

	public int HP;

	public int AddSpeed;

	public float StartAngle;

	public float EndAngle;

	public float BulletSpeed;

	public int ShotPoint;

	public int PointCount;

	/// <summary>
	/// DestroyParts and AttackType are the two enum parses here. All other fields are integer reads
	/// except StartAngle, EndAngle and BulletSpeed, which are floats.
	/// </summary>
	public static QDataBossSkill Create(GaldeVioDataTable dataTable, ArrayList arrayData)
	{
		QDataBossSkill data = new QDataBossSkill();

		data.SkillID = dataTable.GetDataByInt(arrayData, "SkillID");

		data.SkillType = dataTable.GetDataByInt(arrayData, "SkillType");

		// DestroyParts is parsed against BOSS_PARTS_TYPE, the same enum used for
		// QDataBossPartsAbility.PartsType.
		data.DestroyParts = (BOSS_PARTS_TYPE)System.Enum.Parse(typeof(BOSS_PARTS_TYPE), dataTable.GetDataByString(arrayData, "DestroyParts"));

		data.MoveType = dataTable.GetDataByInt(arrayData, "MoveType");

		data.AttackType = (BOSS_ATTACK_TYPE)System.Enum.Parse(typeof(BOSS_ATTACK_TYPE), dataTable.GetDataByString(arrayData, "AttackType"));

		// Damage is filled from the "SkillDamage" column, not from one named Damage.
		data.Damage = dataTable.GetDataByInt(arrayData, "SkillDamage");

		data.UseCount = dataTable.GetDataByInt(arrayData, "UseCount");

		data.UseDelay = dataTable.GetDataByInt(arrayData, "UseDelay");

		data.BulletCount = dataTable.GetDataByInt(arrayData, "BulletCount");

		data.SummonCount = dataTable.GetDataByInt(arrayData, "SummonCount");

		data.SummonLevel = dataTable.GetDataByInt(arrayData, "SummonLevel");

		data.SkillTime = dataTable.GetDataByInt(arrayData, "SkillTime");

		data.AbnormalValue = dataTable.GetDataByInt(arrayData, "AbnormalValue");

		data.AbnormalTime = dataTable.GetDataByInt(arrayData, "AbnormalTime");

		data.HP = dataTable.GetDataByInt(arrayData, "HP");

		data.AddSpeed = dataTable.GetDataByInt(arrayData, "AddSpeed");

		data.StartAngle = dataTable.GetDataByFloat(arrayData, "StartAngle");

		data.EndAngle = dataTable.GetDataByFloat(arrayData, "EndAngle");

		data.BulletSpeed = dataTable.GetDataByFloat(arrayData, "BulletSpeed");

		data.ShotPoint = dataTable.GetDataByInt(arrayData, "ShotPoint");

		data.PointCount = dataTable.GetDataByInt(arrayData, "PointCount");

		return data;
	}
}
#endregion

#region 보스 파츠
/// <summary>
/// Holds one boss part: its own HP, a share of the boss's HP, destruct damage and up to three
/// skills.
/// </summary>
[System.Serializable]
public class QDataBossPartsAbility
{
	public int PartsID;

	public string PartsName;

	public BOSS_PARTS_TYPE PartsType;

	public int HP;

	public int ShareBossHP;

	public int DestructDamage;

	public int[] SkillIDs = new int[3];

	public int BlindType;

	public static QDataBossPartsAbility Create(GaldeVioDataTable dataTable, ArrayList arrayData)
	{
		QDataBossPartsAbility data = new QDataBossPartsAbility();

		data.PartsID = dataTable.GetDataByInt(arrayData, "PartsID");

		data.PartsName = dataTable.GetDataByString(arrayData, "PartsName");

		data.PartsType = (BOSS_PARTS_TYPE)System.Enum.Parse(typeof(BOSS_PARTS_TYPE), dataTable.GetDataByString(arrayData, "PartsType"));

		data.HP = dataTable.GetDataByInt(arrayData, "HP");

		data.ShareBossHP = dataTable.GetDataByInt(arrayData, "ShareBossHP");

		data.DestructDamage = dataTable.GetDataByInt(arrayData, "DestructDamage");

		// The first skill slot reads the unnumbered column "Skill", while the next two read
		// "Skill2" and "Skill3".
		data.SkillIDs[0] = dataTable.GetDataByInt(arrayData, "Skill");

		data.SkillIDs[1] = dataTable.GetDataByInt(arrayData, "Skill2");

		data.SkillIDs[2] = dataTable.GetDataByInt(arrayData, "Skill3");

		data.BlindType = dataTable.GetDataByInt(arrayData, "BlindType");

		return data;
	}
}
#endregion

#region 보석적량상자적량
/// <summary>
/// Holds a gem loot entry with four integer values.
/// </summary>
[System.Serializable]
public class QDataLootZem
{
	public int LootZemID;
	/// <summary>
	/// Zem[0] through Zem[3] come from "Zem1" through "Zem4", one hand-written line each in Create.
	/// </summary>
	public int[] Zem = new int[4];

	public static QDataLootZem Create(GaldeVioDataTable dataTable, ArrayList arrayData)
	{
		QDataLootZem data = new QDataLootZem();

		data.LootZemID = dataTable.GetDataByInt(arrayData, "LootZemID");

		data.Zem[0] = dataTable.GetDataByInt(arrayData, "Zem1");

		data.Zem[1] = dataTable.GetDataByInt(arrayData, "Zem2");

		data.Zem[2] = dataTable.GetDataByInt(arrayData, "Zem3");

		data.Zem[3] = dataTable.GetDataByInt(arrayData, "Zem4");

		return data;
	}
}
#endregion

#region 아이템상자적량
/// <summary>
/// Holds an item loot table: one integer rate for each LootItemType.
/// </summary>
[System.Serializable]
public class QDataLootItem
{
	public int LootItemID;

	/// <summary>
	/// Pairs one LootItemType with the integer rate read from the column of that type's name.
	/// </summary>
	public class ItemRate
	{
		public LootItemType Type;
		public int Rate;
	}

	/// <summary>
	/// Allocated per instance and only appended to by Create, so a record from Create holds exactly
	/// one entry per value that Enum.GetValues returns.
	/// </summary>
	public List<ItemRate> LootData = new List<ItemRate>();

	// LootItemType 순서대로 한 칼럼씩(칼럼 이름 = LootItemType 이름) 드랍 확률을 읽는다.
	public static QDataLootItem Create(GaldeVioDataTable dataTable, ArrayList arrayData)
	{
		QDataLootItem data = new QDataLootItem();

		data.LootItemID = dataTable.GetDataByInt(arrayData, "LootItemID");

		// Enum.GetValues returns the values sorted by their underlying number, so LootData follows
		// that numeric order. Adding a member to LootItemType makes Create look up one more
		// column, named after it.
		foreach (LootItemType type in System.Enum.GetValues(typeof(LootItemType)))
		{
			ItemRate rate = new ItemRate();
			rate.Type = type;
			rate.Rate = dataTable.GetDataByInt(arrayData, type.ToString());
			data.LootData.Add(rate);
		}

		return data;
	}
}
#endregion

#region 보스등장
/// <summary>
/// Holds a boss spawn entry for a stage: timing, boss level and count, five champion slots, ten
/// boss slots and a stage script.
/// </summary>
[System.Serializable]
public class QDataBossApper
{
	public int SpawnID;
	public int SpawnTime;
	public int Stage;
	public int BossLevel;
	public int BossCount;

	/// <summary>
	/// Filled from "Champ1" through "Champ5" with no zero padding, so the fifth slot reads
	/// "Champ5", not "Champ05".
	/// </summary>
	public int[] Champ = new int[5];
	/// <summary>
	/// Filled from "Boss1" through "Boss10". With the plain {0} format, index 9 reads "Boss10".
	/// </summary>
	public int[] Boss = new int[10];

	public string StageScript;

	/// <summary>
	/// Both slot loops run to their array's Length, so resizing Champ or Boss changes how many
	/// columns are read.
	/// </summary>
	public static QDataBossApper Create(GaldeVioDataTable dataTable, ArrayList arrayData)
	{
		QDataBossApper data = new QDataBossApper();

		data.SpawnID = dataTable.GetDataByInt(arrayData, "SpawnID");
		data.SpawnTime = dataTable.GetDataByInt(arrayData, "SpawnTime");
		data.Stage = dataTable.GetDataByInt(arrayData, "Stage");
		data.BossLevel = dataTable.GetDataByInt(arrayData, "BossLevel");
		data.BossCount = dataTable.GetDataByInt(arrayData, "BossCount");

		for (int i = 0; i < data.Champ.Length; ++i)
		{
			data.Champ[i] = dataTable.GetDataByInt(arrayData, string.Format("Champ{0}", i + 1));
		}

		for (int i = 0; i < data.Boss.Length; ++i)
		{
			data.Boss[i] = dataTable.GetDataByInt(arrayData, string.Format("Boss{0}", i + 1));
		}

		data.StageScript = dataTable.GetDataByString(arrayData, "StageScript");

		return data;

	}
}
#endregion

#region 스테이지적출현
/// <summary>
/// Holds one enemy wave: a spawn time, three appear pattern, position and disappear slots, and
/// fifteen paired enemy and movement slots.
/// </summary>
[System.Serializable]
public class QDataEnemyAppear
{
	public int SpawnID;
	/// <summary>
	/// SpawnTime is a float read here, whereas QDataStreamAppear.SpawnTime is an integer.
	/// </summary>
	public float SpawnTime;
	public int[] AppearPattern = new int[3];
	public int[] SpawnPosition = new int[3];
	public int[] DisappearType = new int[3];
	public int[] Enemy = new int[15];
	public int[] MoveType = new int[15];

	public static QDataEnemyAppear Create(GaldeVioDataTable dataTable, ArrayList arrayData)
	{
		QDataEnemyAppear data = new QDataEnemyAppear();


		data.SpawnID = dataTable.GetDataByInt(arrayData, "SpawnID");
		data.SpawnTime = dataTable.GetDataByFloat(arrayData, "SpawnTime");

		// The three three-slot arrays use unpadded suffixes: "AppearPattern1" to "AppearPattern3",
		// "SpawnPosition1" to "SpawnPosition3" and "DisappearType1" to "DisappearType3".
		for (int i = 0; i < data.AppearPattern.Length; ++i)
		{
			data.AppearPattern[i] = dataTable.GetDataByInt(arrayData, string.Format("AppearPattern{0}", i + 1));
		}
		for (int i = 0; i < data.SpawnPosition.Length; ++i)
		{
			data.SpawnPosition[i] = dataTable.GetDataByInt(arrayData, string.Format("SpawnPosition{0}", i + 1));
		}
		for (int i = 0; i < data.DisappearType.Length; ++i)
		{
			data.DisappearType[i] = dataTable.GetDataByInt(arrayData, string.Format("DisappearType{0}", i + 1));
		}

		// Enemy and MoveType use two-digit padding, so i = 0 reads "Enemy01" and "Move01" and i =
		// 14 reads "Enemy15" and "Move15". MoveType is read from "Move" columns, not "MoveType".
		for (int i = 0; i < data.Enemy.Length; ++i)
		{
			data.Enemy[i] = dataTable.GetDataByInt(arrayData, string.Format("Enemy{0:00}", i + 1));
		}
		for (int i = 0; i < data.MoveType.Length; ++i)
		{
			data.MoveType[i] = dataTable.GetDataByInt(arrayData, string.Format("Move{0:00}", i + 1));
		}
		return data;
	}
}
#endregion


#region 인게임 아이템
/// <summary>
/// Holds an in-game item with both a percent value and an integer value, a category, a buff time
/// and a script string.
/// </summary>
[System.Serializable]
public class QDataInGameItem
{
	public int ItemID;
	public string ItemName;
	public int PercentValue;
	public int IntValue;
	public INGAME_ITEM_CATEGORY Category;
	public int BuffTime;
	public string ItemScript;

	public static QDataInGameItem Create(GaldeVioDataTable dataTable, ArrayList arrayData)
	{
		QDataInGameItem data = new QDataInGameItem();
	
		data.ItemID = dataTable.GetDataByInt(arrayData, "ItemID");

		data.ItemName = dataTable.GetDataByString(arrayData, "ItemName");
		
		data.PercentValue = dataTable.GetDataByInt(arrayData, "PercentValue");

		data.IntValue = dataTable.GetDataByInt(arrayData, "IntValue");

		// Category goes through Enum.Parse, so text that names no INGAME_ITEM_CATEGORY member
		// makes Create throw instead of returning the item.
		data.Category = (INGAME_ITEM_CATEGORY)System.Enum.Parse(typeof(INGAME_ITEM_CATEGORY), dataTable.GetDataByString(arrayData, "Category"));

		data.BuffTime = dataTable.GetDataByInt(arrayData, "BuffTime");

		data.ItemScript = dataTable.GetDataByString(arrayData, "ItemScript");

		return data;
	}
}
#endregion
