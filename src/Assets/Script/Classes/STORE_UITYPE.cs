using UnityEngine;

public enum STORE_UITYPE
{
    StoreItem,
    CoreBuy,
    StarBuy,
    CrystalBuy,
}
