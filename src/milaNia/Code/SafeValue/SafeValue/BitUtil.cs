/// <summary>
/// Counts the set bits of a 32-bit word by the parallel SWAR sum, and maps a bool to a fixed bit
/// pattern.
/// </summary>
internal sealed class BitUtil
{
    public static byte NumberOfSetBits(uint i)
    {
        i = i - ((i >> 1) & 0x55555555);
        i = (i & 0x33333333) + ((i >> 2) & 0x33333333);
        return (byte)((((i + (i >> 4)) & 0x0F0F0F0F) * 0x01010101) >> 24);
    }

    public static int BitPattern(bool b)
    {
        return b == false ? 0x55555555 : 0x2AAAAAAA;
    }
}
