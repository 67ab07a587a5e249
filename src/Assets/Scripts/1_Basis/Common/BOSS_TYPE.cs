public enum BOSS_TYPE
{
}
