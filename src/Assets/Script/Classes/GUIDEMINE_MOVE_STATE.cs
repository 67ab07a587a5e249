/*
 * Six move steps follow None = 0, and all but ePreMove_2 carry an alias.
 */
using UnityEngine;

enum GUIDEMINE_MOVE_STATE
{
	None,
	Start,
	eFire = Start,
	Move,
	eMove_1 = Move,
	ePreMove_2,
	Wait,
	ePreEnd = Wait,
	Chase,
	eMove_2 = Chase,
	End,
	eEnd = End,
}
