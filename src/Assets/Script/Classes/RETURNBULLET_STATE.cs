/*
 * Three states, each with an alias: Forward = 0, Stop = 1 and Return = 2.
 */
using UnityEngine;

public enum RETURNBULLET_STATE
{
    Forward,
    STATE_FORWARD = Forward,
    Stop,
    STATE_LOAD = Stop,
    Return,
    STATE_ESCAPE = Return,
}
