/*
 * Platform ids start at iPhone = 1, so no member is 0, the default.
 */
using UnityEngine;

public enum Platform
{
    iPhone = 1,
    WebPlayer = 2,
    iPad = 3,
    iPhoneRetina = 4,
    Standalone = 5,
    Android = 6,
    FlashPlayer = 7,
    NaCl = 8,
    iPadRetina = 9,
    iPhone5 = 10,
}
