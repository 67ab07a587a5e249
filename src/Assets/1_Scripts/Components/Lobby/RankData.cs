/*
 * Holds lobby data: RankData is one ranking row, and StoreItemInfo fetches its QDataStoreItem from
 * Global.GameData on the first assignment of lmt.
 */
using UnityEngine;

public class RankData
{
    public string rank;
    public int score = 0;
    public int table_id = 0;
    public string name;
    public Texture2D Texture;
	public bool isMyScore = false;
}

public class StoreItemInfo
{
	STOREITEM_VALUETYPE itemValueType = STOREITEM_VALUETYPE.BossStunner;
	QDataStoreItem storeItem = null;
	bool isInstallation = false;

	public bool IsInstallation
	{
		get { return isInstallation; }
		set { isInstallation = value; }
	}

	public STOREITEM_VALUETYPE lmt
	{
		get { return itemValueType; }
		set { 
			itemValueType = value;
			InitItem();
		}
	}
	
	void InitItem()
	{
		// The lookup runs only while nothing is cached, so later lmt assignments keep the first
		// item.
		if (storeItem == null)
		{
			storeItem = Global.GameData.FindStoreItemData((int)lmt);
		}
	}

	public QDataStoreItem GetItem()
	{
		return storeItem;
	}
}
