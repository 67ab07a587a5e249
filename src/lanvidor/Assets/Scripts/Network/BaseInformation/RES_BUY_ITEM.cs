/*
 * Four serializable purchase responses, one per item kind. Each returns Crystal, then Core or
 * Star, and StoreItem. The store response adds a purchase Count, and the period response adds
 * ExpireTime.
 */
using System;

[System.Serializable]
public class RES_BUY_CORE_ITEM
{
    public int Crystal;
    public int Core;
    public int StoreItem;
}

[System.Serializable]
public class RES_BUY_STORE_ITEM
{
    public int Crystal;
    public int Core;
    public int StoreItem;       // 구한수량
    public int Count;           // 구매수량
}

[System.Serializable]
public class RES_BUY_STAR_ITEM
{
    public int Crystal;
    public int Star;
    public int StoreItem;
}

[System.Serializable]
public class RES_BUY_PERIOD_ITEM
{
    public int Crystal;
    public int Core;
    public int StoreItem;
    public int ExpireTime;
}
