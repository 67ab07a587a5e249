public enum BOMB_MOVE_TYPE
{
	NORMAL = 0,
	GUIDED = 1,
}
