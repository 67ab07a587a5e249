/*
 * Shop kinds with aliases: StoreItem = 0, Core = 1, Crystal = 2 and StarShop = 3.
 */
using UnityEngine;

public enum SHOP_KIND
{
    StoreItem = 0,
    Core,
    CoreShop = Core,
    CORE = Core,
    Crystal,
    CrystalShop = Crystal,
    CRISTAL = Crystal,
    StarShop,
    STAR = StarShop,
}
