/*
 * Three values: None = 0, PowerUp = 1 and Transform = 2.
 */
using UnityEngine;

public enum STEPUP_TYPE
{
    None,
    PowerUp,
    Transform
}
