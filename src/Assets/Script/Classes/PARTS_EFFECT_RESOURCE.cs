/*
 * None = Null = 0, two resources at 1 and 2, and Max = 3, one past the last.
 */
using UnityEngine;

public enum PARTS_EFFECT_RESOURCE
{
	None = 0,
	Null = None,
	Parts_Rare_effect_Orange ,
	Parts_Rare_effect_Blue ,
	
	Max ,

	
}
