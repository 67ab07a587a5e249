/*
 * Turns a boss kill into item drops at the boss's position. SetDropPartsList indexes the server
 * drop tables by StageID, keeps the gunner ID list and subscribes OnBossDestroy to the boss
 * break-up event, so it must run before any boss dies. On a kill, one of three paths picks a
 * lookup key: a hell-mode boss uses MainGunnerIDs, hell mode uses a running boss count, and other
 * modes use a step derived from the current stage and the boss kind. For each candidate ID,
 * DropParts spawns a grade-matched prefab when parts ability data exists; otherwise CheckCountPart
 * tries a fallback ID and, failing that, DropCoin spawns a crystal.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public partial class
PartsDropMgr
{
    /// <summary>
    /// Cached HUD panel used to read the current stage; set here only in MainGameScene and looked
    /// up again by GetCurrentStage while it has no handler.
    /// </summary>
    private GameObject m_StageInfoPanelObj = null;
    /// <summary>
    /// Holds the caller's list by reference, so it is null after a null argument.
    /// </summary>
    public List<PartsDropList> PartsDrop = new List<PartsDropList>();
    /// <summary>
    /// Keyed by StageID, but the keys read back are the step number from GetPartsListIndex in
    /// normal mode and HellBossCount in hell mode.
    /// </summary>
    public Dictionary<int, PartsDropList> PartsDropByStageID = new Dictionary<int, PartsDropList>();
    /// <summary>
    /// Starts empty, so a hell-mode boss drops nothing until a gunner list is supplied.
    /// </summary>
    public List<int> MainGunnerIDs = new List<int>();


    public PartsDropMgr()
    {
    }

    private void Start ()
    {
        
    }

    private void Update()
    {
       
    }

    public void SetDropPartsList(List<PartsDropList> partsdroplist, List<int> gunnerdroplist = null)
    {
        // Event Handler RegisterKill
        if (Global.Player.GameInfo != null)
            Global.Player.GameInfo.HandlerBossBreakUp += OnBossDestroy;
        
        if (Application.loadedLevelName == "MainGameScene")
            m_StageInfoPanelObj = Global.Util.GetChild_AtMainGame("StageInfoPanel");
    
        // Assigned before the null test, so a null argument replaces any earlier list with null.
        PartsDrop = partsdroplist;
      
        if( PartsDrop == null )
        {
            if (Application.loadedLevelName == "MainGameScene")
                Debug.Log("PartsDropList is Null. RES_START");
            return;                                                 // 서버에서 보상파츠 리스트가 정상적으로 리턴이 되지 않으면 그대로 돌아가도록 함
        }

        foreach (PartsDropList list in PartsDrop)
        {
            // Add throws on a repeated StageID, including one left from an earlier call, because
            // the dictionary is never cleared.
            this.PartsDropByStageID.Add(list.StageID, list);
        }

        // A null gunner list keeps the previous MainGunnerIDs.
        if (gunnerdroplist != null)
        {
            this.MainGunnerIDs = gunnerdroplist;
        }
    }

    // Boss이 Kill 되었으면 발행되는 이벤트 핸들러
    private void OnBossDestroy(GameObject targetObj)
    {
        // Checked first and returns, so a hell-mode boss never advances HellBossCount.
        if (Global.Util.IsHellModeBoss(targetObj))
        {
            // The loot type is set before the drop on every path.
            GaldeVioDataMgr.Get.PartsLootType = GaldeVioDataMgr.PARTS_LOOT_TYPE.HELL_HEAVYGUNNER;
            HeavyGunnerDropParts(targetObj.transform.position);
            return;
        }

        if (SetupDataInfo.Get.i_ModeLevel == (int)MODE_LEVEL_TYPE.HELL)
        {
            GaldeVioDataMgr.Get.PartsLootType = GaldeVioDataMgr.PARTS_LOOT_TYPE.HELL;

            // After the 30th counted boss, further kills drop nothing at all, not even a coin.
            if (Global.Player.GameInfo.HellBossCount == 30)
                return;

            // Incremented before use: from 0 the first boss looks up key 1, and the 30th looks up
            // key 30.
            Global.Player.GameInfo.HellBossCount++;

            HellModeDropParts(Global.Player.GameInfo.HellBossCount, targetObj.transform.position);
        }
        else
        {
            GaldeVioDataMgr.Get.PartsLootType = GaldeVioDataMgr.PARTS_LOOT_TYPE.NORMAL;
            // 드롭할 파츠를 찾는다.
            int currentPartsListStep = GetPartsListIndex(targetObj);

            // Example: stage 3 with a main boss gives step 5, which is then looked up as a StageID
            // key.
            CheckDropPartsList(currentPartsListStep, targetObj.transform.position);
        }
    }

    public int GetCurrentStage()
    {
        // Stays 0 when no HUDStageInfoHandler can be found.
        int CurrentStage = 0;
        HUDStageInfoHandler UiCtrlStageInfoHandler = m_StageInfoPanelObj != null ? m_StageInfoPanelObj.GetComponent<HUDStageInfoHandler>() : null;
        if (UiCtrlStageInfoHandler != null)
        {
            CurrentStage = UiCtrlStageInfoHandler.GetCurrentStage();
        }
        else
        {
            //HACK: OnBossDestroy() 호출 시점이 HUDStageInfoHande.m_StageInfoPanelUIObj 항목이 설정되기 전에 호출됨.
            //				Start() 함수에서 해야 할 처리가 Awake()에서 처리되어 Object 활성 전에 호출 누락된 경우 발생.
            m_StageInfoPanelObj = Global.Util.GetChild_AtMainGame("StageInfoPanel");
            // Re-queried on each call while the cached panel lacks a handler.
            UiCtrlStageInfoHandler = m_StageInfoPanelObj.GetComponent<HUDStageInfoHandler>();
            if (UiCtrlStageInfoHandler != null)
            {
                CurrentStage = UiCtrlStageInfoHandler.GetCurrentStage();
            }
            else
            {
                Debug.LogError("OnBossDestroy(GameObject) : HUDStageInfoHandler is null, PartsDropMgr.cs");
            }
        }

        return CurrentStage;
    }

    private int GetPartsListIndex(GameObject bossObj)
    {
         // Used as is when the boss has no BossAttackBehavior.
         int currentPartsListStep = 1;

        int CurrentStage = GetCurrentStage();

        // Boss를 Kill 하였으므로 현재 몹의 Grade를 계산한다.
        BossAttackBehavior bossAttack = bossObj.GetComponent<BossAttackBehavior>();
        if (bossAttack != null)
        {
            // 만약 서브보스라면
            if (bossAttack.IsSubBossObject == true)
            {
                // Each stage has two steps, main boss first: stage 3 gives 5 for the main boss and
                // 6 for the sub boss. A stage of 0 gives 0 and -1.
                currentPartsListStep = CurrentStage * 2;
            }
            else
            {
                currentPartsListStep = (CurrentStage * 2) - 1;
            }
        }

        return currentPartsListStep;
    }

    private void HeavyGunnerDropParts(Vector3 DropPosition)
    {
        // One drop per gunner ID, so the number of drops equals MainGunnerIDs.Count.
        foreach(int GunnerID in MainGunnerIDs)
        {
            if( GaldeVioDataMgr.Get.FindPartsAbilityItem(GunnerID) == null )
            {
                // 가진게 없을 경우 최고 파츠로...
                CheckCountPart( Global.Player.HellModeCurrentLevel, DropPosition );
            }
            else
            {
                DropParts(GunnerID, DropPosition);
            }
        }
    }

    private void HellModeDropParts(int stageKey, Vector3 DropPosition)
    {
        if (this.PartsDropByStageID.ContainsKey(stageKey))
        {
            for (int i = 0; i < PartsDropByStageID[stageKey].PartsIDs.Count; ++i)
            {
                // Each listed ID gives exactly one drop, either parts or a coin.
                int DropPartsID = PartsDropByStageID[stageKey].PartsIDs[i];
                
                if (GaldeVioDataMgr.Get.FindPartsAbilityItem(DropPartsID) == null)
                {
                    // 가진게 없을 경우 최고 파츠로...
                    string strMaxPartsID = string.Format("10{0:D2}0{1:D2}", Global.Player.HellModeCurrentLevel, Global.Player.GameInfo.HellBossCount);
                    CheckCountPart(int.Parse(strMaxPartsID), DropPosition);
                }
                else
                {
                    DropParts(DropPartsID, DropPosition);
                }

            }
        }
        else
        {
            // A missing table entry yields one coin, however many parts the entry would have held.
            DropCoin(DropPosition);
        }
    }

    private void CheckDropPartsList(int stageKey, Vector3 DropPosition)
    {
        if (this.PartsDropByStageID.ContainsKey(stageKey))
        {
            for (int i = 0; i < PartsDropByStageID[stageKey].PartsIDs.Count; ++i)
            {
                int DropPartsID = PartsDropByStageID[stageKey].PartsIDs[i];

                if (GaldeVioDataMgr.Get.FindPartsAbilityItem(DropPartsID) == null)
                {
                    // The fallback uses the step key itself as a parts ID.
                    CheckCountPart(stageKey, DropPosition);
                }
                else
                {
                    DropParts(DropPartsID, DropPosition);
               }
            }
        }
        else
        {
            // 파츠가 들어있지 않은 경우 Coin을 만들어준다.
            DropCoin(DropPosition);
        }
    }

    // 드롭할 파츠가 데이터에 없을 때 : key 의 파츠가 있으면 그것을, 없으면 코인을 떨군다.
    private void CheckCountPart(int key, Vector3 DropPosition)
    {
        // Any ID without parts ability data ends in a coin.
        if (GaldeVioDataMgr.Get.FindPartsAbilityItem(key) != null)
        {
            DropParts(key, DropPosition);
        }
        else
        {
            DropCoin(DropPosition);
        }
    }

    private GameObject SpawnPartsObject(int PartsID)
    {
        QDataPartsAbility partsData = GaldeVioDataMgr.Get.FindPartsAbilityItem(PartsID);

        if (partsData != null)
        {
            // A grade outside these four cases drops through to the common prefab.
            switch(partsData.GetPartsGrade())
            {
                case PARTS_GRADE.COMMON:
                    return Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.eItemEquipCommon.transform);
                case PARTS_GRADE.SPECIAL:
                    return Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.eItemEquipSpecial.transform);
                case PARTS_GRADE.EXCELLENT:
                    return Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.eItemEquipExcellent.transform);
                case PARTS_GRADE.ULTIMATE:
                    return Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.eItemEquipUltimate.transform);                    
            }
        }

        // Also reached when the ID has no ability data.
        return Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.eItemEquipCommon.transform);
    }

    private void DropParts(int PartsID, Vector3 DropPosition)
    {
        GameObject partsObj = SpawnPartsObject(PartsID);
        if (partsObj != null)
        {
            partsObj.transform.position = DropPosition;
            partsObj.transform.localRotation = Quaternion.identity;

            PartsBehavior partsBehavior = partsObj.GetComponent<PartsBehavior>();
            if (partsBehavior != null)
            {
                // Stores the ID on the spawned object, since the four prefabs are shared by grade
                // and say nothing about the specific parts.
                partsBehavior.PartsID = PartsID;
            }
            else
            {
                UnityEngine.Debug.LogError("PartsObject : PartsBehavior is Null. PartsDropMgr.cs");
            }
        }
        else
        {
            UnityEngine.Debug.LogError("Prelorder : PartsObject is Null. PartsDropMgr.cs");
        }
    }

 
    private void DropCoin(Vector3 DropPosition)
    {
        GameObject CrystalObj = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.eItemCrystal1.transform);
        // ValueType is set to 1 for every coin dropped here.
        CrystalObj.GetComponent<ItemBehavior>().ValueType = 1;
        CrystalObj.transform.position = DropPosition;
        CrystalObj.transform.localRotation = Quaternion.identity;
    }
}
