// The tutorials. The game tutorial (TutorialGameScene) is the main game's stage with the tutorial's parts:
// TutorialMain and its tooltip (its missions ask through the HUD's message box), the tutorial spawner of
// the tutorial appear tables, the tutorial boss spawner, the player's start point and the coins of the first
// mission ("GameCoinGroup"). In the lobby: the lobby tutorial ("LobbyTutorialPanel", shut until the
// notices ("EventNoticeChecker", showing the sign-in's notices in "EventNoticePopup" first) open it for a
// pilot back from the game tutorial) and the plane tutorial
// in the top menu's "TutorialPopup" (opened once the server has the lobby tutorial), whose buttons call
// the running mission (PlaneTutorial_EventHandler).
using System.Linq;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		static void BuildTutorialGame()
		{
			// the stage's parts are built for the plane of the game info; the tutorial flies its own plane
			// (GameInfoFactory, as GameController makes it again on waking)
			Global.Player.GameInfo = GameInfoFactory.Create();
			BuildMainGame();
			var ui = roots.First(r => r.name == "MainUICamera");
			var player = roots.First(r => r.name == "PlayerShip");
			// the tutorial plane's add shot and its wingmen's shot, which the scene holds (the scripts read them
			// from the flight's planes in MainGameScene only)
			var ship = Global.Player.GameInfo.CurrentMainShip;
			player.GetComponent<SubWeaponEquip>().addShotData = GaldeVioDataMgr.Get.FindWeaponAddShotData(ship.Id, ship.aeBullet.WeaponData.PartsLevel);
			foreach (var wingman in Prefabs.GamePrefabs("Player/WeaponChildLeft", "Player/WeaponChildRight"))
				wingman.GetComponent<WeaponChild>().m_SubData = GaldeVioDataMgr.Get.FindUpgradeSubData(20011);

			var tooltip = Child<TutorialShowTooltipScript>(ui, "TutorialTooltip");
			Root("TutorialMain").AddComponent<TutorialMain>().m_TooltipScript = tooltip;
			Root("SpawnTutorialEnemyMgr").AddComponent<SpawnTutorialEnemyMgr>();
			var boss = Root("BossTutorialSpawner").AddComponent<BossTutorialSpawner>();
			boss.transform.position = new Vector3(0f, 0f, 900f);
			boss.m_TutorialBossShip = Prefabs.GamePrefabs("Boss/" + BOSS_TYPE.IronCrab)[0];
			boss.m_TutorialBossID = 201;	// the Iron Crab's abilities (eBossAbility): its HP and skills
			Root("PlayerSpawnPos").transform.position = player.transform.position;

			var coins = Root("GameCoinGroup");
			coins.AddComponent<TutorialGameCoinScript>();
			for (int i = 0; i < 5; i++)
			{
				var coin = Child(coins, "Coin" + i).AddComponent<ItemBehavior>();
				coin.m_SpawnIndex = 1;
				coin.transform.position = new Vector3(-240f + 120f * i, 0f, 450f);
			}
		}

		static partial void LobbyTutorial(GameObject lobby);

		static partial void LobbyTutorial(GameObject lobby)
		{
			var panel = Child(lobby, "LobbyTutorialPanel", false);
			var tutorial = panel.AddComponent<LobbyTutorialMain>();
			tutorial.tutorialTip = Child<TutorialShowTooltipScript>(panel, "TutorialTip");
			tutorial.m_StartLevelButton = Child<PlaneTutorial_EventHandler>(panel, "StartLevelButton").gameObject;
			tutorial.m_ReturnHangarButton = Child<PlaneTutorial_EventHandler>(panel, "ReturnHangarButton").gameObject;
			Fill(tutorial, 0);
			if (lobby.transform.Find("UILoadingView") == null) LoadingView(lobby);	// the offer of the game tutorial loads it through the loading view
			var notices = Child(lobby, "EventNoticeChecker").AddComponent<EventNoticeChecker>();
			notices.goTutorialPanel = panel;
			notices.goEventCommonPopup = (GameObject)Resources.Load("Prefabs/UI/Rank/LastWeekRankChecker");	// added under CommonPanel on the week's first sign-in
			var notice = Child(lobby.transform.Find("CommonPanel").gameObject, "EventNoticePopup", false);	// the dated notices of the sign-in, one after another
			notice.AddComponent<EventNoticePopup>();
			LobbyLabel(notice, "LabelTitle");
			LobbyLabel(notice, "LabelMessage");
			Child(notice, "CloseButton").AddComponent<EventNoticePopupCloser>().goEventDataChecker = notices.gameObject;
			notices.goEventNoticePopup = notice;
			Fill(notices, 0);
			foreach (var message in lobby.transform.Find("AttendancePanel").GetComponentsInChildren<UIButtonMessage>(true))
				if (message.functionName == "OnAttendanceClick") message.target = notices.gameObject;

			var popup = lobby.transform.Find("CommonTopMenuPrefab/TutorialPopup").gameObject;
			var plane = popup.AddComponent<PlaneTutorialMain>();
			plane.m_TooltipScript = Child<TutorialShowTooltipScript>(popup, "TutorialTip");
			foreach (var name in new[] { "InviteButton", "BtnAllGet", "PlaneButton", "UpgradeButton", "UpgradeMaxButton" })
				Child<PlaneTutorial_EventHandler>(popup, name);
			plane.m_ButtonInvite = lobby.transform.Find("CommonTopMenuPrefab/ControlGrid/01_Hanger").GetComponent<UICheckbox>();
			var hangar = lobby.transform.Find("HangarPanelPrefab/HangarUIManager");
			plane.m_HangarScene = hangar.gameObject;
			plane.m_ButtonUpgrade = hangar.Find("PlaneTabs/Button_Main").GetComponent<UICheckbox>();
			Fill(plane, 0);
		}
	}
}
