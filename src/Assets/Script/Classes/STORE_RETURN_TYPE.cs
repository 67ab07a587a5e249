/*
 * Four return kinds, from StorageItem = 0 to Star = 3.
 */
using UnityEngine;

public enum STORE_RETURN_TYPE
{
    StorageItem,
    PeriodItem,
    Core,
    Star
}
