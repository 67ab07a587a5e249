// 보스 파츠 종류 : 같은 종류의 파츠가 모두 부서지면 그 파츠의 스킬이 막히고, 그 종류를 DestroyParts 로 가진 스킬이 풀린다
public enum BOSS_PARTS_TYPE
{
	None = 0,
	TrinityArms,
	Claw,
	Turret,
}
