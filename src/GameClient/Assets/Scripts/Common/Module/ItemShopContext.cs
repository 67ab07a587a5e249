/*
 * Detail panel for one store item. SetItem maps the store item id to an in-game store id, fills
 * the name and description from the item table, hands the store id to the buy button, and shows
 * the purchasable count. When a today-limited sale applies, it also shows the original count
 * beside a sale arrow and switches to the sale count. Nothing is updated unless both the store row
 * and the item row are found.
 */
using UnityEngine;

public class ItemShopContext : MonoBehaviour {
	
	
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	/// <summary>
	/// Same rule as in ItemShopBtn: first matching row with an in-game buy type, else 0.
	/// </summary>
	int GetInGameStoreID( int StoreID )
	{
		GAME_DATA_TYPE type = GAME_DATA_TYPE.eStore;
		DataTableType dt = GaldeVioDataMgr.Get.GetDataTable( type );
		foreach( QDataStore data in dt.Values ) 
		{
			if( data.m_StoreItemID == StoreID )
			{
				switch( data.BuyType ) 
				{
				case (int)Define.BuyMenu.All:
				case (int)Define.BuyMenu.InGame:
				case (int)Define.BuyMenu.InGameAndStore:					
					return data.m_StoreID;
				}	
				
			}
		}
		
		return 0;
	}
	
	public void SetItem( int store_item_id )
	{
		// StoreData is fetched by the mapped in-game id, while ItemData keeps the original store
		// item id.
		int StoreID = GetInGameStoreID( store_item_id );
		
		QDataStore StoreData = GaldeVioDataMgr.Get.FindStoreData( StoreID );
		QDataStoreItem ItemData = GaldeVioDataMgr.Get.FindStoreItemData( store_item_id );
		if( null != StoreData )
		{
			if( null != ItemData )
			{
				// ItemName
				Transform ItemName_trans = this.transform.FindChild( "ItemName" );
				if( null != ItemName_trans )
				{
					UILabel Name = ItemName_trans.gameObject.GetComponent<UILabel>();
					if( null != Name )
					{
						Name.text = ItemData.ItemName;
					}
				}
				
				// ItemContext
				Transform ItemContext_trans = this.transform.FindChild( "ItemContext" );
				if( null != ItemContext_trans )
				{
					UILabel Context = ItemContext_trans.gameObject.GetComponent<UILabel>();
					if( null != Context )
					{
						Context.text = ItemData.ScriptDetail;
					}
				}
				
				// BuyButton
				Transform Btn_trans = this.transform.FindChild( "BuyButton" );
				if( null != Btn_trans )
				{
					ItemeInGameBuyBtn ingamebuy = Btn_trans.gameObject.GetComponent<ItemeInGameBuyBtn>();
					if( null != ingamebuy )
					{
						// The buy button gets the in-game store id, which it uses for both the
						// price label and the purchase request.
						ingamebuy.SetItemID( StoreID );
					}
				}
				
				// PreCount
				GameObject PreCountObj = Global.Util.GetChild( this.gameObject , "PreCountLabel" );
				GameObject SaleObj = Global.Util.GetChild( this.gameObject , "SaleArrow" );

				// Default count shown when no sale applies.
				int count = StoreData.m_TotalCount;
				SaleInfo info = Global.Player.Inventory.Find_Sale_Info( Inventory.SALE_CATEGORY.LIMIT_TODAY , StoreID );
				// Sale case, for example total 10 and m_SaleTotalCount[info.m_SaleType] = 15:
				// PreCount shows 10 plus the count suffix and ItemCount shows 15 plus the suffix.
				if( null != info )
				{
					if( null != SaleObj )
					{
						SaleObj.active = true;
					}

					if( null != PreCountObj )
					{
						PreCountObj.active = true;
						UILabel PreCount = PreCountObj.GetComponent<UILabel>();
						if( null != PreCount )
						{
							QDataUIText uidata = GaldeVioDataMgr.Get.FindUIText( eUIText.STORE_PANEL_COUNT );
							if( uidata != null )
							{
								PreCount.text = StoreData.m_TotalCount.ToString() + uidata.Context;
							}
						}
					}
					
					count = StoreData.m_SaleTotalCount[info.m_SaleType];
				}else{
					// The arrow and pre-count are hidden so a previous sale item's markers do not
					// remain on the reused panel.
					if( null != SaleObj )
					{
						SaleObj.active = false;
					}
					
					if( null != PreCountObj )
					{
						PreCountObj.active = false;
					}
				}
				
				// ItemCount
				Transform ItemCount_trans = this.transform.FindChild( "ItemCount" );
				if( null != ItemCount_trans )
				{
					UILabel ItemCount = ItemCount_trans.gameObject.GetComponent<UILabel>();
					if( null != ItemCount )
					{
						QDataUIText uidata = GaldeVioDataMgr.Get.FindUIText( eUIText.STORE_PANEL_COUNT );
						// If the suffix text row is missing, the count label keeps its previous
						// text.
						if( uidata != null )
						{
							ItemCount.text = count.ToString() + uidata.Context;
						}
					}
				}
			}
		}
	}
}
