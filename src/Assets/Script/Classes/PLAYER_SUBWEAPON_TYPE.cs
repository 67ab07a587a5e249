/*
 * Sub-weapon kinds start at None = 0. SideShot_R and HomingShot_R sit at 12 and 13, apart from
 * SideShot = 1 and HomingShot = 2.
 */
using UnityEngine;

public enum PLAYER_SUBWEAPON_TYPE
{
    None,
    SideShot,
    HomingShot,
    Grenade,
    LineGrenade,
    Missile,
    HomingMissile,
    BeamTrail,
    Reflection,
    Frisbee,
    Laser,
    BomeShot,
    SideShot_R,
    HomingShot_R,
    Janus,
    WiperLaser,
    ShieldLauncher,
}
