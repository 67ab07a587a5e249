// 보스 등장 정보 (BossSpawner.AppearBoss)
public struct BossAppearInfo
{
	public int champbossid;		// 등장할 보스 ID (BossAbility)
	public int level;			// 보스 레벨 (1 초과면 레벨링 HP 적용)
}
