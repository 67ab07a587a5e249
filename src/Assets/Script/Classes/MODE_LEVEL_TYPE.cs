/*
 * Difficulty levels with many alias names. HERO and Extreme equal Hell = 2, and Hard follows them,
 * so Hard is 3.
 */
using UnityEngine;

public enum MODE_LEVEL_TYPE
{
	Easy = 0,
	EASY = Easy,
	EASY_LEVEL = Easy,
	MLT_EASY = Easy,
	MODE_LEVEL_TYPE_EASY = Easy,
	Normal,
	NORMAL = Normal,
	NORMAL_LEVEL = Normal,
	MLT_NORMAL = Normal,
	MODE_LEVEL_TYPE_NORMAL = Normal,
	Hell,
	HELL = Hell,
	HELL_LEVEL = Hell,
	MLT_HELL = Hell,
	MODE_LEVEL_TYPE_HELL = Hell,
	HERO = Hell,
	Extreme = Hell,
	Hard,
	HARD = Hard,
	HARD_LEVEL = Hard,
}
