/*
 * Holds editable test settings, one settings object per value of the main plane, sub ship and
 * store item value enums. The three arrays are sized from each enum's value count when the object
 * is created and are filled in the constructor. The SetOption fields hold a single selected type
 * plus a level or count beside each array.
 */
using UnityEngine;

public class TestData
{
    public class MainShipSetting
    {
        public MAIN_PLANE_TYPE mainType;
        public int mainLevel = 1;
        public int mainStar = 1;
        public int mainEquip = 1;
        public bool mainEquipSet = false;

        public MainShipSetting()
        {
            mainLevel = 1;
            mainStar = 1;
            mainEquip = 1;
            mainEquipSet = false;
        }
    }

    public class SubShipSetting
    {
        public SUB_TYPE subType;
        public int subEquip = 1;
        public bool subEquipSet = false;

        public SubShipSetting()
        {
            subEquip = 1;
            subEquipSet = false;
        }
    }

    public class StoreItemSetting
    {
        public STOREITEM_VALUETYPE itemType;
        public bool itemSet = false;
        public int count = 0;

        public StoreItemSetting()
        {
        }
    }

    public bool testSet = true;
    /// <summary>
    /// Starts with null slots; the constructor replaces each one with a settings object.
    /// </summary>
    public MainShipSetting[] mainShips = new MainShipSetting[System.Enum.GetValues(typeof(MAIN_PLANE_TYPE)).Length];

    public MAIN_PLANE_TYPE SetOption_MainPlaneSetOption;
    public int SetOption_MainPlaneLevel = 0;
    public MAIN_PLANE_TYPE SetOption_MainPlaneItemPromotion;

    public SubShipSetting[] subShips = new SubShipSetting[System.Enum.GetValues(typeof(SUB_TYPE)).Length];
    public SUB_TYPE SetOption_SubShipOption;
    public int SetOption_SubShipLevel = 0;
    public SUB_TYPE SetOption_SubShipItemPromotion;

    public StoreItemSetting[] storeItem = new StoreItemSetting[System.Enum.GetValues(typeof(STOREITEM_VALUETYPE)).Length];
    public STOREITEM_VALUETYPE SetPption_itemType;
    public int SetPption_itemCount = 0;

    public TestData()
    {
        // Slot i gets the enum value cast from i, so slot types line up with enum members only
        // when the enum runs 0, 1, 2 and so on with no gaps; the same holds for the other two
        // loops.
        for (int i = 0; i < mainShips.Length; ++i)
        {
            mainShips[i] = new MainShipSetting() { mainType = (MAIN_PLANE_TYPE)i };
        }

        for (int i = 0; i < subShips.Length; ++i)
        {
            subShips[i] = new SubShipSetting() { subType = (SUB_TYPE)i };
        }

        for (int i = 0; i < storeItem.Length; ++i)
        {
            storeItem[i] = new StoreItemSetting() { itemType = (STOREITEM_VALUETYPE)i };
        }
    }
}
