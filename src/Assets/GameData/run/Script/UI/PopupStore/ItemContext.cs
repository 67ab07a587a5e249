/*
 * Fills a store item panel for one store item id. SetItem records the id, and InitStore collects
 * the store ids of every store table row belonging to it. The name, description and help image are
 * then set, and the first three collected ids go to the Goods1 to Goods3 children. InitStore and
 * GetIcon both filter the same table by StoreItemID, so the id must be set before either runs.
 */
using UnityEngine;
using System.Collections.Generic;


public class ItemContext : MonoBehaviour {

	
	int 		    StoreItemID;				
    /// <summary>
    /// Store ids of the rows whose m_StoreItemID matches StoreItemID, in table enumeration order.
    /// The list is cleared on each SetItem.
    /// </summary>
    List<int>	    GoodsList = new List<int>();

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetItem(int storeItemID)
	{	
		StoreItemID = storeItemID;

		InitStore();
		
		QDataStoreItem StoreItem = GaldeVioDataMgr.Get.FindStoreItemData(storeItemID);
        if (StoreItem != null)
        {
			GameObject obj = null;

            obj = Global.Util.GetChild(gameObject, "ItemName");
			if(null != obj)
            {
                UILabel label = obj.GetComponent<UILabel>();
				if(null != label)
				{
					label.text = StoreItem.ItemName;
				}
			}

            obj = Global.Util.GetChild(gameObject, "ItemContext");
			if(null != obj)
			{
                UILabel label = obj.GetComponent<UILabel>();
				if(null != label)
				{
					label.text = StoreItem.OutStoreScript;
				}
			}

            obj = Global.Util.GetChild(gameObject, "ItemHelpImage");
			if(null != obj)
			{
                UISlicedSprite sprite = obj.GetComponent<UISlicedSprite>();
				if(null != sprite)
				{
                    // GetIcon returns the icon of the first matching row. When no row matches it
                    // returns an empty string, which gives just "_HelpPic".
                    sprite.spriteName = GetIcon() + "_HelpPic";
				}
			}
			
			// 상품 3개
			for(int i=1; i<4; ++i)
			{
                // Child Goods i receives GoodsList[i-1], so Goods1 shows the first collected store
                // id.
                obj = Global.Util.GetChild(gameObject, "Goods" + i.ToString());
				if(null != obj)
				{
					ItemGoods item = obj.GetComponent<ItemGoods>();
					if(null != item)
					{
						item.SetGoods(GoodsList[i-1]);
					}
				}
			}
		}
		
	}
	

	
	void InitStore()
	{
        GoodsList.Clear();

		DataTableType table = GaldeVioDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eStore);
		foreach(QDataStore data in table.Values)
		{
			if(data.m_StoreItemID != StoreItemID)
			{
				continue;
			}
			
			GoodsList.Add(data.m_StoreID);
		}
	}
	
	string GetIcon()
	{
		DataTableType table = GaldeVioDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eStore);
		foreach(QDataStore data in table.Values)
		{
			if(data.m_StoreItemID != StoreItemID)
			{
				continue;
			}
			
			return data.m_Resource_Icon;
		}
		
		return string.Empty;
	}

}
