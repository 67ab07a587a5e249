// 보스 기체 종류 : BossSpawner.mBossShips 의 순서 (BossAbility 의 BossType)
public enum BOSS_TYPE
{
	IronCrab = 0,
	SandWorm,
	AbyssEye,
	HeavyGunner,	// 멸망전(Hell 모드) 보스 100610
}
