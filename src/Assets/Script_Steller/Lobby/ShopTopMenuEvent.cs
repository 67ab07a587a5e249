/*
 * Handler on the radio root that ShopTopMenu notifies on a click. It refreshes every child tab's
 * caption and, for a checked tab, shows or hides the shared sale badge and rate label according to
 * the player's inventory.
 */
using UnityEngine;


public class ShopTopMenuEvent : MonoBehaviour 
{
    public GameObject m_Sale;
    public GameObject m_Rate;

	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    void OnTabClick()
    {
        ShopTopMenu[] m_Pages = this.gameObject.GetComponentsInChildren<ShopTopMenu>();
        foreach (ShopTopMenu rec_page in m_Pages)
        {
            rec_page.set_shop_kind_text();

            UICheckbox uiCheckbox = rec_page.GetComponent<UICheckbox>();
            if (null != uiCheckbox)
            {
                if (uiCheckbox.isChecked)
                {
                    // Only a checked tab changes the badge; if no tab is checked, the badge keeps
                    // its last state.
                    enable_sale_mark(Global.Player.Inventory.IsEnableSale(rec_page.shop_kind), rec_page.shop_kind);
                }
            }
        }
    }

    void enable_sale_mark(bool bEnable, SHOP_KIND eKind)
    {
        if (bEnable)
        {
            if (m_Sale != null)
                m_Sale.active = true;

            if (m_Rate != null)
            {
                m_Rate.active = true;
                UILabel lb = m_Rate.GetComponent<UILabel>();
                if (null != lb)
                {
                    // The rate is shown as the raw number returned, with no formatting or percent
                    // sign.
                    lb.text = Global.Player.Inventory.SaleRate(eKind).ToString();
                }
            }
        }
        else
        {
            if (m_Sale != null)
                m_Sale.active = false;

            if (m_Rate != null)
                m_Rate.active = false;
        }
    }
}
