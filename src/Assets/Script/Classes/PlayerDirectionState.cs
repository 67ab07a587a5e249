/*
 * Directions run from Idle = 0 to Return = 11. State names follow in the same numbering, from
 * NORMAL = 12 to GHOST = 23.
 */
using UnityEngine;

public enum PlayerDirectionState
{
	Idle = 0,
	Left,
	Right,
	Up,
	Down,
	LeftUp,
	LeftDown,
	RightUp,
	RightDown,
	TurnLeft,
	TurnRight,
	Return,
	NORMAL,
	WAIT,
	WAIT_WARP,
	DAMAGING,
	WARNING,
	WARNING_MOTION,
	TAG,
	DESTROY,
	GAME_OVER,
	BOSS_WARP_ANIMATION,
	GHOST_MODE,
	GHOST,
}
