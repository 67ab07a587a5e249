/*
 * Keeps the bottom bar's core, crystal and star displays in step with the player and opens the
 * shop or refill menus. Start subscribes StarEvent to the star text's add event, so each star
 * added there also lights a slot. It then fills all three displays from Global.Player.
 * OnClickEvent shows one menu and hides the other. For the shop menu it also marks the tab that
 * matches the clicked counter.
 */
using UnityEngine;

public class CommonBottomMenu : MonoBehaviour
{
    /// <summary>
    /// CORE, CRISTAL and STAR pick the shop tab to open; PAYMENT instead opens m_RefillMenu.
    /// </summary>
    public enum EventType
    {
        CORE = 0,
        CRISTAL,
        STAR,
        PAYMENT,
    }

    public UILabel m_MoneyLabel;
    public UILabel m_CristalLabel;
    public CommonBottomStarSlot m_StarSlot;
    public CommonBottomStarText m_StarText;
    public GameObject m_PayMentMenu; //결제 메뉴
    public GameObject m_RefillMenu; //별채우기 메뉴
    // Use this for initialization
    void Start()
    {
        //이벤트 등록.        
        if (m_StarText != null)
        {
            // Plain assignment, so any handler set earlier on addStarEvent is replaced.
            m_StarText.addStarEvent
                = new CommonBottomStarText.AddStarEventHandler(StarEvent);
        }
        // MoneyLabel, CristalLabel를 Setting함.

        PlayerInfo pi = Global.Player;
        if (pi != null)
        {
            UpdateCore(pi.Core);
            UpdateCrystal(pi.Crystal);

            //별정보는 GameTicket 에서 가져와서 갱신시킵니다.
            UpdateStar(pi.GameTicket.TickCount);
        }        
    }

    // Update is called once per frame
    void Update()
    {

    }


    public void UpdateCore(int core)
    {
        if (m_MoneyLabel != null)
        {
            // Counts are shown in the form produced by Global.Util.AddComaString.
            m_MoneyLabel.text = Global.Util.AddComaString(core);
        }
    }

    public void UpdateCrystal(int crystal)
    {
        if (m_CristalLabel != null)
        {
            m_CristalLabel.text = Global.Util.AddComaString(crystal);
        }
    }

    public void UpdateStar(int star)
    {
        // The slots are set first, then the text, and last SetNextUpdate re-reads the refill time
        // from the player's GameTicket.
        m_StarSlot.SetStarItem(star);
        m_StarText.SetStar(star);
        m_StarText.SetNextUpdate();
    }

    public void OnClickEvent(EventType eventType)
    {
        // 결제 버튼까지 추가. 
        if(eventType== EventType.PAYMENT)
        {
            if (NGUITools.GetActive(m_PayMentMenu))
            {
                NGUITools.SetActive(m_PayMentMenu, false);                
            }

            // Each menu is toggled only when its state differs, so a repeat click leaves it open.
            if (!NGUITools.GetActive(m_RefillMenu))
            {
                NGUITools.SetActive(m_RefillMenu, true);
            }
        }
        else
        {
            if (NGUITools.GetActive(m_RefillMenu))
            {
                NGUITools.SetActive(m_RefillMenu, false);
            }

            // Coupon and direct-billing buttons follow the inventory flags only when the menu is
            // being opened; if it is already open they are not refreshed.
            if (!NGUITools.GetActive(m_PayMentMenu))
            {
                NGUITools.SetActive(m_PayMentMenu, true);
                Transform coupon = m_PayMentMenu.transform.FindChild("CouponButton");
                Transform directBill = m_PayMentMenu.transform.FindChild("DirectBillButton");
                if (null != coupon)
                {
                    NGUITools.SetActive(coupon.gameObject, Global.Player.Inventory.coupon_enable);	
                }

                if (null != directBill)
                {
                    NGUITools.SetActive(directBill.gameObject, Global.Player.Inventory.direct_billing_enable);
                }
                
            }

            // 해당탭이 선택 되도록 메시지를 날려 줌.
            SHOP_KIND shopKind = SHOP_KIND.CORE;
            // CORE is the default, so any value other than CRISTAL or STAR selects the CORE tab.
            if (eventType == EventType.CRISTAL)
            {
                shopKind = SHOP_KIND.CRISTAL;
            }
            else if (eventType == EventType.STAR)
            {
                shopKind = SHOP_KIND.STAR;
            }
            //ShopContainer(Top Menu UIGrid Object)
            GameObject topGrid = Global.Util.GetChild(m_PayMentMenu, "TopGrid");
            if (topGrid)
            {
                // GetComponentsInChildren without arguments skips inactive tabs, so hidden tabs
                // are neither clicked nor unchecked.
                ShopTopMenu[] topTab = topGrid.GetComponentsInChildren<ShopTopMenu>();
                foreach (ShopTopMenu tabObject in topTab)
                {
                    UICheckbox control = tabObject.GetComponent<UICheckbox>();
                    if (tabObject.shop_kind == shopKind)
                    {
                        // The matching tab gets its own OnClick and is checked, while all others
                        // are unchecked, so one tab ends up selected.
                        tabObject.SendMessage("OnClick");

                        if (null != control)
                        {
                            control.isChecked = true;
                        }
                    }
                    else
                    {
                        if (null != control)
                            control.isChecked = false;
                    }
                }
            }
        }        
    }


    // StarText의 스타 추가 이벤트 발생시. m_BottomStarSlot에 추가.
    void StarEvent()
    {
        // Called for each star the text component adds; it lights one more slot.
        if (m_StarSlot != null)
        {
            m_StarSlot.AddItem();
        }
    }
}
