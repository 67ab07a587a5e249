/*
 * Keeps the player's owned main and sub ships, store items, parts, parts combine costs and config
 * sale entries, and answers lookups on them. Ships are found by Idx or by data Id through
 * List.Find, which returns the first match or null. A store item entry is created the first time
 * its value is set, keyed by the item id from the store item table. Every sale query goes through
 * IsActiveSale, which accepts an eSALE entry whose ID parses to the asked category and whose date
 * window contains now. The matching entry's PriceRule then indexes the sale price arrays of the
 * data tables.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// 인벤토리 : 보유 기체(메인/서브), 상점 아이템, 파츠, 할인(config) 정보
public class Inventory
{
    // 할인 구분 (로비 탭 2 ~ 10 은 격납고 할인)
    public enum SALE_CATEGORY
    {
        /// <summary>
        /// Values are explicit because IsActiveSale parses ShopInfo.ID into this enum, and that
        /// parse accepts either a name or its number.
        /// </summary>
        STORE = 0,
        CRYSTAL = 1,
        PLANE_MAIN = 2,
        PLANE_SUB = 3,
        PLANE_BASIC_STEPUP = 4,
        PLANE_BASIC_SKIP = 5,
        SUB_PLANE_STEPUP = 6,
        WEAPON = 7,
        ABILITY = 8,
        BOMB = 9,
        SUB_LEVEL = 10,
        PLANE_SELECTIVE_SHOP = 11,
        MAIN_WEAPON = 12,
        MAIN_ENGINE = 13,
        MAIN_RADER = 14,
        MAIN_HULL = 15,
        MAIN_SHIELD = 16,
        MAIN_AICOMPUTER = 17,
        SUB_WEAPON = 18,
        SUB_ENGINE = 19,
        SUB_RADER = 20,
        LIMIT_TODAY = 21,
    }

    private List<MainShipInfo> mainShipList = new List<MainShipInfo>(); // 메인 기체
    private List<SubShipInfo> subShipList = new List<SubShipInfo>(); // 서브 기체
    private List<ItemInfo> storeItemList = new List<ItemInfo>(); // 상점 아이템
    private List<PartsAbilityInfo> partsList = new List<PartsAbilityInfo>(); // 보유 파츠
    /// <summary>
    /// One cost per grade; SetPartsCombineCost overwrites any earlier value.
    /// </summary>
    private Dictionary<PARTS_GRADE, int> partsCombineCost = new Dictionary<PARTS_GRADE, int>(); // 파츠 합성 비용
    /// <summary>
    /// Filled by AddConfigInfo and emptied by init_config_info, not by Clear.
    /// </summary>
    private List<ShopInfo> configShopList = new List<ShopInfo>(); // config 로 받은 상점(할인) 정보

    public bool coupon_enable; // 쿠폰 사용 가능 여부 (config)
    public bool direct_billing_enable; // 직접 결제 사용 가능 여부 (config)

    public List<MainShipInfo> MainShipList
    {
        // Returns the live list, so changes made by a caller change the inventory.
        get { return this.mainShipList; }
    }

    public List<SubShipInfo> SubShipList
    {
        get { return this.subShipList; }
    }

    /// <summary>
    /// Leaves the combine costs, the config list and the two config flags as they are.
    /// </summary>
    public void Clear()
    {
        this.mainShipList.Clear();
        this.subShipList.Clear();
        this.storeItemList.Clear();
        this.partsList.Clear();
    }

    #region 기체
    public void Add(MainShipInfo mainShip)
    {
        // Has no duplicate check; two ships with the same Idx both stay, and the Find lookups
        // return the first.
        this.mainShipList.Add(mainShip);
    }

    public void Add(SubShipInfo subShip)
    {
        this.subShipList.Add(subShip);
    }

    public void RemoveSubShip(int idx)
    {
        // Removes every sub ship with that Idx, and does nothing if none matches.
        this.subShipList.RemoveAll(ship => ship.Idx == idx);
    }

    // idx 로 찾기
    public MainShipInfo FindMainShip(int idx)
    {
        return this.mainShipList.Find(ship => ship.Idx == idx);
    }

    // 기체 ID (PlaneID) 로 찾기
    public MainShipInfo FindMainShipByDataId(int id)
    {
        return this.mainShipList.Find(ship => ship.Id == id);
    }

    public MainShipInfo FindMainShipByType(MAIN_PLANE_TYPE type)
    {
        // Ships whose FindPlaneAbilityData is null are skipped rather than dereferenced.
        return this.mainShipList.Find(ship => null != ship.FindPlaneAbilityData && ship.FindPlaneAbilityData.PlaneType == type);
    }

    public SubShipInfo FindSubShip(int idx)
    {
        return this.subShipList.Find(ship => ship.Idx == idx);
    }

    public SubShipInfo FindSubShipByDataId(int id)
    {
        return this.subShipList.Find(ship => ship.Id == id);
    }

    // 잠기거나 초기화된 기체의 즐겨찾기 자리를 비우고 앞으로 당긴다.
    public void RefreshFavor(int favor)
    {
        int index = Global.FavorData.FindFavorIndex(favor);
        // -1 means favor is not among the favorites, so nothing is removed or saved.
        if (-1 == index)
        {
            return;
        }

        // Remove, refresh and save run in this order, so the saved data already lacks the removed
        // entry.
        Global.FavorData.RemoveFavor(index);
        Global.FavorData.RefreshArray();
        Global.FavorData.SaveData();
    }

    // 최대 강화에 이른 메인 기체가 아직 갖지 않은 스텝업 기체 수 (0 이면 표시 없음)
    public int MainPlaneMaxUpgradeAndClass(MainShipInfo ship)
    {
        // A null or locked ship, or one not at max upgrade, gives 0.
        if (null == ship || ship.IsLocked)
        {
            return 0;
        }

        QDataPlaneAbility data = ship.FindPlaneAbilityData;
        if (null == data || false == IsMaxUpgrade(ship, data))
        {
            return 0;
        }

        int count = 0;
        // Walks StepUpPlane and reads StepUPType at the same index, so StepUPType must be at least
        // as long.
        for (int i = 0; i < data.StepUpPlane.Length; ++i)
        {
            // Slots of type None are skipped. Any other slot counts when its target ship is
            // missing or locked; for example, types [set, None, set] with the first target
            // unlocked and the third locked give 1.
            if (data.StepUPType[i] == STEPUP_TYPE.None)
            {
                continue;
            }

            MainShipInfo stepUpShip = FindMainShipByDataId(data.StepUpPlane[i]);
            if (null == stepUpShip || stepUpShip.IsLocked)
            {
                ++count;
            }
        }
        return count;
    }

    // 최대 강화에 이른 서브 기체가 아직 갖지 않은 스텝업 기체 수 (0 이면 표시 없음)
    public int SubPlaneMaxUpgradeAndClass(SubShipInfo ship)
    {
        // IsSubStepUp already requires max level and a non-zero StepUpSub, so the lookup below
        // never uses id 0.
        if (null == ship || ship.IsLocked || false == ship.IsSubStepUp)
        {
            return 0;
        }

        SubShipInfo stepUpShip = FindSubShipByDataId(ship.SubData.StepUpSub);
        // The result is at most 1, because a sub ship has a single step-up target.
        return (null == stepUpShip || stepUpShip.IsLocked) ? 1 : 0;
    }

    private bool IsMaxUpgrade(MainShipInfo ship, QDataPlaneAbility data)
    {
        // The bullet, ability and bomb parts must all reach their table maxima; a level above the
        // max also counts.
        return ship.aeBullet.WeaponData.PartsLevel >= data.MaxUpgradeWeapon
            && ship.aeAbility.AbilityData.PartsLevel >= data.MaxUpgradeAbility
            && ship.aeBomb.BombData.PartsLevel >= data.MaxUpgradeBomb;
    }
    #endregion

    #region 상점 아이템
    // 보관 아이템의 수량
    public void SetStoreItem(STOREITEM_VALUETYPE valueType, int count)
    {
        // Storage items keep a quantity, and count replaces the old one rather than adding to it.
        ItemInfo item = FindOrAddStoreItem(STORE_RETURN_TYPE.StorageItem, valueType);
        if (null != item)
        {
            item.Quantity = count;
        }
    }

    // 기간제 아이템의 만료 시간
    public void SetStoreItem(STOREITEM_VALUETYPE valueType, DateTime expiredDate)
    {
        // A period item keeps an expiry time, which replaces any earlier one.
        ItemInfo item = FindOrAddStoreItem(STORE_RETURN_TYPE.PeriodItem, valueType);
        if (null != item)
        {
            item.expiredDate = expiredDate;
        }
    }

    public ItemInfo FindStoreItem(int itemId)
    {
        // Returns the first item with that Id, or null.
        return this.storeItemList.Find(item => item.Id == itemId);
    }

    private ItemInfo FindOrAddStoreItem(STORE_RETURN_TYPE returnType, STOREITEM_VALUETYPE valueType)
    {
        // A missing table row logs an error and returns null, so both SetStoreItem overloads then
        // skip the update.
        QDataStoreItem data = GaldeVioDataMgr.Get.FindStoreItemData(returnType, valueType);
        if (null == data)
        {
            Debug.LogError(string.Format("QDataStoreItem not found: {0}, {1}", returnType, valueType));
            return null;
        }

        // The entry is created on first use with data.ItemID, so later calls for the same value
        // type reuse it.
        ItemInfo item = FindStoreItem(data.ItemID);
        if (null == item)
        {
            item = new ItemInfo();
            item.Id = data.ItemID;
            this.storeItemList.Add(item);
        }
        return item;
    }
    #endregion

    #region 파츠
    public void AddParts(int partsId, int count)
    {
        // Merges by parts Id. A new id adds an entry with Quantity = count, and an existing one
        // adds count; for example, adding id 7 twice with 1 gives one entry of 2.
        PartsAbilityInfo parts = this.partsList.Find(info => info.Id == partsId);
        if (null == parts)
        {
            parts = new PartsAbilityInfo(partsId);
            parts.Quantity = count;
            this.partsList.Add(parts);
        }
        else
        {
            parts.Quantity += count;
        }
    }

    public void SortPartsList()
    {
        // Sorts ascending by Id; AddParts appends new entries at the end, so this puts them back
        // in order.
        this.partsList.Sort((a, b) => a.Id.CompareTo(b.Id));
    }

    public void SetPartsCombineCost(PARTS_GRADE grade, int cost)
    {
        // The indexer adds the grade, or overwrites its cost.
        this.partsCombineCost[grade] = cost;
    }
    #endregion

    #region 할인 (config)
    public void init_config_info()
    {
        // Empties the config list and turns off both flags, so entries added later by
        // AddConfigInfo start from an empty list.
        this.configShopList.Clear();
        this.coupon_enable = false;
        this.direct_billing_enable = false;
    }

    public void AddConfigInfo(ShopInfo info)
    {
        this.configShopList.Add(info);
    }

    // 지금 진행중인 할인 : ShopInfo.ID 는 할인 구분, TableID 는 그 구분의 테이블 ID, PriceRule 은 할인 단계
    private bool IsActiveSale(ShopInfo info, SALE_CATEGORY category)
    {
        if (info.Type != ShopType.eSALE)
        {
            return false;
        }

        SALE_CATEGORY infoCategory;
        // The parse ignores case and also accepts numeric strings, so "crystal" and "1" both give
        // CRYSTAL. An ID that does not parse makes the entry inactive.
        if (false == Enum.TryParse<SALE_CATEGORY>(info.ID, true, out infoCategory) || infoCategory != category)
        {
            return false;
        }

        DateTime now = DateTime.Now;
        // Both ends of the window are inclusive, checked against local time.
        return info.StartDate <= now && now <= info.EndDate;
    }

    public SaleInfo Find_Sale_Info(SALE_CATEGORY category, int id)
    {
        // Takes the first active entry of the category whose TableID equals id; when entries
        // overlap, the one earlier in config order wins.
        ShopInfo info = this.configShopList.Find(shop => IsActiveSale(shop, category) && shop.TableID == id);
        if (null == info)
        {
            return null;
        }

        // Only TableID and PriceRule are copied; m_SaleType later indexes the tables' sale arrays.
        SaleInfo sale = new SaleInfo();
        sale.m_SubType = info.TableID;
        sale.m_SaleType = info.PriceRule;
        return sale;
    }

    public bool IsEnableSale(SALE_CATEGORY category)
    {
        return this.configShopList.Exists(shop => IsActiveSale(shop, category));
    }

    public bool IsEnableSale(SHOP_KIND kind)
    {
        return IsEnableSale(ToSaleCategory(kind));
    }

    // 상점 탭의 할인율 (할인이 없으면 0)
    public int SaleRate(SHOP_KIND kind)
    {
        SALE_CATEGORY category = ToSaleCategory(kind);
        // Takes the first active entry of the category whatever its TableID, and converts its
        // PriceRule to a rate through SaleInfo.GetSaleRate.
        ShopInfo info = this.configShopList.Find(shop => IsActiveSale(shop, category));
        if (null == info)
        {
            return 0;
        }

        SaleInfo sale = new SaleInfo();
        sale.m_SaleType = info.PriceRule;
        return sale.GetSaleRate();
    }

    private SALE_CATEGORY ToSaleCategory(SHOP_KIND kind)
    {
        // Only the Crystal tab maps to CRYSTAL; every other kind uses STORE.
        return (kind == SHOP_KIND.Crystal) ? SALE_CATEGORY.CRYSTAL : SALE_CATEGORY.STORE;
    }

    public bool IsItemSale(int storeId, SALE_CATEGORY category)
    {
        return null != Find_Sale_Info(category, storeId);
    }

    // 그 아이템을 파는 상점 상품 중 할인중인 것이 있는가
    public bool IsStoreItemSale(int itemId, SALE_CATEGORY category)
    {
        DataTableType dt = GaldeVioDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eStore);
        // Scans every store table row and returns true on the first one that sells itemId and has
        // an active sale on its store id.
        foreach (QDataStore data in dt.Values)
        {
            if (data.m_StoreItemID == itemId && IsItemSale(data.m_StoreID, category))
            {
                return true;
            }
        }
        return false;
    }

    // 상점 (아이템, 크리스탈) 할인
    public bool IsStoreSale()
    {
        return IsEnableSale(SALE_CATEGORY.STORE) || IsEnableSale(SALE_CATEGORY.CRYSTAL);
    }

    // 상점 전체에 할인이 하나라도 있는가
    public bool IsTotalShopSale()
    {
        // Tries each category value in turn and stops at the first that has an active sale.
        foreach (SALE_CATEGORY category in Enum.GetValues(typeof(SALE_CATEGORY)))
        {
            if (IsEnableSale(category))
            {
                return true;
            }
        }
        return false;
    }

    // 할인이 적용된 가격 (할인이 없으면 기본 가격)
    public int FindSaleMoney(SALE_CATEGORY category, int id)
    {
        // The sale is looked up once for every category; a null sale means the base price.
        SaleInfo sale = Find_Sale_Info(category, id);
        switch (category)
        {
            case SALE_CATEGORY.PLANE_MAIN:
                {
                    QDataPlaneAbility data = GaldeVioDataMgr.Get.FindPlaneAbilityData(id);
                    if (null == data) return 0;
                    // A sale reads the price at the sale step; for example, PriceRule 2 reads
                    // UnLockPriceSale[2].
                    return (null == sale) ? data.UnLockPrice : data.UnLockPriceSale[sale.m_SaleType];
                }
            case SALE_CATEGORY.PLANE_BASIC_STEPUP:
            case SALE_CATEGORY.PLANE_BASIC_SKIP:
                {
                    QDataPlaneAbility data = GaldeVioDataMgr.Get.FindPlaneAbilityData(id);
                    if (null == data) return 0;
                    // Step-up uses column 0 of the price arrays, and skip uses column 1.
                    int stepUpIndex = (category == SALE_CATEGORY.PLANE_BASIC_STEPUP) ? 0 : 1;
                    return (null == sale) ? data.StepUpPrice[stepUpIndex] : data.StepUpPriceSale[stepUpIndex, sale.m_SaleType];
                }
            case SALE_CATEGORY.PLANE_SUB:
                {
                    QDataSubAbility data = GaldeVioDataMgr.Get.FindSubAbilityData(id);
                    if (null == data) return 0;
                    return (null == sale) ? data.Price : data.PriceSale[sale.m_SaleType];
                }
            case SALE_CATEGORY.SUB_PLANE_STEPUP:
                {
                    QDataSubAbility data = GaldeVioDataMgr.Get.FindSubAbilityData(id);
                    if (null == data) return 0;
                    return (null == sale) ? data.StepUpPrice : data.StepUpPriceSale[sale.m_SaleType];
                }
            case SALE_CATEGORY.WEAPON:
                // Weapon, ability and bomb all go through RequireCore on their upgrade rows.
                return RequireCore(GaldeVioDataMgr.Get.FindUpgradeWeaponData(id), sale);
            case SALE_CATEGORY.ABILITY:
                return RequireCore(GaldeVioDataMgr.Get.FindUpgradeAbilityData(id), sale);
            case SALE_CATEGORY.BOMB:
                return RequireCore(GaldeVioDataMgr.Get.FindUpgradeBombData(id), sale);
            case SALE_CATEGORY.SUB_LEVEL:
                {
                    QDataUpGradeSub data = GaldeVioDataMgr.Get.FindUpgradeSubData(id);
                    if (null == data) return 0;
                    return (null == sale) ? data.RequireCore : data.RequireCoreSale[sale.m_SaleType];
                }
        }
        // Categories with no case, such as STORE or CRYSTAL, return 0, as does a missing table
        // row.
        return 0;
    }

    private int RequireCore(QPartsData data, SaleInfo sale)
    {
        if (null == data) return 0;
        // Same rule as the sub ship level: the base RequireCore, or the RequireCoreSale entry at
        // the sale step.
        return (null == sale) ? data.RequireCore : data.RequireCoreSale[sale.m_SaleType];
    }
    #endregion
}
