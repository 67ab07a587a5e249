using UnityEngine;

public enum MODE_LEVEL_TYPE
{
	Easy = 0,
	Normal,
	Hard,
	Hell,
}
