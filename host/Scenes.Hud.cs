// The game's HUD and its panels under "MainUICamera", where the scripts look them up by name
// (Global.Util.GetChild_AtMainGame): the stage info (HUDStageInfoHandler on "StageInfoPanel"), the score,
// combo, flight distance, HP and continue markers, the pause button and dialog, the slow-time item button,
// the stage-start and perfect-clear pop-ups, the hit flash (ScreenEffect); the continue dialog
// ("ContinuePanel": its own panel, the plane grid to continue with and the count-down), the game-over
// dialog, the result panel ("IngameResultPanel": score, buttons back to the lobby, the parts panel, the item
// grid), the high-score and rank-change pop-ups (with the boast to the passed friend), the message box and
// the loading view ("UILoadingView"); the hell-mode pop-ups of the all-clear panel. And the item and drop
// prefabs that the preloader holds (host/Prefabs.Hud.cs).
using System.Linq;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		static partial void GameHud(GameObject ui)
		{
			// The lookup depends on BuildMainGame creating "StageInfoPanel" before it calls
			// GameHud.
			var stage = Add<HUDStageInfoHandler>(ui.transform.Find("StageInfoPanel").gameObject);
			stage.draggablePanel.gameObject.AddComponent<UIPanel>();
			HudText<UIScoreView>(ui, "ScoreText");
			HudText<FlightDistance>(ui, "FlightDistance");
			var combo = Child(ui, "ComboPanel");
			combo.AddComponent<UIPanel>();
			Child(combo, "ComboNumber").AddComponent<tk2dTextMesh>();
			combo.AddComponent<ComboUI>();
			var hp = Child(ui, "HPBar");
			// Six life sprites, "Life1".."Life6".
			for (int i = 1; i <= 6; i++) Child(hp, "Life" + i).AddComponent<UISprite>();
			hp.AddComponent<HPBar>();
			var markers = Child(ui, "ContinueMarker");
			// Two markers, "ICO_PLANE1" and "ICO_PLANE2", both showing the "INGAME_PLANE" sprite.
			for (int i = 1; i <= 2; i++) Child(markers, "ICO_PLANE" + i).AddComponent<UISprite>().spriteName = "INGAME_PLANE";
			markers.AddComponent<ContinueMarkerHandler>();
			Child(ui, "HudFps").AddComponent<GUIText>().gameObject.AddComponent<HudFps>();
			Child(ui, "HudLabelFps").AddComponent<UILabel>().gameObject.AddComponent<HudLabelFps>();
			var flash = Child(ui, "ScreenEffect").AddComponent<MeshRenderer>();
			flash.material = new Material(Shader.Find("Particles/Additive"));
			flash.gameObject.AddComponent<ScreenEffect>();

			Child(ui, "PauseButton").AddComponent<PauseEventHandler>()._pauseDialog = Child<PauseDialog>(ui, "PauseDialog", false);
			var items = Child<ItemEventHandler>(ui, "ItemPanel");
			Child(items.slowTimeEffect, "SlowTimeCount").AddComponent<UISlicedSprite>();
			Child(items.slowTimeEffect, "SlowRemainTime").AddComponent<UIFilledSprite>();
			var useSlow = items.buttonObject.AddComponent<UIButtonMessage>();	// the slow time's button uses the item
			useSlow.target = items.gameObject;
			useSlow.functionName = "UseSlowItem";
			// the bought items' buttons, laid out in a column: the bomb, the slow time, the boss stunner
			items.gameObject.AddComponent<ItemPositionHandler>().AvailableActiveItems = new[] { Child(items.gameObject, "BombButton"), items.buttonObject, Child(items.gameObject, "BossStunnerButton") };

			Child<ShowStageStartHandler>(ui, "IngameStageStartPanel");
			Child<PerfectClearHandler>(ui, "IngamePerfectClearPanel");
			// This relies on the AllClearHandler that BuildMainGame added to this panel.
			var allClear = ui.transform.Find("IngameAllClearPanel").GetComponent<AllClearHandler>();
			// Both hell handlers go on the panels the all-clear handler already refers to.
			Add<HellStageClear>(allClear.pnlHellStageClear);
			Add<HellNextStagePanel>(allClear.pnlHellNextStage);

			LoadingView(ui);
			HudBooster(ui);

			// the message box (CommonMessageBox.Instance finds it by the tag): a finish to send again waits for the answer
			var common = Child(ui, "CommonPanel");
			common.tag = "CommonPanel";
			var box = MessageBox(common);
			box.m_DestoryTime = 0f;
			// The message box starts hidden.
			box.gameObject.SetActive(false);

			// The result panel and the rank-change pop-up are built first because HudContinue
			// needs both. The continue dialog in turn must exist before the game-over button that
			// opens it.
			var result = HudResult(ui);
			var rankChange = HudRankChange(ui);
			var highScore = Child<HighScoreHandler>(ui, "IngameHighScorePanel");
			LobbyMessage(Child<UIButton>(highScore.gameObject, "OkButton").gameObject, highScore.gameObject, "OnOK");
			var dialog = HudContinue(ui, result, rankChange.gameObject);
			var gameOver = Child<GameOverDialog>(ui, "GameOverDialog");
			Child(gameOver.m_Panel.gameObject, "ShowContinueButton").AddComponent<ShowContinueDialog>().m_Dialog = dialog;
		}

		static T HudText<T>(GameObject parent, string name) where T : Component
		{
			var go = Child(parent, name);
			go.AddComponent<tk2dTextMesh>();
			return go.AddComponent<T>();
		}

		/// <summary>The result panel: its labels and texts, the buttons that leave the game (to the lobby's hangar,
		/// to the ranking, again), the parts panel with its list and the item grid.</summary>
		static ResultPanelHandler HudResult(GameObject ui)
		{
			var result = Child<ResultPanelHandler>(ui, "IngameResultPanel");
			Child(result.gameObject, "ItemGrid").AddComponent<UIGrid>();
			// The three leave buttons each call a different method on the result handler.
			LobbyMessage(result.lobbyButton.gameObject, result.gameObject, "OnReady");
			LobbyMessage(result.rankButton.gameObject, result.gameObject, "OnRank");
			LobbyMessage(result.restartButton.gameObject, result.gameObject, "OnReStart");
			var parts = Add<GetPartsPanelHandler>(result.partsPanel);
			parts.mPartsItemsPanel.AddComponent<UIPanel>();
			parts.mItemDragablePanel.AddComponent<UIGrid>();
			// The parts panel's item template is loaded once, here, when the scene is built.
			parts.mPartsItemTemplate = (GameObject)Resources.Load("UI/GetPartsItem");
			return result;
		}

		/// <summary>The booster choice at a flight's start (HyperBoosterPanel): its label, the place a lone button takes, and the
		/// hyper and giga boosters' buttons; when it closes it shows the stage-start pop-up.</summary>
		static void HudBooster(GameObject ui)
		{
			var booster = Child<HyperBoosterPanel>(ui, "HyperBoosterPanel");
			LobbyMessage(booster.hyperBoosterButton.gameObject, booster.gameObject, "OnHyperBooster");
			LobbyMessage(booster.gigaBoosterButton.gameObject, booster.gameObject, "OnGigaBooster");
		}

		/// <summary>The pop-up of a flight that passed a friend (RankChangeHandler): its OK, and its boast button (OnBoast), which
		/// also shows the "Boast" banner (BoastEventHandler: "BoastLable", the passed friend's name read from "friendName");
		/// the boast's check ("IngameBoastCheckPanel": OK sends the boast, Cancel) and its message ("IngameBoastMessagePanel").</summary>
		static RankChangeHandler HudRankChange(GameObject ui)
		{
			var panel = Child(ui, "IngameRankChangePanel");
			var rankChange = panel.AddComponent<RankChangeHandler>();
			rankChange.value5 = LobbyLabel(panel, "friendName");
			rankChange.okButtonMessage = LobbyLabel(LobbyMessage(Child(panel, "OkButton"), panel, "OnOK").gameObject, "okButtonMessage");
			rankChange.rankChangebtnBoast = LobbyWidget<UIButton>(panel, "rankChangebtnBoast");
			LobbyMessage(rankChange.rankChangebtnBoast.gameObject, panel, "OnBoast");
			rankChange.rankChangebtnBoast.gameObject.AddComponent<BoastEventHandler>();
			rankChange.boastButtonMessage = LobbyLabel(rankChange.rankChangebtnBoast.gameObject, "boastButtonMessage");
			Fill(rankChange, 1);
			rankChange.value1.font = rankChange.value5.font = Prefabs.RankFont();	// the names are cut to the width they fit
			LobbyLabel(Child(panel, "Boast"), "BoastLable");	// shut with the pop-up

			var check = Child(ui, "IngameBoastCheckPanel");
			var boastCheck = check.AddComponent<BoastCheckHandler>();
			boastCheck.okLabel = LobbyLabel(LobbyMessage(Child(check, "OkButton"), check, "OnOK").gameObject, "okLabel");
			boastCheck.cancelLabel = LobbyLabel(LobbyMessage(Child(check, "CancelButton"), check, "OnCancel").gameObject, "cancelLabel");
			Fill(boastCheck, 1);
			Child<BoastMessageHandler>(ui, "IngameBoastMessagePanel");
			return rankChange;
		}

		/// <summary>The continue dialog: a panel of its own (shut until it shows), with the grid of the planes to
		/// continue with in a draggable panel, centred on the chosen one; its answer goes to the result panel.</summary>
		static ContinueGameDialog HudContinue(GameObject ui, ResultPanelHandler result, GameObject rankChange)
		{
			var panel = Child(ui, "ContinuePanel");
			var dialog = panel.AddComponent<ContinueGameDialog>();
			dialog.Dialog = panel.AddComponent<UIPanel>();
			dialog.ResultMessageObj = result.gameObject;
			dialog.RankInfoObj1 = rankChange;
			Fill(dialog, 1);
			LobbyMessage(dialog.CancleButton.gameObject, panel, "ContinueTurningPoint");	// continue now (at the price shown when no free one is left)
			LobbyMessage(Child(panel, "ResultButton"), panel, "OnRequestResult");	// or decline it: the plane goes down and the result follows
			var planes = Child(panel, "PlanePanel");
			planes.AddComponent<UIPanel>();
			planes.AddComponent<UIDraggablePanel>();
			var grid = Child(planes, "PlaneGrid");
			var controller = grid.AddComponent<ContinueGridController>();
			controller.m_grid = grid.AddComponent<UIGrid>();
			// This same UICenterOnChild is handed to the selector below, so the grid and the
			// selector share one centring component.
			controller.m_planeSelector = grid.AddComponent<UICenterOnChild>();
			controller.m_gridItemPrefab = (GameObject)Resources.Load("UI/ContinueGridPlaneItem");
			var selector = panel.AddComponent<ContinuePlaneSelector>();
			selector.m_planeSelector = controller.m_planeSelector;
			Fill(selector, 0);
			return dialog;
		}

		/// <summary>The items the preloader spawns for drops and pick-ups, and the enemies' chances to drop from
		/// their zem and loot tables (RewardInfo) rather than a core.</summary>
		static partial void GameItems(Preloader preloader)
		{
			preloader.itemPrefabs = Prefabs.GamePrefabs("Item/Core")[0];
			preloader.eItemCrystal1 = Prefabs.GamePrefabs("Item/Crystal")[0];
			Root("StreamModeCoinDroper").AddComponent<StreamModeCoinDroper>();	// the cores that fall during a stream
			// Each item name maps to a Preloader field: "Zem"+X goes to zemPrefabs_X, "Parts"+X to
			// eItemEquipX, and any other name N to itemPrefabs_N. GetField(string) finds only
			// public fields and returns null when there is no match.
			foreach (var name in Prefabs.HudItems)
				typeof(Preloader).GetField(name.StartsWith("Zem") ? "zemPrefabs_" + name.Substring(3) : name.StartsWith("Parts") ? "eItemEquip" + name.Substring(5) : "itemPrefabs_" + name)
					.SetValue(preloader, Prefabs.GamePrefabs("Item/" + name)[0]);
			// Every enemy in the three arrays carries a RewardInfo, since GameEnemy adds one. All
			// of them get the same drop chances, 10 and 30.
			foreach (var enemy in preloader.UnitPrefabEnemy.Concat(preloader.NamedPrefabEnemy).Concat(preloader.ShipPrefabEnemy))
			{
				var reward = enemy.GetComponent<RewardInfo>();
				reward.DropZemProbability = 10;
				reward.DropItemProbability = 30;
			}
		}
	}
}
