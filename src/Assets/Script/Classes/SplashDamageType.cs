/*
 * Once = 0 and Continuous = 1 carry aliases, and DAMAGE_TYPE_TEST is 2.
 */
using UnityEngine;

public enum SplashDamageType
{
	Once = 0,
	ONCE = Once,
	ONE_SHOT = Once,
	Continuous,
	LOOP = Continuous,
	DAMAGE_TYPE_TEST,
}
