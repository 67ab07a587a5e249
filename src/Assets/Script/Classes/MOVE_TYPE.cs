/*
 * Movement kinds: BeeLine aliases Straight = 1, Bezier aliases Curve = 2, Follow is 3 and Stop is
 * 4.
 */
using UnityEngine;

public enum MOVE_TYPE
{
	None,
    Straight,
	BeeLine = Straight,
	Curve,
	Bezier = Curve,
	Follow,
	Stop
}
