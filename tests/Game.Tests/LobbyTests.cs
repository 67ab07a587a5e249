/*
 * Exercises the lobby's common parts after signing in to the game server: star slots, menu tabs,
 * message boxes, saved options, the back key, music and the pooled sound player, plus the lobby's
 * start into a game. Tests reach the scene through EnterLobby or StartInEasyMode, press buttons
 * with Click, an OnClick message and one stepped frame, and read labels, the global player, audio
 * sources and the scene loaded. Option tests call NewRun to check that settings survive a restart.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
	/// <summary>The lobby's basic parts as the host builds them, signed in against the game-server stand-in.</summary>
	public class LobbyTests : ServerTest
	{
		// signed in as "pilot" (AUTH, INIT), the lobby entered as the login leaves it
		static void EnterLobby(bool starsSpent = false)
		{
			SignInAsPilot();
			// With no stars left, the hangar's start raises the buy-stars box instead of the mode
			// select.
			if (starsSpent) Global.Player.GameTicket.TickCount = 0;	// the stars spent on earlier games
			Global.LobbyPanelType = TopMenuEvent.TopMenuPanelType.MODE_NONE;
			Application.LoadLevel("RenewalLobbyScene");
			Player.Run(2.5f);
		}

		static void Click(string name)
		{
			GameObject.Find(name).SendMessage("OnClick");
			Player.Step(Frame);
		}

		static string Text(string path) { return GameObject.Find("LobbyPanel/" + path).GetComponent<UILabel>().text; }

		static bool Shown(string path) { return GameObject.Find("LobbyPanel/" + path) != null; }

		static AudioSource[] Playing(string clip)
		{
			// Every source now playing a clip of that name, so a count of 1 means one copy
			// sounding.
			return Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying && s.clip.name == clip).ToArray();
		}

		[Fact]
		public void TheStarSlotsShowTheStarsLeftAtSignIn()
		{
			var init = SignInAsPilot();
			// One started game spends a star before the lobby loads: with 5 stars at INIT, four
			// children, StarSlot4 present, StarSlot5 absent.
			Answer<RES_START>((ok, fail) => NetPlayManager.Instance.RequestStart(new REQ_START_V31 { userid = "pilot", accesstoken = Global.Account.AccessToken, main = init.MainFlightIDX, sub = init.SubFlightIDX }, ok, fail));	// a game started: a star spent
			EnterLobby();
			Assert.Equal(init.Star - 1, GameObject.Find("LobbyPanel/UserInfoPanel/StarSlot").transform.childCount);
			Assert.True(Shown("CommonBottomMenuPrefab/StarSlotGrid/StarSlot" + (init.Star - 1)));
			Assert.False(Shown("CommonBottomMenuPrefab/StarSlotGrid/StarSlot" + init.Star));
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
			EnterLobby(starsSpent: true);
			Click("01_Hanger");
			// Its OK closes the box and opens the payment menu, showing the OK callback ran.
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
			// The callback only sets a flag; after a frame the box must be shut and the flag still
			// false.
			CommonMessageBox.Instance.SendMsg((eMessage)99999, CommonMessageBox.MessageType.CANCLE_MODE, ok => called = true);
			Player.Step(Frame);
			Assert.False(Shown("CommonPanel/CommonMessageBox"));
			Assert.False(called);
		}

		[Fact]
		public void AnOptionIsKeptAndReadBackInTheNextRun()
		{
			EnterLobby();
			Click("OptionButton");
			// Effects off and the panel closed; after NewRun the reloaded lobby shows effects off,
			// music on, and an effect Play returns null.
			Click("Sound_Effect_checkbox");
			Click("Close_Button");
			Assert.False(Shown("SetupPanel"));

			NewRun();
			Application.LoadLevel("RenewalLobbyScene");
			Player.Step(Frame);
			Click("OptionButton");
			Assert.False(GameObject.Find("Sound_Effect_checkbox").GetComponent<UICheckbox>().isChecked);
			Assert.True(GameObject.Find("Sound_Bgm_checkbox").GetComponent<UICheckbox>().isChecked);
			Assert.Null(QSoundMgr.instance.Play("Sound/Sound/Start_Obj"));
		}

		[Fact]
		public void TheBackKeyOpensTheQuitDialogWhoseQuitButtonQuits()
		{
			EnterLobby();
			// Key down for one frame, up the next; the quit box appears with time frozen at scale
			// 0.
			Input.FeedKey(KeyCode.Escape, true);
			Player.Step(Frame);
			Input.FeedKey(KeyCode.Escape, false);
			Player.Step(Frame);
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
			// One lobby track on entry; unticking music stops it, ticking it back starts one copy,
			// not two.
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
			// Two requests get two distinct playing sources; two frames later a third gets the
			// first back, so sources are reused.
			Assert.NotSame(first, second);
			Assert.Equal(2, Playing("Start_Obj").Length);
			Player.Step(Frame);
			Player.Step(Frame);
			Assert.Same(first, QSoundMgr.instance.Play("Sound/Sound/Start_Obj"));
		}

		[Fact]
		public void ASoundRequestWithoutAClipPlaysNothing()
		{
			EnterLobby();
			var silent = new GameObject("Silent");
			silent.AddComponent<AudioSource>();
			// A clipless source is returned but never plays; a path with no clip behind it yields
			// null.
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
			// Loads the lobby directly, so callers must sign in first.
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
			// The start records easy mode in the setup data and under the saved key ModeLevel, and
			// leaves four stars.
			RunUntil(() => Application.loadedLevelName == "MainGameScene");
			Assert.Equal("MainGameScene", Application.loadedLevelName);
			Assert.Equal(MODE_LEVEL_TYPE.Easy, SetupDataInfo.Get.m_eModeLevelType);
			Assert.Equal((int)MODE_LEVEL_TYPE.Easy, DataSerializeMgr.GetInt("ModeLevel", -1));
			Assert.Equal(4, Global.Player.GameTicket.TickCount);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void WithAWarpRecordTheStartOffersTheWarp()
		{
			var init = SignInAsPilot();
			var net = NetPlayManager.Instance;
			var start = Answer<RES_START>((ok, fail) => net.RequestStart(new REQ_START_V31 { userid = "pilot", accesstoken = Global.Account.AccessToken, main = init.MainFlightIDX, sub = init.SubFlightIDX, mode = (int)MODE_LEVEL_TYPE.Easy }, ok, fail));
			// An easy game finished at stage level 2 leaves a warp record; OnInit re-reads the
			// player from a fresh INIT before the lobby loads.
			Answer<RES_FINISHWARP>((ok, fail) => net.RequestFinishWarp(new REQ_FINISH_V31 { userid = "pilot", accesstoken = Global.Account.AccessToken, starthash = start.HashCode, mode = (int)MODE_LEVEL_TYPE.Easy, score = 3000, get_score = 1200, stage_level = 2, flight = "", get_parts_list = "", playerkey = "" }, ok, fail));
			Global.Player.OnInit(Init());
			StartInEasyMode();
			Player.Run(0.5f);
			// With the record, the start shows the warp panel and stays in the lobby until its
			// warp button is pressed.
			Assert.NotNull(GameObject.Find("LobbyPanel/LobbyWarpModePanel"));
			Assert.Equal("RenewalLobbyScene", Application.loadedLevelName);
			Click("Button_OnWarpStart");
			RunUntil(() => Application.loadedLevelName == "MainGameScene");
			Assert.Equal("MainGameScene", Application.loadedLevelName);
			Assert.Equal(2, Global.Player.GameTicket.TickCount);	// a warp costs two stars
			Assert.Empty(Player.Exceptions);
		}
	}
}
