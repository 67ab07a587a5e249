public enum BOSS_ATTACK_TYPE
{
}
