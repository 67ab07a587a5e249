/*
 * A purchase button in the detail panel. SetItemID records the in-game store id and shows its
 * price through AddComaString. OnClick sends a regular store-item request for that id, using the
 * "StoreBuy" wait indicator as a guard so clicks while a request is pending are ignored.
 */
using UnityEngine;

public class ItemeInGameBuyBtn : MonoBehaviour {

	public GameObject PanelObj;
	UICheckbox CheckBox;
	
	int StoreID;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void SetItemID( int store_id )
	{
		StoreID = store_id;
		
		GameObject CorePriceObj = Global.Util.GetChild( this.gameObject , "CorePrice" );
		if( null != CorePriceObj )
		{
			QDataStore StoreData = GaldeVioDataMgr.Get.FindStoreData( StoreID );
			if( null != StoreData )
			{
				UILabel CorePrice = CorePriceObj.GetComponent<UILabel>();
				if( null != CorePrice )
				{
					CorePrice.text = Global.Util.AddComaString(StoreData.m_Price);
				}
			}
		}
	}
	


	void OnClick()
	{
		// check server connect state		
		if( true == WaitNetworkMgr.Ins.IsUse( "StoreBuy" ) )
		{
			return;
		}

		// The indicator is shown before the request and serves as the in-flight flag for the check
		// above.
		WaitNetworkMgr.Ins.Show( "StoreBuy" , false );
		
		PlayerInfo clientinfo = Global.Player;
		REQ_BUY_ITEM reqItem = new REQ_BUY_ITEM();
		reqItem.accesstoken = Global.Account.AccessToken;
		reqItem.userid = clientinfo.UserID;
		reqItem.store_item = StoreID.ToString();
		
		QDataStore StoreData = GaldeVioDataMgr.Get.FindStoreData( StoreID );
		if( null != StoreData )
		{
			QUseNetworkHelper.Get.SendBuyStoreItem( reqItem );
		}else{
			// No request is sent, so the indicator is hidden to let the next click through.
			WaitNetworkMgr.Ins.Hide( "StoreBuy" );
		}
	}
	

}
