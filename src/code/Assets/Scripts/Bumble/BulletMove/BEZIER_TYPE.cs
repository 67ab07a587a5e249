/// <summary>
/// Bezier type enum with no members declared; its default value is 0.
/// </summary>
public enum BEZIER_TYPE
{
}
