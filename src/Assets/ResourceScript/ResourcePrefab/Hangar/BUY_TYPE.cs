/// <summary>
/// Ways to buy: None is 0, and the rest are 1 to 4 in order.
/// </summary>
public enum BUY_TYPE
{
	None = 0,
	Core,
	Crystal,
	Invite,
	InLegion,
}
