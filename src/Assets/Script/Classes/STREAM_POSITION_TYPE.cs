/*
 * Eleven positions, Position0 = 0 to Position10 = 10, each equal to its number.
 */
using UnityEngine;

public enum STREAM_POSITION_TYPE
{
	Position0 = 0,
	Position1,
	Position2,
	Position3,
	Position4,
	Position5,
	Position6,
	Position7,
	Position8,
	Position9,
	Position10,
}
