/*
 * Numbers the effects a part can carry, starting at AddShotDamageIncrease = 0, with no other set
 * values, so each number is its position. Appending keeps existing numbers, but an insertion
 * shifts every later one; for example, AddShotChangeTo_Huntress is 26.
 */
using UnityEngine;

public enum PARTS_EFFECT
{
	AddShotDamageIncrease = 0,
	BonusGold,
	BonusScore,
	BombDamageIncrease,
	BombShieldTimeIncrease,
	MagneticRangeIncrease,
	MainShotDamageIncrease,
	RiskShotSensor,
	SucideBomb,
	TimeShiftCoolTimeDecrease,
	SubPlaneDamageIncrease,
	BombChargeIncrease,
	SlowEnemyBullet,
	BossStunnerCoolTimeDecrease,
	MainShotDamageIncrease_A,
	MainShotDamageIncrease_B,
	MainShotDamageIncrease_C,
	Amplify_MainShot_DarkStalk,
	Amplify_MainShot_RollingHunter,
	Amplify_MainShot_Destroyer,
	Amplify_MainShot_FlameLord,
	Amplify_MainShot_Trinity,
	MainShotChangeTo_DarkSoul,
	MainShotChangeTo_SuperShot,
	SuperDamageIncrease,
	AddShotEnchant_A,
	AddShotChangeTo_Huntress
}
