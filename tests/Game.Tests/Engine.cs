using System;
using System.IO;
using System.Threading;
using GameServer;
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
			Global.Player.Reset();	// nor an earlier player's planes and warp
			foreach (var platform in new[] { typeof(Singleton<CyronexHandler>), typeof(Singleton<WemeInfo>) })	// nor a sign-in service started
				platform.GetField("instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		}

		/// <summary>As a new start of the game: what it keeps (PlayerPrefs, the options) is read again from the data folder.</summary>
		protected static void NewRun()
		{
			Application.persistentDataPath = Application.persistentDataPath;
			typeof(SetupDataInfo).GetField("m_Instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
			typeof(LocalUserID).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
		}

		public virtual void Dispose() { Player.Reset(); }
	}

	/// <summary>An engine test with the game-server stand-in on a free port (GAME_SERVER_URL), and the frame loop
	/// run until its answers come.</summary>
	public abstract class ServerTest : EngineTest
	{
		protected const float Frame = 1f / 30f;
		protected readonly Server server;

		protected ServerTest()
		{
			server = new Server(0, Host.Prefabs.DataKey);
			server.Start();
			Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Url);
		}

		public override void Dispose()
		{
			server.Stop();
			base.Dispose();
		}

		// runs frames at the pace of the clock until the condition holds (the server answers on its own thread)
		protected static bool RunUntil(Func<bool> done, float seconds = 10f)
		{
			for (var until = DateTime.Now.AddSeconds(seconds); !done() && DateTime.Now < until; Thread.Sleep(5)) Player.Step(Frame);
			return done();
		}

		// steps frames until the request's callback runs; the answer, or the failure as "ERRCODE ERRMSG"
		protected static T Answer<T>(Action<Action<T>, Action<string, string>> send, out string failure) where T : class
		{
			T res = null;
			string error = null;
			send(r => res = r, (code, msg) => error = code + " " + msg);
			RunUntil(() => res != null || error != null);
			failure = error;
			Assert.True(res != null || error != null, "no answer");
			return res;
		}

		// the answer to the request (its failure fails the test)
		protected static T Answer<T>(Action<Action<T>, Action<string, string>> send) where T : class
		{
			string failure;
			T res = Answer(send, out failure);
			Assert.Null(failure);
			return res;
		}

		// AUTH as "pilot"; its access token is kept (Global.Account.AccessToken) for the requests after it
		protected static void AuthAsPilot()
		{
			Global.PlatformHandler.Init().MoveNext();	// the sign-in service started, as the login scene's service check does
			var auth = Answer<RES_AUTH>((ok, fail) => NetPlayManager.Instance.RequestAuth(new REQ_AUTH { userid = "pilot", kakaotoken = "t", clientversion = "1.0", friends = "", devicename = "", osinfo = "", appid = "", macaddr = "", playerKey = "" }, ok, fail));
			Global.Account.AccessToken = auth.AccessToken;
		}

		// the pilot's state as the server has it (INIT)
		protected static RES_INIT Init()
		{
			return Answer<RES_INIT>((ok, fail) => NetPlayManager.Instance.RequestInit(new REQ_INIT_V31 { userid = "pilot", accesstoken = Global.Account.AccessToken, actionlist = "" }, ok, fail));
		}

		// signed in as "pilot": AUTH, then INIT, taken in as the player's state
		protected static RES_INIT SignInAsPilot()
		{
			AuthAsPilot();
			var init = Init();
			Global.Player.OnInit(init);
			return init;
		}

		// the lobby's start: START_V31 for the pilot's planes, and frames run until the game scene is loaded on its answer
		protected static void SendStart(RES_INIT init, MODE_LEVEL_TYPE mode = MODE_LEVEL_TYPE.NORMAL)
		{
			QUseNetworkHelper.Get.SendStart(new REQ_START_V31 { accesstoken = Global.Account.AccessToken, userid = "pilot", main = init.MainFlightIDX, sub = init.SubFlightIDX, mode = (int)mode });
			RunUntil(() => Application.loadedLevelName == "MainGameScene");
		}
	}
}
