/*
 * Drives the lobby's hangar tab through its UI as a player would, then checks labels, the player's
 * global state and that no exceptions were caught. EnterHangar fixes the order: authenticate, run
 * any setup requests with the live token, load the player from INIT, then load the lobby and open
 * the hangar tab. Setup that changes server state, such as spent gold or upgrades, goes through
 * that callback so INIT already reflects it. Buttons that send requests are pressed through
 * ClickAndAwait.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
	// The lobby's hangar tab as the host builds it, signed in to the game-server stand-in (a new player:
	// 5000 gold, the Saver and the Rocket wingman held).
	public class HangarTests : ServerTest
	{
		/// <summary>
		/// Root of the hangar UI; most paths below are built on it, so a renamed object makes
		/// GameObject.Find return null and the test throw.
		/// </summary>
		const string Hangar = "LobbyPanel/HangarPanelPrefab/HangarUIManager/";
		/// <summary>
		/// The first and second items of the parts grid: the weapon's upgrade item and the bomb's.
		/// </summary>
		const string WeaponItem = Hangar + "MainUpgradePanel/Grid_PartsUpgrade/UpgradePartsItem0/";
		const string BombItem = Hangar + "MainUpgradePanel/Grid_PartsUpgrade/UpgradePartsItem1/";

		// signed in to the server stand-in (after what the player did before, if given), in the lobby's hangar tab
		static void EnterHangar(Action<NetPlayManager, string> before = null)
		{
			// Sign-in comes first so the token exists; the callback runs before INIT is loaded, so
			// server changes it makes reach OnInit.
			AuthAsPilot();
			if (before != null) before(NetPlayManager.Instance, Global.Account.AccessToken);
			Global.Player.OnInit(Init());
			// MODE_NONE opens the lobby as login leaves it; the hangar is then reached by its tab
			// after a one-second settle.
			Global.LobbyPanelType = TopMenuEvent.TopMenuPanelType.MODE_NONE;
			Application.LoadLevel("RenewalLobbyScene");
			Player.Run(1f);
			Click("01_Hanger");
			Player.Run(0.5f);
		}

		static void Click(string path)
		{
			// SendMessage calls the OnClick handler as a press would, and one frame lets its
			// effects show.
			GameObject.Find(path).SendMessage("OnClick");
			Player.Step(Frame);
		}

		// clicks a button that sends a request, and steps frames until its answer has been handled
		static void ClickAndAwait(string path)
		{
			GameObject.Find(path).SendMessage("OnClick");
			// An empty wait key is taken as no request in flight; the extra frame lets the
			// answer's UI changes appear.
			RunUntil(() => string.IsNullOrEmpty(WaitNetworkMgr.Ins.GetKey()));
			Player.Step(Frame);
		}

		static string Text(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }

		// the text of the message box: "MBMessageBox" (OK and cancel) or "EmptyMessageBox" (OK only)
		static string Message(string box) { return Text("LobbyPanel/CommonPanel/CommonMessageBox/" + box + "/Message"); }

		[Fact]
		public void TheHangarListsTheHeldPlanesAndShowsTheCenteredOne()
		{
			EnterHangar();
			var slots = GameObject.Find(Hangar + "PlaneListMainPanel/PlaneListMain").GetComponentsInChildren<PlaneItemUI>();
			// A new player holds a single main plane, data id 1001, at level 1 in all three parts.
			Assert.Equal(new[] { 1001 }, slots.Select(s => s._ItemID).ToArray());
			Assert.Equal("PLANE_ICO_SAVER1", slots[0]._Icon.spriteName);
			Assert.Equal("Saver", Text(Hangar + "_Planename/_PlaneName"));
			Assert.Equal("Engine Lv.1 / Weapon Lv.1 / Hull Lv.1", Text(Hangar + "PriceAndLevelPanel/lblLevel"));
			Assert.Equal(Event_BuyAndUpgrade.BuyAndUpgrade.MAIN_UPGRADE, HangarUIManager.Get._Event_BuyAndUpgrade.EventType);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void APlaneOfTheHangarsBuyViewIsUnlockedForItsPriceThroughTheServer()
		{
			EnterHangar();
			Click(Hangar + "Button_PlaneView");	// from the held planes to those to buy
			Player.Run(0.5f);	// the list centred on its first
			Assert.Equal("Volcano", Text(Hangar + "_Planename/_PlaneName"));
			Click(Hangar + "Button_Upgrade");
			Assert.Equal("Buy Volcano for 500 gold?", Message("MBMessageBox"));

			ClickAndAwait("LobbyPanel/CommonPanel/CommonMessageBox/MBMessageBox/MBOkButton");
			Player.Run(5f);	// shown in the hangar, its add shot firing
			// After OK and the answer, plane 1211 is unlocked and gold drops from 5000 to 4500.
			Assert.False(Global.Player.Inventory.FindMainShipByDataId(1211).IsLocked);
			Assert.Equal(4500, Global.Player.Core);
			Assert.Equal("Upgrade", Text(Hangar + "Button_Upgrade/Label"));
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void AnUpgradeThroughTheHangarsButtonRaisesTheLevelFromTheServersAnswer()
		{
			EnterHangar();
			Click(Hangar + "Button_Upgrade");
			Assert.Equal("Lv. 1", Text(WeaponItem + "m_LevelLabel"));
			Assert.Equal("2,000", Text(WeaponItem + "m_Cost"));
			Assert.Equal("Upgrade", Text(WeaponItem + "Button_PartsUpgrade/Label"));

			ClickAndAwait(WeaponItem + "Button_PartsUpgrade");
			// Level and gold come from the answer: 5000 - 2000 = 3000, shown with a thousands
			// separator.
			Assert.Equal(2, Global.Player.mainShipInfo.aeBullet.WeaponData.PartsLevel);
			Assert.Equal(3000, Global.Player.Core);
			Assert.Equal("Lv. 2", Text(WeaponItem + "m_LevelLabel"));
			Assert.Equal("Level 2 reached!", Message("EmptyMessageBox"));
			Assert.Equal("3,000", Text("LobbyPanel/CommonBottomMenuPrefab/MoneyLabel"));
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void AnUpgradeWithoutTheGoldFailsWithTheShopOffer()
		{
			// the weapon taken to its top level before: 2000 and 3000 of the 5000 gold
			EnterHangar((net, token) =>
			{
				// Two weapon upgrades on flight index 1 spend 2000 + 3000 = 5000, so INIT reports
				// 0 gold.
				foreach (var next in new[] { 10012, 10013 })
					Answer<RES_UPGRADE_MAIN>((ok, fail) => net.RequestUpgradeMain(new REQ_UPGRADE_MAIN { userid = "pilot", accesstoken = token, flight_idx = 1, upgrade_type = (int)ListItem_Upgrade.UI_UPGRADE_PARTS.UPGRADE_WEAPON, upgrade_id = next }, ok, fail));
			});
			Click(Hangar + "Button_Upgrade");
			Assert.Equal(0, Global.Player.Core);
			Assert.Equal("Lv. MAX", Text(WeaponItem + "m_LevelLabel"));

			// From 0 gold the bomb upgrade is refused: the bomb stays at level 1 and a confirm box
			// offers the shop.
			ClickAndAwait(BombItem + "Button_PartsUpgrade");
			Assert.Equal("Not enough gold. Go to the gold shop?", Message("MBMessageBox"));
			Assert.Equal(1, Global.Player.mainShipInfo.aeBomb.BombData.PartsLevel);
			Click("MBOkButton");
			Assert.NotNull(GameObject.Find("LobbyPanel/CommonBottomMenuPrefab/PaymentMenu"));
		}

		// a game flown for the gold the upgrades cost, then the Saver and the Rocket taken to their top levels
		static void UpgradeAllToTheTop(NetPlayManager net, string token)
		{
			// Funds every upgrade first: a normal game finished as a warp reporting 60000 core,
			// then each of the three main upgrade types and the sub upgraded twice, in order.
			var init = Init();
			var start = Answer<RES_START>((ok, fail) => net.RequestStart(new REQ_START_V31 { userid = "pilot", accesstoken = token, main = init.MainFlightIDX, sub = init.SubFlightIDX, mode = (int)MODE_LEVEL_TYPE.NORMAL }, ok, fail));
			Answer<RES_FINISHWARP>((ok, fail) => net.RequestFinishWarp(new REQ_FINISH_V31 { userid = "pilot", accesstoken = token, starthash = start.HashCode, mode = (int)MODE_LEVEL_TYPE.NORMAL, core = 60000, flight = "", get_parts_list = "", playerkey = "" }, ok, fail));
			for (int type = 0; type < 3; type++)
				foreach (var next in new[] { 10012, 10013 })
					Answer<RES_UPGRADE_MAIN>((ok, fail) => net.RequestUpgradeMain(new REQ_UPGRADE_MAIN { userid = "pilot", accesstoken = token, flight_idx = init.MainFlightIDX, upgrade_type = type, upgrade_id = next }, ok, fail));
			foreach (var next in new[] { 20012, 20013 })
				Answer<RES_UPGRADE_SUB>((ok, fail) => net.RequestUpgradeSub(new REQ_UPGRADE_SUB { userid = "pilot", accesstoken = token, flight_idx = init.SubFlightIDX, upgrade_id = next }, ok, fail));
		}

		[Fact]
		public void AClassUpOfTheMainAndOfTheSubEndsWithTheNewPlaneReady()
		{
			EnterHangar(UpgradeAllToTheTop);
			Click(Hangar + "Button_Upgrade");
			// With all parts at the top, the class-up button is enabled; its confirm box's OK
			// sends the request.
			Assert.True(GameObject.Find(Hangar + "MainUpgradePanel/ClassUpgradeItems/ClassUpgradeItem(Clone)/Button_ClassUp").GetComponent<UIButton>().isEnabled);
			Click(Hangar + "MainUpgradePanel/ClassUpgradeItems/ClassUpgradeItem(Clone)/Button_ClassUp");
			ClickAndAwait("MBOkButton");
			Player.Run(0.5f);
			// The main becomes data id 1005; the Saver entry, found by its old id, is back at
			// weapon level 1.
			Assert.Equal(1005, Global.Player.mainShipInfo.Id);
			Assert.Equal(1, Global.Player.Inventory.FindMainShipByDataId(1001).aeBullet.WeaponData.PartsLevel);	// the Saver starts again
			Assert.Equal("Saver is remodelled: its next class is ready to fly!", Message("EmptyMessageBox"));
			Assert.Equal("Saver Mk.II", Text(Hangar + "_Planename/_PlaneName"));

			Player.Run(2f);	// the box shuts itself
			Click(Hangar + "PlaneTabs/Button_Sub");
			Player.Run(0.5f);
			Click(Hangar + "Button_Upgrade");
			Click(Hangar + "SubUpgradePanel/ClassUpgradeItems/ClassUpgradeItem(Clone)/Button_ClassUp");
			ClickAndAwait("MBOkButton");
			Assert.Equal(2004, Global.Player.subShipInfo.Id);
			Assert.Equal(20041, Global.Player.subShipInfo.LevelId);
			Assert.Equal("Rocket is remodelled: its next class is ready to fly!", Message("EmptyMessageBox"));
			// 60000 from the finished game plus the starting 5000, less the four costs: 65000 -
			// 15000 - 20000 - 4000 - 15000 = 11000.
			Assert.Equal(60000 + 5000 - 15000 - 20000 - 4000 - 15000, Global.Player.Core);
			Assert.True(string.IsNullOrEmpty(WaitNetworkMgr.Ins.GetKey()));	// the hangar answers on
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void AFlightWithNoWingmanStartsAndPlays()
		{
			EnterHangar();
			Click(Hangar + "PlaneTabs/Button_Sub");
			Player.Run(0.5f);
			Click(Hangar + "Button_Prev");
			Player.Run(0.5f);
			Assert.Equal("No Wingman", Text(Hangar + "_Planename/_PlaneName"));
			// Start, the normal-mode checkbox and the start button send a start with no sub; the
			// game scene must load with subShipInfo null.
			foreach (var button in new[] { "Button_StartAndHangar", "Checkbox2Normal", "Button_Start" }) Click(button);
			Assert.True(RunUntil(() => Application.loadedLevelName == "MainGameScene" && GameObject.FindWithTag("Player") != null));
			Assert.Null(Global.Player.subShipInfo);
			Player.Run(2f);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void AFavorSetInTheFavorPanelIsKeptAndReadBack()
		{
			EnterHangar();
			Click(Hangar + "Button_Favor");
			Assert.Equal("Saver", Text(Hangar + "FavorPanel/ParnetName"));
			Click(Hangar + "FavorPanel/Button_SetFavor");
			Assert.Equal(EventHandler_SetFavor.eState.Enable, GameObject.Find(Hangar + "FavorPanel/Button_SetFavor").GetComponent<EventHandler_SetFavor>().EventHanndlerState);
			Click(Hangar + "FavorPanel/Button_FavorDone");
			Assert.Null(GameObject.Find(Hangar + "FavorPanel"));

			// The plane's Favorite field, the favor store and the list item's bookmark index each
			// read 0 here.
			Assert.Equal(0, Global.Player.mainShipInfo.Favorite);
			Assert.Equal(0, Global.FavorData.IsFavorData(Global.Player.mainShipInfo.Idx));
			Assert.Equal(0, GameObject.Find(Hangar + "PlaneListMainPanel/PlaneListMain").GetComponentInChildren<PlaneItemUI>().BookMarkIndex);

			// the next start, with the same data folder: the plane is marked, and the panel opened again keeps it
			NewRun();
			EnterHangar();
			Assert.Equal(0, GameObject.Find(Hangar + "PlaneListMainPanel/PlaneListMain").GetComponentInChildren<PlaneItemUI>().BookMarkIndex);
			Click(Hangar + "Button_Favor");
			Player.Run(0.5f);
			Assert.Equal("Remove Favorite", Text(Hangar + "FavorPanel/Button_SetFavor/Label"));	// a favorite: its button takes it off
			Click(Hangar + "FavorPanel/Button_FavorDone");
			Assert.Equal(0, Global.FavorData.IsFavorData(Global.Player.mainShipInfo.Idx));
			Assert.Empty(Player.Exceptions);
		}
	}
}
