/*
 * Provides a shared component, loaded once from a Resources prefab, that turns strings into Base64
 * DES ciphertext and back. Encryption encodes the text as UTF-16, then encrypts it with DES, using
 * the ASCII bytes of m_securityEncoding as both key and IV, and then Base64-encodes the result.
 * DescryptString runs the same steps in reverse, so a round trip needs the same m_securityEncoding
 * on both sides.
 */
using UnityEngine;
using System.IO;
using System.Security.Cryptography;


public class QCameraUtil : MonoBehaviour{

    private static QCameraUtil m_Instance;
    /// <summary>
    /// Must be exactly eight ASCII characters, because DES takes an 8-byte key and IV and the
    /// setters reject other lengths.
    /// </summary>
    public string m_securityEncoding = string.Empty;

	public static QCameraUtil Instance
    {
        get
        {
			// Returns null while the prefab cannot be loaded, and tries the load again on each
			// access until it succeeds.
			if (null == m_Instance)
            {
                GameObject DataPrefne = (GameObject)Resources.Load("GameData/QCameraUtilData");
                if (null != DataPrefne)
                {
				    m_Instance = DataPrefne.GetComponent<QCameraUtil>();
                    DontDestroyOnLoad(DataPrefne);
                }
            }
            return m_Instance;
        }
    }

    public byte[] Encrypt(string data)
    {
        DESCryptoServiceProvider enDES = new DESCryptoServiceProvider();

        enDES.Key = System.Text.Encoding.ASCII.GetBytes(m_securityEncoding);
        enDES.IV = System.Text.Encoding.ASCII.GetBytes(m_securityEncoding);

        ICryptoTransform ct = enDES.CreateEncryptor();

        MemoryStream stream = new MemoryStream();
        CryptoStream cs = new CryptoStream(stream, ct, CryptoStreamMode.Write);

        byte[] byt = ConvertStringToByteArray(data);

        cs.Write(byt, 0, byt.Length);
        cs.FlushFinalBlock();

        // With the default CBC mode and PKCS7 padding, the output is a whole number of 8-byte
        // blocks. For example, "ab" becomes 4 UTF-16 bytes, padded to one 8-byte block, which
        // Base64 turns into 12 characters.
        return stream.ToArray();
    }
    public string EncryptString(string sourceData)
    {
        return ConvertByteArrayToStringB( Encrypt(sourceData));
    }
    public string DescryptString(string cryptString)
    {
        return VolumnDataExtract( ConvertStringToByteArrayB(cryptString));
    }

    byte[] ConvertStringToByteArray(string s)
    {
        System.Text.UnicodeEncoding encoding = new System.Text.UnicodeEncoding();
        return encoding.GetBytes(s);
    }

    string ConvertByteArrayToString(byte[] b)
    {
        System.Text.UnicodeEncoding encoding = new System.Text.UnicodeEncoding();
        return encoding.GetString(b, 0, b.Length);
    }

    static byte[] ConvertStringToByteArrayB(string s)
    {
        return System.Convert.FromBase64String(s);
    }

    static string ConvertByteArrayToStringB(byte[] b)
    {
        return System.Convert.ToBase64String(b);
    }

    public string VolumnDataExtract(byte[] cryptData)
    {
        DESCryptoServiceProvider enDES = new DESCryptoServiceProvider();

        enDES.Key = System.Text.Encoding.ASCII.GetBytes(m_securityEncoding);
        enDES.IV = System.Text.Encoding.ASCII.GetBytes(m_securityEncoding);

        ICryptoTransform ct = enDES.CreateDecryptor();

        MemoryStream stream = new MemoryStream();
        CryptoStream cs = new CryptoStream(stream, ct, CryptoStreamMode.Write);	

        cs.Write( cryptData, 0, cryptData.Length);
        cs.FlushFinalBlock();

        // Ciphertext made with a different key usually fails the padding check in FlushFinalBlock
        // and throws instead of returning text.
        return ConvertByteArrayToString(stream.ToArray());
    }
}
