// The lobby's ranking, party and community parts. The ranking tab ("RankingPanelPrefab", tagged
// "RankPanel") shows this week's ranking of the friends' scores, the party ranking and the player's and
// party's records, each a tab of its own; the party tab ("PartyPanelPrefab") creates, shows, invites to
// and leaves the player's party; the community tab ("CommunityPanelPrefab") lists the messages (gifts),
// the friends to invite and the party invitations. Their popups sit under LobbyPanel, outside the tab
// panels (a tab is shown with all its children): the party's invite list and event notice, the week's
// rank reward, the GM message and the wake-up popups that QUseNetworkHelper hands on.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		static partial void LobbyRanking(GameObject lobby)
		{
			var go = lobby.transform.Find("RankingPanelPrefab").gameObject;
			go.tag = "RankPanel";
			var rank = go.AddComponent<RankPanel>();
			var tabs = Child(go, "TabGroup");
			foreach (var name in new[] { "Checkbox_ThisweekRank", "Checkbox_PartyRank", "Checkbox_PlayerRecord", "Checkbox_PartyRecord" })
				RankCheckbox(tabs, name, go, name == "Checkbox_ThisweekRank");
			rank.m_tabThisweekRank = RankTab(go, "ThisweekRank", "Prefabs/UI/Rank/ThisweekRankItem");
			rank.m_tabPartyRank = RankTab(go, "PartyRank", "Prefabs/UI/Rank/PartyRankItem");
			rank.m_tabPlayerRecord = RecordTab(go, "PlayerRecord");
			rank.m_tabPartyRecord = RecordTab(go, "PartyRecord");
			var friendship = Child(go, "FriendShipScore").AddComponent<FriendShipScoreScript>();
			friendship.m_PartyFriendShipScore = LobbyWidget<UISlider>(friendship.gameObject, "Slider");
			friendship.m_PartyFriendShipScoreLabel = LobbyLabel(friendship.gameObject, "Label");
			friendship.m_ExceedLimitText = Child(friendship.gameObject, "ExceedLimitText");
			rank.m_friendShipControl = friendship;
			Child(go, "ResetDatePanel").AddComponent<ResetDatePanelScript>().m_labelDesc = LobbyLabel(go, "Label_ResetDate");

			WeekRankReward(lobby);
			WakeUpPopups(lobby);
		}

		static UICheckbox RankCheckbox(GameObject group, string name, GameObject receiver, bool startsChecked)
		{
			var check = LobbyCheckbox(group, name, receiver, group.transform);
			check.startsChecked = startsChecked;
			return check;
		}

		/// <summary>A scrolled list: a clipped, draggable panel (four rows seen) holding a grid of rows.</summary>
		static GameObject RankList(GameObject parent, string name, out GameObject grid)
		{
			var list = Child(parent, name + "List");
			list.AddComponent<UIPanel>().clipRange = new Vector4(0f, 0f, 640f, 400f);
			list.AddComponent<UIDraggablePanel>();
			var g = LobbyWidget<UIGrid>(list, name + "Grid");
			g.arrangement = UIGrid.Arrangement.Vertical;
			g.cellHeight = 100f;
			grid = g.gameObject;
			return list;
		}

		static RankTabInfo RankTab(GameObject rank, string name, string item)
		{
			GameObject grid;
			var list = RankList(rank, name, out grid);
			return new RankTabInfo { m_objPanel = list, m_objGrid = grid, m_objItem = (GameObject)Resources.Load(item) };
		}

		static RecordTabInfo RecordTab(GameObject rank, string name)
		{
			GameObject grid;
			var list = RankList(rank, name, out grid);
			return new RecordTabInfo { m_objPanel = list, m_objGrid = grid, m_objItem = (GameObject)Resources.Load("Prefabs/UI/Rank/RecordItem") };
		}

		/// <summary>The week's rank reward ("WeekRankRewardPopup", tagged so): its texts and the button that takes the reward.</summary>
		static void WeekRankReward(GameObject lobby)
		{
			var go = Child(lobby, "WeekRankRewardPopup");
			go.tag = "WeekRankRewardPopup";
			var popup = go.AddComponent<WeekRankRewardPopup>();
			popup.DlgRoot = go;
			foreach (var name in new[] { "Title", "RewardItemInfo", "RewardItem", "RewardItemFail" }) LobbyLabel(go, name);
			LobbyWidget<UISprite>(go, "ItemIco");
			LobbyWidget<WeekRankRewardEventHandler>(go, "RewardButton").DlgRoot = go;
		}

		/// <summary>The wake-up popups (each shut until shown) under their manager, which QUseNetworkHelper hands on.</summary>
		static void WakeUpPopups(GameObject lobby)
		{
			var go = Child(lobby, "WakeUpUserSystem");
			var mgr = go.AddComponent<WakeUpUserSystemMgr>();
			mgr.rewardObject = WakeUpPopup<WakeUpSenderReward>(go, "WakeUpSenderReward", "CloseButton", "Sprite_Product").gameObject;
			mgr.receiveObject = WakeUpPopup<WakeUpReceiverReward>(go, "WakeUpReceiverReward", "CloseButton", "Sprite_Product").gameObject;
			mgr.messageObject = WakeUpPopup<WakeUpSendMessage>(go, "WakeUpSendMessage", "CloseButton").gameObject;
			LobbyMessage(Child(mgr.messageObject, "SendButton"), mgr.messageObject, "OnSend");
			mgr.welcomeObject = WakeUpPopup<WakeUpWelcome>(go, "WakeUpWelcome", "CloseButton").gameObject;
			mgr.rewardOpenObject = WakeUpPopup<WakeUpRewardOpen>(go, "WakeUpRewardOpen", "OpenButton", "Sprite_Product").gameObject;
			var result = WakeUpPopup<WakeUpRewardOpenResult>(go, "WakeUpRewardOpenResult", "OpenButton", "Sprite_Product1st", "Sprite_Product2nd", "Sprite_Product3rd", "Sprite_ProductBg");
			LobbyWidget<UISprite>(result.gameObject, "Sprite_Box");
			result.loadingParticles = (GameObject)Resources.Load("Prefabs/UI/WakeUp/RewardParticles");
			result.audioClip = LobbyClip("Sound/UI/WakeUpReward");
			result.pSheakTime = 0.5f;
			result.pScaleTime = 1f;
			result.pSecondWait = 0.3f;
			mgr.rewardOpenResultObject = result.gameObject;
			QUseNetworkHelper.Get.m_WakeUpUserSystemMgr = go;
		}

		/// <summary>A popup with its message label, its sliced sprites and a button that sends it OnClose.</summary>
		static T WakeUpPopup<T>(GameObject parent, string name, string close, params string[] sprites) where T : Component
		{
			var go = Child(parent, name);
			var popup = go.AddComponent<T>();
			LobbyLabel(go, "Label_Message");
			foreach (var sprite in sprites) LobbyWidget<UISlicedSprite>(go, sprite);
			LobbyMessage(LobbyWidget<UIButton>(go, close).gameObject, go, "OnClose");
			return popup;
		}

		static partial void LobbyParty(GameObject lobby)
		{
			var go = lobby.transform.Find("PartyPanelPrefab").gameObject;
			go.AddComponent<PartyPanel>();
			var init = Child(go, "PartyInitPanel");
			PartyButton(init, "Button_Create", PartyEventState.OnPartyCreate);
			var main = Child(go, "PartyMainPanel");
			PartyButton(main, "Button_Disband", PartyEventState.OnCancleParty);
			PartyButton(main, "Button_Quit", PartyEventState.OnOutParty);
			PartyButton(main, "Button_Edit", PartyEventState.OnEditPartyMessage);
			var sub = Child(main, "SubPanel");
			var red = Child(sub, "SubPanelRed");
			Child(red, "SubRedPanel_BattleImg");
			var blue = Child(sub, "SubPanelBlue");
			Child(blue, "SubPanelBlueInfoString");
			Child(blue, "ImgFindOtherParty");
			var info = Child(sub, "InfoPanel");
			LobbyWidget<UISprite>(Child(info, "RewordPanel"), "Sprite_Reword_ICO");
			var point = Child(sub, "PointPanel");
			PartyButton(sub, "Button_FindBattle", PartyEventState.OnPartyGameStart);
			PartyButton(sub, "Button_Invite", PartyEventState.OnOpenIvitePopup);
			foreach (var gauge in new[] { "Gauge_Mine", "Gauge_MyParty" }) LobbyWidget<CustomGauge>(point, gauge);
			for (int i = 1; i <= Global.MAX_GROUP_MEMBER; i++)
			{
				var slot = Child(main, "PartyMemberPlane0" + i);
				slot.AddComponent<PartyMemberSlot>();
				foreach (var name in new[] { "EmptySlot", "ImgAce", "ImgLeader", "NameBG" }) Child(slot, name);
				Prefabs.RankLabel(slot, "Label_Name");
				LobbyWidget<UISprite>(slot, "Plane");
			}
			// the labels, found by name: those of the creation under the first panel, the party's under the main one
			for (var type = PartyPanel.PartyLabelType.InfoMessage; type < PartyPanel.PartyLabelType.MaxPartyLabel; type++)
			{
				bool creation = type >= PartyPanel.PartyLabelType.PartyInfoCreateInfo && type <= PartyPanel.PartyLabelType.PartyInfo_4_1;
				var parent = creation ? init : type.ToString().StartsWith("RedPanel") ? red : type.ToString().StartsWith("PointPanel") ? point : type.ToString().StartsWith("InfoPanel") || type == PartyPanel.PartyLabelType.RewardGold ? info : main;
				LobbyLabel(parent, "Label_" + type);
			}

			var notice = Child(lobby, "PartyEventPopupPanel", false);
			notice.AddComponent<PartyEventPopup>();
			foreach (var name in new[] { "Label_PartyEventInfo", "Label_PartyEventTitle", "Label_Ghost", "Label_PartyOnly", "Label_Accept" }) LobbyLabel(notice, name);
			LobbyWidget<CloseEventHandle>(notice, "CloseButton").m_HideObject = notice;

			var invite = Child(lobby, "PartyInvitePopupPanel", false);
			invite.AddComponent<PartyInvitePopup>().m_ItemPrefab = (GameObject)Resources.Load("Prefabs/UI/Party/PartyInviteItem");
			LobbyLabel(invite, "Label_PartyInfo_InviteMsg");
			CommunityList<InviteScrollMng>(invite, "PupupInvitePanel", "PupupInviteGrid");
			LobbyWidget<CloseEventHandle>(invite, "CloseButton").m_HideObject = invite;

			LobbyCommunity(lobby);
		}

		static PartyEventHandler PartyButton(GameObject parent, string name, PartyEventState state)
		{
			var button = LobbyWidget<PartyEventHandler>(parent, name);
			button.m_State = state;
			button.gameObject.AddComponent<BoxCollider>();
			return button;
		}

		/// <summary>A list of the community: a clipped, draggable panel holding the grid of rows, with its scroll manager.</summary>
		static T CommunityList<T>(GameObject parent, string panelName, string name) where T : ScrollViewMng
		{
			var panel = Child(parent, panelName);
			panel.AddComponent<UIPanel>().clipRange = new Vector4(0f, 0f, 640f, 400f);
			var drag = panel.AddComponent<UIDraggablePanel>();
			var grid = LobbyWidget<UIGrid>(panel, name);
			grid.arrangement = UIGrid.Arrangement.Vertical;
			grid.cellHeight = 100f;
			var list = grid.gameObject.AddComponent<T>();
			list.m_RootPrefabObject = grid.gameObject;
			list.m_UIDraggablePanel = drag;
			return list;
		}

		/// <summary>The community tab: its three lists (gifts, friends to invite, party invitations) and their tabs,
		/// the counts, the take-all button and the GM message.</summary>
		static void LobbyCommunity(GameObject lobby)
		{
			var go = lobby.transform.Find("CommunityPanelPrefab").gameObject;
			go.AddComponent<ComunityPanel>();
			var strings = Child(go, "StringPanel");
			LobbyLabel(strings, "Label_Info");
			LobbyLabel(strings, "Label_InviteNum");
			foreach (var name in new[] { "Label_InviteEmpty", "Label_GiftEmpty", "Label_PartyInviteEmpty" }) LobbyLabel(go, name);
			var tabs = Child(go, "TabPanel");
			foreach (var type in new[] { ComunityPanel.CommunityItemType.Gift, ComunityPanel.CommunityItemType.Invite, ComunityPanel.CommunityItemType.PartyInvite })
			{
				var check = RankCheckbox(tabs, "Checkbox_" + type, go, false);
				check.gameObject.AddComponent<CommunityCheckEvent>().checkBoxType = type;
			}
			CommunityList<ScrollViewMng>(go, "GiftPanel", "GiftGrid").gameObject.AddComponent<GiftGrid>().GiftItemObj = (GameObject)Resources.Load("Prefabs/UI/Community/GiftItem");
			CommunityList<ScrollViewMng>(go, "InvitePanel", "InviteGrid").gameObject.AddComponent<InviteGrid>().InviteItemObj = (GameObject)Resources.Load("Prefabs/UI/Community/InviteItem");
			CommunityList<ScrollViewMng>(go, "PartyInvitePanel", "PartyInviteGrid").gameObject.AddComponent<PartyInviteGrid>().partyInviteItemPrefab = (GameObject)Resources.Load("Prefabs/UI/Community/PartyInviteItem");
			var all = LobbyWidget<CommunityEventHandler>(go, "BtnAllGet");
			all.state = CommunityEventState.OnAllGiftGet;
			LobbyLabel(all.gameObject, "Label_AllGet");
			var gifts = Child(go, "GiftCountPanel");
			gifts.AddComponent<GiftCount>();
			var invites = Child(go, "InviteCountPanel");
			invites.AddComponent<PartyInviteCount>();
			foreach (var count in new[] { gifts, invites })
			{
				Child(count, "BackGround");
				LobbyLabel(count, "Label_Count");
			}

			// the message box's text, in which a friend to invite is named, cut to its width
			lobby.transform.Find("CommonPanel/CommonMessageBox/MBMessageBox/Message").GetComponent<UILabel>().font = Prefabs.RankFont();

			var gm = Child(lobby, "GMMessagePanel", false);
			gm.AddComponent<GMMessagePanel>();
			foreach (var name in new[] { "Label_Title", "Label_Accept", "Label_Delete", "Label_Info" }) LobbyLabel(gm, name);
			LobbyWidget<CommunityEventHandler>(gm, "Button_Accept").state = CommunityEventState.OnAcceptGMMsg;
			LobbyWidget<CommunityEventHandler>(gm, "Button_Delete").state = CommunityEventState.OnDeleteGMMsg;
		}
	}
}
