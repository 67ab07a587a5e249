using System;
using System.IO;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>Each test starts from an empty engine, with its own data folder.</summary>
	public abstract class EngineTest : IDisposable
	{
		protected EngineTest()
		{
			Player.Reset();
			Host.Prefabs.Register();
			Host.Scenes.Register();
			Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
			NewRun();
			// the network-wait overlay is kept for the whole run; a new engine has none yet
			typeof(WaitNetworkMgr).GetField("m_This", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
			KakaoManager.Instance.bIsStartLogin = false;	// nor a sign-in under way
		}

		/// <summary>As a new start of the game: what it keeps (PlayerPrefs, the options) is read again from the data folder.</summary>
		protected static void NewRun()
		{
			Application.persistentDataPath = Application.persistentDataPath;
			typeof(SetupDataInfo).GetField("m_Instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		}

		public void Dispose() { Player.Reset(); }
	}
}
