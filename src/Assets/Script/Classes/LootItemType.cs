/*
 * Eight loot kinds start at SuperShot = 0, while INGAME_ITEM_CATEGORY numbers each of them one
 * higher.
 */
using UnityEngine;

public enum LootItemType
{
    SuperShot,
    DoubleCore,
    DoubleScore,
    Shield,
    BPCharger,
    CallBombard,
    LifeUp,
    PowerUp,
}
