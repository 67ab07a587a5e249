/*
 * Ten item categories run from Core = 0 to ScoreItem = 9.
 */
using UnityEngine;

public enum INGAME_ITEM_CATEGORY
{
	Core,
	SuperShot,
    DoubleCore,
    DoubleScore,
    Shield,
	BPCharger,
    CallBombard,
	LifeUp,
    PowerUp,
	ScoreItem
}
