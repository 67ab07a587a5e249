/*
 * Loads game data tables from per-type byte arrays stored on a prefab component, and answers
 * lookups against them. The static Get property loads the prefab from Resources on first use and
 * runs Init. Init builds one GaldeVioDataTable for each usable m_cryptData slot, keyed by
 * GAME_DATA_TYPE with the slot index as the enum value, and then sorts the parts-ability rows into
 * groups. SetGameData, CheckCryptDataCount and SignDataUpdateDate fill and stamp the array. The
 * Find methods pick a table, often from the current mode, tutorial number or loot type, then look
 * up a row by int key or scan rows for a field match.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Holds the byte data for each table type plus the parsed tables built from it. Every lookup goes
/// through the parsed Hashtable, so Init must have run before any Find call.
/// </summary>
[Serializable]
public class GaldeVioDataMgr : MonoBehaviour
{
    /// <summary>
    /// Lazily set by Get and reset to null by OnApplicationQuit, so the next Get after that loads
    /// the prefab again.
    /// </summary>
    private static GaldeVioDataMgr instance = null;
    /// <summary>
    /// Maps a GAME_DATA_TYPE to its GaldeVioDataTable. A type is present only if Init found usable
    /// bytes in its slot.
    /// </summary>
    private Hashtable m_tableGameData = new Hashtable();
    /// <summary>
    /// Indexed by (int)GAME_DATA_TYPE, so slot i holds the bytes for enum value i. The length 68 is
    /// repeated in Init and CheckCryptDataCount and must match in all three places.
    /// </summary>
    public QDataByteArray[] m_cryptData = new QDataByteArray[68];
    /// <summary>
    /// Filled only by SignDataUpdateDate and stays null until that is called.
    /// </summary>
    public string m_lastUpdateDate = null;

    /// <summary>
    /// Singleton accessor. If the prefab can't be loaded, instance stays null, Get returns null,
    /// and the next call tries the load again.
    /// </summary>
    public static GaldeVioDataMgr Get
    {
        get
        {
            if (null == instance)
            {
                // The path is relative to a Resources folder. The cast assumes the asset found
                // there is a GameObject.
                GameObject mGameDataMgrPrefab =
                    (GameObject)Resources.Load("GameData/GaldeVioDataContainer");
                if (null != mGameDataMgrPrefab)
                {
                    // Init runs only on the path that first assigns instance. Later Get calls
                    // return the cached component without re-initialising it.
                    instance = mGameDataMgrPrefab.GetComponent<GaldeVioDataMgr>();
                    instance.Init();
                    DontDestroyOnLoad(mGameDataMgrPrefab);
                }
            }
            return instance;
        }
    }

    /// <summary>
    /// Clearing the static reference here means a later Get, for example on the next play session
    /// in the editor, reloads and re-initialises the component.
    /// </summary>
    public void OnApplicationQuit()
    {
        instance = null;
    }

    /// <summary>
    /// Builds every table from m_cryptData, then derives the parts groups. If it is called again
    /// after tables exist, it returns at once, so the groups are not filled twice.
    /// </summary>
    public void Init()
    {
        // The guard is based on the table count only. If no table was added on an earlier call,
        // Init runs the full loop again.
        if (m_tableGameData.Count > 0)
            return;

        // Slots that are null or whose IsSafe() returns false are skipped. The matching enum type
        // then has no entry in m_tableGameData, and any later lookup of it fails.
        for (int i = 0; i < 68; ++i)
        {
            if (m_cryptData[i] == null)
                continue;
            if (m_cryptData[i].IsSafe() == false)
                continue;

            // The text passed to each table is whatever QCameraUtil.Instance.VolumnDataExtract
            // returns for the slot's GetData() bytes. Because each i is distinct within one pass,
            // the Hashtable.Add inside AddTable gets no duplicate keys here.
            AddTable( (GAME_DATA_TYPE)i, QCameraUtil.Instance.VolumnDataExtract(m_cryptData[i].GetData()));

        }
        // Must come after the loop, because it reads the ePartsAbility table. If that slot was
        // skipped, GetDataTable dereferences a null table and throws.
        CreatePartsBaseGroupList();

    }

    /// <summary>
    /// Hashtable.Add throws ArgumentException if eType is already present, so each type can be
    /// added only once per instance.
    /// </summary>
    private void AddTable(GAME_DATA_TYPE eType, string assetText)
    {
        m_tableGameData.Add(eType, new GaldeVioDataTable(eType, assetText));
    }

    /// <summary>
    /// Replacing the array discards all slot contents and leaves 68 null slots. It has an effect
    /// only when the length differs, for example after an older serialized array with a different
    /// size is loaded.
    /// </summary>
    public void CheckCryptDataCount()
    {
        if (m_cryptData.Length != 68)
        {
            m_cryptData = new QDataByteArray[68];
        }
    }

    /// <summary>
    /// Stores the bytes for one type, creating the slot's holder on first use. A type whose int
    /// value is 68 or more throws IndexOutOfRangeException. Parsed tables are not rebuilt here;
    /// that happens only through Init.
    /// </summary>
    public void SetGameData(GAME_DATA_TYPE eType, byte[] cryptData)
    {
        if (m_cryptData[(int)eType] == null)
        {
            m_cryptData[(int)eType] = new QDataByteArray();
        }
        
        m_cryptData[(int)eType].SetData(cryptData);
    }
    
    public void SignDataUpdateDate()
    {
        // DateTime.Now is local time, and ToString() uses the current culture's format, so the
        // stored text varies with the machine's settings.
        m_lastUpdateDate = System.DateTime.Now.ToString();
    }

    /// <summary>
    /// Static factory that maps each table type to the Create method of its row class, passing the
    /// raw row values in arrayData. Several types share a row class: the enemy-appear and tutorial
    /// tables all build QDataEnemyAppear, and the stream, booster and hyper tables all build
    /// QDataStreamAppear. Any type not listed returns null.
    /// </summary>
    public static object CreateTable(GAME_DATA_TYPE eType, GaldeVioDataTable dataTable, ArrayList arrayData)
    {
        switch (eType)
        {
            case GAME_DATA_TYPE.eBossAbility: return QDataBossAbility.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.eBossSkill: return QDataBossSkill.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.eBossPartsAbility: return QDataBossPartsAbility.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.eEnemyAbility: return QDataEnemyAbility.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.eEnemyAppearEasy:
            case GAME_DATA_TYPE.eEnemyAppear: 
            case GAME_DATA_TYPE.eEnemyAppear1: 
            case GAME_DATA_TYPE.eEnemyAppear2: 
            case GAME_DATA_TYPE.eEnemyAppear3: 
            case GAME_DATA_TYPE.eEnemyAppear4:
            case GAME_DATA_TYPE.eTutorial2Appear:
            case GAME_DATA_TYPE.eTutorial3Appear:
            case GAME_DATA_TYPE.eTutorial4Appear:
            case GAME_DATA_TYPE.eTutorial5Appear:
                return QDataEnemyAppear.Create(dataTable, arrayData);

            case GAME_DATA_TYPE.eBossAppear: 
            case GAME_DATA_TYPE.eBossAppearEasy:
                return QDataBossApper.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.eStreamAppear: 
            case GAME_DATA_TYPE.eBoosterAppear:   
            case GAME_DATA_TYPE.eBoosterAppear1:
            case GAME_DATA_TYPE.eHyperAppear1:
            case GAME_DATA_TYPE.eHyperAppear2:
            case GAME_DATA_TYPE.eHyperAppear3:
                return QDataStreamAppear.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.eLootItem: return QDataLootItem.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.eLootZem: return QDataLootZem.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.eInGameItem: return QDataInGameItem.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.eStoreItem: return QDataStoreItem.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.ePlaneAbility: return QDataPlaneAbility.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.eUpgradeWeapon: return QDataUpGradeWeapon.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.eWeaponAddShot: return QDataWeaponAddShot.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.eUpgradeAbility: return QDataUpGradeAbility.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.eUpgradeBomb: return QDataUpGradeBomb.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.eSubAbility: return QDataSubAbility.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.eUpgradeSub: return QDataUpGradeSub.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.eStore: return QDataStore.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.eGiftBox: return QDataGiftBox.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.eFriendList: return QDataFriendList.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.eUItext: return QDataUIText.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.eSNSMessage: return QDataSNSMessage.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.eMessage: return QDataMessage.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.eSysMessage: return QDataSysMessage.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.eInAppBilling: return QDataBilling.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.eTodayMission: return QDataTodayMission.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.eHelperTip: return QDataHelpTip.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.eStageLeveling: return QDataStageLeveling.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.ePlayerRank: return QDataPlayerRank.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.eWinCountGift: return QDataWinCountGift.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.eLinkList: return QDataLinkList.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.eKaKaoSysMsg: return QDataKaKaoSysMsg.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.eEventRewardTYpe: return QDataEventRewardTYpe.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.eBossHPLineCount: return QDataBossHPLineCount.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.ePartsAbility: return QDataPartsAbility.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.eLootParts: return QDataLootParts.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.ePartsGradeValue: return QDataPartsGradeValue.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.ePartsChance: return QDataPartsChance.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.eMission: return QDataMission.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.eGachaGoldCapsule: return QDataGoldCapsule.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.eGachaCapsuleChance: return QDataCapsuleChance.Create(dataTable, arrayData);
            // The hell variants reuse the same row classes as their normal counterparts, so rows
            // from both parse the same way.
            case GAME_DATA_TYPE.eEnemyAppearHell: return QDataEnemyAppear.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.eBossAppearHell: return QDataBossApper.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.eHellStageLeveling: return QDataStageLeveling.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.eHellEnemyAbility: return QDataEnemyAbility.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.eHellBossAbility: return QDataBossAbility.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.eHellBossSkill: return QDataBossSkill.Create(dataTable, arrayData);
            case GAME_DATA_TYPE.eLootPartsHell: return QDataLootParts.Create(dataTable, arrayData);

            case GAME_DATA_TYPE.eLootPartsHellHeavyGunner: return QDataLootParts.Create(dataTable, arrayData);

            case GAME_DATA_TYPE.eContinue: return QDataContinue.Create(dataTable, arrayData);

            case GAME_DATA_TYPE.eCrystalTicket: return QDataGaChaTiket.Create(dataTable, arrayData);

            // A new GAME_DATA_TYPE needs a case here, or its rows come back as null.
            default: return null;
        }
    }

    /// <summary>
    /// Hashtable's indexer returns null for a missing key, so asking for a type that Init skipped
    /// throws NullReferenceException on the dicData access.
    /// </summary>
    public DataTableType GetDataTable(GAME_DATA_TYPE eType)
    {
        GaldeVioDataTable dataTable = (GaldeVioDataTable)m_tableGameData[eType];
        return dataTable.dicData;
    }

    /// <summary>
    /// Shared by every typed Find wrapper below. It only picks the table; how a missing key is
    /// handled is left to GaldeVioDataTable.FindData.
    /// </summary>
    public object FindData(GAME_DATA_TYPE eType, int key)
    {
        GaldeVioDataTable dataTable = (GaldeVioDataTable)m_tableGameData[eType];
        return dataTable.FindData(key);
    }

    /// <summary>
    /// The table is chosen from the global mode at call time. The same index reads eHellBossAbility
    /// in HELL mode and eBossAbility in every other mode.
    /// </summary>
    public QDataBossAbility FindBossAbilityData(int index)
    {
		if ( SetupDataInfo.Get.m_eModeLevelType == MODE_LEVEL_TYPE.HELL)
		{
			return (QDataBossAbility)FindData(GAME_DATA_TYPE.eHellBossAbility, index);
		}
		else
		{
			return (QDataBossAbility)FindData(GAME_DATA_TYPE.eBossAbility, index);
		}
    }

    /// <summary>
    /// Shifts the requested index by the stage's BossAddLevelValue before looking it up. For
    /// example, with index 5 and a leveling row whose BossAddLevelValue is 3, the lookup uses key
    /// 8. HELL mode reads the hell leveling for the player's current hell level and returns from
    /// eHellBossSkill. All other modes end in eBossSkill.
    /// </summary>
    public QDataBossSkill FindBossSkillData(int index)
    {
		if (SetupDataInfo.Get.m_eModeLevelType == MODE_LEVEL_TYPE.HELL)
        {
			// 지옥!!보스 LevelData 값 조정
			QDataStageLeveling stageleveling = GaldeVioDataMgr.Get.FindHellStageLeveling ( Global.Player.HellModeCurrentLevel);
			// If no leveling row exists for that level, the index is used unshifted.
			if(stageleveling != null)
			{
				index += stageleveling.BossAddLevelValue;
			}

			return (QDataBossSkill)FindData(GAME_DATA_TYPE.eHellBossSkill, index);
        }
		else if( Global.m_iSelectStage > 1)
		{
			int CurIndx = Global.m_iSelectStage;
			// FindStageLeveling checks the mode itself. Since HELL was already handled above, this
			// reads eStageLeveling.
			QDataStageLeveling stageleveling = GaldeVioDataMgr.Get.FindStageLeveling (CurIndx);
			if(stageleveling != null)
			{
				index += stageleveling.BossAddLevelValue;
			}
		}
		else
		{
			// For stage 1 or below, the offset comes from the spawn manager's all-clear stage
			// index, when that object exists. An all-clear index of 1 or less leaves index
			// unchanged.
			if (SpawnEnemyMgr.Instance != null)
			{
				if (SpawnEnemyMgr.Instance._YSpawnStageLeveling != null)
				{
					int AllclearStageIndex = SpawnEnemyMgr.Instance._YSpawnStageLeveling.GetAllClearStageIndex();
					
					if(AllclearStageIndex > 1)
					{
						QDataStageLeveling stageleveling = GaldeVioDataMgr.Get.FindStageLeveling (AllclearStageIndex);
						if(stageleveling != null)
						{
							index += stageleveling.BossAddLevelValue;
						}
					}
				}
			}
		}
        // Reached by every non-HELL path, whether or not an offset was applied.
        return (QDataBossSkill)FindData(GAME_DATA_TYPE.eBossSkill, index);
    }

	public QDataBossPartsAbility FindBossPartsAbilityData(int index)
	{
		return (QDataBossPartsAbility)FindData(GAME_DATA_TYPE.eBossPartsAbility, index);
	}

	/// <summary>
	/// Like FindBossAbilityData, the table is chosen from the current mode, HELL or not.
	/// </summary>
	public QDataEnemyAbility FindEnemyAbilityData(int index)
	{
		if ( SetupDataInfo.Get.m_eModeLevelType == MODE_LEVEL_TYPE.HELL)
		{
			return (QDataEnemyAbility)FindData(GAME_DATA_TYPE.eHellEnemyAbility, index);
		}
		else
		{
			return (QDataEnemyAbility)FindData(GAME_DATA_TYPE.eEnemyAbility, index);
		}
	}

    /// <summary>
    /// Maps the appear-table kind to its table. HERO reads the hell enemy-appear table, and any
    /// kind not listed falls back to the normal table.
    /// </summary>
    public QDataEnemyAppear FindEnemyAppearData(int index, ENEMY_APPEAR_TABLE_TYPE mAppearTableType)
    {
        switch (mAppearTableType)
        {
            case ENEMY_APPEAR_TABLE_TYPE.NORMAL: return (QDataEnemyAppear)FindData(GAME_DATA_TYPE.eEnemyAppear, index);
            case ENEMY_APPEAR_TABLE_TYPE.ICEFIELD: return (QDataEnemyAppear)FindData(GAME_DATA_TYPE.eEnemyAppear1, index);
            case ENEMY_APPEAR_TABLE_TYPE.HARD: return (QDataEnemyAppear)FindData(GAME_DATA_TYPE.eEnemyAppear2, index);
            case ENEMY_APPEAR_TABLE_TYPE.HARD2: return (QDataEnemyAppear)FindData(GAME_DATA_TYPE.eEnemyAppear3, index);
            case ENEMY_APPEAR_TABLE_TYPE.HARD3: return (QDataEnemyAppear)FindData(GAME_DATA_TYPE.eEnemyAppear4, index);
			
			case ENEMY_APPEAR_TABLE_TYPE.EASY: return (QDataEnemyAppear)FindData(GAME_DATA_TYPE.eEnemyAppearEasy, index);
			case ENEMY_APPEAR_TABLE_TYPE.HERO: return (QDataEnemyAppear)FindData(GAME_DATA_TYPE.eEnemyAppearHell, index);

            default: return (QDataEnemyAppear)FindData(GAME_DATA_TYPE.eEnemyAppear, index);
        }
    }
	
	/// <summary>
	/// Always reads the normal enemy-appear table, whatever the current mode.
	/// </summary>
	public QDataEnemyAppear FindEnemyAppearData(int index)
	{
        return (QDataEnemyAppear)FindData(GAME_DATA_TYPE.eEnemyAppear, index);
	}

	/// <summary>
	/// Tutorial numbers 2 to 5 select their own tables. Any other number, such as 1 or 6, falls
	/// back to the tutorial 2 table.
	/// </summary>
	public QDataEnemyAppear FindTutorialAppearData(int index, int tutorialNum)
	{
		switch (tutorialNum)
		{
		case 2:	return (QDataEnemyAppear)FindData(GAME_DATA_TYPE.eTutorial2Appear, index);
		case 3:	return (QDataEnemyAppear)FindData(GAME_DATA_TYPE.eTutorial3Appear, index);
		case 4:	return (QDataEnemyAppear)FindData(GAME_DATA_TYPE.eTutorial4Appear, index);
		case 5:	return (QDataEnemyAppear)FindData(GAME_DATA_TYPE.eTutorial5Appear, index);
		default: return (QDataEnemyAppear)FindData(GAME_DATA_TYPE.eTutorial2Appear, index);
		}
	}

	/// <summary>
	/// The table follows the current mode. In HELL mode the index argument is ignored and key 1 is
	/// always looked up.
	/// </summary>
	public QDataBossApper FindBossAppearData(int index)
	{
		switch((MODE_LEVEL_TYPE)SetupDataInfo.Get.m_eModeLevelType)
		{
		case MODE_LEVEL_TYPE.EASY:
			return (QDataBossApper)FindData(GAME_DATA_TYPE.eBossAppearEasy, index);
		case MODE_LEVEL_TYPE.HELL:
			return (QDataBossApper)FindData(GAME_DATA_TYPE.eBossAppearHell, 1);
		case MODE_LEVEL_TYPE.NORMAL:
		default:
			return (QDataBossApper)FindData(GAME_DATA_TYPE.eBossAppear, index);
		}
    }

    public QDataStreamAppear FindStreamAppearData(int index)
    {
        return (QDataStreamAppear)FindData(GAME_DATA_TYPE.eStreamAppear, index);
    }

    /// <summary>
    /// The numbers 99 and 100 select the booster tables, and 1 to 3 select the hyper tables. Any
    /// other value, 0 included, reads eBoosterAppear, the same table as 99.
    /// </summary>
    public QDataStreamAppear FindHyperAppearData(int index, int AppearTableIndex)
    {
        switch (AppearTableIndex)
        {
			case 99 : return (QDataStreamAppear)FindData(GAME_DATA_TYPE.eBoosterAppear, index);	//Booster
			
            case 1: return (QDataStreamAppear)FindData(GAME_DATA_TYPE.eHyperAppear1, index);
            case 2: return (QDataStreamAppear)FindData(GAME_DATA_TYPE.eHyperAppear2, index);
            case 3: return (QDataStreamAppear)FindData(GAME_DATA_TYPE.eHyperAppear3, index);
			case 100: return (QDataStreamAppear)FindData(GAME_DATA_TYPE.eBoosterAppear1, index); //Booster1
			
			default : return (QDataStreamAppear)FindData(GAME_DATA_TYPE.eBoosterAppear, index);	//Booster
        }
    }

    public QDataLootItem FindLootItemData(int index)
    {
        return (QDataLootItem)FindData(GAME_DATA_TYPE.eLootItem, index);
    }

    public QDataLootZem FindLootZemData(int index)
    {
        return (QDataLootZem)FindData(GAME_DATA_TYPE.eLootZem, index);
    }

    public QDataInGameItem FindInGameItemData(int index)
    {
        return (QDataInGameItem)FindData(GAME_DATA_TYPE.eInGameItem, index);
    }

    public QDataStoreItem FindStoreItemData(int index)
    {
        return (QDataStoreItem)FindData(GAME_DATA_TYPE.eStoreItem, index);
    }

    /// <summary>
    /// Linear scan for the first row matching both types; it returns null if none matches. If
    /// several rows match, the one returned depends on the enumeration order of Values.
    /// </summary>
    public QDataStoreItem FindStoreItemData(STORE_RETURN_TYPE returnType, STOREITEM_VALUETYPE valueType)
    {
        DataTableType dataTable = GetDataTable(GAME_DATA_TYPE.eStoreItem);
        foreach (QDataStoreItem item in dataTable.Values)
        {
            if (item.ValueType == valueType
                  && item.ReturnType == returnType)
            {
                return item;
            }
        }

        return null;
    }

    public QDataPlaneAbility FindPlaneAbilityData(int index)
    {
        return (QDataPlaneAbility)FindData(GAME_DATA_TYPE.ePlaneAbility, index);
    }

    /// <summary>
    /// Goes through the static Get rather than this instance, so it reads the singleton's tables.
    /// It returns the first row with that plane type, or null.
    /// </summary>
    public QDataPlaneAbility FindPlaneAbilityData(MAIN_PLANE_TYPE planeType)
    {
        DataTableType dataTable = Get.GetDataTable(GAME_DATA_TYPE.ePlaneAbility);
        foreach (QDataPlaneAbility plane in dataTable.Values)
        {
            if (plane.PlaneType == planeType)
                return plane;
        }

        return null;
    }

    public QDataUpGradeWeapon FindUpgradeWeaponData(int index)
    {
        return (QDataUpGradeWeapon)FindData(GAME_DATA_TYPE.eUpgradeWeapon, index);
    }
    
    /// <summary>
    /// Matches on plane id and level together. Every row is checked until a match is found, so the
    /// cost grows with the table size. The result is null when nothing matches.
    /// </summary>
    public QDataUpGradeWeapon FindUpgradeWeaponData(int planeId, int level)
    {
        DataTableType dataTable = GetDataTable(GAME_DATA_TYPE.eUpgradeWeapon);
        foreach (QDataUpGradeWeapon upgrade in dataTable.Values)
        {
            if (upgrade.PlaneID == planeId &&
                upgrade.PartsLevel == level)
                return upgrade;
        }

        return null;
    }

    /// <summary>
    /// Same scan as the plane-id overload, but it matches on the row's PlaneType field instead of
    /// its id.
    /// </summary>
    public QDataUpGradeWeapon FindUpgradeWeaponData(MAIN_PLANE_TYPE planeType, int level)
    {
        DataTableType dataTable = GetDataTable(GAME_DATA_TYPE.eUpgradeWeapon);
        foreach (QDataUpGradeWeapon upgrade in dataTable.Values)
        {
            if (upgrade.PlaneType == planeType &&
                upgrade.PartsLevel == level)
                return upgrade;
        }

        return null;
    }

    /// <summary>
    /// Shortcut for the DarkSoul1 plane type, with the same null-on-miss behaviour as
    /// FindUpgradeWeaponData.
    /// </summary>
    public QDataUpGradeWeapon FindDarkSoulWeaponData(int level)
    {
        return FindUpgradeWeaponData(MAIN_PLANE_TYPE.DarkSoul1, level);
    }

    public QDataWeaponAddShot FindWeaponAddShotData(int index)
    {
        return (QDataWeaponAddShot)FindData(GAME_DATA_TYPE.eWeaponAddShot, index);
    }

    /// <summary>
    /// Unlike the upgrade scans, this one compares the row's Level field. It returns null when no
    /// row has both values.
    /// </summary>
    public QDataWeaponAddShot FindWeaponAddShotData(int planeId, int level)
    {
        DataTableType dataTable = GetDataTable(GAME_DATA_TYPE.eWeaponAddShot);
        foreach (QDataWeaponAddShot weaponAddShot in dataTable.Values)
        {
            if (weaponAddShot.PlaneID == planeId
                && weaponAddShot.Level == level)
            {
                return weaponAddShot;
            }
        }
        return null;
    }

    public QDataUpGradeAbility FindUpgradeAbilityData(int index)
    {
        return (QDataUpGradeAbility)FindData(GAME_DATA_TYPE.eUpgradeAbility, index);
    }
    
    /// <summary>
    /// First row matching both plane id and PartsLevel, or null.
    /// </summary>
    public QDataUpGradeAbility FindUpgradeAbilityData(int planeId, int level)
    {
        DataTableType dataTable = GetDataTable(GAME_DATA_TYPE.eUpgradeAbility);
        foreach (QDataUpGradeAbility upgrade in dataTable.Values)
        {
            if (upgrade.PlaneID == planeId &&
                upgrade.PartsLevel == level)
                return upgrade;
        }

        return null;
    }

    /// <summary>
    /// Same scan as the plane-id overload, keyed on PlaneType.
    /// </summary>
    public QDataUpGradeAbility FindUpgradeAbilityData(MAIN_PLANE_TYPE planeType, int level)
    {
        DataTableType dataTable = GetDataTable(GAME_DATA_TYPE.eUpgradeAbility);
        foreach (QDataUpGradeAbility upgrade in dataTable.Values)
        {
            if (upgrade.PlaneType == planeType &&
                upgrade.PartsLevel == level)
                return upgrade;
        }

        return null;
    }
    
    public QDataUpGradeBomb FindUpgradeBombData(int index)
    {
        return (QDataUpGradeBomb)FindData(GAME_DATA_TYPE.eUpgradeBomb, index);
    }
    
    /// <summary>
    /// First bomb-upgrade row matching both plane id and PartsLevel, or null.
    /// </summary>
    public QDataUpGradeBomb FindUpgradeBombData(int planeId, int level)
    {
        DataTableType dataTable = GetDataTable(GAME_DATA_TYPE.eUpgradeBomb);
        foreach (QDataUpGradeBomb upgrade in dataTable.Values)
        {
            if (upgrade.PlaneID == planeId &&
                upgrade.PartsLevel == level)
                return upgrade;
        }

        return null;
    }

    public QDataSubAbility FindSubAbilityData(int index)
    {
        return (QDataSubAbility)FindData(GAME_DATA_TYPE.eSubAbility, index);
    }

    /// <summary>
    /// Like the plane-type scan, this reads the singleton's tables through Get. It returns the
    /// first row with the matching SubType.
    /// </summary>
    public QDataSubAbility FindSubAbilityData(SUB_TYPE subType)
    {
        DataTableType dataTable = Get.GetDataTable(GAME_DATA_TYPE.eSubAbility);
        foreach(QDataSubAbility sub in dataTable.Values)
        {
            if (sub.SubType == subType)
                return sub;
        }

        return null;
    }

    /// <summary>
    /// Matches on SubID and Level. The overload that takes a single int looks up by table key
    /// instead.
    /// </summary>
    public QDataUpGradeSub FindUpgradeSubData(int subId, int level)
    {
        DataTableType dataTable = GetDataTable(GAME_DATA_TYPE.eUpgradeSub);
        foreach (QDataUpGradeSub upgrade in dataTable.Values)
        {
            if (upgrade.SubID == subId &&
                upgrade.Level == level)
                return upgrade;
        }

        return null;
    }

    public QDataUpGradeSub FindUpgradeSubData(int index)
    {
        return (QDataUpGradeSub)FindData(GAME_DATA_TYPE.eUpgradeSub, index);
    }

    public QDataStore FindStoreData(int index)
    {
        return (QDataStore)FindData(GAME_DATA_TYPE.eStore, index);
    }
    
    public QDataGiftBox FindGiftBox(int index)
    {
        return (QDataGiftBox)FindData(GAME_DATA_TYPE.eGiftBox, index);
    }

    public QDataFriendList FindFriendList(int index)
    {
        return (QDataFriendList)FindData(GAME_DATA_TYPE.eFriendList, index);
    }

    /// <summary>
    /// The enum value is cast to int and used directly as the table key, so the enum values must
    /// equal the table's keys.
    /// </summary>
    public QDataUIText FindUIText(eUIText enumValue)
    {
        return (QDataUIText)FindData(GAME_DATA_TYPE.eUItext, (int)enumValue);
    }

    public QDataUIText FindUIText(int index)
    {
        return (QDataUIText)FindData(GAME_DATA_TYPE.eUItext, index);
    }


    public QDataSNSMessage FindSNSMessage(int index)
    {
        return (QDataSNSMessage)FindData(GAME_DATA_TYPE.eSNSMessage, index);
    }

    public QDataMessage FindMessage(int index)
    {
        return (QDataMessage)FindData(GAME_DATA_TYPE.eMessage, index);
    }

    /// <summary>
    /// Same convention as FindUIText: the enum's int value is the row key.
    /// </summary>
    public QDataMessage FindMessage(eMessage enumValue)
    {
        return (QDataMessage)FindData(GAME_DATA_TYPE.eMessage, (int)enumValue);
    }

    /// <summary>
    /// Dereferences the row at once, so the message for enumValue must exist. A null row from
    /// FindData makes the Context access throw.
    /// </summary>
    public string FindMessageString(eMessage enumValue)
    {
        return ((QDataMessage)FindData(GAME_DATA_TYPE.eMessage, (int)enumValue)).Context;
    }


    public QDataSysMessage FindSysMessage(int index)
    {
        return (QDataSysMessage)FindData(GAME_DATA_TYPE.eSysMessage, index);
    }

    public QDataBilling FindBilling(int index)
    {
        return (QDataBilling)FindData(GAME_DATA_TYPE.eInAppBilling, index);
    }

    public QDataTodayMission FindTodayMission(int index)
    {
        return (QDataTodayMission)FindData(GAME_DATA_TYPE.eTodayMission, index);
    }

    public QDataHelpTip FindHelpTip(int index)
    {
        return (QDataHelpTip)FindData(GAME_DATA_TYPE.eHelperTip, index);
    }

    /// <summary>
    /// Chooses the table from the current global mode. Use the two-argument overload to choose the
    /// mode explicitly.
    /// </summary>
    public QDataStageLeveling FindStageLeveling(int index)
    {
		if ( SetupDataInfo.Get.m_eModeLevelType == MODE_LEVEL_TYPE.HELL)
		{
			return (QDataStageLeveling)FindData(GAME_DATA_TYPE.eHellStageLeveling, index);
		}
		else
		{
			return (QDataStageLeveling)FindData(GAME_DATA_TYPE.eStageLeveling, index);
		}
    }

    /// <summary>
    /// Always reads the hell leveling table, whatever the current mode. FindBossSkillData relies on
    /// this.
    /// </summary>
    public QDataStageLeveling FindHellStageLeveling(int index)
    {
        return (QDataStageLeveling)FindData(GAME_DATA_TYPE.eHellStageLeveling, index);
    }

	/// <summary>
	/// The table is chosen by the modetype argument alone, not the global mode. Only HELL picks the
	/// hell table, and every other mode reads eStageLeveling.
	/// </summary>
	public QDataStageLeveling FindStageLeveling(int index,   MODE_LEVEL_TYPE modetype)
	{
	    switch(modetype)
		{
		   case MODE_LEVEL_TYPE.HELL:
		      return (QDataStageLeveling)FindData(GAME_DATA_TYPE.eHellStageLeveling, index);
		   default : 	
              return (QDataStageLeveling)FindData(GAME_DATA_TYPE.eStageLeveling, index);
		}
	}	
	public QDataPlayerRank FindPlayerRank(int index)
    {
        return (QDataPlayerRank)FindData(GAME_DATA_TYPE.ePlayerRank, index);
    }

	public QDataContinue FindContinueData(int index)
	{
		return (QDataContinue)FindData(GAME_DATA_TYPE.eContinue, index);
	}

    public QDataWinCountGift FindWinCountGift(int index)
    {
        return (QDataWinCountGift)FindData(GAME_DATA_TYPE.eWinCountGift, index);
    }
    
    public QDataLinkList FindLinkList(int index)
    {
        return (QDataLinkList)FindData(GAME_DATA_TYPE.eLinkList, index);
    }

    public QDataKaKaoSysMsg FindKaKaoSysMsg(int index)
    {
        return (QDataKaKaoSysMsg)FindData(GAME_DATA_TYPE.eKaKaoSysMsg, index);
    }

    public QDataEventRewardTYpe FindEventRewardTYpe(int index)
    {
        return (QDataEventRewardTYpe)FindData(GAME_DATA_TYPE.eEventRewardTYpe, index);
    }

    public QDataBossHPLineCount FindBossHPLineCount(int index)
    {
        return (QDataBossHPLineCount)FindData(GAME_DATA_TYPE.eBossHPLineCount, index);
    }

    public QDataPartsAbility FindPartsAbilityItem(int index)
    {
        return (QDataPartsAbility)FindData(GAME_DATA_TYPE.ePartsAbility, index);
    }

    /// <summary>
    /// Filled once by CreatePartsBaseGroupList during Init. Each list holds the same row objects
    /// that live in the ePartsAbility table.
    /// </summary>
    private ArrayList saverPartsGroup = new ArrayList();
    private ArrayList skyWingPartsGroup = new ArrayList();
    private ArrayList claymorePartsGroup = new ArrayList();
    private ArrayList silverHawkPartsGroup = new ArrayList();
    private ArrayList angelPartsGroup = new ArrayList();
    private ArrayList ghostPartsGroup = new ArrayList();
    private ArrayList soulPartsGroup = new ArrayList();
    private ArrayList commonPartsBGroup = new ArrayList();
    private ArrayList commonPartsAGroup = new ArrayList();
    private ArrayList commonPartsSGroup = new ArrayList();
    private ArrayList commonPartsRGroup = new ArrayList();

    /// <summary>
    /// Sorts each parts-ability row by its main plane group, and COMMON rows further by grade. A
    /// COMMON row whose grade is not B, A, S or R, or a row whose group is not listed, is left out
    /// of every list. The lists are never cleared, so calling this twice would add each row twice.
    /// </summary>
    private void CreatePartsBaseGroupList()
    {
        DataTableType dataTable = this.GetDataTable(GAME_DATA_TYPE.ePartsAbility);
        foreach (QDataPartsAbility partsAbility in dataTable.Values)
        {
            switch (partsAbility.MainPlaneGroup())
            {
                case MAIN_PLANE_GROUP.SAVER:         saverPartsGroup.Add(partsAbility); break;
                case MAIN_PLANE_GROUP.SKY_WIND:      skyWingPartsGroup.Add(partsAbility); break;
                case MAIN_PLANE_GROUP.CLAYMORE:      claymorePartsGroup.Add(partsAbility); break;
                case MAIN_PLANE_GROUP.SILVER_HAWK:   silverHawkPartsGroup.Add(partsAbility); break;
                case MAIN_PLANE_GROUP.ANGEL:         angelPartsGroup.Add(partsAbility); break;
                case MAIN_PLANE_GROUP.GHOST:         ghostPartsGroup.Add(partsAbility); break;
                case MAIN_PLANE_GROUP.SOUL:          soulPartsGroup.Add(partsAbility); break;
                case MAIN_PLANE_GROUP.COMMON:
                    {
                        switch (partsAbility.GetPartsGrade())
                        {
                            case PARTS_GRADE.B:  commonPartsBGroup.Add(partsAbility); break;
                            case PARTS_GRADE.A:  commonPartsAGroup.Add(partsAbility); break;
                            case PARTS_GRADE.S:  commonPartsSGroup.Add(partsAbility); break;
                            case PARTS_GRADE.R:  commonPartsRGroup.Add(partsAbility); break;
                        }
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Builds a new list on each call in a fixed order: common R, the seven plane groups, then
    /// common S, A and B. Callers can change the returned list without touching the stored groups,
    /// but the rows in it are shared.
    /// </summary>
    public ArrayList AllPartsList()
    {
        ArrayList allList = new ArrayList();
        allList.AddRange(commonPartsRGroup);
        allList.AddRange(saverPartsGroup);
        allList.AddRange(skyWingPartsGroup);
        allList.AddRange(claymorePartsGroup);
        allList.AddRange(silverHawkPartsGroup);
        allList.AddRange(angelPartsGroup);
        allList.AddRange(ghostPartsGroup);
        allList.AddRange(soulPartsGroup);
        allList.AddRange(commonPartsSGroup);
        allList.AddRange(commonPartsAGroup);
        allList.AddRange(commonPartsBGroup);

        return allList;
    }
    
	public enum PARTS_LOOT_TYPE
	{
		NORMAL,		
		HELL,		
		HELL_HEAVYGUNNER,
	}

	/// <summary>
	/// The auto-property starts at the enum's first value, NORMAL, until a caller sets it.
	/// FindLootParts reads it on every call.
	/// </summary>
	public PARTS_LOOT_TYPE PartsLootType{get;	set;}


    /// <summary>
    /// The table is picked from PartsLootType. The default branch is reached only by an int cast to
    /// the enum outside its three names, and then the method returns null without a lookup.
    /// </summary>
    public QDataLootParts FindLootParts(int index)
    {
		QDataLootParts resultData = null;

		switch(PartsLootType)
		{
		case PARTS_LOOT_TYPE.NORMAL:
			resultData = (QDataLootParts)FindData(GAME_DATA_TYPE.eLootParts, index);
			break;
		case PARTS_LOOT_TYPE.HELL:
			resultData = (QDataLootParts)FindData(GAME_DATA_TYPE.eLootPartsHell, index);
			break;
		case PARTS_LOOT_TYPE.HELL_HEAVYGUNNER:
			resultData = (QDataLootParts)FindData(GAME_DATA_TYPE.eLootPartsHellHeavyGunner, index);
			break;
		default:
			break;
		}

        return resultData;
    }

    public QDataPartsGradeValue FindPartsGradeValue(int index)
    {
        return (QDataPartsGradeValue)FindData(GAME_DATA_TYPE.ePartsGradeValue, index);
    }

    public QDataPartsChance FindPartsChance(int index)
    {
        return (QDataPartsChance)FindData(GAME_DATA_TYPE.ePartsChance, index);
    }

    public QDataMission FindMission(int index)
    {
        return (QDataMission)FindData(GAME_DATA_TYPE.eMission, index);
    }

    public QDataCapsuleChance FindCapsuleChance(int index)
    {
        return (QDataCapsuleChance)FindData(GAME_DATA_TYPE.eGachaCapsuleChance, index);
    }

    /// <summary>
    /// Plain key lookup in the gold capsule table, like the other single-index wrappers.
    /// </summary>
    public QDataGoldCapsule FindGoldCapsule(int index)
    {
        return (QDataGoldCapsule)FindData(GAME_DATA_TYPE.eGachaGoldCapsule, index);
    }

    /// <summary>
    /// Reads the eCrystalTicket table, whose rows CreateTable builds as QDataGaChaTiket.
    /// </summary>
    public QDataGaChaTiket FindGachaTiket(int index)
    {
        return (QDataGaChaTiket)FindData(GAME_DATA_TYPE.eCrystalTicket, index);
    }

}
