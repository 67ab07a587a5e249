using UnityEngine;

public enum MOVE_TYPE
{
    Straight,
	Curve,
	Follow,
	Stop
}
