/*
 * Checks the game's start from the logo and login scenes: the logo sequence, a saved user's
 * automatic sign-in into the lobby, guest games with and without that sign-in under way, the daily
 * guest limit, notices and maintenance. A user id saved in LocalUserID makes the login scene sign
 * in by itself, which several tests rely on or interrupt with the guest button. Process-wide
 * settings a test changes, the notice variables and the maintenance window, are reset in finally
 * blocks.
 */
using System;
using System.Linq;
using LitJson;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
	public class LoginTests : ServerTest
	{
		static UILabel MessageLabel(string box)
		{
			// Boxes sit under the login scene's Panel; the box name picks the confirm or the
			// OK-only layout.
			return GameObject.Find("Panel").transform.Find("CommonMessageBox/" + box + "/Message").GetComponent<UILabel>();
		}

		[Fact]
		public void TheLogoShowsThePublisherThenTheDeveloperThenTheLogin()
		{
			Application.LoadLevel("LogoScene");
			// At 1 s the publisher logo shows, at 1.7 s the developer logo has replaced it, by 2.2
			// s the login scene is loaded.
			Player.Run(1f);
			var logo = GameObject.Find("Logo").transform;
			Assert.True(logo.Find("PublisherLogo").gameObject.activeSelf);
			Assert.False(logo.Find("DeveloperLogo").gameObject.activeSelf);
			Player.Run(0.7f);
			Assert.False(logo.Find("PublisherLogo").gameObject.activeSelf);
			Assert.True(logo.Find("DeveloperLogo").gameObject.activeSelf);
			Player.Run(0.5f);
			Assert.Equal("LoginScene", Application.loadedLevelName);
		}

		[Fact]
		public void AStoredPlayerSignsInThroughWemeToTheLobbyAndItsRequestsCarryThePlayerKey()
		{
			// A saved user id makes the login scene sign in unaided; the test allows up to 15
			// seconds to reach the lobby.
			LocalUserID.Get.m_szUserID = "pilot";
			LocalUserID.Get.SaveInfo();
			Application.LoadLevel("LoginScene");
			RunUntil(() => Application.loadedLevelName == "RenewalLobbyScene", 15f);
			Assert.Equal("RenewalLobbyScene", Application.loadedLevelName);
			Assert.Equal("pilot", Global.Player.UserID);
			Assert.Equal(5000, Global.Player.Core);
			Assert.NotEmpty(Global.Player.Inventory.MainShipList);
			Assert.Equal("kakao_pilot", server.PlayerKey);	// the key the Weme sign-in handed out, in LISTMSG_V31
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void ANewPlayerIsNotSignedInAtTheStartAndItsGuestButtonPlaysAGuestGame()
		{
			Global.Account.AccessToken = null;
			Application.LoadLevel("LoginScene");
			// With the token cleared, two seconds pass without one being set, so no sign-in began
			// by itself.
			Assert.False(RunUntil(() => !string.IsNullOrEmpty(Global.Account.AccessToken), 2f));
			GameObject.Find("GuestButton").SendMessage("OnClick");
			var tips = GaldeVioDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eHelperTip).Values.Cast<QDataHelpTip>().Select(t => t.Context);
			// The tip is checked against all rows of the helper-tip table, so any row passes.
			Assert.Contains(GameObject.Find("UILoadingView").GetComponent<UILoadingView>().m_NotifyMsgLabel.text, tips);	// the loading on the way shows a tip of the table
			Assert.True(RunUntil(() => Application.loadedLevelName == "MainGameScene"));
			Assert.True(RunUntil(() => Global.Player.GameInfo != null && GameObject.FindWithTag("Player") != null));
			Assert.Null(Global.Account.AccessToken);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void AGuestPressDuringAStoredPlayersSignInEndsItAndPlaysAGuestGame()
		{
			LocalUserID.Get.m_szUserID = "pilot";
			LocalUserID.Get.SaveInfo();
			Application.LoadLevel("LoginScene");
			// Guest is pressed only after the automatic sign-in has begun.
			Assert.True(RunUntil(() => KakaoManager.Instance.bIsStartLogin));
			GameObject.Find("GuestButton").SendMessage("OnClick");
			Assert.True(RunUntil(() => GameObject.FindWithTag("Player") != null));
			GameObject.FindWithTag("Player").GetComponent<DamageInfo>().Unkillable = true;	// the guest game goes on while the test waits
			Assert.False(RunUntil(() => Global.Account.AccessToken != null, 3f));	// the sign-in's AUTH answer does not come back
			Assert.Equal("MainGameScene", Application.loadedLevelName);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void AGuestPressBeforeAStoredPlayersSignInStartsKeepsItFromStarting()
		{
			LocalUserID.Get.m_szUserID = "pilot";
			LocalUserID.Get.SaveInfo();
			Application.LoadLevel("LoginScene");
			Player.Step(Frame);
			// One frame in, the sign-in has not begun; a guest press then stops it from starting.
			Assert.False(KakaoManager.Instance.bIsStartLogin);
			GameObject.Find("GuestButton").SendMessage("OnClick");
			Assert.True(RunUntil(() => GameObject.FindWithTag("Player") != null));
			GameObject.FindWithTag("Player").GetComponent<DamageInfo>().Unkillable = true;
			Assert.False(RunUntil(() => Global.Account.AccessToken != null, 3f));	// no AUTH is sent
			Assert.Equal("MainGameScene", Application.loadedLevelName);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void TheSixthGuestGameOfADayShowsTheLimitInstead()
		{
			// Five guest games dated today make this press the sixth: the scene stays and the
			// table's guest-limit message shows.
			PlayerPrefs.SetString("GuestGameData", JsonMapper.ToJson(new GuestGameData { PlayDate = DateTime.Now, PlayCount = 5 }));
			Application.LoadLevel("LoginScene");
			Player.Step(Frame);
			GameObject.Find("GuestButton").SendMessage("OnClick");
			Player.Step(Frame);
			Assert.Equal("LoginScene", Application.loadedLevelName);
			Assert.Equal(GaldeVioDataMgr.Get.FindMessageString(eMessage.MSG_LoginGuestMassage), MessageLabel("EmptyMessageBox").text);
		}

		[Fact]
		public void TheDaysNoticesShowAtSignInAndInTheLobby()
		{
			// One variable per notice source; the login button shows the first in NoticePopup, and
			// closing it leads to the lobby's event notice with the second.
			Environment.SetEnvironmentVariable("WEME_NOTICE", "Double coins this weekend");
			Environment.SetEnvironmentVariable("GAME_SERVER_NOTICE", "Boss rush starts Friday");
			try
			{
				Application.LoadLevel("LoginScene");
				Player.Step(Frame);
				GameObject.Find("LoginButton").SendMessage("OnClick");
				RunUntil(() => GameObject.Find("Panel/NoticePopup") != null, 15f);
				Assert.Equal("Double coins this weekend", GameObject.Find("Panel/NoticePopup/LabelMessage").GetComponent<UILabel>().text);
				GameObject.Find("Panel/NoticePopup/CloseButton").SendMessage("OnClick");
				RunUntil(() => GameObject.Find("LobbyPanel/CommonPanel/EventNoticePopup") != null);
				Assert.Equal("Boss rush starts Friday", GameObject.Find("LobbyPanel/CommonPanel/EventNoticePopup/LabelMessage").GetComponent<UILabel>().text);
				Assert.Empty(Player.Exceptions);
			}
			finally
			{
				Environment.SetEnvironmentVariable("WEME_NOTICE", null);
				Environment.SetEnvironmentVariable("GAME_SERVER_NOTICE", null);
			}
		}

		[Fact]
		public void AMaintenanceShowsItsReasonAndItsOkQuits()
		{
			// A window from an hour ago to an hour ahead covers now: the reason shows, no token is
			// set, and OK quits.
			WemeManager.ScheduleMaintenance(DateTime.Now.AddHours(-1), DateTime.Now.AddHours(1), "Engine overhaul until noon");
			Global.Account.AccessToken = null;
			try
			{
				Application.LoadLevel("LoginScene");
				RunUntil(() => MessageLabel("MBMessageBox").text != "", 3f);
				Player.Run(1f);
				Assert.Equal("Engine overhaul until noon", MessageLabel("MBMessageBox").text);
				Assert.Equal("LoginScene", Application.loadedLevelName);
				Assert.Null(Global.Account.AccessToken);
				GameObject.Find("OkButton").SendMessage("OnClick");
				Assert.True(Application.isQuitting);
				Assert.Empty(Player.Exceptions);
			}
			finally
			{
				// Runs even when an assertion throws.
				WemeManager.ScheduleMaintenance(DateTime.Now, DateTime.Now, null);
			}
		}
	}
}
