// 보스 스킬로 소환하는 적의 종류 (SpawnEnemyMgr.BossSkillSummon)
public enum BOSS_SKILL_TYPE
{
	GUARD_MACHINE,		// 경호로봇
	RIDER,				// 라이더
	SHEILD_RIDER,		// 쉴드 라이더
	SHORK_MISSILE,		// 샤크미사일
	ROCKET_RIDER,		// 로켓 라이더
}
