using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using GameServer;
using LitJson;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
	// The client's NetPlayManager against the game-server stand-in on a free port, on the engine's frame loop.
	public class NetTests : ServerTest
	{
		readonly NetPlayManager net;

		public NetTests()
		{
			net = NetPlayManager.Instance;
		}

		RES_AUTH Auth()
		{
			return Answer<RES_AUTH>((ok, fail) => net.RequestAuth(new REQ_AUTH { userid = "pilot", kakaotoken = "token", clientversion = "1.0", friends = "f1,f2", devicename = "", osinfo = "", appid = "", macaddr = "", playerKey = "" }, ok, fail));
		}

		RES_INIT Init(RES_AUTH auth)
		{
			return Answer<RES_INIT>((ok, fail) => net.RequestInit(new REQ_INIT_V31 { userid = "pilot", accesstoken = auth.AccessToken, actionlist = "" }, ok, fail));
		}

		[Fact]
		public void AuthThenInitAnswerTheNewPlayer()
		{
			var auth = Auth();
			var init = Init(auth);
			Assert.False(string.IsNullOrEmpty(auth.AccessToken));
			Assert.Equal("pilot", init.UserID);
			Assert.Equal(5000, init.Core);
			Assert.Equal(DateTime.Today, init.JoinDate.Date);
			Assert.Contains(init.MainFlightInfoList, m => m.FlightID == 1001 && !m.IsLocked && m.IDX == init.MainFlightIDX);
			Assert.Contains(init.MainFlightInfoList, m => m.FlightID == 1002 && m.IsLocked);
			Assert.Contains(init.SubFlightInfoList, s => s.FlightID == 2001 && !s.IsLocked);
		}

		[Fact]
		public void AnUpgradeTakesItsPriceAndShowsInTheNextInit()
		{
			var auth = Auth();
			var main = Init(auth).MainFlightInfoList.First(m => m.FlightID == 1001);
			var up = Answer<RES_UPGRADE_MAIN>((ok, fail) => net.RequestUpgradeMain(new REQ_UPGRADE_MAIN { userid = "pilot", accesstoken = auth.AccessToken, flight_idx = main.IDX, upgrade_type = 0, upgrade_id = main.WeaponLevelID + 1 }, ok, fail));
			int price = GaldeVioDataMgr.Get.FindUpgradeWeaponData(main.WeaponLevelID + 1).RequireCore;
			Assert.Equal(5000 - price, up.Core);
			var init = Init(auth);
			Assert.Equal(5000 - price, init.Core);
			Assert.Equal(main.WeaponLevelID + 1, init.MainFlightInfoList.First(m => m.IDX == main.IDX).WeaponLevelID);
		}

		[Fact]
		public void ABuyThePlayerCannotPayForFails()
		{
			var auth = Auth();
			var locked = Init(auth).MainFlightInfoList.First(m => m.FlightID == 1002);
			string failure;
			var res = Answer<RES_UNLOCK_MAIN>((ok, fail) => net.RequestUnlockMain(new REQ_UNLOCK_MAIN { userid = "pilot", accesstoken = auth.AccessToken, flight_idx = locked.IDX }, ok, fail), out failure);
			Assert.Null(res);
			Assert.StartsWith(Server.NoCore + " ", failure);
			Assert.True(Init(auth).MainFlightInfoList.First(m => m.IDX == locked.IDX).IsLocked);
		}

		[Fact]
		public void ARequestWhoseCodeDoesNotMatchIsRefused()
		{
			Auth();
			using (var http = new HttpClient())
			{
				var form = new FormUrlEncodedContent(new Dictionary<string, string> { { "userid", "pilot" }, { "accesstoken", "x" }, { "code", Server.Md5("pilotx") } });
				Assert.DoesNotContain("ERRCODE", http.PostAsync(server.Url + "raiders/game.aspx?cmd=PARTSLIST", form).Result.Content.ReadAsStringAsync().Result);
				form = new FormUrlEncodedContent(new Dictionary<string, string> { { "userid", "pilot" }, { "accesstoken", "x" }, { "code", Server.Md5("pilot") } });
				var answer = JsonMapper.ToObject(http.PostAsync(server.Url + "raiders/game.aspx?cmd=PARTSLIST", form).Result.Content.ReadAsStringAsync().Result);
				Assert.Equal(Server.Malformed.ToString(), (string)answer["ERRCODE"]);
			}
		}

		[Fact]
		public void UnzippedListReadsAListPackedByTheServer()
		{
			var list = new List<ScoreData> { new ScoreData { Id = "f1", HighScore = 123456789012 } };
			var back = NetPlayManager.unzippedList<List<ScoreData>>(Server.Pack(JsonMapper.ToJson(list)));
			Assert.Equal("f1", back.Single().Id);
			Assert.Equal(123456789012, back.Single().HighScore);
		}
	}
}
