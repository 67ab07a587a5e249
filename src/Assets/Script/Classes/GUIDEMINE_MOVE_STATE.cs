using UnityEngine;

enum GUIDEMINE_MOVE_STATE
{
	None,
	Start,
	Move,
	Wait,
	Chase,
	End,
}
