/// <summary>
/// Miscellaneous enemy kinds; the single member has the value 0.
/// </summary>
public enum ETCEnemy
{
	BossB_Shell,
}
