internal interface EncryptionAlgorithm<ValueType> where ValueType : struct
{
    byte[] Encryption(byte[] encryptedVal, byte[] key);

    byte[] Decryption(byte[] encryptedVal, byte[] key);

    byte NumberOfSetBits(byte[] value);
}
