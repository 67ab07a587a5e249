/*
 * StoreItem = FUNC_SHOP = 0, CoreBuy = 1, StarBuy = 2, CrystalBuy = 3; SHOP_KIND orders Crystal
 * and Star the other way.
 */
using UnityEngine;

public enum STORE_UITYPE
{
    StoreItem,
    FUNC_SHOP = StoreItem,
    CoreBuy,
    StarBuy,
    CrystalBuy,
}
