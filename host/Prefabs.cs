// The prefabs the game loads by path, built in place of the editor's prefab files. The data tables
// are the shipped CSV files (src/Resources/GameData), encrypted into the container prefab through the
// game's own SetGameData and QCameraUtil.Encrypt, so that the game's decryption and parsing run.
using System;
using UnityEngine;
using UnityEngine.Internal;

namespace Host
{
	public static partial class Prefabs
	{
		/// <summary>The DES key of the data prefab (eight ASCII characters).</summary>
		public const string DataKey = "GvData01";

		public static void Register()
		{
			Player.RegisterPrefab("GameData/QCameraUtilData", () =>
			{
				var go = new GameObject("QCameraUtilData");
				go.AddComponent<QCameraUtil>().m_securityEncoding = DataKey;
				return go;
			});
			Player.RegisterPrefab("GameData/GaldeVioDataContainer", () =>
			{
				var go = new GameObject("GaldeVioDataContainer");
				var data = go.AddComponent<GaldeVioDataMgr>();
				data.CheckCryptDataCount();
				foreach (GAME_DATA_TYPE type in Enum.GetValues(typeof(GAME_DATA_TYPE)))
				{
					var csv = (TextAsset)Resources.Load("GameData/" + type, typeof(TextAsset));
					if (csv != null) data.SetGameData(type, QCameraUtil.Instance.Encrypt(csv.text));
				}
				data.SignDataUpdateDate();
				return go;
			});
			RegisterLobby();
			RegisterGame();
			RegisterShop();
			RegisterHangar();
			RegisterGacha();
			RegisterRanking();
			RegisterPlayer();
			RegisterBoss();
			RegisterHud();
			RegisterTutorial();
		}

		static partial void RegisterLobby();
		static partial void RegisterGame();
		static partial void RegisterShop();
		static partial void RegisterHangar();
		static partial void RegisterGacha();
		static partial void RegisterRanking();
		static partial void RegisterPlayer();
		static partial void RegisterBoss();
		static partial void RegisterHud();
		static partial void RegisterTutorial();
	}
}
