/*
 * Sub kinds start at None = 0. Five families of three fill 1 to 15, then Trooper = 16 through
 * Crescendo3 = 23 follow.
 */
using UnityEngine;

public enum SUB_TYPE
{
    None = 0,
    Rocket1,
    Rocket2,
    Rocket3,
    Laser1,
    Laser2,
    Laser3,
    Gun1,
    Gun2,
    Gun3,
    Drill1,
    Drill2,
    Drill3,
    Flame1,
    Flame2,
    Flame3,
    Trooper,
    Buster,
    Buster2,
    Phantom,
    Phantom2,
    Crescendo1,
    Crescendo2,
    Crescendo3,
}
