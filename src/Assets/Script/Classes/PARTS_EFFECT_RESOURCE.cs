using UnityEngine;

public enum PARTS_EFFECT_RESOURCE
{
	None = 0,
	Parts_Rare_effect_Orange ,
	Parts_Rare_effect_Blue ,
	
	Max ,

	
}
