public enum ePLANE_GIFT_TYPE
{
	None = 0,
	Plane,
	Core,
	Crystal,
	Item,
}
