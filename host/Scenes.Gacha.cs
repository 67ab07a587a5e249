// The lobby's gacha, events and missions, under LobbyPanel:
// - the gacha: "GachaButton" opens the cube select ("CubeSelectPanel": a gold and a crystal cube, each
//   run once or ten times by its GachaRun button); a run asks the server through QUseNetworkHelper,
//   whose m_GachaPanel is the cube opening ("GachaResultPanel": progress, then the drawn items in
//   "GachaResult", then again or skip back to the cube select);
// - the events: the attendance panel ("AttendancePanel", tagged "UIAttendancePanel": the seven days'
//   mini cards, the card that opens on a check-in and its button), opened on entering the lobby by
//   "AttendanceChecker" while the day's check-in is open; the plane gift ("PlaneGift", tagged so: the
//   gift planes, gold and the receive button), opened by the top menu or the notices; in the community
//   tab, the toggle that takes or refuses party invitations ("PartyInviteToggle");
// - the missions: "MissionButton" opens the mission panel (a prefab under the common panel), and the
//   day's mission ("TodayMissionPanel") shows for a moment after entering.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		static partial void LobbyGacha(GameObject lobby)
		{
			var opening = Child(lobby, "GachaResultPanel", false);
			var before = opening.AddComponent<GachaResultBefor>();
			var cubes = Child(lobby, "CubeSelectPanel", false);
			var select = cubes.AddComponent<CubeSelect>();
			select.EasyGachaResult = opening;
			LobbyLabel(cubes, "CubeSelect_Title_Label");
			LobbyLabel(cubes, "Cube_Choice_Label");
			foreach (var cube in new[] { "GoldCubePanel", "CrystalCubePanel" })
			{
				var panel = Child(cubes, cube);
				LobbyLabel(panel, "CubeInfoLabel");
				foreach (var count in new[] { 1, 10 })
				{
					var run = LobbyWidget<GachaRun>(panel, count + "RunButton");
					run.gameObject.AddComponent<BoxCollider>();
					run.m_GachaResultBefore = opening;
					run.m_iGachaCount = count;
					run.m_iGachaCapsuleType = cube == "GoldCubePanel" ? 1 : 2;
					LobbyLabel(run.gameObject, "CountLabel");
					LobbyLabel(run.gameObject, "PriceLabel");
				}
			}
			LobbyMessage(Child(cubes, "CloseButton"), cubes, "ExitCubeSelect");

			var open = LobbyWidget<UIButton>(lobby, "GachaButton");
			open.gameObject.AddComponent<BoxCollider>();
			open.gameObject.AddComponent<GachaOpenEventHandler>().EasyGachaResult = cubes;
			LobbyLabel(open.gameObject, "Label");

			// the opening: the gauge of five cubes, the spinning cube, then the result
			before.Cube = cubes;
			before.m_fLoadingTime = 2f;
			before.m_fEffectEndTime = 2f;
			before.m_fTargetTime = 1f;
			before.Guage = Child(opening, "Guage");
			before.Guage.AddComponent<ParticleSystem>().playOnAwake = false;
			before.GuageGrid = LobbyWidget<UIGrid>(opening, "GuageGrid").gameObject;
			before.m_iCubeInitTexArray = new GameObject[5];
			for (int i = 0; i < 5; i++)
			{
				var progress = LobbyWidget<Cube_Progress>(before.GuageGrid, "Cube" + (i + 1));
				progress.m_BackGuage = LobbyWidget<UISprite>(progress.gameObject, "Back").gameObject;
				progress.m_Guage = LobbyWidget<UISprite>(progress.gameObject, "Front").gameObject;
				before.m_iCubeInitTexArray[i] = progress.gameObject;
			}
			before.Total = LobbyLabel(opening, "Total").gameObject;
			before.m_CubeSprite = LobbyWidget<UISprite>(opening, "CubeSprite");
			before.SkipButton = GachaButton(opening, "SkipButton", opening, "GachaResultBeforComplete");
			before.ReStartButton = GachaButton(opening, "RestartButton", opening, "RestartGacha");

			var result = Child(opening, "GachaResult").AddComponent<Gacharesult>();
			before.GachaResult = result.gameObject;
			before.m_GachaResultData = result;
			result.m_atItemAtlas = new[] { Prefabs.GachaAtlas("LOBBY_00"), Prefabs.GachaAtlas("PartsAtlas"), Prefabs.GachaAtlas("ItemAtlas") };
			var items = LobbyWidget<UIPanel>(result.gameObject, "ItemPanel");
			items.clipRange = new Vector4(0f, 0f, 480f, 400f);
			items.gameObject.AddComponent<UIDraggablePanel>();
			result.m_UIPanel = items.gameObject;
			var grid = LobbyWidget<UIGrid>(items.gameObject, "ItemGrid");
			grid.arrangement = UIGrid.Arrangement.Vertical;
			grid.cellHeight = 100f;
			result.m_ChaPanel = grid.gameObject;
			result.m_ItemIcon = (GameObject)Resources.Load("Prefabs/UI/Gacha/GachaItem");
			result.m_AddButton = GachaButton(result.gameObject, "OkButton", result.gameObject, "GachaResultComplete");

			QUseNetworkHelper.Get.m_GachaPanel = opening;
		}

		/// <summary>A button (enabled while its collider is) with its "Label", sending a message to its target.</summary>
		static GameObject GachaButton(GameObject parent, string name, GameObject target, string function)
		{
			var go = Child(parent, name);
			go.AddComponent<BoxCollider>();
			go.AddComponent<UIButton>();
			LobbyLabel(go, "Label");
			LobbyMessage(go, target, function);
			return go;
		}

		static partial void LobbyEvents(GameObject lobby)
		{
			var go = Child(lobby, "AttendancePanel", false);
			go.tag = "UIAttendancePanel";
			var attendance = go.AddComponent<AttendancePanel>();
			attendance.effect = Child(go, "Effect");
			attendance.effect.AddComponent<ParticleSystem>().playOnAwake = false;
			var days = Child(go, "Attendance");
			attendance.AttendanceParent = days.transform;
			LobbyLabel(days, "Label");
			var miniCards = LobbyWidget<UIGrid>(days, "MiniCardGrid");
			for (int day = 1; day <= 7; day++)
			{
				var mini = LobbyWidget<MiniCard>(miniCards.gameObject, "MiniCard" + day);
				LobbyLabel(mini.gameObject, "Label_Day");
				LobbyLabel(mini.gameObject, "Label");
				LobbyWidget<UISprite>(mini.gameObject, "Sprite_MiniCard");
			}
			attendance.challengeParent = Child(go, "Challenge");
			LobbyLabel(attendance.challengeParent, "Description");
			attendance.TouchLabel = LobbyLabel(go, "TouchLabel");

			var button = Child(go, "CardButton");
			button.AddComponent<BoxCollider>();
			button.AddComponent<UIButton>().tweenTarget = LobbyWidget<UISprite>(button, "Background").gameObject;
			attendance.cardButton = button.AddComponent<CardButton>();
			attendance.cardButton.cardPanel = attendance;
			attendance.cardButton.descriptionLabel = LobbyLabel(button, "Label");

			var card = Child(go, "Card").AddComponent<CardAnimation>();
			attendance.cardAnimation = card;
			card.cardButton = attendance.cardButton;
			var face = Child(card.gameObject, "CardPanel").AddComponent<CardPanel>();
			card.cardPanel = face.gameObject;
			face.openBackground = LobbyWidget<UISprite>(face.gameObject, "OpenBackground");
			face.backBackground = LobbyWidget<UISprite>(face.gameObject, "BackBackground");
			face.openIcon = LobbyWidget<UISprite>(face.gameObject, "OpenIcon");
			face.title = LobbyLabel(face.gameObject, "Title");
			face.description = LobbyLabel(face.gameObject, "Description");
			Fill(card, 0);
			var close = Child(go, "CloseButton");
			LobbyMessage(close, null, "OnAttendanceClick");	// the card and the close tell the notices' chain (EventNoticeChecker) before the close hides the panel
			close.AddComponent<CloseEventHandle>().m_HideObject = go;
			LobbyMessage(button, null, "OnAttendanceClick");
			Child(lobby, "AttendanceChecker").AddComponent<AttendanceChecker>().panel = attendance;

			var giftObject = Child(lobby, "PlaneGift");
			giftObject.tag = "PlaneGift";
			var gift = giftObject.AddComponent<PlaneGift>();
			gift._panel_title = LobbyLabel(giftObject, "Title").gameObject;
			gift._item_name = LobbyLabel(giftObject, "ItemName").gameObject;
			gift._info_label = LobbyLabel(giftObject, "Info").gameObject;
			gift._item_have = LobbyLabel(giftObject, "Have").gameObject;
			gift._screen = LobbyWidget<UISlicedSprite>(giftObject, "Screen").gameObject;
			var planes = Child(giftObject, "PlaneGroup");
			var marks = new GameObject[5];
			var names = new[] { "00_Saver", "01_Shooter", "02_Huntress", "03_Skywing", "04_Gold" };
			for (int i = 0; i < names.Length; i++)
			{
				var check = LobbyWidget<UICheckbox>(planes, names[i]);
				check.gameObject.AddComponent<BoxCollider>();
				check.startsChecked = i == 0;
				check.radioButtonRoot = planes.transform;
				check.eventReceiver = giftObject;
				marks[i] = LobbyWidget<UISprite>(check.gameObject, "NewMark").gameObject;
				marks[i].AddComponent<AlphaTween>();
			}
			gift.MarkSaver = marks[0];
			gift.MarkShooter = marks[1];
			gift.MarkHuntress = marks[2];
			gift.MarkSkywing = marks[3];
			gift.MarkGold = marks[4];
			gift._check_skywing = planes.transform.Find(names[3]).gameObject;
			gift._check_gold = planes.transform.Find(names[4]).gameObject;
			var receive = LobbyWidget<PlaneGiftButtonevent>(giftObject, "RecvButton");
			receive.gameObject.AddComponent<BoxCollider>();
			gift._recv = LobbyLabel(receive.gameObject, "Label").gameObject;

			// in the community tab: whether party invitations are taken (its off and on labels)
			var invites = LobbyWidget<CustomEventHandler>(lobby.transform.Find("CommunityPanelPrefab").gameObject, "PartyInviteToggle");
			invites.gameObject.AddComponent<BoxCollider>();
			invites.Labels = new System.Collections.Generic.List<GameObject> { LobbyLabel(invites.gameObject, "Off").gameObject, LobbyLabel(invites.gameObject, "On").gameObject };
		}

		static partial void LobbyMissions(GameObject lobby)
		{
			var open = Child(lobby, "MissionButton");
			open.AddComponent<BoxCollider>();
			var mark = Child(open, "NewLabel", false);
			mark.AddComponent<UISprite>();
			open.AddComponent<MissionSystemOpenEventHandler>().m_NewLabel = mark;

			var today = Child(lobby, "TodayMissionPanel").AddComponent<TodayMissionPanelHandler>();
			today.titleLabel = LobbyLabel(today.gameObject, "Title");
			today.missionLabel = LobbyLabel(today.gameObject, "Mission");
		}
	}
}
