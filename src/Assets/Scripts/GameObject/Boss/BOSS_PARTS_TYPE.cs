public enum BOSS_PARTS_TYPE
{
	None = 0,
	TrinityArms,
}
