/*
 * Maps each store item type to its slot object under this transform. When the boss stunner item is
 * active at start, it listens for the end of a boss stun and turns that item off once the owned
 * stock no longer exceeds the bomb count.
 */
using System.Collections.Generic;
using UnityEngine;
using ICSharpCode.SharpZipLib.GZip;
using LitJson;
using CommonVariable;


/// <summary>
/// 팝업에 보여질 아이템의 활성/비활성을 개별적으로 처리하는 핸들러.
/// </summary>
public class ItemSlotHandler : MonoBehaviour
{
    Dictionary<STOREITEM_VALUETYPE, GameObject> _dicGo = new Dictionary<STOREITEM_VALUETYPE, GameObject>();

    void Start()
    {
        _dicGo[STOREITEM_VALUETYPE.BossStunner] = transform.FindChild("Slot BossStunner").gameObject;
        _dicGo[STOREITEM_VALUETYPE.HyperBooster] = transform.FindChild("Slot HyperBooster").gameObject;
        _dicGo[STOREITEM_VALUETYPE.MagneticRange] = transform.FindChild("Slot Magnetic").gameObject;
        _dicGo[STOREITEM_VALUETYPE.SaveShield] = transform.FindChild("Slot SaveShield").gameObject;
        _dicGo[STOREITEM_VALUETYPE.BombOn] = transform.FindChild("Slot Bomb").gameObject;
        _dicGo[STOREITEM_VALUETYPE.GigaBooster] = transform.FindChild("Slot GigaBooster").gameObject;
        _dicGo[STOREITEM_VALUETYPE.SlowTime] = transform.FindChild("Slot SlowTime").gameObject;

        // Subscribed only if the item is already active when Start runs.
        if (Global.Player.GameInfo.IsActive(STOREITEM_VALUETYPE.BossStunner))
        {
            Global.Player.GameInfo.OnEndBossStun += OnEndBossStun;
        }
    }

    void OnEndBossStun()
    {
        QDataStoreItem bossStunnerData = GaldeVioDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.BossStunner);
        ItemInfo bossStunnerItem = Global.Player.Inventory.FindStoreItem(bossStunnerData.ItemID);

        // Turns the item off once owned quantity is no more than BombCount; for example, quantity
        // 2 with BombCount 2 deactivates it, while quantity 3 keeps it.
        if (bossStunnerItem.Quantity <= Global.Player.GameInfo.BombCount)
        {
            Global.Player.GameInfo.ActiveItem(STOREITEM_VALUETYPE.BossStunner, false);
        }
    }
}
