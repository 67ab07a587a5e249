/// <summary>
/// Operation modes; OP_AUTOMATIC is the single member, with value 0.
/// </summary>
public enum OperationMode
{
	OP_AUTOMATIC,
}
