/*
 * XORs a long's eight bytes with a 64-bit key derived from the key's first four bytes; Decryption
 * repeats the same XOR.
 */
using System;

internal sealed class Int64EncryptionAlgorithm : EncryptionAlgorithm<long>
{
    public byte[] Decryption(byte[] encryptedVal, byte[] key)
    {
        return Encryption(encryptedVal, key);
    }

    public byte[] Encryption(byte[] encryptedVal, byte[] key)
    {
        // The four key bytes are read as a float and widened to double, and those eight bytes form
        // the XOR key; key bytes of 1.0f give 0x3FF0000000000000.
        byte[] tProKey = BitConverter.GetBytes(Convert.ToDouble(BitConverter.ToSingle(key, 0)));

        ulong tProDetail = BitConverter.ToUInt64(tProKey, 0);

        return BitConverter.GetBytes(BitConverter.ToUInt64(encryptedVal, 0) ^ tProDetail);
    }

    public long GetExpressionValue(byte[] value)
    {
        return BitConverter.ToInt64(value, 0);
    }

    public byte NumberOfSetBits(byte[] value)
    {
        // Adds the set-bit counts of the low and high four-byte halves.
        return (byte)(BitUtil.NumberOfSetBits(BitConverter.ToUInt32(value, 0)) + BitUtil.NumberOfSetBits(BitConverter.ToUInt32(value, 4)));
    }
}
