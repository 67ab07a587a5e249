/*
 * Grants score for a defeated enemy and spawns its pickups from prefabs held by
 * Global.PrefabMgr.preloader. MakeRewards adds score and shows it as floating text through
 * MakeItemText. It then rolls SpawnProbability times, and each roll drops a zem through DropZem, a
 * loot item through DropItem, or a default item. DropZem and DropItem read tables found through
 * LootZemDataId and LootItemDataId, and they do nothing when that lookup returns null.
 * FindIngameItemData maps item IDs to prefabs for CreateItem, whose public overload spawns an item
 * by ID.
 */
using UnityEngine;

[AddComponentMenu("Enemy/RewardInfo")]
public class RewardInfo : MonoBehaviour
{
    public int SpawnProbability;
    public int DropZemProbability;
    public int DropItemProbability;

    public int[] RewardItemIDs = new int[4];

    public int CoreReward;
    public int RecollectionScoreReward;
    
    public int LootItemDataId;
    public int LootZemDataId;

    public int TrackerScoreType;    // 격추 기록용 적(보스) ID
    public int EnemyID;             // 이 보상을 가진 적(보스) ID

    /// <summary>
    /// Looked up again on each access, so DropItem copies it into a local once.
    /// </summary>
    public QDataLootItem LootItemData
    {
        get { return GaldeVioDataMgr.Get.FindLootItemData(LootItemDataId); }
    }

    public QDataLootZem LootZemData
    {
        get { return GaldeVioDataMgr.Get.FindLootZemData(LootZemDataId); }

    }
    /// <summary>
    /// Spawns a text object from the preloader's font spawn object and returns silently when that
    /// object is null.
    /// </summary>
    public static void MakeItemText(string text, Vector3 pos)
    {
        if(Global.PrefabMgr.preloader.FontSpawnPos == null)
            return;

        GameObject scoreObj =  Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.FontSpawnPos.transform);

        // The height is forced to 100 whatever the caller passed, so only x and z place the text.
        pos.y = 100;
        scoreObj.transform.position = pos;

        tk2dTextMesh text2 = scoreObj.GetComponentInChildren<tk2dTextMesh>() as tk2dTextMesh;
        text2.text = text;
        // A tk2d text mesh shows the new string only after Commit.
        text2.Commit();
    }




    void MakeRewards(Vector3 pos)
    {
        int coreReward = CoreReward;
        int recollectionScoreReward = RecollectionScoreReward;

        // With DoubleScore active both amounts double, e.g. a CoreReward of 150 adds 300.
        if(Global.Player.GameInfo.IsActive(LootItemType.DoubleScore))
        {
            coreReward = coreReward + coreReward;
            recollectionScoreReward = recollectionScoreReward + recollectionScoreReward;
        }


        Global.Player.GameInfo.Score += coreReward;
        // RecollectionScore gets the core reward minus the recollection reward, both after
        // doubling, e.g. 300 - 40 = 260.
        Global.Player.GameInfo.RecollectionScore += (coreReward - recollectionScoreReward);

        // The text uses this object's own position rather than pos.
        MakeItemText(coreReward.ToString(), gameObject.transform.position);


        // SpawnProbability is a number of rolls, not a percentage, and each roll yields at most
        // one pickup. With DropZemProbability 20 and DropItemProbability 50, a roll of 0–19 drops
        // a zem, 20–49 a loot item and 50–98 a default item, because the item test runs only after
        // the zem test fails.
        for (int i = 0; i < SpawnProbability; i++)
        {
            // Unity's int Range excludes the maximum, so random runs from 0 to 98.
            int random = Random.Range(0, 99);

            if (0 < DropZemProbability && random < DropZemProbability)
            {
                DropZem(pos);
            }
            else if (0 < DropItemProbability && random < DropItemProbability)
            {
                DropItem(pos);
            }
            else if (SetupDataInfo.Get.i_ModeLevel == 0)
            {
                int randomItem = Random.Range(0, 3);

                if (randomItem < 1)
                {
                    GameObject item = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.itemPrefabs.transform);
                    item.GetComponent<ItemBehavior>().m_SpawnIndex = 1;
                    item.transform.position = pos;
                    item.transform.localRotation = Quaternion.identity;
                }
            }
            else
            {
                GameObject item = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.itemPrefabs.transform);
                item.GetComponent<ItemBehavior>().m_SpawnIndex = 1;
                item.transform.position = pos;
                item.transform.localRotation = Quaternion.identity;
            }
        }
    }

    void DropZem(Vector3 pos)
    {

        if (LootZemData == null)
            return;

        // Random.value is 0 to 1 inclusive, so randomZem runs from 0 to 100.
        int randomZem = (int)(UnityEngine.Random.value * 100);
        GameObject obj = null;

        // Zem entries act as ascending cumulative thresholds: with {10, 30, 60}, 0–9 gives S,
        // 10–29 A, 30–59 B and 60 or more C.
        if (randomZem < LootZemData.Zem[0])
        {
            obj = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.zemPrefabs_S.transform);
            obj.GetComponent<ItemBehavior>().m_SpawnIndex = 2;
        }
        else if (randomZem < LootZemData.Zem[1])
        {
            obj = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.zemPrefabs_A.transform);
            obj.GetComponent<ItemBehavior>().m_SpawnIndex = 3;
        }
        else if (randomZem < LootZemData.Zem[2])
        {
            obj = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.zemPrefabs_B.transform);
            obj.GetComponent<ItemBehavior>().m_SpawnIndex = 4;
        }
        else
        {
            obj = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.zemPrefabs_C.transform);
            obj.GetComponent<ItemBehavior>().m_SpawnIndex = 5;
        }

        obj.transform.position = pos;
        obj.transform.localRotation = Quaternion.identity;


    }



    class IngameItemData
    {
        public GameObject itemPrefabs;
        public INGAME_ITEM_ID id;
    }

    /// <summary>
    /// Rebuilds the table on every call and returns the first entry whose id matches, or null when
    /// none does. Some ids share a prefab, such as tp and TEN_SECOND_INVINCIBLE_SHIELD.
    /// </summary>
    static private IngameItemData FindIngameItemData(INGAME_ITEM_ID id)
    {
        IngameItemData[] datas = new IngameItemData[]
        {
            new IngameItemData{itemPrefabs= Global.PrefabMgr.preloader.itemPrefabs, id=INGAME_ITEM_ID.life},
            new IngameItemData{itemPrefabs= Global.PrefabMgr.preloader.itemPrefabs_scoreUp, id=INGAME_ITEM_ID.scoreup},
            new IngameItemData{itemPrefabs= Global.PrefabMgr.preloader.itemPrefabs_coreUp, id=INGAME_ITEM_ID.coreup},
            new IngameItemData{itemPrefabs= Global.PrefabMgr.preloader.itemPrefabs_shield, id=INGAME_ITEM_ID.shield},
            new IngameItemData{itemPrefabs= Global.PrefabMgr.preloader.itemPrefabs_Tp, id=INGAME_ITEM_ID.tp},
            new IngameItemData{itemPrefabs= Global.PrefabMgr.preloader.itemPrefabs_mine, id=INGAME_ITEM_ID.mine},
            new IngameItemData{itemPrefabs= Global.PrefabMgr.preloader.itemPrefabs_tShot, id=INGAME_ITEM_ID.tshot},
            new IngameItemData{itemPrefabs= Global.PrefabMgr.preloader.itemPrefabs_powerUp, id=INGAME_ITEM_ID.powerup},
            new IngameItemData{itemPrefabs= Global.PrefabMgr.preloader.itemPrefabs_magnet, id=INGAME_ITEM_ID.magnet},
            new IngameItemData{itemPrefabs= Global.PrefabMgr.preloader.itemPrefabs_medal, id=INGAME_ITEM_ID.medal},
            new IngameItemData{itemPrefabs= Global.PrefabMgr.preloader.itemPrefabs_trophy, id=INGAME_ITEM_ID.trophy},
            new IngameItemData{itemPrefabs= Global.PrefabMgr.preloader.itemPrefabs_pointUp, id=INGAME_ITEM_ID.pointup},
            new IngameItemData{itemPrefabs= Global.PrefabMgr.preloader.itemPrefabs_Tp, id=INGAME_ITEM_ID.TEN_SECOND_INVINCIBLE_SHIELD},
            new IngameItemData{itemPrefabs= Global.PrefabMgr.preloader.itemPrefabs_scoreUp, id=INGAME_ITEM_ID.BULLET_INVINCIBLE},
            new IngameItemData{itemPrefabs= Global.PrefabMgr.preloader.itemPrefabs_tShot, id=INGAME_ITEM_ID.BOMB_MISSILE},
            new IngameItemData{itemPrefabs= Global.PrefabMgr.preloader.itemPrefabs, id=INGAME_ITEM_ID.eCOIN},	// 스트림 코인 (StreamModeCoinDroper)
        };

        foreach (IngameItemData data in datas)
        {
            if (data.id == id)
                return data;
        }
        
        return null;
    }

    class DropItemData
    {
        public LootItemType dropType;
        public IngameItemData ingameItemData;
    }
    void DropItem(Vector3 pos)
    {
        if (LootItemData == null)
            return;

        // Pairs each LootItemType with the prefab spawned when it wins. The first entry leaves
        // dropType at the enum's default value.
        DropItemData[] items = new DropItemData[]
        {
            new DropItemData{ ingameItemData= FindIngameItemData(INGAME_ITEM_ID.scoreup)},
            new DropItemData{ dropType= LootItemType.DoubleCore, ingameItemData= FindIngameItemData(INGAME_ITEM_ID.coreup)},
            new DropItemData{ dropType= LootItemType.DoubleScore, ingameItemData= FindIngameItemData(INGAME_ITEM_ID.shield)},
            new DropItemData{ dropType= LootItemType.Shield, ingameItemData= FindIngameItemData(INGAME_ITEM_ID.tp)},
            new DropItemData{ dropType= LootItemType.BPCharger, ingameItemData= FindIngameItemData(INGAME_ITEM_ID.mine)},
            new DropItemData{ dropType= LootItemType.CallBombard, ingameItemData= FindIngameItemData(INGAME_ITEM_ID.tshot)},
            new DropItemData{ dropType= LootItemType.LifeUp, ingameItemData= FindIngameItemData(INGAME_ITEM_ID.powerup)},
            new DropItemData{ dropType= LootItemType.PowerUp, ingameItemData= FindIngameItemData(INGAME_ITEM_ID.magnet)},
        };

        // This one roll from 0 to 98 is tested against every entry.
        int percent = Random.Range(0, 99);
        QDataLootItem lootItemData = LootItemData;

        // Rates are checked in table order and are not cumulative. The first non-zero rate at or
        // above percent wins, e.g. a DoubleCore rate of 30 with percent 25 drops coreup and skips
        // the rest.
        foreach (DropItemData item in items)
        {
            int ratePercent = lootItemData.LootData[(int)item.dropType].Rate;
            // Without this skip, a zero rate would win on a roll of 0.
            if (ratePercent == 0)
                continue;
            
            if (percent <= ratePercent)
            {
                GameObject obj= CreateItem(pos, item.ingameItemData);
                break;
            }
        }
    }

    /// <summary>
    /// Returns null when the id had no table entry or its prefab is unset. SpawnIndex gets the
    /// numeric item id, unlike the fixed 1 to 5 used above.
    /// </summary>
    private static GameObject CreateItem(Vector3 pos, IngameItemData itemData)
    {
        if (itemData == null || itemData.itemPrefabs == null)
            return null;

        GameObject obj = Global.PrefabMgr.Spawn(itemData.itemPrefabs.transform);
        obj.GetComponent<ItemBehavior>().m_SpawnIndex = (int)(itemData.id);
        obj.transform.position = pos;
        obj.transform.localRotation = Quaternion.identity;

        return obj;
    }
    /// <summary>
    /// Unknown ids resolve to null data, so this returns null for them.
    /// </summary>
    public static GameObject CreateItem(Vector3 pos, INGAME_ITEM_ID itemId)
	{
        IngameItemData itemData= FindIngameItemData(itemId);
        return CreateItem(pos, itemData);
	}
}
