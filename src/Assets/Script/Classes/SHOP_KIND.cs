using UnityEngine;

public enum SHOP_KIND
{
    StoreItem = 0,
    Core,
    Crystal,
}
