/// <summary>
/// Upgrade steps with explicit values 1, 3 and 4; no member has the value 2.
/// </summary>
public enum CLASS_UPGRADE_STEP
{
	BASIC = 1,
	GRADE_R = 3,
	STEP4 = 4,
}
