/// @brief 기체 변경
using UnityEngine;

/// <summary>
/// A main or sub plane tab button that shows EventMark when any part category of that plane type is
/// on sale in the inventory. Sale status is checked only once, in Start.
/// </summary>
public class Event_PlaneChange : MonoBehaviour {
    public HangarUIManager.UI_PLANETYPE PLANETYPE;
    public GameObject   EventMark; // 이벤트 발생 표시
    /// <summary>
    /// Cached visibility, true until InitEvent runs, which OnEnable applies again.
    /// </summary>
    private bool s_EventMarkView = true;
    public bool EventMarkView {
        get { return s_EventMarkView; }
        set {
            s_EventMarkView = value;
            EventMarkSetActive(s_EventMarkView);
        }
    }

	// Use this for initialization
	void Start () {
        InitEvent();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnActivate()
    {

    }

    // 이벤트 초기화
    private void InitEvent() {
        // PLANETYPE values other than main and sub leave the mark at its cached visibility.
        switch (PLANETYPE)
        {                    
            case HangarUIManager.UI_PLANETYPE.PLANE_MAIN:
                EventMarkView = IsMainSale();
                break;

            case HangarUIManager.UI_PLANETYPE.PLANE_SUB:
                EventMarkView = IsSubSale();
                break;
        }
    }

    // 이벤트 표시 Flag
    private bool IsMainSale()
    {
        Inventory inven = Global.Player.Inventory;
        // Without an inventory the mark is hidden.
        if (inven == null) { 
            return false; 
        }

        bool SaleWeapon = inven.IsEnableSale(Inventory.SALE_CATEGORY.MAIN_WEAPON);
        bool SaleEngine = inven.IsEnableSale(Inventory.SALE_CATEGORY.MAIN_ENGINE);
        bool SaleRader = inven.IsEnableSale(Inventory.SALE_CATEGORY.MAIN_RADER);
        bool SaleHull = inven.IsEnableSale(Inventory.SALE_CATEGORY.MAIN_HULL);
        bool SaleShield = inven.IsEnableSale(Inventory.SALE_CATEGORY.MAIN_SHIELD);
        bool SaleAiComputer = inven.IsEnableSale(Inventory.SALE_CATEGORY.MAIN_AICOMPUTER);

        // Any one of the six main categories being on sale is enough; for example, only the engine
        // on sale still shows the mark.
        return SaleWeapon || SaleEngine || SaleRader || SaleHull || SaleShield || SaleAiComputer ? true: false;               
    }

    // 이벤트 표시 Flag
    private bool IsSubSale()
    {
        Inventory inven = Global.Player.Inventory;
        if (inven == null)
        {
            return false;
        }

        bool SaleWeapon = inven.IsEnableSale(Inventory.SALE_CATEGORY.SUB_WEAPON);
        bool SaleEngine = inven.IsEnableSale(Inventory.SALE_CATEGORY.SUB_ENGINE);
        bool SaleRader = inven.IsEnableSale(Inventory.SALE_CATEGORY.SUB_RADER);

        // The sub plane checks three categories, with the same any-one rule.
        return SaleWeapon || SaleEngine || SaleRader ? true : false;       
    }

    private void EventMarkSetActive(bool isVisible)
    {
        if (EventMark != null)
        {
            // An unassigned EventMark is ignored, and SetActive is skipped when the mark already
            // has the requested state.
            if (EventMark.active != isVisible)
            {
                NGUITools.SetActive(EventMark, isVisible);
            }
        }
    }

    void OnEnable()
    {
        // Re-enabling reapplies the cached flag without checking sales again.
        EventMarkView = s_EventMarkView;
    }
}
