/*
 * Holds an item's id, quantity and expiry date, and looks up its store data by id.
 */
using UnityEngine;

public class ItemInfo
{
	int mId = 0;
	public int Id
	{
		get{ return mId; }
		set{ mId = value; }
	}

	int mQuantity = 0;
	public int Quantity
	{
		get{ return mQuantity; }
		set{ mQuantity = value; }
	}

	System.DateTime mExpiredDate;
	public System.DateTime expiredDate
	{
		get{ return mExpiredDate; }
		set{ mExpiredDate = value; }
	}

	public QDataStoreItem storeItem
	{
		// The lookup runs again on every read; nothing is cached.
		get { return GaldeVioDataMgr.Get.FindStoreItemData(Id);	}
	}
}
