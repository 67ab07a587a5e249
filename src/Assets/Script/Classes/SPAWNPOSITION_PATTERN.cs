using UnityEngine;

public enum SPAWNPOSITION_PATTERN
{
	Pattern0 = 0,
	Pattern1,
	Pattern2,
	Pattern3,
	Pattern4,
	Pattern5,
	Pattern6,
	Pattern7,
	Pattern8,
	Pattern9,
	Pattern10,
	Pattern11,
	Pattern12,
	Pattern13,
}
