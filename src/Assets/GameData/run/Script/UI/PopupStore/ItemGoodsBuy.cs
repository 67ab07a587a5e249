/*
 * Buy button for one store entry. SetGoodsID stores the store id and shows its price and currency
 * icon. OnClick then asks for confirmation in the lobby's CommonMessageBox, showing the goods name
 * and count, with the sale count when a sale applies. RecvFuncBuy sends the purchase request if
 * the player confirms. SetGoodsID must run before a click, since the id it stores is what gets
 * bought. RecvFuncShop, when passed true, opens the matching currency screen from the bottom menu.
 */
using UnityEngine;


public class ItemGoodsBuy : MonoBehaviour {
	
	/// <summary>
	/// Store id of the entry this button buys. It is set by SetGoodsID and read by every later
	/// handler.
	/// </summary>
	int	    g_iStoreID;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetGoodsID(int id)
	{
		g_iStoreID = id;

        QDataStore data = GaldeVioDataMgr.Get.FindStoreData(g_iStoreID);
        if (null != data)
        {
            // 구매 가격 세팅
            GameObject obj = Global.Util.GetChild(gameObject, "PriceLabel");
			if(null != obj)
            {
                UILabel label = obj.GetComponent<UILabel>();
				if(null != label)
				{
                    label.text = Global.Util.AddComaString(data.m_Price);
				}
			}

            obj = Global.Util.GetChild(gameObject, "PriceIcon");
			if(null != obj)
			{
                UISlicedSprite sprite = obj.GetComponent<UISlicedSprite>();
				if(null != sprite)
				{
                    // Only these two price types get an icon; any other type leaves the sprite as
                    // it was.
                    if (data.m_PriceType == BUY_TYPE.Core)
					{
						sprite.spriteName = "COM_ICO_GOLD";
                    }
                    else if (data.m_PriceType == BUY_TYPE.Crystal)
					{
						sprite.spriteName = "COM_ICO_SOOJUNG";
					}
				}
			}
		}
	}
	
	void OnClick()
	{
        PlayerInfo info = Global.Player;
        string contents = string.Empty;
		
		QDataMessage        msg_data = null;
		CommonMessageBox    msgBox = null;
		
		// 구매 창 호출
		GameObject msg_go = Global.Util.GetChild_AtLobby("CommonMessageBox");
		if(null != msg_go)
		{
			msgBox = msg_go.GetComponent<CommonMessageBox>();
		}

        QDataStore data = GaldeVioDataMgr.Get.FindStoreData(g_iStoreID);
        msg_data = GaldeVioDataMgr.Get.FindMessage((int)eMessage.MSG_ConfirmStorePurchase);
        if (null != msg_data)
        {
			// 세일 중
            int count = data.m_TotalCount;
            SaleInfo sale_info = Global.Player.Inventory.Find_Sale_Info(Inventory.SALE_CATEGORY.STORE, g_iStoreID);
            if (null != sale_info)
			{
                count = data.m_SaleTotalCount[sale_info.m_SaleType];
			}

            // The message is a format string where {0} takes the goods name and {1} the count. A
            // normal count of 100 shows as 120 when a sale raises it to 120.
            contents = string.Format(msg_data.Context, data.m_GoodsName, count);
            // The dialog runs in cancel mode and passes the player's choice to RecvFuncBuy, so
            // nothing is sent before the player answers.
            msgBox.SendMsg(contents, CommonMessageBox.MessageType.CANCLE_MODE, RecvFuncBuy);
		}
	}
	

    void RecvFuncShop(bool isOk)
	{
		if(isOk)
		{		
            QDataStore data = GaldeVioDataMgr.Get.FindStoreData(g_iStoreID);
		
			GameObject go = GameObject.FindWithTag("UI_CommonBottomMenu");
			if(null != go)
			{
                CommonBottomMenu common_bottom_menu = go.GetComponent<CommonBottomMenu>();
				if(null != common_bottom_menu)
				{
                    if (data.m_PriceType == BUY_TYPE.Core)
					{
                        common_bottom_menu.OnClickEvent(CommonBottomMenu.EventType.CORE);
                    }
                    else if (data.m_PriceType == BUY_TYPE.Crystal)
					{
                        common_bottom_menu.OnClickEvent(CommonBottomMenu.EventType.CRISTAL);
					}
				}
			}
		}
	}

	void RecvFuncBuy(bool isOk)
	{
        if (isOk)
        {
            PlayerInfo info = Global.Player;

            // 상품 구입
            REQ_BUY_ITEM req = new REQ_BUY_ITEM();
            req.accesstoken = Global.Account.AccessToken;
            req.userid = info.UserID;
            // The store id is sent as a decimal string.
            req.store_item = g_iStoreID.ToString();
            QUseNetworkHelper.Get.SendBuyStoreItem(req);

            // Shows the "StoreBuy" wait indicator while the purchase request is pending.
            WaitNetworkMgr.Ins.Show("StoreBuy", false);
        }
	}
}
