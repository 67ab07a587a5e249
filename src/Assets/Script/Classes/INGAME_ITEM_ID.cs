using UnityEngine;

public enum INGAME_ITEM_ID
{
    Item1 = 1,
    Item2,
    Item3,
    Item4,
    Item5,
    Item11 = 11,
    Item12,
    Item13,
    Item14,
    Item15,
    Item16,
    Item17,
    Item18,
    Item19,
    Item20,
    Item21,
}
