using System;
using System.Linq;
using GameServer;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
	/// <summary>The lobby's ranking, party, community and wake-up parts as the host builds them, signed in
	/// through the login scene against the game-server stand-in (friends "Pilot 1" and "Pilot 2" of the
	/// friend list, whose second friend is resting).</summary>
	public class RankingTests : ServerTest
	{
		public override void Dispose()
		{
			KakaoManager.Instance.InitKakaoInfo();	// as the game left: the next start signs in again
			base.Dispose();
		}

		// the guest's sign-in, as a new start of the game: the friends are read again from the friend list
		static void SignIn()
		{
			KakaoManager.Instance.InitKakaoInfo();
			Global.Player.Reset();
			Global.Group.SetGroupData(null);
			Global.LobbyPanelType = TopMenuEvent.TopMenuPanelType.MODE_NONE;
			Application.LoadLevel("LoginScene");
			Player.Step(Frame);
			if (string.IsNullOrEmpty(LocalUserID.Get.m_szUserID)) GameObject.Find("LoginButton").SendMessage("OnClick");	// a new player signs in with the login button, a stored one at the start
			RunUntil(() => Application.loadedLevelName == "RenewalLobbyScene");
			Player.Run(0.5f);
			Assert.Equal("RenewalLobbyScene", Application.loadedLevelName);
		}

		// a game of the signed-in player flown to its end with this score (START_V31, FINISH_V31)
		static void FlyAGame(long score)
		{
			var net = NetPlayManager.Instance;
			string id = Global.Player.UserID, token = Global.Account.AccessToken;
			var init = Answer<RES_INIT>((ok, fail) => net.RequestInit(new REQ_INIT_V31 { userid = id, accesstoken = token, actionlist = "" }, ok, fail));
			var start = Answer<RES_START>((ok, fail) => net.RequestStart(new REQ_START_V31 { userid = id, accesstoken = token, main = init.MainFlightIDX, sub = init.SubFlightIDX, mode = (int)MODE_LEVEL_TYPE.NORMAL }, ok, fail));
			Answer<RES_FINISHWARP>((ok, fail) => net.RequestFinishWarp(new REQ_FINISH_V31 { userid = id, accesstoken = token, starthash = start.HashCode, mode = (int)MODE_LEVEL_TYPE.NORMAL, score = score, flight = "", get_parts_list = "", playerkey = "" }, ok, fail));
		}

		// the day's check-in taken and the tutorials flown (CHECKIN, LOBBYTUTORIAL): at the next sign-in the notices go on past them
		static void CheckInPastTheTutorials()
		{
			var net = NetPlayManager.Instance;
			string id = Global.Player.UserID, token = Global.Account.AccessToken;
			Answer<RES_CHECKIN>((ok, fail) => net.RequestCheckIn(new REQ_CHECKIN { userid = id, accesstoken = token }, ok, fail));
			Answer<RES_LOBBYTUTORIAL>((ok, fail) => net.RequestLobbyTutorial(new REQ_LOBBYTUTORIAL { userid = id, accesstoken = token }, ok, fail));
		}

		static GameObject Find(string path)
		{
			var go = GameObject.Find("LobbyPanel/" + path);
			Assert.True(go != null, path + " is not shown");
			return go;
		}

		static bool Shown(string path) { return GameObject.Find("LobbyPanel/" + path) != null; }

		static string Text(string path) { return Find(path).GetComponent<UILabel>().text; }

		static void Click(string path)
		{
			Find(path).SendMessage("OnClick");
			Player.Step(Frame);
		}

		static void Click(Component item, string child)
		{
			item.transform.Find(child).gameObject.SendMessage("OnClick");
			Player.Step(Frame);
		}

		// typed as the host types it: the message box's input selected, then the text
		static void Type(string text)
		{
			Find("CommonPanel/CommonMessageBox/MBMessageBox/Input").SendMessage("OnSelect", true);
			Input.FeedText(text);
			Player.Step(Frame);
		}

		// the common message box's text: the two-button box, or the OK-only one
		static string Message(string box = "MBMessageBox") { return Text("CommonPanel/CommonMessageBox/" + box + "/Message"); }

		static GachaResultBefor Opening() { return GameObject.Find("LobbyPanel").transform.Find("GachaResultPanel").GetComponent<GachaResultBefor>(); }

		static ThisweekRankItemScript[] ThisWeek()
		{
			return Find("RankingPanelPrefab/ThisweekRankList/ThisweekRankGrid").GetComponentsInChildren<ThisweekRankItemScript>()
				.OrderBy(i => i.GetInfo().friend.weekRank).ToArray();
		}

		static string RowText(Component row, string label) { return row.transform.Find(label).GetComponent<UILabel>().text; }

		[Fact]
		public void TheRankingSortsTheFriendsScoresAndPlacesThePlayer()
		{
			SignIn();
			FlyAGame(40000);
			SignIn();
			var rows = ThisWeek();
			Assert.Equal(new[] { "1st", "2nd", "3rd" }, rows.Select(r => RowText(r, "Label_Rank")));
			Assert.Equal(new[] { "dummy02", Global.Player.UserID, "dummy01" }, rows.Select(r => r.GetInfo().GetUserID()));
			Assert.Equal("Pilot 2", RowText(rows[0], "Label_Name"));
			Assert.Equal("40,000", RowText(rows[1], "Label_Score"));
			Assert.Equal("30,000", RowText(rows[2], "Label_Score"));
			Assert.Equal("RANK_LIST_BG_MY", rows[1].transform.Find("Sprite_Background").GetComponent<UISprite>().spriteName);
			Assert.Equal(2, RankScoreMgr.Instance.GetRankByThisweek(Global.Player.UserID));

			// in a party, the player stands in the party ranking too
			Answer<RES_GROUP_CREATE>((ok, fail) => NetPlayManager.Instance.RequestGroupCreate(new REQ_GROUP_CREATE { userid = Global.Player.UserID, accesstoken = Global.Account.AccessToken, groupname = "Aces", comment = "" }, ok, fail));
			SignIn();
			Click("RankingPanelPrefab/TabGroup/Checkbox_PartyRank");
			var party = Find("RankingPanelPrefab/PartyRankList/PartyRankGrid").GetComponentsInChildren<PartyRankItemScript>();
			Assert.Equal(new[] { "1st Aces" }, party.Select(r => RowText(r, "Label_Rank") + " " + RowText(r, "Label_PartyName")));
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void APartyIsCreatedAndLeft()
		{
			SignIn();
			Click("CommonTopMenuPrefab/ControlGrid/04_Formation");
			Assert.True(Shown("PartyPanelPrefab/PartyInitPanel"));
			Click("PartyPanelPrefab/PartyInitPanel/Button_Create");
			Click("CommonPanel/CommonMessageBox/MBMessageBox/MBOkButton");
			Type("Aces");
			Click("CommonPanel/CommonMessageBox/MBMessageBox/MBOkButton");
			RunUntil(() => Shown("PartyPanelPrefab/PartyMainPanel"));
			Assert.Equal("Aces", Text("PartyPanelPrefab/PartyMainPanel/Label_PartyName"));
			Assert.False(Shown("PartyPanelPrefab/PartyInitPanel"));
			Assert.Equal("The party Aces is formed.", Message());
			Click("CommonPanel/CommonMessageBox/MBMessageBox/OkButton");
			// the captain is asked at once to invite the friends
			var friends = Find("PartyInvitePopupPanel").GetComponentsInChildren<PopupPartyInviteItem>();
			Assert.Equal(new[] { "Pilot 1", "Pilot 2" }, friends.Select(i => RowText(i, "Label_String")));
			Click(friends[0], "Button_Invite");
			Assert.Equal("Invite Pilot 1 to your party?", Message());
			Click("CommonPanel/CommonMessageBox/MBMessageBox/MBOkButton");
			RunUntil(() => Shown("CommonPanel/CommonMessageBox/EmptyMessageBox"));
			Assert.Equal("Pilot 1 was invited to the party.", Message("EmptyMessageBox"));
			Click("PartyInvitePopupPanel/CloseButton");

			// the comment box shows the party's comment, and backspaces delete it before the new comment is typed
			Click("PartyPanelPrefab/PartyMainPanel/Button_Edit");
			Assert.Equal("Let's fly together!", Find("CommonPanel/CommonMessageBox/MBMessageBox/Input").GetComponent<UIInput>().label.text);
			Type(new string('\b', 19) + "Fly with us");
			Click("CommonPanel/CommonMessageBox/MBMessageBox/MBOkButton");
			Assert.True(RunUntil(() => Global.Group.groupData.Comment != "Let's fly together!"));
			Assert.Equal("Fly with us", Global.Group.groupData.Comment);

			Click("PartyPanelPrefab/PartyMainPanel/Button_Disband");
			Click("CommonPanel/CommonMessageBox/MBMessageBox/MBOkButton");
			RunUntil(() => Shown("PartyPanelPrefab/PartyInitPanel"));
			Assert.False(Shown("PartyPanelPrefab/PartyMainPanel"));
			Assert.Null(Global.Group.groupData);
			Assert.Equal("", Global.Player.GroupID);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void AMessageIsAcceptedOnce()
		{
			SignIn();
			int stars = Global.Player.GameTicket.TickCount;
			Click("CommonTopMenuPrefab/ControlGrid/03_Community");
			RunUntil(() => Shown("CommunityPanelPrefab/GiftPanel/GiftGrid/GiftItem(Clone)"));
			var gift = Find("CommunityPanelPrefab/GiftPanel/GiftGrid").GetComponentsInChildren<GiftItem>().Single();
			Assert.Equal("A star for you.", RowText(gift, "Label_String"));
			Assert.Equal("01", Text("CommunityPanelPrefab/GiftCountPanel/Label_Count"));

			Click(gift, "Button_Accept");
			RunUntil(() => Global.Player.GameTicket.TickCount != stars);
			Player.Step(Frame);
			Assert.Equal(stars + 1, Global.Player.GameTicket.TickCount);
			Assert.Equal("You received the items.", Message("EmptyMessageBox"));
			Assert.Empty(Find("CommunityPanelPrefab/GiftPanel/GiftGrid").GetComponentsInChildren<GiftItem>());

			// the server has let it go: the list asked again is empty and nothing more is given
			Click("CommonTopMenuPrefab/ControlGrid/00_Ranking");
			Click("CommonTopMenuPrefab/ControlGrid/03_Community");
			RunUntil(() => Shown("CommunityPanelPrefab/Label_GiftEmpty"));
			Assert.Empty(Global.Player.MsgList);
			Assert.Equal(stars + 1, Global.Player.GameTicket.TickCount);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void ReceiveAllTakesTheGiftsAndClearsThem()
		{
			SignIn();
			int stars = Global.Player.GameTicket.TickCount;
			Click("CommonTopMenuPrefab/ControlGrid/03_Community");
			RunUntil(() => Shown("CommunityPanelPrefab/GiftPanel/GiftGrid/GiftItem(Clone)"));
			Player.Run(0.5f);
			Click("CommunityPanelPrefab/BtnAllGet");
			Assert.Equal("Receive all gifts?", Message());
			Click("CommonPanel/CommonMessageBox/MBMessageBox/MBOkButton");
			RunUntil(() => Global.Player.GameTicket.TickCount != stars);
			Player.Step(Frame);
			Assert.Equal(stars + 1, Global.Player.GameTicket.TickCount);
			Assert.Empty(Global.Player.MsgList);
			Assert.Empty(Find("CommunityPanelPrefab/GiftPanel/GiftGrid").GetComponentsInChildren<GiftItem>());
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void ACheerWakesARestingFriendAndItsRewardIsOpened()
		{
			SignIn();
			int core = Global.Player.Core;
			var resting = ThisWeek().Single(r => r.GetInfo().friend.WakeUpStatus == WAKE_UP_STATUS.SleepLv1);
			Assert.Equal("Pilot 2", RowText(resting, "Label_Name"));
			Assert.Equal("Cheer a friend", RowText(resting, "Label_WakeUpMessage"));
			Click(resting, "Button_WakeUp");
			Assert.Equal("Cheer Pilot 2 with Gold Cube Ticket x1?", Text("WakeUpUserSystem/WakeUpSendMessage/Label_Message"));
			Click("WakeUpUserSystem/WakeUpSendMessage/SendButton");
			RunUntil(() => resting.GetInfo().friend.WakeUpStatus == WAKE_UP_STATUS.WakeUpByMe);
			Player.Step(Frame);
			Assert.Equal("Your cheer was sent.", Message("EmptyMessageBox"));
			Assert.StartsWith("23:59:", RowText(resting, "Label_WakeUpMessage"));
			// the cheerer's own reward is told once, when the hangar is next opened (past the tutorial)
			Global.Player.IsTutorialReward = true;
			Click("CommonTopMenuPrefab/ControlGrid/01_Hanger");
			RunUntil(() => Shown("WakeUpUserSystem/WakeUpSenderReward"));
			Assert.Equal("You got a reward for cheering.", Text("WakeUpUserSystem/WakeUpSenderReward/Label_Message"));
			Click("WakeUpUserSystem/WakeUpSenderReward/CloseButton");

			// the cheer's reward waits in the message box, and opens there
			Click("CommonTopMenuPrefab/ControlGrid/03_Community");
			RunUntil(() => Shown("CommunityPanelPrefab/GiftPanel/GiftGrid/GiftItem(Clone)"));
			var reward = Find("CommunityPanelPrefab/GiftPanel/GiftGrid").GetComponentsInChildren<GiftItem>().Single(g => g.MsgData.MsgType == (int)eMessageType.MESSAGETYPE_WAKEUP_REWARD);
			Click(reward, "Button_Accept");
			Assert.Equal("Open your cheer rewards?", Text("WakeUpUserSystem/WakeUpRewardOpen/Label_Message"));
			Click("WakeUpUserSystem/WakeUpRewardOpen/OpenButton");
			Assert.False(Shown("WakeUpUserSystem/WakeUpRewardOpen"));
			RunUntil(() => Global.Player.Core != core);
			Player.Run(1f);
			Assert.Equal(core + 500, Global.Player.Core);
			Assert.Equal("A silver reward box with a bonus.", Text("WakeUpUserSystem/WakeUpRewardOpenResult/Label_Message"));
			Assert.Equal("WAKEUP_RECEIVE_REWARDS_GOLD", Find("WakeUpUserSystem/WakeUpRewardOpenResult/Sprite_Product1st").GetComponent<UISlicedSprite>().spriteName);
			Assert.Equal("WAKEUP_RECEIVE_REWARDS_GOLDCUBETICKET", Find("WakeUpUserSystem/WakeUpRewardOpenResult/Sprite_Product2nd").GetComponent<UISlicedSprite>().spriteName);
			Assert.DoesNotContain(Global.Player.MsgList, m => m.MsgType == (int)eMessageType.MESSAGETYPE_WAKEUP_REWARD);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void ACheeredFriendIsWelcomedBackAndItsTicketPaysAGoldCubeRun()
		{
			SignIn();
			var resting = ThisWeek().Single(r => r.GetInfo().friend.WakeUpStatus == WAKE_UP_STATUS.SleepLv1);
			Click(resting, "Button_WakeUp");
			Click("WakeUpUserSystem/WakeUpSendMessage/SendButton");
			Assert.True(RunUntil(() => resting.GetInfo().friend.WakeUpStatus == WAKE_UP_STATUS.WakeUpByMe));

			// the cheered friend signs in: welcomed back, with a reward box of its own
			LocalUserID.Get.m_szUserID = resting.GetInfo().GetUserID();
			SignIn();
			LocalUserID.Get.m_szUserID = "";	// the next start signs in a new guest
			Global.Player.IsTutorialReward = true;
			Click("CommonTopMenuPrefab/ControlGrid/01_Hanger");
			Assert.True(RunUntil(() => Shown("WakeUpUserSystem/WakeUpWelcome")));
			Assert.Equal("Welcome back! Your friends cheered for you.", Text("WakeUpUserSystem/WakeUpWelcome/Label_Message"));
			Assert.Equal("You received cheer rewards.", Text("WakeUpUserSystem/WakeUpReceiverReward/Label_Message"));
			Click("CommonTopMenuPrefab/ControlGrid/03_Community");
			Assert.True(RunUntil(() => Shown("CommunityPanelPrefab/GiftPanel/GiftGrid/GiftItem(Clone)")));
			int core = Global.Player.Core;
			Click(Find("CommunityPanelPrefab/GiftPanel/GiftGrid").GetComponentsInChildren<GiftItem>().Single(g => g.MsgData.MsgType == (int)eMessageType.MESSAGETYPE_WAKEUP_REWARD), "Button_Accept");
			Click("WakeUpUserSystem/WakeUpRewardOpen/OpenButton");
			Assert.True(RunUntil(() => Global.Player.Core == core + 500));

			// the box's gold cube ticket pays for the gold cube run that opening it asks for
			Assert.True(RunUntil(() => Shown("GachaResultPanel/GachaResult/OkButton")));
			Assert.Single(Opening().m_GachaResultData.m_GachaResultConvert.CapsuleRewardList);
			Assert.Equal(core + 500, Global.Player.Core);
		}

		[Fact]
		public void APartysInvitationIsListedToTheInvitedFriendAndAccepted()
		{
			LocalUserID.Get.m_szUserID = "dummy02";	// the captain is Pilot 2, a friend of Pilot 1
			SignIn();
			string captain = Global.Player.UserID, token = Global.Account.AccessToken;
			// the captain's party and its invitation to Pilot 1, as the party panel sends them
			Answer<RES_GROUP_CREATE>((ok, fail) => NetPlayManager.Instance.RequestGroupCreate(new REQ_GROUP_CREATE { userid = captain, accesstoken = token, groupname = "Aces", comment = "Fly with us" }, ok, fail));
			Answer<RES_GROUP_INVITE>((ok, fail) => NetPlayManager.Instance.RequestGroupInvite(new REQ_GROUP_INVITE { userid = captain, accesstoken = token, friendid = "dummy01" }, ok, fail));

			// the invited friend signs in: the invitation is listed, and accepting it joins the party
			LocalUserID.Get.m_szUserID = "dummy01";
			SignIn();
			LocalUserID.Get.m_szUserID = "";	// the next start signs in a new guest
			Click("CommonTopMenuPrefab/ControlGrid/03_Community");
			Assert.True(RunUntil(() => Shown("CommunityPanelPrefab/TabPanel/Checkbox_PartyInvite")));
			Click("CommunityPanelPrefab/TabPanel/Checkbox_PartyInvite");
			Assert.True(RunUntil(() => Shown("CommunityPanelPrefab/PartyInvitePanel/PartyInviteGrid/PartyInviteItem(Clone)")));
			Assert.Equal("01", Text("CommunityPanelPrefab/InviteCountPanel/Label_Count"));
			var invitation = Find("CommunityPanelPrefab/PartyInvitePanel/PartyInviteGrid").GetComponentInChildren<PartyInviteItem>();
			Assert.Equal("Pilot 2 invites you to a party.", RowText(invitation, "Label_String"));
			Click(invitation, "Button_Accept");
			Assert.True(RunUntil(() => Global.Group.groupData != null));
			Assert.Equal("Aces", Global.Group.groupData.Name);
			Assert.Equal("Fly with us", Global.Group.groupData.Comment);
			Assert.Equal(captain, Global.Group.groupData.Member01);
			Assert.Equal("dummy01", Global.Group.groupData.Member02);
		}

		[Fact]
		public void AFlightPastAFriendOffersABoastAndTheServerCountsIt()
		{
			SignIn();
			Global.Player.IsNormalModeClear = true;	// easy mode cleared: normal mode, whose result ranks the flight, is open
			Click("CommonTopMenuPrefab/ControlGrid/01_Hanger");
			foreach (var button in new[] { "Button_StartAndHangar", "Checkbox2Normal", "Button_Start" }) { GameObject.Find(button).SendMessage("OnClick"); Player.Step(Frame); }
			Assert.True(RunUntil(() => Application.loadedLevelName == "MainGameScene" && Global.Player.GameInfo.LeftPlayerPlanes.Count == 1));
			Global.Player.GameInfo.Score = 40000;	// as the score items add to it: past Pilot 1's 30,000 of the week
			var player = GameObject.FindWithTag("Player");
			Assert.True(RunUntil(() =>
			{
				if (!BuffInfo.HasBuff(player, BuffInfo.Buff_Type.RiskShield))
					Global.PrefabMgr.Spawn(((GameObject)Resources.Load("Enemy/EnemyMissileFixed")).transform).transform.position = player.transform.position;	// an enemy bullet on the plane
				return player.GetComponent<DamageInfo>().CurrentHP == 0;
			}, 20f));

			Func<string, GameObject> ui = path => GameObject.Find("MainUICamera/" + path);
			Assert.True(RunUntil(() => ui("IngameHighScorePanel/OkButton") != null));
			ui("IngameHighScorePanel/OkButton").SendMessage("OnClick");
			Player.Step(Frame);
			ui("IngameRankChangePanel/rankChangebtnBoast").SendMessage("OnClick");
			Player.Step(Frame);
			Assert.Equal("You passed Pilot 1!", ui("IngameRankChangePanel/Boast/BoastLable").GetComponent<UILabel>().text);
			Assert.Equal("Boast to Pilot 1?", ui("IngameBoastCheckPanel/checkTitleLabel").GetComponent<UILabel>().text);
			ui("IngameBoastCheckPanel/OkButton").SendMessage("OnClick");
			Assert.Equal("You boasted to Pilot 1!", ui("IngameBoastMessagePanel/boastMessageLabel").GetComponent<UILabel>().text);
			Assert.True(RunUntil(() => Global.Player.ProudKing == 1));
			Assert.Empty(Player.Exceptions);
		}

		// ---- the rules the jobs rest on ----

		[Fact]
		public void APartyNameOfBlanksIsRefusedBeforeTheServerIsAsked()
		{
			SignIn();
			Click("CommonTopMenuPrefab/ControlGrid/04_Formation");
			Click("PartyPanelPrefab/PartyInitPanel/Button_Create");
			Click("CommonPanel/CommonMessageBox/MBMessageBox/MBOkButton");
			Find("CommonPanel/CommonMessageBox/MBMessageBox/Input").GetComponent<UIInput>().text = "   ";
			Click("CommonPanel/CommonMessageBox/MBMessageBox/MBOkButton");
			Assert.Equal("Enter a name for the party.", Message("EmptyMessageBox"));
			Player.Run(0.5f);
			Assert.Null(Global.Group.groupData);
			Assert.True(Shown("PartyPanelPrefab/PartyInitPanel"));
		}

		[Fact]
		public void AStarGoesToAFriendOnceUntilItsWaitEnds()
		{
			SignIn();
			var friend = ThisWeek().Single(r => r.GetInfo().GetUserID() == "dummy01");
			Click(friend, "Button_StarSend");
			Assert.Equal("Send a star to Pilot 1?", Message());
			Click("CommonPanel/CommonMessageBox/MBMessageBox/MBOkButton");
			RunUntil(() => friend.GetInfo().score.NextSendSecond > 0);
			Assert.Equal("RANK_BTN_STAR_WAIT", friend.transform.Find("Button_StarSend/Button_Star_BG").GetComponent<UISprite>().spriteName);
			Click(friend, "Button_StarSend");
			Assert.False(Shown("CommonPanel/CommonMessageBox"));
		}

		[Fact]
		public void LastWeeksRankAndItsRewardAreShownOnce()
		{
			SignIn();
			FlyAGame(1000);
			CheckInPastTheTutorials();
			server.WeeksPassed = 1;
			SignIn();
			// last week's ranking, which the notices add on the week's first sign-in (EventNoticeChecker's goEventCommonPopup)
			Assert.False(Global.Player.FirstLoginInWeek);
			var popup = Find("CommonPanel/LastWeekRankPopup(Clone)");
			var rows = popup.GetComponentsInChildren<LastWeekUserItemScript>().Select(i => i.transform).OrderBy(i => RowText(i, "Label_Rank")).ToArray();
			Assert.Equal(new[] { "Pilot 2", "Pilot 1", "" }, rows.Select(r => RowText(r, "Label_Name")));
			Assert.Equal(new[] { "60,000", "30,000", "1,000" }, rows.Select(r => RowText(r, "Label_Score")));
			Click("CommonPanel/LastWeekRankPopup(Clone)/OK_Button");
			Assert.False(Shown("CommonPanel/LastWeekRankPopup(Clone)"));

			// the week's rank reward, asked for when the ranking or the hangar is opened by a pilot past the tutorial
			Click("CommonTopMenuPrefab/ControlGrid/01_Hanger");
			RunUntil(() => Shown("WeekRankRewardPopup/RewardItem"));
			Assert.Equal("500 Gold", Text("WeekRankRewardPopup/RewardItem"));
			Click("WeekRankRewardPopup/RewardButton");
			Assert.False(Shown("WeekRankRewardPopup/RewardItem"));
			Click("CommonTopMenuPrefab/ControlGrid/00_Ranking");
			Player.Run(0.5f);
			Assert.False(Shown("WeekRankRewardPopup/RewardItem"));

			// the next sign-in of the week shows neither, and the reward was given once
			int core = Global.Player.Core;
			SignIn();
			Assert.False(Global.Player.FirstLoginInWeek);
			Assert.False(Global.Player.GradeReward);
			Assert.Equal(core + 500, Global.Player.Core);
			Assert.Empty(Player.Exceptions);
		}
	}
}
