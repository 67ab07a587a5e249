using UnityEngine;

public enum MAIN_PLANE_GROUP
{
	Group0,
	Group1,
	Group2,
	Group3,
	Group4,
	Group5,
	Group6,
	Group7,
	Group8,
	Group9,
	Group10,
	Group11,
	Group12
}
