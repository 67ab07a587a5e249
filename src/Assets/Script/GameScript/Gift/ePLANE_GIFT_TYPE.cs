/// <summary>
/// None = 0, then Plane = 1, Core = 2, Crystal = 3 and Item = 4, with the ET_ kinds at 5 to 9.
/// </summary>
public enum ePLANE_GIFT_TYPE
{
	None = 0,
	Plane,
	Core,
	Crystal,
	Item,
	ET_SAVER,
	ET_SHOOTER,
	ET_HUNTRESS,
	ET_SKYWING,
	ET_GOLD,
}
