/*
 * A store list entry that fills its name, count, price and icon labels from the store tables in
 * Start, then refreshes owned quantity, the sale marker and the period expiry text from the player
 * inventory each time it is enabled. If its UICheckbox is checked when enabled, it calls OnClick,
 * which passes ItemID to the detail panel's ItemContext and ItemShopContext so the selected item's
 * details reappear. OnDisable copies the checkbox state into startsChecked so the selection
 * survives deactivation. Unity runs OnEnable before Start, so Start calls OnEnable again once the
 * labels are filled.
 */
using System;
using UnityEngine;

public class ItemShopBtn : MonoBehaviour {
	/// <summary>
	/// Store item id used as the key for FindStoreItemData and Inventory.FindStoreItem, and matched
	/// against m_StoreItemID rows in the store table.
	/// </summary>
	public int ItemID;																	// ItemID
	public STORE_UITYPE UIType;
	public GameObject PanelObj;															// ItemInfo패널
	/// <summary>
	/// Chooses the sale check: true maps ItemID to an in-game store id and uses IsItemSale, false
	/// uses IsStoreItemSale with ItemID directly.
	/// </summary>
	public bool IsEnhanced;																// 강화여부
	
	// Use this for initialization
	void Start () 
	{
		float ItemCore = 0.0f;
		int ItemCount = 0;
		string ItemName = string.Empty;
		
		// Only FUNC_SHOP entries look up a name; other UI types keep an empty name.
		if( UIType == STORE_UITYPE.FUNC_SHOP )
		{
			QDataStoreItem StoreItem = GaldeVioDataMgr.Get.FindStoreItemData( ItemID );
			if( StoreItem == null )
			{
				Debug.Log( "스토어 아이템 테이블을 찾을수 없습니다." );
				// Returning here also skips the icon and the explicit OnEnable call below.
				return;
			}
			ItemName = StoreItem.ItemName;
		}
		
		Transform CountLaber = this.transform.FindChild( "CountLabel" );
		if( null != CountLaber )
		{
			UILabel CountLabel = CountLaber.gameObject.GetComponent<UILabel>();
			if( null != CountLabel )
			{
				CountLabel.text = Global.Util.AddComaString(ItemCount);
			}
		}
		
		Transform MoneyLabel = this.transform.FindChild( "MoneyLabel" );
		if( null != MoneyLabel )
		{
			UILabel CoreLabel = MoneyLabel.gameObject.GetComponent<UILabel>();
			if( null != CoreLabel )
			{
				CoreLabel.text = Global.Util.AddComaString(ItemCore);
			}
		}
		
		Transform ItemNameObj = this.transform.FindChild( "ItemName" );
		if( null != ItemNameObj )
		{
			UILabel itemname = ItemNameObj.gameObject.GetComponent<UILabel>();
			if( null != itemname )
			{
				itemname.text = ItemName;
			}
		}
		
		GameObject sprite = Global.Util.GetChild( this.gameObject , "ItemSprite" );
		if( null != sprite )
		{
			UISlicedSprite icon = sprite.GetComponent<UISlicedSprite>();
			if( null != icon )
			{
				icon.spriteName = GetIcon();
			}
		}
		
		// The first OnEnable ran before this method set up the labels, so the slot refresh and
		// checkbox handling are repeated here.
		OnEnable();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnEnable()
	{
		UpdateItemSlot();
		
		UICheckbox chkbox = this.gameObject.GetComponent<UICheckbox>();
		if( null != chkbox )
		{
			if( chkbox.isChecked == true )
			{
				OnClick();
			}
		}
	}
	
	void OnDisable()
	{
		UICheckbox chkbox = this.gameObject.GetComponent<UICheckbox>();
		if( null != chkbox )
		{
			// Storing the current state means the checkbox comes back with the same selection when
			// the object is re-enabled.
			chkbox.startsChecked = chkbox.isChecked;
		}
	}
	
	/// <summary>
	/// Reads the player's inventory entry for ItemID; every widget that depends on ownership is
	/// driven by whether that entry exists.
	/// </summary>
	public void UpdateItemSlot()
	{
		// CountLabel의 숫자 표현 갱신

		PlayerInfo clientinfo = Global.Player;
		
		bool IsToggle = false;
		ItemInfo Item = clientinfo.Inventory.FindStoreItem( ItemID );
		if( Item != null )
		{
			IsToggle = true;
		}
		
		GameObject CountObj = Global.Util.GetChild( this.gameObject , "ItemCountLabel" );
		if( null != CountObj )
		{
			// Not owned hides the owned-quantity label and its children; owned shows it with the
			// inventory quantity.
			CountObj.SetActiveRecursively(IsToggle);
			if( true == IsToggle )
			{
				UILabel label = CountObj.GetComponent<UILabel>();
				if( null != label )
				{
					label.text = Item.Quantity.ToString();
				}
			}
		}

		GameObject plusObj = Global.Util.GetChild( this.gameObject , "PlusSprite" );
		if( null != plusObj )
		{
			bool isSale = false;
			
			if( IsEnhanced )
			{
				// GetInGameStoreID returns 0 when no in-game purchasable row matches, and that 0
				// is passed to IsItemSale.
				isSale = Global.Player.Inventory.IsItemSale( GetInGameStoreID( ItemID ) , Inventory.SALE_CATEGORY.LIMIT_TODAY );
			}else{
				isSale = Global.Player.Inventory.IsStoreItemSale( ItemID , Inventory.SALE_CATEGORY.LIMIT_TODAY );
			}
			plusObj.active = isSale;
		}

		// TimeBGSprite
		Transform TimeBGSpr_trans = this.transform.Find( "TimeBGSprite" );
		// Both expiry widgets are hidden first, and only an owned period item shows them again
		// below, so a slot never keeps an old expiry display.
		if( null != TimeBGSpr_trans )
		{
			TimeBGSpr_trans.gameObject.active = false;
		}
		
		// TimeLimitLabel
		Transform TimeLimitLabel_trans = this.transform.Find( "TimeLimitLabel" );
		if( null != TimeLimitLabel_trans )
		{
			TimeLimitLabel_trans.gameObject.active = false;
		}
		
		if( true == IsToggle )
		{
			if( Item.storeItem.ReturnType == STORE_RETURN_TYPE.PeriodItem )
			{
				if( null != TimeLimitLabel_trans )
				{
					TimeBGSpr_trans.gameObject.active = true;
					TimeLimitLabel_trans.gameObject.active = true;
					
					UILabel TimeLimitLabel = TimeLimitLabel_trans.GetComponent<UILabel>();
					if( null != TimeLimitLabel )
					{
						DateTime nowtime = DateTime.Now;
						
						// Remaining time until expiry; a past expiry date gives a negative span.
						TimeSpan timespan = Item.expiredDate - nowtime;
						
						string ExpiredTXT = string.Empty;
						
						QDataUIText uidata = GaldeVioDataMgr.Get.FindUIText( eUIText.STORE_TIMELIMIT );
						// Days truncates toward zero, so 20 hours left gives 0 and is shown as
						// "1", while 2 days 5 hours shows "2".
						if( timespan.Days == 0 )
							ExpiredTXT = string.Format( uidata.Context , "1" );
						else
						{
							ExpiredTXT = string.Format( uidata.Context , timespan.Days.ToString() );
						}
						
						TimeLimitLabel.text = ExpiredTXT;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Only FUNC_SHOP entries update the detail panel; each of the two components found on
	/// ContextFrame receives the same ItemID.
	/// </summary>
	void OnClick()
	{
		if( UIType == STORE_UITYPE.FUNC_SHOP )
		{
			if( null != PanelObj )
			{
				Transform ContextPanel_trans = PanelObj.transform.FindChild( "ContextFrame" );
				if( null != ContextPanel_trans )
				{
					ItemContext item = ContextPanel_trans.gameObject.GetComponent<ItemContext>();
					if( null != item )
					{
						item.SetItem( ItemID );
					}
					
					ItemShopContext shopitem = ContextPanel_trans.gameObject.GetComponent<ItemShopContext>();
					if( null != shopitem )
					{
						shopitem.SetItem( ItemID );
					}
				}
			}
		}
	}

	/// <summary>
	/// Linear scan of the store table; returns the icon name of the first row whose m_StoreItemID
	/// equals ItemID, or an empty string if none match.
	/// </summary>
	string GetIcon()
	{
		GAME_DATA_TYPE type = GAME_DATA_TYPE.eStore;
		DataTableType dt = GaldeVioDataMgr.Get.GetDataTable( type );
		foreach( QDataStore data in dt.Values ) 
		{
			if( data.m_StoreItemID == ItemID )
				return data.m_Resource_Icon;
		}

		return string.Empty;
	}
	
	/// <summary>
	/// Returns m_StoreID of the first row with a matching m_StoreItemID and a BuyType of All,
	/// InGame or InGameAndStore; matching rows with other buy types are skipped and the scan
	/// continues; 0 if nothing qualifies.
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
}
