/*
 * Two part kinds: Passive = 0 and Active = 1.
 */
using UnityEngine;

public enum PARTS_TYPE
{
	Passive , 
	Active
}
