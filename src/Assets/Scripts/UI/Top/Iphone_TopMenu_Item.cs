/*
 * Keeps a top-menu counter for one store item type. Start resolves the item's ID from the store
 * table, then each frame Update shows the inventory quantity minus what the current game has used,
 * passing it through the ItemCount setter.
 */
using UnityEngine;

public class Iphone5TopMenuItem : MonoBehaviour
{
	public STOREITEM_VALUETYPE itemType;
	public int itemDefaultCount;
	private int _ItemCount;
	public int ItemCount
	{
		get { return _ItemCount; }
		set
		{
			// The label updates only when the value changes, formatted through
			// Global.Util.AddComaString.
			if (_ItemCount == value)
				return;
			_ItemCount = value;
			Debug.Log("=================================== ItemType::" + itemType + "/ ItemCount::" + _ItemCount);
			Debug.Log("-----------------------------------" + Global.Player.Inventory.FindStoreItem(m_iItemID).Quantity);
			if (null != m_ItemCountLabel)
				m_ItemCountLabel.text = Global.Util.AddComaString (_ItemCount);
		}
	}


	public UILabel m_ItemCountLabel;
	private int m_iItemID;
	// Use this for initialization
	void Start()
	{
		PlayerInfo playerInfo = Global.Player;
		if(playerInfo != null)
		{
			QDataStoreItem itemData = GaldeVioDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, itemType);
			if (itemData != null)
			{
				m_iItemID = itemData.ItemID;
			}
		}
	}
	
	// Update is called once per frame
	void Update()
	{
		if (Global.Player == null)
			return;
		// An ID of 0 means Start found no store item for itemType, so nothing is shown.
		if (m_iItemID != 0)
		{
			ItemInfo itemInfo = Global.Player.Inventory.FindStoreItem(m_iItemID);
			if (itemInfo != null)
			{
				int nCount = itemInfo.Quantity;
				// E.g. 5 BombOn items with 2 used this game show 3.
				if (Global.Player.GameInfo != null)
					nCount -= GetUseItemCountByGameInfo();
				ItemCount = nCount;
			}
		}
	}


	/// <summary>
	/// 아이템 중 얼마나 게임서 사용했는지 가져온다.
	/// </summary>
	private int GetUseItemCountByGameInfo()
	{
		GameInfo gameInfo = Global.Player.GameInfo;
		if (gameInfo == null)
			return -1;

		// Amount used in the current game, by type; MagneticRange, SaveShield and unlisted types
		// count 0, and each booster counts 1 once used.
		switch (itemType)
		{
			case STOREITEM_VALUETYPE.MagneticRange: return 0;
			case STOREITEM_VALUETYPE.SaveShield: return 0;
			case STOREITEM_VALUETYPE.HyperBooster: return gameInfo.UseBooster == true ? 1 : 0;
			case STOREITEM_VALUETYPE.BossStunner: return gameInfo.BombCount;
			case STOREITEM_VALUETYPE.BombOn: return gameInfo.UseBombCount;
			case STOREITEM_VALUETYPE.GigaBooster: return gameInfo.UseGigaBooster == true ? 1 : 0;
		}

		return 0;
	}
}
