/*
 * Lazily created singleton holding a user ID: the first Get loads it from the stored key UserID,
 * and SaveInfo writes it back; both always report true.
 */
using System;
using UnityEngine;
using Debug = UnityEngine.Debug;

[System.Serializable]
public class LocalUserID 
{
	private static LocalUserID _instance;
	public string m_szUserID;

	public static LocalUserID Get
	{

		get
		{
			if(_instance == null)
			{
				_instance = new LocalUserID();
				bool isLoadSuccess = _instance.LoadInfo();
			}

			return _instance;
		}
	}


	public bool SaveInfo()
	{
		DataSerializeMgr.SetString("UserID", m_szUserID);
		return true;
	}

	private bool LoadInfo()
	{
		m_szUserID = DataSerializeMgr.GetString("UserID");
		return true;
	}
}
