/// <summary>
/// World types with values set explicitly: AIR is 0, SEA is 1.
/// </summary>
public enum WORLD_TYPE
{
	AIR = 0,
	SEA = 1,
}
