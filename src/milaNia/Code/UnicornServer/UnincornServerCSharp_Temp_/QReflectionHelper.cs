using System;

/* 2010.07.23
 * 0. Reflection Helper
 * 1. Crypt class 필드에 QCryptAttribute를 첨부하면 파일 write/read시 Encryption/Decryption 작업을 수행한다.
 * 2. Hash class 필드에 QHashAttribute를 첨부하면 파일 write/read시 파라메터 Hash 적용 됨.
 */

// 적용방식
// [QCrypt]
// public string NameString;

[AttributeUsage(AttributeTargets.Field)]
public class QCryptAttribute : Attribute
{
	/// <summary>
	/// A marker only, with no data.
	/// </summary>
	public QCryptAttribute() { }
}

// [QHash]
// public int Level;
// [QHash(Hide=true)]
// public int Exp; 

[AttributeUsage(AttributeTargets.Field)]
public class QHashAttribute : Attribute
{
	public bool Hide = false;
	public QHashAttribute() { }
}
