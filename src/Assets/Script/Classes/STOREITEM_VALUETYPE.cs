/*
 * Nine value kinds with the same names and numbers, 0 to 8, as STOREITEM_ITEMGROUP.
 */
using UnityEngine;

public enum STOREITEM_VALUETYPE
{
    ScoreBonus,
    MagneticRange,
    SaveShield,
    RiskSensor,
    HyperBooster,
    BossStunner,
    BombOn,
    GigaBooster,
    SlowTime,
}
