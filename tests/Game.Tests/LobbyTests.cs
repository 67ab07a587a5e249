using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
	/// <summary>The lobby's basic parts as the host builds them, after the server's INIT answer.</summary>
	public class LobbyTests : EngineTest
	{
		static void EnterLobby(int stars = 3)
		{
			Global.Account.AccessToken = "token";
			Global.LobbyPanelType = TopMenuEvent.TopMenuPanelType.MODE_NONE;
			Global.Player.OnInit(new RES_INIT
			{
				UserID = "pilot-1", Core = 1500, Crystal = 20, Star = stars, StarNextSecond = 300, HighScore = 150000,
				NormalModeClear = true, MainFlightIDX = 11, CheckInReward = true,
				MainFlightInfoList = new List<MainFlightInfo> { new MainFlightInfo { IDX = 11, FlightID = 1001, WeaponLevelID = 10011, AbilityLevelID = 10011, BombLevelID = 10011 } },
				SubFlightInfoList = new List<SubFlightInfo>(),
				MissionList = new List<MissionData>(),
				InProgressEvent = new List<EventPopupInfo>(),
				CompleteEvent = new List<EventPopupInfo>(),
			});
			Application.LoadLevel("RenewalLobbyScene");
			Player.Run(2.5f);
		}

		static void Click(string name)
		{
			GameObject.Find(name).SendMessage("OnClick");
			Player.Step(1f / 30f);
		}

		static string Text(string path) { return GameObject.Find("LobbyPanel/" + path).GetComponent<UILabel>().text; }

		static bool Shown(string path) { return GameObject.Find("LobbyPanel/" + path) != null; }

		static AudioSource[] Playing(string clip)
		{
			return Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying && s.clip.name == clip).ToArray();
		}

		[Fact]
		public void CurrencyLabelsShowTheInitAnswerAndFollowALaterAnswer()
		{
			EnterLobby();
			Assert.Equal("1,500", Text("CommonBottomMenuPrefab/MoneyLabel"));
			Assert.Equal("20", Text("CommonBottomMenuPrefab/CrystalButton/Label"));
			Assert.Equal("1500", Text("UserInfoPanel/CoinLabel"));
			Assert.Equal("2", Text("UserInfoPanel/LevelInfo/Ranking/Level"));
			Assert.Equal(3, GameObject.Find("LobbyPanel/UserInfoPanel/StarSlot").transform.childCount);
			Assert.True(Shown("CommonBottomMenuPrefab/StarSlotGrid/StarSlot3"));
			Assert.False(Shown("CommonBottomMenuPrefab/StarSlotGrid/StarSlot4"));

			QUseNetworkHelper.Get.res_review(new RES_REVIEW { Core = 2500, Crystal = 30 });
			Player.Step(1f / 30f);
			Assert.Equal("2,500", Text("CommonBottomMenuPrefab/MoneyLabel"));
			Assert.Equal("2500", Text("CommonBottomMenuPrefab/CoreButton/Label"));
			Assert.Equal("30", Text("CommonBottomMenuPrefab/CristalLabel"));
		}

		[Fact]
		public void AMenuTabOpensItsPanelAndClosesTheOneBefore()
		{
			EnterLobby();
			Assert.True(Shown("RankingPanelPrefab"));
			Click("01_Hanger");
			Assert.True(Shown("HangarPanelPrefab"));
			Assert.False(Shown("RankingPanelPrefab"));
			Assert.Equal(TopMenuEvent.TopMenuPanelType.MODE_HANGER, Global.LobbyPanelType);
		}

		[Fact]
		public void AMessageBoxShowsItsTextAndCallsBackTheButtonPressed()
		{
			EnterLobby(stars: 0);
			Click("01_Hanger");
			Click("Button_StartAndHangar");
			Assert.Equal("Not enough stars. Buy more stars?", Text("CommonPanel/CommonMessageBox/MBMessageBox/Message"));
			Assert.Equal("Cancel", Text("CommonPanel/CommonMessageBox/MBMessageBox/MBCancleButton/Label"));
			Click("MBOkButton");
			Assert.False(Shown("CommonPanel/CommonMessageBox"));
			Assert.True(Shown("CommonBottomMenuPrefab/PaymentMenu"));
		}

		[Fact]
		public void AMessageWithoutItsTextLeavesTheBoxShutAndCallsNothing()
		{
			EnterLobby();
			bool called = false;
			CommonMessageBox.Instance.SendMsg((eMessage)99999, CommonMessageBox.MessageType.CANCLE_MODE, ok => called = true);
			Player.Step(1f / 30f);
			Assert.False(Shown("CommonPanel/CommonMessageBox"));
			Assert.False(called);
		}

		[Fact]
		public void AnOptionIsKeptAndReadBackInTheNextRun()
		{
			EnterLobby();
			Click("OptionButton");
			Click("Sound_Effect_checkbox");
			Click("Close_Button");
			Assert.False(Shown("SetupPanel"));

			NewRun();
			Application.LoadLevel("RenewalLobbyScene");
			Player.Step(1f / 30f);
			Click("OptionButton");
			Assert.False(GameObject.Find("Sound_Effect_checkbox").GetComponent<UICheckbox>().isChecked);
			Assert.True(GameObject.Find("Sound_Bgm_checkbox").GetComponent<UICheckbox>().isChecked);
			Assert.Null(QSoundMgr.instance.Play("Sound/Sound/Start_Obj"));
		}

		[Fact]
		public void EveryMessageKindTheCodeNamesIsKeptAndPartyInvitationsCountApartFromGifts()
		{
			var kinds = System.Enum.GetValues(typeof(eMessageType)).Cast<int>().Distinct().ToList();
			Global.Player.MsgList = kinds.Select(k => new MsgData { MsgID = k.ToString(), MsgType = k }).ToList();
			Assert.Equal(kinds.Count, Global.Player.GetMsgCount());
			Assert.Equal(1, Global.Player.GetPartyInviteCount());
			Assert.Equal(kinds.Count - 1, Global.Player.GetGiftCount());
		}

		[Fact]
		public void TheBackKeyOpensTheQuitDialogWhoseQuitButtonQuits()
		{
			EnterLobby();
			Input.FeedKey(KeyCode.Escape, true);
			Player.Step(1f / 30f);
			Input.FeedKey(KeyCode.Escape, false);
			Player.Step(1f / 30f);
			Assert.Equal("Do you want to quit the game?", GameObject.Find("ApplicationQuit/QuitNotice").GetComponent<UILabel>().text);
			Assert.Equal(0f, Time.timeScale);
			Click("QuitButton");
			Assert.True(Application.isQuitting);
		}

		[Fact]
		public void ALockedModeSaysWhatOpensIt()
		{
			EnterLobby();
			Global.Player.IsNormalModeClear = false;
			Click("01_Hanger");
			Click("Button_StartAndHangar");
			Click("Checkbox2Normal");
			Assert.Equal("Clear easy mode to open normal mode.", Text("CommonPanel/CommonMessageBox/EmptyMessageBox/Message"));
		}

		[Fact]
		public void TheLobbyMusicStopsWithTheMusicOptionAndComesBack()
		{
			EnterLobby();
			Assert.Single(Playing("Lobby"));
			Click("OptionButton");
			Click("Sound_Bgm_checkbox");
			Assert.Empty(Playing("Lobby"));
			Click("Sound_Bgm_checkbox");
			Assert.Single(Playing("Lobby"));
		}

		[Fact]
		public void ASoundRequestPlaysItsClipOnAPooledSource()
		{
			EnterLobby();
			var first = QSoundMgr.instance.Play("Sound/Sound/Start_Obj");
			var second = QSoundMgr.instance.Play("Sound/Sound/Start_Obj");
			Assert.NotSame(first, second);
			Assert.Equal(2, Playing("Start_Obj").Length);
			Player.Step(1f / 30f);
			Player.Step(1f / 30f);
			Assert.Same(first, QSoundMgr.instance.Play("Sound/Sound/Start_Obj"));
		}

		[Fact]
		public void ASoundRequestWithoutAClipPlaysNothing()
		{
			EnterLobby();
			var silent = new GameObject("Silent");
			silent.AddComponent<AudioSource>();
			var sound = QSoundMgr.instance.Play(silent);
			Assert.False(sound.GetComponent<AudioSource>().isPlaying);
			Assert.Null(QSoundMgr.instance.Play("Sound/Sound/NoSuch_Obj"));
		}
	}
	/// <summary>The lobby's start, signed in as "pilot" against the game-server stand-in.</summary>
	public class LobbyStartTests : ServerTest
	{
		static void Click(string name)
		{
			GameObject.Find(name).SendMessage("OnClick");
			Player.Step(Frame);
		}

		// the start of the lobby in easy mode: the hangar's start, the mode select, its start button
		static void StartInEasyMode()
		{
			Application.LoadLevel("RenewalLobbyScene");
			Player.Run(2.5f);
			Click("01_Hanger");
			Click("Button_StartAndHangar");
			Click("Checkbox1Easy");
			Click("Button_Start");
		}

		[Fact]
		public void TheStartButtonStartsTheGameInTheChosenMode()
		{
			SignInAsPilot();
			StartInEasyMode();
			RunUntil(() => Application.loadedLevelName == "MainGameScene");
			Assert.Equal("MainGameScene", Application.loadedLevelName);
			Assert.Equal(MODE_LEVEL_TYPE.Easy, SetupDataInfo.Get.m_eModeLevelType);
			Assert.Equal((int)MODE_LEVEL_TYPE.Easy, DataSerializeMgr.GetInt("ModeLevel", -1));
			Assert.Equal(4, Global.Player.GameTicket.TickCount);
		}

		[Fact]
		public void WithAWarpRecordTheStartOffersTheWarp()
		{
			var init = SignInAsPilot();
			var net = NetPlayManager.Instance;
			var start = Answer<RES_START>((ok, fail) => net.RequestStart(new REQ_START_V31 { userid = "pilot", accesstoken = Global.Account.AccessToken, main = init.MainFlightIDX, sub = init.SubFlightIDX, mode = 0 }, ok, fail));
			Answer<RES_FINISHWARP>((ok, fail) => net.RequestFinishWarp(new REQ_FINISH_V31 { userid = "pilot", accesstoken = Global.Account.AccessToken, starthash = start.HashCode, mode = 0, score = 3000, get_score = 1200, stage_level = 2, flight = "", get_parts_list = "", playerkey = "" }, ok, fail));
			Global.Player.OnInit(Init());
			StartInEasyMode();
			Player.Run(0.5f);
			Assert.NotNull(GameObject.Find("LobbyPanel/LobbyWarpModePanel"));
			Assert.Equal("RenewalLobbyScene", Application.loadedLevelName);
			Click("Button_OnWarpStart");
			RunUntil(() => Application.loadedLevelName == "MainGameScene");
			Assert.Equal("MainGameScene", Application.loadedLevelName);
			Assert.Equal(2, Global.Player.GameTicket.TickCount);	// a warp costs two stars
		}
	}
}
