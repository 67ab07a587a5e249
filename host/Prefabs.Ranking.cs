// The prefabs the ranking, party and community parts add to their lists and popups: a row of this
// week's ranking (with its star and wake-up buttons), of the party ranking, of the records and of last
// week's ranking, last week's ranking popup, the rank-up reward popup, a gift (message) row, a
// friend-to-invite row, a party-invitation row, a row of the party's invite list and the wake-up
// reward's particles; with the atlas of the plane and rank icons and the font names are cut in.
using UnityEngine;
using UnityEngine.Internal;

namespace Host
{
	public static partial class Prefabs
	{
		static partial void RegisterRanking()
		{
			Player.RegisterPrefab("Atlas/RankAtlas", () =>
			{
				var go = new GameObject("RankAtlas");
				go.AddComponent<UIAtlas>().spriteMaterial = new Material { mainTexture = new Texture2D(512, 512) };
				return go;
			});

			Player.RegisterPrefab("Font/RankFont", () =>
			{
				var go = new GameObject("RankFont");
				go.AddComponent<UIFont>().size = 16;
				return go;
			});

			Player.RegisterPrefab("Prefabs/UI/Rank/ThisweekRankItem", () =>
			{
				var go = new GameObject("ThisweekRankItem");
				var item = go.AddComponent<ThisweekRankItemScript>();
				item.White_StarNum = "RANK_LIST_BG";
				item.Gold_StarNum = "RANK_LIST_BG_MY";
				item.IsFriend = "RANK_BTN_STAR_OFF";
				item.StarSend = "RANK_BTN_STAR";
				item.RequestStar = "RANK_BTN_STAR_WAIT";
				item.MySending = "RANK_BTN_STAR_MY";
				item.Inactivate = "RANK_BTN_STAR_MY_OFF";
				foreach (var name in new[] { "Label_Name", "Label_Rank", "Label_Score", "Label_WaitingTime", "Label_WakeUpMessage", "Label_TicketCount" })
					LobbyWidget<UILabel>(go, name);
				RankSprite(go, "Sprite_PlaneImg");
				foreach (var name in new[] { "Sprite_Background", "Sprite_Rank_S", "Sprite_Ban", "Sprite_BanBg", "Sprite_WakeUpTimeBg", "Sprite_WakeUpWaiting", "Sprite_WakeUp" })
					LobbyWidget<UISprite>(go, name);
				LobbyWidget<UITexture>(go, "Texture_KakaoImg");
				var star = LobbyWidget<ButtonClickEventHelper>(go, "Button_StarSend").gameObject;
				star.AddComponent<BoxCollider>();
				LobbyWidget<UISprite>(star, "Button_Star_BG");
				var wake = LobbyWidget<BoxCollider>(go, "Button_WakeUp").gameObject;
				var message = wake.AddComponent<UIButtonMessage>();
				message.target = go;
				message.functionName = "OnTouchedBtnWakeUp";
				return go;
			});

			Player.RegisterPrefab("Prefabs/UI/Rank/PartyRankItem", () =>
			{
				var go = new GameObject("PartyRankItem");
				go.AddComponent<PartyRankItemScript>();
				foreach (var name in new[] { "Label_Name", "Label_PartyName", "Label_Rank", "Label_Score", "Label_PartyVictoryInfo" })
					LobbyWidget<UILabel>(go, name);
				LobbyWidget<UITexture>(go, "Texture_KakaoImg");
				return go;
			});

			Player.RegisterPrefab("Prefabs/UI/Rank/RecordItem", () =>
			{
				var go = new GameObject("RecordItem");
				go.AddComponent<PlayerRecordItemScript>();
				foreach (var name in new[] { "Label_Name", "Label_Value", "Label_Rank" }) LobbyWidget<UILabel>(go, name);
				RankSprite(go, "Sprite_PlaneImg");
				RankSprite(go, "Sprite_RankImg");
				return go;
			});

			Player.RegisterPrefab("Prefabs/UI/Rank/LastWeekUserItem", () =>
			{
				var go = new GameObject("LastWeekUserItem");
				var item = go.AddComponent<LastWeekUserItemScript>();
				item.m_szColorNormal = "RANK_LIST_BG";
				item.m_szColorPlayer = "RANK_LIST_BG_MY";
				foreach (var name in new[] { "Label_Name", "Label_Rank", "Label_Score" }) LobbyWidget<UILabel>(go, name);
				RankSprite(go, "Sprite_PlaneImg");
				foreach (var name in new[] { "Sprite_Background", "Sprite_Rank_S" }) LobbyWidget<UISprite>(go, name);
				LobbyWidget<UITexture>(go, "Texture_KakaoImg");
				return go;
			});

			// last week's ranking, shown once a week by the notices (through the LastWeekRankChecker below)
			Player.RegisterPrefab("Prefabs/UI/Rank/LastWeekRankPopup", () =>
			{
				var go = new GameObject("LastWeekRankPopup");
				var popup = go.AddComponent<LastWeekRankScript>();
				LobbyWidget<UILabel>(go, "Title_Label");
				LobbyWidget<UILabel>(go, "Label");
				var list = LobbyWidget<UIPanel>(go, "LastWeekRankList");
				list.clipRange = new Vector4(0f, 0f, 640f, 400f);
				list.gameObject.AddComponent<UIDraggablePanel>();
				var grid = LobbyWidget<UIGrid>(list.gameObject, "LastWeekRankGrid");
				grid.arrangement = UIGrid.Arrangement.Vertical;
				grid.cellHeight = 100f;
				popup.m_objLastWeekRankList = list.gameObject;
				popup.m_objLastWeekRankObjectGrid = grid.gameObject;
				popup.m_objLastWeekRankItem = (GameObject)Resources.Load("Prefabs/UI/Rank/LastWeekUserItem");
				LobbyWidget<ButtonClickEventHelper>(go, "OK_Button");
				return go;
			});

			// the notices add this under CommonPanel on the week's first sign-in (EventNoticeChecker's goEventCommonPopup): it adds last week's ranking there
			Player.RegisterPrefab("Prefabs/UI/Rank/LastWeekRankChecker", () =>
			{
				var go = new GameObject("LastWeekRankChecker");
				go.AddComponent<LastWeekRankChecker>().m_objLastWeekRankTabPrefab = (GameObject)Resources.Load("Prefabs/UI/Rank/LastWeekRankPopup");
				return go;
			});

			// a rank reached (TopMenuEvent adds one for each rank a new high score passes): its texts, icons and confirm button
			Player.RegisterPrefab("Prefabs/UI/RankReward/LevelupRankRewardPopupPrefab", () =>
			{
				var go = new GameObject("LevelupRankRewardPopupPrefab");
				go.AddComponent<LevelupRankRewardPopup>();
				var contents = new GameObject("Contents");
				contents.transform.parent = go.transform;
				foreach (var name in new[] { "Title", "RewardTitle", "RewardItemCondition", "RewardItemInfo", "RewardItem" }) LobbyWidget<UILabel>(contents, name);
				RankSprite(contents, "RankIco");
				RankSprite(contents, "RewardIco");
				LobbyWidget<LevelupRankRewardPopupEventHandler>(contents, "OkButton");
				return go;
			});

			// a message of the community's gift list, with the button that takes it
			Player.RegisterPrefab("Prefabs/UI/Community/GiftItem", () =>
			{
				var go = new GameObject("GiftItem");
				go.AddComponent<GiftItem>();
				LobbyWidget<UILabel>(go, "Label_String");
				LobbyWidget<CommunityEventHandler>(go, "Button_Accept").state = CommunityEventState.OnGift;
				return go;
			});

			// a friend to invite to the game, with the invite button
			Player.RegisterPrefab("Prefabs/UI/Community/InviteItem", () =>
			{
				var go = new GameObject("InviteItem");
				go.AddComponent<InviteItem>();
				RankLabel(go, "Label_String");
				var button = LobbyWidget<UIButton>(go, "Button_Invite");
				button.gameObject.AddComponent<CommunityEventHandler>().state = CommunityEventState.OnInvite;
				return go;
			});

			// a party invitation, with its accept and refuse buttons
			Player.RegisterPrefab("Prefabs/UI/Community/PartyInviteItem", () =>
			{
				var go = new GameObject("PartyInviteItem");
				go.AddComponent<PartyInviteItem>();
				foreach (var name in new[] { "Label_String", "Label_Accept", "Label_Cancle" }) RankLabel(go, name);
				LobbyWidget<UITexture>(go, "Texture_Profile");
				LobbyWidget<CommunityEventHandler>(go, "Button_Accept").state = CommunityEventState.OnPartyInviteAccept;
				LobbyWidget<CommunityEventHandler>(go, "Button_Cancle").state = CommunityEventState.OnPartyInviteCancle;
				return go;
			});

			// a friend of the party's invite list, with the button that invites them to the party
			Player.RegisterPrefab("Prefabs/UI/Party/PartyInviteItem", () =>
			{
				var go = new GameObject("PartyInviteItem");
				go.AddComponent<PopupPartyInviteItem>();
				foreach (var name in new[] { "Label_String", "Label_Invite", "Label_PartyName" }) RankLabel(go, name);
				LobbyWidget<UITexture>(go, "Texture_Profile");
				var button = LobbyWidget<UIButton>(go, "Button_Invite");
				button.gameObject.AddComponent<PartyEventHandler>().m_State = PartyEventState.OnInvitePartyMember;
				LobbyWidget<UISprite>(button.gameObject, "Background");
				return go;
			});

			Player.RegisterPrefab("Prefabs/UI/WakeUp/RewardParticles", () =>
			{
				var go = new GameObject("RewardParticles");
				go.AddComponent<ParticleSystem>();
				return go;
			});
		}

		/// <summary>A label in the ranking's font (names are cut to a width in it).</summary>
		public static UILabel RankLabel(GameObject parent, string name)
		{
			var label = LobbyWidget<UILabel>(parent, name);
			label.font = RankFont();
			return label;
		}

		public static UIFont RankFont()
		{
			return ((GameObject)Resources.Load("Font/RankFont")).GetComponent<UIFont>();
		}

		/// <summary>A sprite of the ranking's atlas (a plane's or a rank's icon, sized from its atlas).</summary>
		static UISprite RankSprite(GameObject parent, string name)
		{
			var sprite = LobbyWidget<UISprite>(parent, name);
			sprite.atlas = ((GameObject)Resources.Load("Atlas/RankAtlas")).GetComponent<UIAtlas>();
			return sprite;
		}
	}
}
