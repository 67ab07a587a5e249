/*
 * Buy button for the shop page. On click it finds the checked slot under m_Page and buys through
 * that slot's ShopItemInfo. Crystal purchases first ask for confirmation in the common message
 * box, then start a store payment behind the wait overlay under the key "Payment"; other kinds
 * send a buy request through the network helper with no confirmation. The chosen slot is kept in
 * m_SelectItemInfo because the message box answers later through a callback.
 */
using UnityEngine;

using System;
using Object = UnityEngine.Object;

public class ShopItemBuy : MonoBehaviour
{
    public GameObject m_Page;
    private CommonMessageBox m_MegBox = null;

    private ShopItemInfo m_SelectItemInfo;

    // Use this for initialization
    void Start()
    {
        // m_MegBox stays null if the lobby has no CommonMessageBox.
        GameObject obj = Global.Util.GetChild_AtLobby("CommonMessageBox");
        if (null != obj)
        {
            m_MegBox = obj.GetComponent<CommonMessageBox>();
        }

        //캡션
        GameObject label = Global.Util.GetChild(this.gameObject, "Label");
        if (null != label)
        {
            UILabel _Label = label.GetComponent<UILabel>();
            if (null != _Label)
            {
                QDataUIText data = GaldeVioDataMgr.Get.FindUIText(eUIText.STORE_BUY);
                if(data != null)
                    _Label.text = data.Context;
            }
        }
    }

    void OnClick()
    {
        //라디오버튼
        UICheckbox[] arrRadio = m_Page.GetComponentsInChildren<UICheckbox>();
        // Only the first checked box, in child order, is bought.
        foreach (UICheckbox recCheckBox in arrRadio)
        {
            if ( null != recCheckBox)
            {
                if( recCheckBox.isChecked)
                {
                    buy_item(recCheckBox.gameObject);
                    break;
                }
            }
        }
    }

    void buy_item(GameObject select_obj)
    {
        m_SelectItemInfo = select_obj.GetComponent<ShopItemInfo>();

        if (null == m_SelectItemInfo)
        {
            Debug.LogError("ShopItemInfo is null.");
            return;
        }        

        PlayerInfo m_Player = Global.Player;
        QDataMessage recMessage = null;

        //크리스탈로 하는 구매
        if (m_SelectItemInfo.buy_type == STORE_UITYPE.CrystalBuy)
        {
            QDataBilling rec_billing = GaldeVioDataMgr.Get.FindBilling(m_SelectItemInfo.item_index);
            
            if (rec_billing != null)
            {
                // Refuses when current crystals plus this row's Cash would pass 9999, e.g. 9500 +
                // 600 = 10100. The check uses the normal Cash even when a sale changes the amount
                // given.
                if (m_Player.Crystal + rec_billing.Cash > 9999 )
                {
                    recMessage = GaldeVioDataMgr.Get.FindMessage(39); 
                    m_MegBox.SendMsg(recMessage.Context, CommonMessageBox.MessageType.OK_MESSAGE_MODE, null);
                    return;
                }

                int iCash = rec_billing.Cash;

                //세일중이면
                SaleInfo info = Global.Player.Inventory.Find_Sale_Info(Inventory.SALE_CATEGORY.CRYSTAL, m_SelectItemInfo.item_index);
                if (info != null)
                {
                    // On sale, the amount quoted in the confirmation is the sale value, matching
                    // what ShopItemInfo displays.
                    iCash = rec_billing.sale_count[info.m_SaleType];
                }

                recMessage = GaldeVioDataMgr.Get.FindMessage(21);
                string sMessage = string.Format(recMessage.Context, iCash.ToString());
                // RecvFuncBilling receives the box's bool result after the user answers.
                m_MegBox.SendMsg(sMessage, CommonMessageBox.MessageType.CANCLE_MODE, RecvFuncBilling);
            }
        }
        else
        {
            QDataStore storeData = GaldeVioDataMgr.Get.FindStoreData(m_SelectItemInfo.item_index);
            if (storeData != null)
            {
                REQ_BUY_ITEM req_buy_item = new REQ_BUY_ITEM();
                req_buy_item.accesstoken = Global.Account.AccessToken;
                req_buy_item.userid = m_Player.UserID;
                // The store item is sent as the table index in decimal text.
                req_buy_item.store_item = m_SelectItemInfo.item_index.ToString();

                switch (m_SelectItemInfo.buy_type)
                {
                    case STORE_UITYPE.CoreBuy:
                        QUseNetworkHelper.Get.SendBuyCoreItem(req_buy_item);
                        break;
                    case STORE_UITYPE.StarBuy:
                        QUseNetworkHelper.Get.SendBuyStarItem(req_buy_item);
                        break;
                    // Any other kind sends nothing.
                    default:
                        break;
                }

                
            }
        }       
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// When the answer is true, opens the bottom menu's Core or Crystal section that matches the
    /// store row's price type; other price types do nothing.
    /// </summary>
    private void RecvFuncDisableBuy(bool isOk)
    {
        if (isOk == true)
        {
            QDataStore storeData = GaldeVioDataMgr.Get.FindStoreData(m_SelectItemInfo.item_index);
            if (storeData != null)
            {
                GameObject obj = GameObject.FindWithTag("UI_CommonBottomMenu");
                if (obj != (GameObject)null)
                {
                    CommonBottomMenu menu = obj.GetComponent<CommonBottomMenu>();
                    if (menu != (CommonBottomMenu)null)
                    {
                        if (storeData.m_PriceType == BUY_TYPE.Core)
                        {
                            menu.OnClickEvent(CommonBottomMenu.EventType.CORE);
                        }
                        else if (storeData.m_PriceType == BUY_TYPE.Crystal)
                        {
                            menu.OnClickEvent(CommonBottomMenu.EventType.CRISTAL);
                        }
                    }
                }                
            }
        }
    }

    private void RecvFuncBilling(bool isOk)
    {
        if (isOk == true)
        {
            // In the Windows editor, a confirmed purchase stops here without starting a payment.
            if (Application.platform == RuntimePlatform.WindowsEditor )
            {
                return;
            }

            //결제한 아이템
            Global.ShopBuy.BuyItemIndex = m_SelectItemInfo.item_index;

            QDataBilling rec_billing = GaldeVioDataMgr.Get.FindBilling(m_SelectItemInfo.item_index);
            if (rec_billing != null)
            {
                // The overlay stays up until Hide("Payment") or HideForce is called; hiding with
                // another key throws off mobile.
                WaitNetworkMgr.Ins.Show("Payment", true);
                Google_Billing.purchaseProduct(rec_billing.ProductID);
            }
        }
    }
}
