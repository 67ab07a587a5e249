using UnityEngine;

public enum SPAWN_ENEMY_TYPE
{	
	Type0 = 0,
	Type1,
	Type2,
	Type3,
	Type4,
	Type5,
	Type6,
	Type7,
	Type8,
	Type9,
	Type10,
	Type11,
	Type12,
	Type13,
	Type14,
	Type15,
	Type16,
	Type17,
	Type18,
	Type19,
}
