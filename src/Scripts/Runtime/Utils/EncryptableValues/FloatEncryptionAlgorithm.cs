/*
 * XORs a float's four raw bytes with the first four key bytes. XOR undoes itself, so Decryption
 * just calls Encryption.
 */
using System;

internal sealed class FloatEncryptionAlgorithm : EncryptionAlgorithm<float>
{
 
    public byte[] Decryption(byte[] encryptedVal, byte[] key)
    {
        return Encryption(encryptedVal, key);
    }

    public byte[] Encryption(byte[] encryptedVal, byte[] key)
    {
        return BitConverter.GetBytes(BitConverter.ToUInt32(encryptedVal,0) ^ BitConverter.ToUInt32(key,0));
    }

    public float GetExpressionValue(byte[] value)
    {
        return BitConverter.ToSingle(value, 0);
    }

    public UInt32 ToEncryptionValue(float value)
    {
        // Reinterprets the bits rather than the value: 1.0f gives 0x3F800000.
        return BitConverter.ToUInt32(BitConverter.GetBytes(value), 0);
    }

    public byte NumberOfSetBits(byte[] value)
    {
        return BitUtil.NumberOfSetBits(BitConverter.ToUInt32(value, 0));
    }
}
