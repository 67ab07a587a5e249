/*
 * A store buy button that, on click, finds the first checked UICheckbox under PanelObj and sends a
 * purchase request for that entry's ItemShopBtn.ItemID, or shows an item-select message when
 * nothing is checked. BuyItem picks a period-item or regular request from the store row's BuyTerms
 * and shows the "StoreBuy" wait indicator. RecvFuncShop uses the remembered checkbox to open the
 * bottom menu tab that matches the item's price type.
 */
using UnityEngine;

public class ItemShopBuyBtn : MonoBehaviour {	
	/// <summary>
	/// Lobby message box found in Start; used only for the no-selection message.
	/// </summary>
	CommonMessageBox m_MsgBox;
	/// <summary>
	/// Checkbox of the entry most recently bought; RecvFuncShop reads it to find the purchased
	/// item.
	/// </summary>
	UICheckbox CheckBox;
	
	public GameObject PanelObj;
	
	// Use this for initialization
	void Start () 
	{
		GameObject msgbox = Global.Util.GetChild_AtLobby( "CommonMessageBox" );
		if( null != msgbox )
		{
			m_MsgBox = msgbox.GetComponent<CommonMessageBox>();
		}

		GameObject LabelObj = Global.Util.GetChild( this.gameObject , "Label" );
		if( null != LabelObj )
		{
			UILabel BuyLabel = LabelObj.GetComponent<UILabel>();
			if( null != BuyLabel )
			{
				QDataUIText uidata = GaldeVioDataMgr.Get.FindUIText( eUIText.STORE_BUY );
				if( uidata != null )
				{
					BuyLabel.text = uidata.Context;
				}
			}
		}
	}
	
	void OnClick()
	{
		// 아이템 리스트의 체크 박스를 검사하여 아이템을 구매한다.
		
		UICheckbox[] Boxs = PanelObj.GetComponentsInChildren<UICheckbox>();
		// The first checked box in GetComponentsInChildren order wins; the return stops at one
		// purchase per click.
		foreach( UICheckbox chkbox in Boxs )
		{
			if( null != chkbox )
			{
				if( chkbox.isChecked == true )
				{
					CheckBox = chkbox;
					BuyItem( CheckBox.gameObject );
					return;
				}
			}
		}
		
		// 선택된 아이템이 없을 경우
		{
			QDataMessage msg = GaldeVioDataMgr.Get.FindMessage( (int)eMessage.MSG_ItemSelect );
			if( msg != null )
			{
				m_MsgBox.SendMsg( msg.Context , CommonMessageBox.MessageType.OK_MODE , null );
			}
		}
	}

	void BuyItem( GameObject obj )
	{
		ItemShopBtn store = obj.GetComponent<ItemShopBtn>();
		// The error is only logged; the null check below then skips the request.
		if( store == null ){
			Debug.LogError( "BuyItem find index" );
		}
		
		if( null != store )
		{
			PlayerInfo clientinfo = Global.Player;
			REQ_BUY_ITEM reqItem = new REQ_BUY_ITEM();
			reqItem.accesstoken = Global.Account.AccessToken;
			reqItem.userid = clientinfo.UserID;
			reqItem.store_item = store.ItemID.ToString();
			
			QDataStore StoreData = GaldeVioDataMgr.Get.FindStoreData( store.ItemID );
			// Without a store row no request is sent and no wait indicator is shown.
			if( null != StoreData )
			{
				// A BuyTerms above 1, for example 7, sends a period-item request; 0 or 1 sends a
				// regular one.
				if( 1 < StoreData.BuyTerms ) {
					// 기간제 아이템
					QUseNetworkHelper.Get.SendBuyPeriodItem( reqItem );
				}else{
					QUseNetworkHelper.Get.SendBuyStoreItem( reqItem );
				}
				
				WaitNetworkMgr.Ins.Show( "StoreBuy" , false );
				Debug.Log( "BuyItem::" + store.ItemID.ToString() );
			}
		}
	}	
	
	void RecvFuncShop( bool isOk )
	{
		if( true == isOk )
		{
			if( null != CheckBox )
			{
				ItemShopBtn shopbtn = CheckBox.GetComponent<ItemShopBtn>();								// 현재 선택된 아이템에 shopbtn 컴포넌트 얻음 
				QDataStore StoreItem = GaldeVioDataMgr.Get.FindStoreData( shopbtn.ItemID );					// 선택된 아이템의 테이블 데이터 
				
				GameObject BottomMenuObj = GameObject.FindWithTag( "UI_CommonBottomMenu" );
				if( null != BottomMenuObj )
				{
					CommonBottomMenu BottomMenu = BottomMenuObj.GetComponent<CommonBottomMenu>();
					if( null != BottomMenu )
					{
						// Core opens the CORE tab and Crystal the CRISTAL tab; other price types
						// trigger no event.
						if( StoreItem.m_PriceType == BUY_TYPE.Core )
						{
							BottomMenu.OnClickEvent( CommonBottomMenu.EventType.CORE );
						}else if( StoreItem.m_PriceType == BUY_TYPE.Crystal )
						{
							BottomMenu.OnClickEvent( CommonBottomMenu.EventType.CRISTAL );
						}
					}
				}
			}
		}
	}
}
