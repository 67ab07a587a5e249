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
}
