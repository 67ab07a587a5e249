/*
 * One shop tab. Its caption switches between two UI text entries depending on whether its checkbox
 * is checked. Clicking it tells the radio root to refresh all tabs, then points every ShopItemInfo
 * under m_Page at this tab's range of table indices. Each slot then refreshes itself on its next
 * Update.
 */
using UnityEngine;

public class ShopTopMenu : MonoBehaviour 
{
    /// <summary>
    /// Set in the inspector; it chooses both the caption pair and the index range.
    /// </summary>
    public SHOP_KIND shop_kind = SHOP_KIND.CoreShop;
    public GameObject m_Page;

	// Use this for initialization
	void Start () 
    {
	    // Only a tab that is checked at start sets its caption here; the others are updated when a
	    // tab click reaches them through ShopTopMenuEvent.
	    UICheckbox uiCheckbox = this.gameObject.GetComponent<UICheckbox>();
	    if( null != uiCheckbox)
        {
	        if(uiCheckbox.isChecked )
            {
                set_shop_kind_text();
            }
	    }
	}

    public void set_shop_kind_text()
    {
        UICheckbox uiCheckbox = this.gameObject.GetComponent<UICheckbox>();
        if (null != uiCheckbox)
        {
            bool bValue = uiCheckbox.isChecked;
            // The default is the CoreShop unchecked caption, kept if shop_kind matches no case.
            eUIText caption = eUIText.Text_270;

            switch (shop_kind)
            {
                case SHOP_KIND.CoreShop:
                    if (bValue == true)
                        caption = eUIText.Text_113;
                    else
                        caption = eUIText.Text_270;
                    break;
                case SHOP_KIND.CrystalShop:
                    if (bValue == true)
                        caption = eUIText.Text_114;
                    else
                        caption = eUIText.Text_271;
                    break;
                case SHOP_KIND.StarShop:
                    if (bValue == true)
                        caption = eUIText.Text_115;
                    else
                        caption = eUIText.Text_272;
                    break;
            }

            // If the text row is missing, the title label keeps its old text.
            QDataUIText uiText = GaldeVioDataMgr.Get.FindUIText(caption);
            if (null != uiText)
            {
                GameObject obj = Global.Util.GetChild(this.gameObject, "title");
                if (null != obj)
                {
                    UILabel texBox = obj.GetComponent<UILabel>();
                    if (null != texBox)
                    {
                        texBox.text = uiText.Context;
                    }
                }
            }
        }
    }

	// Update is called once per frame
	void Update () 
    {
	
	}

    void OnClick()
    {
        //라디오버튼 적용
        UICheckbox uiCheckbox = this.gameObject.GetComponent<UICheckbox>();
	    if(uiCheckbox != null )
        {
	        if(null != uiCheckbox.radioButtonRoot)
            {
	            // Sent before this tab updates itself; DontRequireReceiver means no error if the
	            // root has no OnTabClick handler.
	            uiCheckbox.radioButtonRoot.SendMessage("OnTabClick", SendMessageOptions.DontRequireReceiver);
	        }
	    }

        set_shop_kind_text();
        set_shop_items();
    }

    void set_shop_items()
    {
        // Each kind has a base index, and each slot gets base + item_id − 1: a StarShop slot with
        // item_id 4 maps to 304, a CrystalShop slot with item_id 4 maps to 4.
        int start_number = 0;
        STORE_UITYPE buy_store_type = STORE_UITYPE.CoreBuy;
        switch (shop_kind)
        {
            case SHOP_KIND.CoreShop:
                start_number = 201;
                buy_store_type = STORE_UITYPE.CoreBuy;
                break;
            case SHOP_KIND.CrystalShop:
                start_number = 1;
                buy_store_type = STORE_UITYPE.CrystalBuy;
                break;
            case SHOP_KIND.StarShop:
                start_number = 301;
                buy_store_type = STORE_UITYPE.StarBuy;
                break;
        }

        // Without the include-inactive flag, only slots on active objects are found and given new
        // indices.
        ShopItemInfo[] arrItems = m_Page.GetComponentsInChildren<ShopItemInfo>();
        foreach (ShopItemInfo rec_item in arrItems)
        {
            int item_index = start_number + rec_item.item_id - 1;
            rec_item.set_item_info(item_index, buy_store_type);
        }
    }
}
