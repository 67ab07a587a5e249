// Replacement for the SeedCs library (the KISA SEED block cipher) that the game called; written for
// this project, it hands the cipher to the BouncyCastle package's SeedEngine (ECB, 16-byte blocks).
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;

namespace SeedCs
{
	public static class SEED
	{
		/// <summary>Encrypts data with a 16-byte key; padding adds PKCS#7 padding, else the data must fill whole blocks.</summary>
		public static byte[] Encrypt(byte[] data, byte[] key, bool padding)
		{
			var engine = new SeedEngine();
			var cipher = padding ? new PaddedBufferedBlockCipher(engine, new Pkcs7Padding()) : new Org.BouncyCastle.Crypto.BufferedBlockCipher(engine);
			cipher.Init(true, new KeyParameter(key));
			return cipher.DoFinal(data);
		}
	}
}
