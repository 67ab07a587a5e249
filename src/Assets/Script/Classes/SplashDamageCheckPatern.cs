using UnityEngine;

public enum SplashDamageCheckPatern
{
	Circle = 0,
	Box,
	Line,
}
