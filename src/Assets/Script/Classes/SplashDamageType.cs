using UnityEngine;

public enum SplashDamageType
{
	Once = 0,
	Continuous,
}
