/*
 * Fills one shop slot's count, price and icons from the billing table for crystal purchases, or
 * from the store table for other kinds. It also shows the sale markers when the player's inventory
 * reports a sale for the slot. set_item_info stores the table index and kind and clears bSet, and
 * the next Update calls update_item_info once, so refreshes happen in the frame loop rather than
 * at once. ShopTopMenu supplies the index, and ShopItemBuy later reads item_index and buy_type
 * back to make the purchase.
 */
using UnityEngine;

public class ShopItemInfo : MonoBehaviour
{
    /// <summary>
    /// item_index is the key for table lookups; item_id is the slot's own number, which ShopTopMenu
    /// uses to compute item_index and which this class appends to the item sprite name.
    /// </summary>
    public int item_index = 0;
    public int item_id = 0;
    public STORE_UITYPE buy_type;
    /// <summary>
    /// False means the displayed info is stale; it starts false so that the first Update fills the
    /// slot.
    /// </summary>
    private bool bSet = false;

    void Start()
    {
      
    }

    void Update()
    {
        // Limits the refresh to one run after each set_item_info call.
        if (!bSet)
        {
            update_item_info();
            bSet = true;
        }
    }

    public void set_item_info(int index, STORE_UITYPE type)
    {
        item_index = index;
        buy_type = type;
        bSet = false;
    }

    //아이템 정보 갱신
    void update_item_info()
    {
        int iOrginCount = 0;
        int iCount = 0;
        float fPrice = 0;
        string sPriceType = string.Empty;
        BUY_TYPE eBuyType;

        //할인 정보 찾기
        Inventory inven = Global.Player.Inventory;
        SaleInfo sale_info = null;
        // Crystal purchases look up sales in their own category, keyed by the same item_index.
        if (buy_type == STORE_UITYPE.CrystalBuy)
            sale_info = inven.Find_Sale_Info(Inventory.SALE_CATEGORY.CRYSTAL, item_index);
        else
            sale_info = inven.Find_Sale_Info(Inventory.SALE_CATEGORY.STORE, item_index);

        if (buy_type == STORE_UITYPE.CrystalBuy)
        {
            QDataBilling billing = GaldeVioDataMgr.Get.FindBilling(item_index);
            // A missing row returns before any widget is touched, so the slot keeps whatever it
            // showed before.
            if (billing == null)
            {
                Debug.Log("Don't exist billing data in table [id]: " + item_index.ToString());
                return;
            }

            // Without a sale only iCount is set and iOrginCount stays 0; with a sale, iCount comes
            // from the sale table indexed by the sale type, and iOrginCount keeps the normal
            // amount for the original-count label.
            iCount = billing.Cash;
            if (sale_info != null)
            {
                iCount = billing.sale_count[sale_info.m_SaleType];
                iOrginCount = billing.Cash;
            }

            fPrice = billing.Price;
            sPriceType = billing.priceType;
        }
        else
        {
            QDataStore storeData = GaldeVioDataMgr.Get.FindStoreData(item_index);
            if (storeData == null)
            {
                Debug.Log("Don't exist store data in table [id]: " + item_index.ToString());
                return;
            }

            // Same pattern as the billing branch, using the store row's normal and sale totals.
            iCount = storeData.m_TotalCount;

            if (sale_info != null)
            {
                iCount = storeData.m_SaleTotalCount[sale_info.m_SaleType];
                iOrginCount = storeData.m_TotalCount;
            }

            fPrice = storeData.m_Price;
            eBuyType = storeData.m_PriceType;
        }

        GameObject m_Count = Global.Util.GetChild(this.gameObject, "CountLabel");
        if (null != m_Count)
        {
            UILabel lb = m_Count.GetComponent<UILabel>();
            if (null != lb)
            {
                lb.text = Global.Util.AddComaString(iCount);
            }
        }

        GameObject m_Price = Global.Util.GetChild(this.gameObject, "PriceLabel");
        if (null != m_Price)
        {
            UILabel lb = m_Price.GetComponent<UILabel>();
            if (null != lb)
            {
                lb.text = Global.Util.AddComaString(fPrice);
            }
        }

        GameObject m_PriceSprite = Global.Util.GetChild(this.gameObject, "PriceSprite");
        if (null != m_PriceSprite)
        {
            UISlicedSprite lb = m_PriceSprite.GetComponent<UISlicedSprite>();

            if (null != lb)
            {
                // Crystal items pick their icon from the billing price type; a type other than KRW
                // or USD leaves the previous sprite in place. Every other kind gets one fixed
                // icon.
                if (buy_type == STORE_UITYPE.CrystalBuy)
                {
                    if (sPriceType == "KRW")
                    {
                        lb.spriteName = "SHOP_ICON_WON";
                    }
                    else if (sPriceType == "USD")
                    {
                        lb.spriteName = "SHOP_ICON_DOLLAR";
                    }
                }
                else
                {
                    lb.spriteName = "COM_ICO_SOOJUNG";
                }
            }
        }

        GameObject m_Item = Global.Util.GetChild(this.gameObject, "ItemsSprite");
        if (null != m_Item)
        {
            UISlicedSprite lb = m_Item.GetComponent<UISlicedSprite>();

            if (null != lb)
            {
                string strType = string.Empty;
                switch (buy_type)
                {
                    case STORE_UITYPE.CrystalBuy:
                        strType = "SHOP_POP_ICO_CRYSTAL";
                        break;
                    case STORE_UITYPE.StarBuy:
                        strType = "SHOP_POP_ICO_STAR";
                        break;
                    case STORE_UITYPE.CoreBuy:
                        strType = "SHOP_POP_ICO_GOLD";
                        break;
                }

                // The name is the prefix for the kind plus item_id, e.g. StarBuy with item_id 3
                // gives "SHOP_POP_ICO_STAR3"; a kind with no case leaves only the digits.
                lb.spriteName = strType + item_id.ToString();
            }
        }

        GameObject m_OriginCount = Global.Util.GetChild(this.gameObject, "OrginCount");
        GameObject m_SaleRateLabel = Global.Util.GetChild(this.gameObject, "SaleRateLabel");
        GameObject m_CancelLine = Global.Util.GetChild(this.gameObject, "CancelLine");
        GameObject m_Marking = Global.Util.GetChild(this.gameObject, "SaleRate");

        // The four sale widgets are switched on or off together, each only if it exists.
        if (sale_info != null)
        {
            if(m_OriginCount != null)
                m_OriginCount.active = true;
            if(m_SaleRateLabel != null)
                m_SaleRateLabel.active = true;
            if (m_CancelLine != null)
                m_CancelLine.active = true;
            if (m_Marking != null)
                m_Marking.active = true;

            UILabel lb = m_OriginCount.GetComponent<UILabel>();
            if (null != lb)
            {
                lb.text = iOrginCount.ToString();
            }

            lb = m_SaleRateLabel.GetComponent<UILabel>();
            if (null != lb)
            {
                // Shows the extra amount rather than a percentage, e.g. a sale count of 1200
                // against a normal 1000 gives "+200".
                int diff = iCount - iOrginCount;
                lb.text = "+" + diff.ToString();
            }
        }
        else
        {
            if (m_OriginCount != null)
                m_OriginCount.active = false;
            if (m_SaleRateLabel != null)
                m_SaleRateLabel.active = false;
            if (m_CancelLine != null)
                m_CancelLine.active = false;
            if (m_Marking != null)
                m_Marking.active = false;

        }
    }
}
