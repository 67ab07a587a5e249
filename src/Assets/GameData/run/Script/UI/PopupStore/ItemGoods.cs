/*
 * Fills one goods slot of the store panel from the store table row with the given id. When the
 * player's inventory has a store sale for that id, it shows the event panel and bonus amount. It
 * then sets the count label, icon and price, and passes the id to the BuyButton's ItemGoodsBuy.
 * The sale lookup runs first because it decides both the count shown and where the count label
 * sits. If no row has that id, nothing changes.
 */
using UnityEngine;

public class ItemGoods : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetGoods(int storeID)
	{
        QDataStore data = GaldeVioDataMgr.Get.FindStoreData(storeID);
        if (null != data)
        {
			bool		isOnSale = false;
			// Starts at the normal count and is replaced by the sale count only when sale info
			// exists for this id.
			int		    sale_itemCount = data.m_TotalCount;
            GameObject  obj = null;

			// 이벤트 처리
            obj = Global.Util.GetChild(gameObject, "EventPanel");
            if (null != obj)
            {
                // The panel's visibility follows IsItemSale, while its labels are filled only when
                // Find_Sale_Info returns an entry. The two results are taken from separate calls.
                obj.active = Global.Player.Inventory.IsItemSale(storeID, Inventory.SALE_CATEGORY.STORE);
                SaleInfo sale_info = Global.Player.Inventory.Find_Sale_Info(Inventory.SALE_CATEGORY.STORE, storeID);
                if (null != sale_info)
                {
                    GameObject label_event_obj = Global.Util.GetChild(obj, "Label");
                    if (null != label_event_obj)
                    {
                        UILabel label_event = label_event_obj.GetComponent<UILabel>();
                        if (null != label_event)
                        {                         
                            // The bonus is the sale count for this sale type minus the normal
                            // count. A normal count of 100 with a sale count of 120 shows "+20".
                            // m_SaleTotalCount is indexed by m_SaleType, so that type must be a
                            // valid index.
                            int add = (data.m_SaleTotalCount[sale_info.m_SaleType] - data.m_TotalCount);
                            label_event.text = "+" + add.ToString();
                        }
                    }

                    GameObject preAmount_obj = Global.Util.GetChild(obj, "PreCountLabel");
                    if (null != preAmount_obj)
                    {
                        // 이전 수치 : XX <count>
                        UILabel preLabel = preAmount_obj.GetComponent<UILabel>();
                        if (null != preLabel)
                        {
                            QDataUIText uiText = GaldeVioDataMgr.Get.FindUIText(eUIText.TX_COUNT);
                            if (uiText != null)
                            {
                                // Shows the count before the sale, followed by the localized count
                                // suffix.
                                preLabel.text = data.m_TotalCount.ToString() + uiText.Context;
                            }
                        }
                    }

                    sale_itemCount = data.m_SaleTotalCount[sale_info.m_SaleType];
					isOnSale = true;
                }
			}
			
			// 타이틀
            {
                // 수량
                GameObject titleObj = Global.Util.GetChild(gameObject, "ItemCount");
                if (null != titleObj)
                {
                    Vector3 pos = titleObj.transform.localPosition;
                    // During a sale the count label is placed at local y 91, otherwise at 74.
                    if (isOnSale)
                    {
                        pos.y = 91.0f;
                    }
                    else
                    {
                        pos.y = 74.0f;
                    }
                    titleObj.transform.localPosition = pos;
                    UILabel label = titleObj.GetComponent<UILabel>();
                    if (null != label)
                    {
                        QDataUIText uiText = GaldeVioDataMgr.Get.FindUIText(eUIText.TX_COUNT);
                        if (uiText != null)
                        {
                            label.text = sale_itemCount.ToString() + uiText.Context;
                        }
                    }
                }

                // 아이콘
                GameObject iconObj = Global.Util.GetChild(gameObject, "ItemIcon");
                if (null != iconObj)
                {
                    UISlicedSprite sprite = iconObj.GetComponent<UISlicedSprite>();
                    if (null != sprite)
                    {
                        sprite.spriteName = data.m_Resource_Icon; // lobby 어틀라스로 통합되었기 때문에 string값만 삽입
                    }
                }

                // 구매
                GameObject buyObj = Global.Util.GetChild(gameObject, "BuyButton");
                if (null != buyObj)
                {
                    ItemGoodsBuy buy = buyObj.GetComponent<ItemGoodsBuy>();
                    if (null != buy)
                    {
                        // The buy button gets the same store id, so its price and its purchase
                        // request match this slot.
                        buy.SetGoodsID(storeID);
                    }
                }
            }
		}
	}
}
