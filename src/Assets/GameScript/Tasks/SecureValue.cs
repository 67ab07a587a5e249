/// <summary>
/// Declares concrete SafeValue types for float, bool, int and long, each pairing a stored type with
/// a HeapValue holder and an encryption algorithm.
/// </summary>
internal sealed class SafeFloat : SafeValue<float, float, HeapValueFloat, FloatEncryptionAlgorithm>
{
	public SafeFloat ()
	{
	}
}

internal sealed class SafeBoolean : SafeValue<bool, int, HeapValueInt, IntEncryptionAlgorithm>
{
	public SafeBoolean ()
	{
	}

	public void Set (bool oValue)
	{
		// The flag is stored as an int: true becomes 1 and false becomes 0.
		Set (oValue ? 1 : 0);
	}
}

internal sealed class SafeInt : SafeValue<int, int, HeapValueInt, IntEncryptionAlgorithm>
{
	public SafeInt ()
	{
	}
}

internal sealed class SafeInt64 : SafeValue<long, long, HeapValueInt64, Int64EncryptionAlgorithm>
{
	public SafeInt64 ()
	{
	}
}
