/*
 * Four states, each with an alias: Ready = 0, Fire = 1, Sweep = 2 and End = 3.
 */
using UnityEngine;

public enum WIPERLASERBULLET_STATE  
{
    Ready,
    Init = Ready,
    Fire,
    Charge = Fire,
    Sweep,
    Active = Sweep,
    End,
    Destroy = End,
}
