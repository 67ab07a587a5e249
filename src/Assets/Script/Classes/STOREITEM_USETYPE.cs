/*
 * Two use modes: Auto = 0 and Use = 1.
 */
using UnityEngine;

public enum STOREITEM_USETYPE
{
    Auto,
    Use
}
