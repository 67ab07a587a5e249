/// <summary>
/// Where something disappears: center 0, bottom 1, top 2.
/// </summary>
public enum DISAPPEAR_TYPE
{
	CENTER = 0,
	BOTTOM = 1,
	TOP = 2,
}
