/*
 * Keeps float, byte, int and long values as raw bytes behind HeapValue<T>, converting on every
 * Value read or write with BitConverter in the platform's byte order. For the 4- and 8-byte types,
 * bytes returns the backing array itself, while the byte type builds a new one-element array each
 * time.
 */
using System;

internal sealed class HeapValueFloat : HeapValue<float>
{
	private byte[] data;

	public HeapValueFloat ()
	{
		data = new byte[4];
	}

	public float Value {
		get { return BitConverter.ToSingle (data, 0); }
		set { BitConverter.GetBytes (value).CopyTo (data, 0); }
	}

	public byte[] bytes {
		get { return data; }
		// Copies into the existing 4-byte array: a longer source makes CopyTo throw, and a shorter
		// one leaves the trailing bytes unchanged.
		set { value.CopyTo (data, 0); }
	}
}

internal sealed class HeapValueByte : HeapValue<byte>
{
	private byte data;

	public HeapValueByte ()
	{
	}

	public byte Value {
		get { return data; }
		set { data = value; }
	}

	public byte[] bytes {
		get { return new byte[] { data }; }
		// Only the first element is kept; an empty array makes this index throw.
		set { data = value [0]; }
	}
}

internal sealed class HeapValueInt : HeapValue<int>
{
	private byte[] data;

	public HeapValueInt ()
	{
		data = new byte[4];
	}

	public int Value {
		get { return BitConverter.ToInt32 (data, 0); }
		set { BitConverter.GetBytes (value).CopyTo (data, 0); }
	}

	public byte[] bytes {
		get { return data; }
		set { value.CopyTo (data, 0); }
	}
}

internal sealed class HeapValueInt64 : HeapValue<long>
{
	private byte[] data;

	public HeapValueInt64 ()
	{
		data = new byte[8];
	}

	public long Value {
		get { return BitConverter.ToInt64 (data, 0); }
		set { BitConverter.GetBytes (value).CopyTo (data, 0); }
	}

	public byte[] bytes {
		get { return data; }
		set { value.CopyTo (data, 0); }
	}
}
