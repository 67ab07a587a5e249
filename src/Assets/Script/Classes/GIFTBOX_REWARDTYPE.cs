/*
 * Names three reward kinds: Core = 0, Crystal = 1 and StoreItem = 2.
 */
using UnityEngine;

public enum GIFTBOX_REWARDTYPE
{
    Core,
    Crystal,
    StoreItem
}
