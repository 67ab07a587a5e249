/*
 * Part grades from Common = 0 to Legendary = 4, each with alias names.
 */
using UnityEngine;

public enum PARTS_GRADE
{
    Common = 0,
    COMMON = Common,
    B = Common,
    Uncommon = 1,
    NORMAL = Uncommon,
    SPECIAL = Uncommon,
    A = Uncommon,
    Rare = 2,
    RARE = Rare,
    EXCELLENT = Rare,
    S = Rare,
    Epic = 3,
    SUPERB = Epic,
    ULTIMATE = Epic,
    R = Epic,
    Legendary = 4,
    PARTS_LEGEND = Legendary,
    /// <summary>
    /// NONE follows Legendary = 4, so it is 5 and Unique is 6.
    /// </summary>
    NONE,
    Unique,
}
