/*
 * Drives the lobby scene through its buttons, one frame at a time, and checks the gacha,
 * attendance, mission, plane-gift and event screens against the server's answers and the data
 * tables. SignIn only sends AUTH and INIT, and EnterLobby is what applies that state, so any
 * request that should shape the lobby has to be sent in between. Event settings go to the server
 * before SignIn. Click and EnterLobby each step one frame, so what a click or scene load sets up
 * can be asserted on the very next line. Global is static and is shared between tests, so the
 * constructor resets the lobby's panel type.
 */
using System;
using System.Linq;
using GameServer;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
	/// <summary>The lobby's gacha, attendance, events and missions as the host builds them, against the game-server stand-in.</summary>
	public class GachaTests : ServerTest
	{
		/// <summary>
		/// The mission panel is cloned under CommonPanel, so every path into it carries the
		/// "(Clone)" suffix.
		/// </summary>
		const string Missions = "CommonPanel/MissionPanel(Clone)";
		readonly NetPlayManager net;

		public GachaTests()
		{
			net = NetPlayManager.Instance;
			// Without this reset, the panel type left over from the previous test would be the one
			// the lobby opens with.
			Global.LobbyPanelType = TopMenuEvent.TopMenuPanelType.MODE_NONE;
		}

		// signed in as "pilot": AUTH, then the player's state (INIT), not yet taken in
		static RES_INIT SignIn()
		{
			AuthAsPilot();
			// The INIT answer is returned without OnInit, so a test can send further requests and
			// then enter the lobby with a fresh INIT.
			return Init();
		}

		// a game flown to its end with the bosses it downed (START_V31, FINISH_V31), then the player's state again
		RES_INIT FlyAGame(RES_INIT init, int bossKill)
		{
			// The main and sub flights come from the given INIT, and the start's HashCode is what
			// ties the finish below to this start.
			var start = Answer<RES_START>((ok, fail) => net.RequestStart(new REQ_START_V31 { userid = "pilot", accesstoken = Global.Account.AccessToken, main = init.MainFlightIDX, sub = init.SubFlightIDX, mode = (int)MODE_LEVEL_TYPE.NORMAL }, ok, fail));
			// Only boss_kill varies between callers; score, end stage and the empty strings are
			// fixed, and the finish's answer is discarded.
			Answer<RES_FINISHWARP>((ok, fail) => net.RequestFinishWarp(new REQ_FINISH_V31 { userid = "pilot", accesstoken = Global.Account.AccessToken, starthash = start.HashCode, mode = (int)MODE_LEVEL_TYPE.NORMAL, score = 1000, boss_kill = bossKill, end_stage = 1, flight = "", get_parts_list = "", playerkey = "" }, ok, fail));
			// A fresh INIT is taken so that the returned state includes whatever the finish
			// changed, such as mission progress from the downed bosses.
			return Init();
		}

		static void EnterLobby(RES_INIT init)
		{
			// The player's state is applied before the scene loads, so the lobby built in the next
			// frame already reads it.
			Global.Player.OnInit(init);
			Application.LoadLevel("RenewalLobbyScene");
			Player.Step(Frame);
		}

		static void Click(string path)
		{
			// The click is delivered the way the UI buttons receive it, as an OnClick message.
			Find(path).SendMessage("OnClick");
			Player.Step(Frame);
		}

		static GameObject Find(string path)
		{
			var go = GameObject.Find("LobbyPanel/" + path);
			// A missing object fails here with the path in the message, instead of as a null
			// dereference further on.
			Assert.True(go != null, path + " is not shown");
			return go;
		}

		static string Text(string path) { return Find(path).GetComponent<UILabel>().text; }

		/// <summary>
		/// This does not assert. Because GameObject.Find skips inactive objects, a hidden panel
		/// counts as not shown.
		/// </summary>
		static bool Shown(string path) { return GameObject.Find("LobbyPanel/" + path) != null; }

		/// <summary>
		/// Transform.Find also reaches inactive children, so the result panel's component can be
		/// read whether or not it is showing.
		/// </summary>
		static GachaResultBefor Opening() { return GameObject.Find("LobbyPanel").transform.Find("GachaResultPanel").GetComponent<GachaResultBefor>(); }

		/// <summary>
		/// The box argument picks which message box is read, for example MBMessageBox or
		/// EmptyMessageBox.
		/// </summary>
		static string Message(string box) { return Text("CommonPanel/CommonMessageBox/" + box + "/Message"); }

		[Fact]
		public void AGachaRunThroughItsButtonShowsTheDrawnItemFromTheServersAnswer()
		{
			EnterLobby(SignIn());
			Player.Run(3.1f);
			Click("GachaButton");
			Assert.Equal("3000", Text("CubeSelectPanel/GoldCubePanel/1RunButton/PriceLabel"));
			Click("CubeSelectPanel/GoldCubePanel/1RunButton");
			// The OK button becomes enabled only after the opening has played through, so this
			// waits for the draw's full presentation.
			RunUntil(() => Shown("GachaResultPanel/GachaResult/OkButton") && Find("GachaResultPanel/GachaResult/OkButton").GetComponent<UIButton>().isEnabled);

			// A single run yields exactly one capsule reward, and Assert.Single fails if there are
			// none or several.
			var drawn = Assert.Single(Opening().m_GachaResultData.m_GachaResultConvert.CapsuleRewardList);
			var item = Find("GachaResultPanel/GachaResult/ItemPanel/ItemGrid").transform.GetChild(0).GetComponent<GachaItem>();
			// Parts rewards are named from the parts ability table in m_ItemInfo; any other reward
			// is named from the gold capsule table in m_ItemInfo2.
			if (drawn.RewardType == (int)Gacharesult.CapsuleReward.PARTS)
				Assert.Equal(GaldeVioDataMgr.Get.FindPartsAbilityItem(drawn.RewardID).ScriptName, item.m_ItemInfo.text);
			else
				Assert.Equal(GaldeVioDataMgr.Get.FindGoldCapsule(drawn.RewardID).ScriptName, item.m_ItemInfo2.text);
			// The signed-in player starts with 5000 cores, so 5000 − 2700 leaves 2300, which the
			// bottom menu shows with a thousands separator as "2,300".
			Assert.Equal(5000 - 2700, Global.Player.Core);
			Assert.Equal("2,300", Text("CommonBottomMenuPrefab/MoneyLabel"));
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void ACheckInOpensTheAttendanceCardOfItsDay()
		{
			EnterLobby(SignIn());
			Assert.Equal("Receive", Text("AttendancePanel/CardButton/Label"));
			Assert.Equal("ATTENDEVENT_BLUECARD_BACK", Find("AttendancePanel/Card/CardPanel/OpenBackground").GetComponent<UISprite>().spriteName);
			// Before check-in, the first mini card has no visible day label, while the second
			// reads "2".
			Assert.False(Shown("AttendancePanel/Attendance/MiniCardGrid/MiniCard1/Label_Day"));
			Assert.Equal("2", Text("AttendancePanel/Attendance/MiniCardGrid/MiniCard2/Label_Day"));

			Click("AttendancePanel/CardButton");
			// The label changes to "Received" once the check-in answer has been handled.
			RunUntil(() => Text("AttendancePanel/CardButton/Label") == "Received");
			var title = Find("AttendancePanel/Card/CardPanel/Title").GetComponent<UILabel>();
			// The opened card's box is found by matching its title against GiftName, and Single
			// requires that name to be unique in the gift box table.
			var box = GaldeVioDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eGiftBox).Values.Cast<QDataGiftBox>().Single(b => b.GiftName == title.text);
			Assert.True(title.enabled);
			Assert.Equal(box.Script, Text("AttendancePanel/Card/CardPanel/Description"));
			// Cores grow only if the box pays out cores; for example, a core box worth 300 takes
			// 5000 to 5300, while any other box leaves 5000.
			Assert.Equal(box.RewardType == GIFTBOX_REWARDTYPE.Core ? 5000 + box.RewardValue : 5000, Global.Player.Core);
			Assert.Equal(box.RewardType == GIFTBOX_REWARDTYPE.Crystal ? 10 + box.RewardValue : 10, Global.Player.Crystal);
			// Once the reward has been taken, the pending check-in flag is cleared.
			Assert.False(Global.Player.CheckInReward);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void TheCheckedInCardLeadsOnToTheNextPopupOfTheSignIn()
		{
			EnterLobby(SignIn());
			Click("AttendancePanel/CardButton");
			RunUntil(() => Text("AttendancePanel/CardButton/Label") == "Received");
			// A second click on the same button, after receiving, closes the attendance panel and
			// moves on to the next popup.
			Click("AttendancePanel/CardButton");
			Assert.False(Shown("AttendancePanel"));
			Assert.Equal(GaldeVioDataMgr.Get.FindMessageString(eMessage.MSG_TutorialHelp1), Message("MBMessageBox"));	// the game tutorial's offer
		}

		[Fact]
		public void AFinishedMissionGivesItsRewardOnceAndNotTwice()
		{
			// Two bosses downed in one flight make mission 2 complete, so its row reads "2/2".
			EnterLobby(FlyAGame(SignIn(), bossKill: 2));
			int stars = Global.Player.GameTicket.TickCount;
			var mission = GaldeVioDataMgr.Get.FindMission(2);
			Click("MissionButton");
			Player.Step(Frame);
			Assert.Equal(mission.Name, Text(Missions + "/Scroll/Grid/Complet2/Title"));
			Assert.Equal("2/2", Text(Missions + "/Scroll/Grid/Complet2/RewardCount"));

			// The claim adds the mission's PlanTypeQuantity to the game tickets and opens the
			// reward popup.
			Click(Missions + "/Scroll/Grid/Complet2/RewardButton");
			RunUntil(() => Shown(Missions + "/MissionRewardPopup(Clone)"));
			Assert.Equal("Ticket 2", Text(Missions + "/MissionRewardPopup(Clone)/OneReward/Context"));
			Assert.Equal(stars + mission.PlanTypeQuantity, Global.Player.GameTicket.TickCount);
			Click(Missions + "/MissionRewardPopup(Clone)/OkButton");
			Player.Step(Frame);

			// After it has been claimed, the mission's row is named Reward2. Clicking it again
			// opens no popup and leaves the tickets unchanged, both in the client and in the
			// server's INIT.
			Click(Missions + "/Scroll/Grid/Reward2/RewardButton");
			Player.Run(1f);
			Assert.False(Shown(Missions + "/MissionRewardPopup(Clone)"));
			Assert.Equal(stars + mission.PlanTypeQuantity, Global.Player.GameTicket.TickCount);
			Assert.Equal(stars + mission.PlanTypeQuantity, Init().Star);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void APlaneOfThePlaneGiftNotYetOwnedIsSentAndGranted()
		{
			EnterLobby(SignIn());
			var gift = GameObject.FindWithTag("PlaneGift").GetComponent<PlaneGift>();
			// The gift is forced to the flight-reward type and opened directly instead of through
			// the lobby flow.
			gift.type = PlaneGift.FlightReward;
			gift.Open();
			Player.Step(Frame);
			Click("PlaneGift/PlaneGroup/00_Saver");
			Assert.Equal("Saver", Text("PlaneGift/ItemName"));
			Click("PlaneGift/RecvButton");
			Assert.Equal("Take the Saver?", Message("MBMessageBox"));
			Click("CommonPanel/CommonMessageBox/MBMessageBox/MBOkButton");
			// GiveFlightReward becoming 1 marks that the server's answer has been applied.
			Assert.True(RunUntil(() => Global.Player.GiveFlightReward == 1));
			Assert.False(Shown("PlaneGift/RecvButton"));
			// The plane is unlocked and selected locally. The INIT at the end shows the server
			// unlocked it too.
			Assert.False(Global.Player.Inventory.FindMainShipByDataId(1002).IsLocked);
			Assert.Equal(1002, Global.Player.mainShipInfo.Id);
			Player.Run(0.2f);
			Assert.Equal("Saver", Text("HangarPanelPrefab/HangarUIManager/_Planename/_PlaneName"));	// the hangar names the plane taken as the gift did
			Assert.False(Init().MainFlightInfoList.Single(m => m.FlightID == 1002).IsLocked);
		}

		[Fact]
		public void AnEventOfTheSettingIsShownTakenAndToldComplete()
		{
			// This event's settings are expected to show as "Gold x500" and to raise cores from
			// 5000 to 5500 once taken.
			server.AddEvents("[{\"EventID\":\"E1\",\"EventTitle\":\"Sky Festival\",\"EventContent\":\"Fly in the festival for a prize.\",\"EventContent2\":\"Until Sunday\",\"AosMarketURL\":\"market://festival\",\"GameURL\":\"http://festival.example/\",\"RewardType\":1,\"RewardValue\":500}]");
			SignIn();
			// The tutorial request is sent before the INIT that the lobby takes in, so that INIT
			// already reflects it.
			Answer<RES_LOBBYTUTORIAL>((ok, fail) => net.RequestLobbyTutorial(new REQ_LOBBYTUTORIAL { userid = "pilot", accesstoken = Global.Account.AccessToken }, ok, fail));
			EnterLobby(Init());

			// the event in progress, then the cross-marketing offer of the event check
			Assert.Equal("Sky Festival", Text("CommonPanel/CommonEventInfoPopupPrefab(Clone)/ContextPanel/TitleLabel"));
			Assert.Equal("Gold x500", Text("CommonPanel/CommonEventInfoPopupPrefab(Clone)/ContextPanel/RewardItemLabel"));
			Click("CommonPanel/CommonEventInfoPopupPrefab(Clone)/ContextPanel/ConfirmationButton");
			Assert.False(Shown("CommonPanel/CommonEventInfoPopupPrefab(Clone)"));
			RunUntil(() => Shown("CommonPanel/CrossMarketingEvent(Clone)/TitleMessage"));
			Assert.Equal("Sky Festival", Text("CommonPanel/CrossMarketingEvent(Clone)/TitleMessage"));
			// taking part (EVENTCONFIRM) opens its page (on a desktop, its game URL) and gives the reward
			var log = new System.IO.StringWriter();
			var output = Console.Out;
			// Console output is captured to catch the "[OpenURL]" line, and the finally block
			// restores it even if the wait or click throws.
			Console.SetOut(log);
			try
			{
				Click("CommonPanel/CrossMarketingEvent(Clone)/NextButton");
				RunUntil(() => log.ToString().Contains("[OpenURL]"));
			}
			finally { Console.SetOut(output); }
			// On a desktop the event's GameURL is opened, not its market URL.
			Assert.Contains("[OpenURL] http://festival.example/", log.ToString());
			Assert.False(Shown("CommonPanel/CrossMarketingEvent(Clone)/TitleMessage"));

			// the next sign-in tells it complete, once, and no longer in progress
			EnterLobby(Init());
			Assert.Equal(5500, Global.Player.Core);
			Assert.Equal("Sky Festival", Text("CommonPanel/CommonEventInfoResultPopupPrefab(Clone)/ContextPanel/TitleLabel"));
			Assert.False(Shown("CommonPanel/CommonEventInfoPopupPrefab(Clone)"));
			// CompleteEvent is empty on the INIT after that, so the completed popup is shown only
			// once.
			Assert.Empty(Init().CompleteEvent);
		}

		[Fact]
		public void AFinishedPlaneEventShowsThePlaneFromItsOwnAtlasAndLeavesTheItemAtlasAsItWas()
		{
			server.AddEvents("[{\"EventID\":\"E3\",\"EventTitle\":\"Wing Days\",\"EventContent\":\"Fly the Sky Wing.\",\"RewardType\":3,\"RewardValue\":1101}]");
			SignIn();
			Answer<RES_LOBBYTUTORIAL>((ok, fail) => net.RequestLobbyTutorial(new REQ_LOBBYTUTORIAL { userid = "pilot", accesstoken = Global.Account.AccessToken }, ok, fail));
			// The event is confirmed directly through EVENTCONFIRM, so the first INIT already
			// reports it complete.
			Answer<RES_EVENTCONFIRM>((ok, fail) => net.RequestEventConfirm(new REQ_EVENTCONFIRM { userid = "pilot", accesstoken = Global.Account.AccessToken, eventid = "E3" }, ok, fail));
			EnterLobby(Init());
			Assert.Equal("Sky Wing unlocked", Text("CommonPanel/CommonEventInfoResultPopupPrefab(Clone)/ContextPanel/RewardItemLabel"));
			var image = Find("CommonPanel/CommonEventInfoResultPopupPrefab(Clone)/ContextPanel/RewardItemImg").GetComponent<UISprite>();
			var items = Host.Prefabs.GachaAtlas("ItemAtlas");
			Assert.Equal("PLANE_ICO_SKYWING1", image.spriteName);
			Assert.NotSame(items, image.atlas);	// the plane's atlas, not the item atlas the popup came with,
			Assert.Equal("ItemAtlas", items.name);	// which the other popups go on showing
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void EventsListedAgainKeepOnePanelEachWithButtonsThatSayWhatTheyDo()
		{
			server.AddEvents("[{\"EventID\":\"E1\",\"EventTitle\":\"Sky Festival\",\"RewardType\":1,\"RewardValue\":500},{\"EventID\":\"E2\",\"EventTitle\":\"Star Rally\",\"RewardType\":2,\"RewardValue\":5}]");
			SignIn();
			Answer<RES_LOBBYTUTORIAL>((ok, fail) => net.RequestLobbyTutorial(new REQ_LOBBYTUTORIAL { userid = "pilot", accesstoken = Global.Account.AccessToken }, ok, fail));
			EnterLobby(Init());
			// Both events must have their cross-marketing panel before the tabs list them again.
			Assert.True(RunUntil(() => UnityEngine.Object.FindObjectsOfType<CrossMarketing>().Length == 2));
			Action<string> list = tab =>	// a tab that lists the events again (EVENTCHECK)
			{
				// EventInfo is cleared first so that the wait can only end when a new EVENTCHECK
				// answer arrives.
				Global.Player.EventInfo = null;
				Click("CommonTopMenuPrefab/ControlGrid/" + tab);
				Assert.True(RunUntil(() => Global.Player.EventInfo != null));
			};
			list("01_Hanger");
			list("00_Ranking");
			var panels = UnityEngine.Object.FindObjectsOfType<CrossMarketing>();
			// Listing the events twice more still leaves exactly two panels, one per event and no
			// duplicates.
			Assert.Equal(2, panels.Length);
			Assert.Equal("Next", panels[0].transform.Find("NextButton/Label").GetComponent<UILabel>().text);	// takes part
			Assert.Equal("Close", panels[0].transform.Find("CancelButton/Label").GetComponent<UILabel>().text);
		}

		[Fact]
		public void ARunWithoutItsPriceFailsWithTheShopOfferAndDoesNotBlockTheNextRun()
		{
			EnterLobby(SignIn());
			Player.Run(3.1f);
			Click("GachaButton");
			// The player's 10 crystals do not cover the crystal run, so the shop offer appears and
			// no result panel opens.
			Click("CubeSelectPanel/CrystalCubePanel/1RunButton");
			RunUntil(() => Shown("CommonPanel/CommonMessageBox"));
			Assert.Equal(GaldeVioDataMgr.Get.FindMessageString(eMessage.MSG_MoveCristalBuy), Message("MBMessageBox"));
			Assert.False(Shown("GachaResultPanel"));
			Assert.Equal(10, Global.Player.Crystal);
			Assert.Equal(5000, Global.Player.Core);

			// Waiting a little over a second and running the gold gacha shows that the failed run
			// left nothing blocking the next one.
			Player.Run(1.1f);
			Click("CubeSelectPanel/GoldCubePanel/1RunButton");
			RunUntil(() => Shown("GachaResultPanel"));
			Assert.Equal(5000 - 2700, Global.Player.Core);
		}

		[Fact]
		public void ReceivingAllWithNoMissionFinishedSaysThereIsNoReward()
		{
			EnterLobby(SignIn());
			Player.Run(2.1f);
			int core = Global.Player.Core;
			Click("MissionButton");
			// With no mission finished, the receive-all button reports no reward in the
			// EmptyMessageBox and pays nothing.
			Click(Missions + "/AllRecvButton");
			RunUntil(() => Shown("CommonPanel/CommonMessageBox"));
			Assert.Equal(GaldeVioDataMgr.Get.FindMessageString(eMessage.MSG_Mission_Rewards_non), Message("EmptyMessageBox"));
			Assert.Equal(core, Global.Player.Core);
		}
	}
}
