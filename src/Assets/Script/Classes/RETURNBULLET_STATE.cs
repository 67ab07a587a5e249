using UnityEngine;

public enum RETURNBULLET_STATE
{
    Forward,
    Stop,
    Return,
}
