/*
 * The first nine groups match STOREITEM_VALUETYPE, followed by CoreBuy = 9 and StarBuy = 10.
 */
using UnityEngine;

public enum STOREITEM_ITEMGROUP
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
    CoreBuy,
    StarBuy,
}
