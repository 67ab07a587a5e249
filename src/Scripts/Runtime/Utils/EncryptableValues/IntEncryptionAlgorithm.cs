/*
 * XORs an int's four bytes with the first four key bytes. The same operation reverses it, so
 * Decryption calls Encryption, and GetExpressionValue reads the bytes back as a signed int.
 */
using System;

internal sealed class IntEncryptionAlgorithm : EncryptionAlgorithm<int>
{
    public byte[] Decryption(byte[] encryptedVal, byte[] key)
    {
        return Encryption(encryptedVal, key);
    }

    public byte[] Encryption(byte[] encryptedVal, byte[] key)
    {
        return BitConverter.GetBytes(BitConverter.ToUInt32(encryptedVal, 0) ^ BitConverter.ToUInt32(key, 0));
    }

    public int GetExpressionValue(byte[] value)
    {
        return BitConverter.ToInt32(value, 0);
    }

    public byte NumberOfSetBits(byte[] value)
    {
        return BitUtil.NumberOfSetBits(BitConverter.ToUInt32(value, 0));
    }
}
