using System;
using UnityEngine;

// NetModuleMgr 의 패킷 암호화 : 게임의 보안 키(QCameraUtil)로 데이터를 암호화한다.
public class DataCryptor
{
	public string EnCryptData( string plain_data )
	{
		return QCameraUtil.Instance.EncryptString( plain_data );
	}
}
