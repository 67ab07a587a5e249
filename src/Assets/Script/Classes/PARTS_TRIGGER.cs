/*
 * Three trigger values: None = 0, Dead = 1 and UseItem = 2.
 */
using UnityEngine;

public enum PARTS_TRIGGER
{
	None = 0,
	Dead = 1,
	UseItem
}
