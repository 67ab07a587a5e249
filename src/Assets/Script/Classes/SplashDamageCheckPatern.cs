/*
 * Shapes 0 to 2 carry aliases. PATERN_DEFAULT follows Line = 2, so it is 3, and PATERN_TEST is 5.
 */
using UnityEngine;

public enum SplashDamageCheckPatern
{
	Circle = 0,
	CIRCLE = Circle,
	SPHERE = Circle,
	Box,
	BOX = Box,
	Line,
	CAPSULE = Line,
	Capsule = Line,
	PATERN_DEFAULT,
	PATERN_ENEMYTAG,
	PATERN_TEST,
}
