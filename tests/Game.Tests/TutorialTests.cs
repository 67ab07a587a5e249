using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
	// The tutorials as the host builds them (the game tutorial in TutorialGameScene, the lobby and plane
	// tutorials in the lobby) and the stage's scrolling background, with the game-server stand-in.
	public class TutorialTests : ServerTest
	{
		RES_INIT init;

		void SignIn() { init = SignInAsPilot(); }

		// a pilot who has checked in today (so that the notices go on past the attendance card)
		void SignInCheckedIn()
		{
			SignIn();
			// Checks in on the server, then re-reads init, so Global.Player starts with today's
			// attendance.
			Answer<RES_CHECKIN>((ok, fail) => NetPlayManager.Instance.RequestCheckIn(new REQ_CHECKIN { userid = "pilot", accesstoken = Global.Account.AccessToken }, ok, fail));
			init = Init();
			Global.Player.OnInit(init);
		}

		// runs frames until the condition holds, for at most this game time (unlike the base's, not paced by the clock)
		new static void RunUntil(Func<bool> done, float seconds = 10f)
		{
			// Counts game time in Frame steps and checks done before each step, so a condition
			// that already holds runs no frame.
			for (float t = 0f; t < seconds && !done(); t += Frame) Player.Step(Frame);
		}

		static void Click(string name)
		{
			// GameObject.Find returns null for an inactive object, so clicking a hidden button
			// throws. The frame after the click lets the click take effect.
			GameObject.Find(name).SendMessage("OnClick");
			Player.Step(Frame);
		}

		static string Text(eMessage message) { return GaldeVioDataMgr.Get.FindMessageString(message); }

		// the text of the message box shown (the one-button box of the game, or the lobby's), or null
		static string Shown(string box = "MainUICamera/CommonPanel/CommonMessageBox")
		{
			var go = GameObject.Find(box);
			// First throws if the box has no label named Message.
			return go == null ? null : go.GetComponentsInChildren<UILabel>().First(l => l.name == "Message").text;
		}

		// answers the game's message box that says this, and goes on
		static void Ok(eMessage message)
		{
			RunUntil(() => Shown() == Text(message), 3f);
			Assert.Equal(Text(message), Shown());
			Click("EmptyOkButton");
		}

		static Transform Plane { get { return GameObject.FindWithTag("Player").transform; } }

		static EnemyBaseBehavior[] Enemies() { return UnityEngine.Object.FindObjectsOfType<EnemyBaseBehavior>(); }

		static ItemBehavior[] Items() { return UnityEngine.Object.FindObjectsOfType<ItemBehavior>(); }

		static GameObject[] EnemyBullets() { return GameObject.FindGameObjectsWithTag("EnemyBullet"); }

		// the player's finger on the screen: each frame it drags the plane toward the point that steer gives
		// (the plane follows the drag), until done
		static void Drag(Func<Vector3?> steer, Func<bool> done, float seconds = 20f)
		{
			var finger = new Vector2(360f, 300f);
			// One touch begins here and ends after the loop, so every Moved in between belongs to
			// the same drag.
			Input.FeedTouch(finger, TouchPhase.Began);
			Player.Step(Frame);
			for (float t = 0f; t < seconds && !done(); t += Frame)
			{
				var target = steer();
				if (target != null)
				{
					var d = target.Value - Plane.position;
					// The finger moves by half the plane's offset, at most 20 a frame. For an
					// offset of (100, 0, 40), half is (50, 20), about 53.9 long, so it is cut to
					// about (18.6, 7.4). Because the plane follows the drag, this eases it onto
					// the target instead of overshooting.
					finger += Vector2.ClampMagnitude(new Vector2(d.x, d.z) * 0.5f, 20f);
				}
				Input.FeedTouch(finger, TouchPhase.Moved);
				Player.Step(Frame);
			}
			Input.FeedTouch(finger, TouchPhase.Ended);
			Player.Step(Frame);
		}

		// a place low on the screen under the lowest enemy (the plane's gun fires up)
		static Vector3? UnderAnEnemy()
		{
			// Only enemies with z between 250 and 1000 count. The target z of 150 is under that
			// range, so the plane always ends up below the chosen enemy.
			var enemy = Enemies().Where(e => e.transform.position.z > 250f && e.transform.position.z < 1000f).OrderBy(e => e.transform.position.z).FirstOrDefault();
			// With no enemy in range this is null, and Drag keeps the finger where it is.
			return enemy == null ? (Vector3?)null : new Vector3(enemy.transform.position.x, 0f, 150f);
		}

		// the item to fly onto, else under an enemy
		static Vector3? ItemOrEnemy()
		{
			var item = Items().FirstOrDefault();
			return item != null ? item.transform.position : UnderAnEnemy();
		}

		// flies onto the item of the category that the tutorial put on the screen (it stands still; an enemy's drop falls)
		static void TakeThe(INGAME_ITEM_CATEGORY category)
		{
			// A gravity of 0 leaves out drops that are falling, so only the item the tutorial
			// placed matches. Assert.Single fails if there is none or more than one.
			var item = Assert.Single(Items(), i => i.InGameItemData.Category == category && i.m_GravityYValue == 0f);
			// Unity's == treats a destroyed object as null, so the item becoming null means it was
			// picked up.
			Drag(() => item == null ? (Vector3?)null : item.transform.position, () => item == null, 10f);
			Assert.True(item == null, "not taken");
		}

		[Fact]
		public void TheGameTutorialGoesOnMissionByMissionAsThePlayerDoesWhatEachAsks()
		{
			SignIn();
			Application.LoadLevel("TutorialGameScene");	// as the lobby's tutorial offer loads it

			// the plane can be moved: it flies over the coins and picks them up
			Ok(eMessage.MSG_TutorialHelp2);
			var coins = GameObject.Find("GameCoinGroup").transform;
			Assert.Equal(5, coins.childCount);
			// Always takes child 0, because a coin that is picked up leaves the group. The loop
			// ends when the group is empty.
			while (coins.childCount > 0)
			{
				var coin = coins.GetChild(0);
				Drag(() => coin == null ? (Vector3?)null : coin.position, () => coin == null, 5f);
			}
			Ok(eMessage.MSG_TutorialHelp3);

			// five enemies of the tutorial table shot down
			int kills = 0;
			// Counts kills from here on. The count is reset before the bombing step, so that step
			// counts only the blast's kills.
			Global.Player.GameInfo.OnMonsterKill += enemy => kills++;
			Ok(eMessage.MSG_TutorialHelp4);
			Drag(UnderAnEnemy, () => Shown() == Text(eMessage.MSG_TutorialHelp11), 40f);
			// The range allows kills beyond the five that land before the message appears.
			Assert.InRange(kills, 5, 7);
			Ok(eMessage.MSG_TutorialHelp11);

			// an item an enemy drops, picked up
			Ok(eMessage.MSG_TutorialHelp5);
			Drag(ItemOrEnemy, () => Shown() == Text(eMessage.MSG_TutorialHelp15), 40f);
			Ok(eMessage.MSG_TutorialHelp15);

			// the super shot item the tutorial puts on the screen: taken, the shot is super for a while
			Ok(eMessage.MSG_TutorialHelp16);
			TakeThe(INGAME_ITEM_CATEGORY.SuperShot);
			Assert.NotNull(Plane.GetComponents<BuffInfo>().FirstOrDefault(b => b.type == BuffInfo.Buff_Type.SuperShot));
			Drag(UnderAnEnemy, () => Shown() == Text(eMessage.MSG_TutorialHelp17), 10f);
			Ok(eMessage.MSG_TutorialHelp17);

			// the shield item: taken, the shark missiles come, and the mission ends on the tutorial's delay
			Ok(eMessage.MSG_TutorialHelp18);
			TakeThe(INGAME_ITEM_CATEGORY.Shield);
			Assert.NotNull(Plane.GetComponents<BuffInfo>().FirstOrDefault(b => b.type == BuffInfo.Buff_Type.ItemShield));
			RunUntil(() => Shown() == Text(eMessage.MSG_TutorialHelp19));
			Ok(eMessage.MSG_TutorialHelp19);

			// the support bombing: its item waits on the screen while the enemies come (the plane holds its fire);
			// taken as the second wave comes in, its blast over the screen shoots them down
			Ok(eMessage.MSG_TutorialHelp20);
			Assert.Contains(Items(), i => i.InGameItemData.Category == INGAME_ITEM_CATEGORY.CallBombard);
			// The plane waits for at least four enemies, so the blast catches the wave.
			RunUntil(() => Enemies().Length >= 4, 10f);
			// Zeroed just before the item is taken, so only the blast's kills count.
			kills = 0;
			TakeThe(INGAME_ITEM_CATEGORY.CallBombard);
			RunUntil(() => Shown() == Text(eMessage.MSG_TutorialHelp21), 5f);
			Assert.InRange(kills, 5, 6);
			Ok(eMessage.MSG_TutorialHelp21);

			// the boss comes and fights for a while; then the tutorial flies the plane under its fire until a risk shot
			Ok(eMessage.MSG_TutorialHelp8);
			var boss = Assert.Single(UnityEngine.Object.FindObjectsOfType<BossAttackBehavior>());
			RunUntil(() => Shown() == Text(eMessage.MSG_TutorialHelp9), 15f);
			Ok(eMessage.MSG_TutorialHelp9);
			bool fired = false;
			// Bullets can vanish before the message appears, so any frame with a bullet sets fired
			// and it stays set.
			RunUntil(() => { fired |= EnemyBullets().Length > 0; return Shown() == Text(eMessage.MSG_TutorialHelp12); }, 30f);
			Assert.True(fired, "the boss never fired");
			Ok(eMessage.MSG_TutorialHelp12);

			// now the player's own risk shot: flying close to the boss's fire
			Drag(() => EnemyBullets().Select(b => (Vector3?)b.transform.position).OrderBy(p => Vector3.Distance(p.Value, Plane.position)).FirstOrDefault(),
				() => Shown() == Text(eMessage.MSG_TutorialHelp10), 20f);
			Ok(eMessage.MSG_TutorialHelp10);

			// the bomb: the shots on the boss charge its gauge; tapped, it goes off, and the tutorial takes the boss away
			Ok(eMessage.MSG_TutorialHelp22);
			Ok(eMessage.MSG_TutorialHelp23);
			var gauge = Plane.GetComponent<PlayerBombInfo>();
			Drag(() => new Vector3(boss.transform.position.x, 0f, 150f), () => Shown() == Text(eMessage.MSG_TutorialHelp24), 20f);
			// Checked before the message is dismissed, while the gauge still shows the charge from
			// the shots.
			Assert.True(gauge.IsFull);
			Ok(eMessage.MSG_TutorialHelp24);
			Click("Bomb Button");
			Assert.Equal(1, Global.Player.GameInfo.UseBombCount);
			RunUntil(() => Shown() == Text(eMessage.MSG_TutorialHelp13), 5f);
			// The boss counts as gone if it is destroyed (null under Unity's ==) or inactive.
			Assert.True(boss == null || !boss.gameObject.activeInHierarchy, "the boss stays");
			Ok(eMessage.MSG_TutorialHelp13);

			// the end: back in the lobby, whose bombs are the pilot's own (the tutorial's bomb was not one of them)
			RunUntil(() => Application.loadedLevelName == "RenewalLobbyScene", 5f);
			Assert.Equal("RenewalLobbyScene", Application.loadedLevelName);
			Player.Run(0.5f);
			// Single fails unless the lobby shows exactly one bomb item.
			var bombs = UnityEngine.Object.FindObjectsOfType<Iphone5TopMenuItem>().Single(i => i.itemType == STOREITEM_VALUETYPE.BombOn);
			Assert.Equal(init.ItemBomb, bombs.ItemCount);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void TheLobbyTutorialStepsThroughItsMissionsAndTheServerKeepsItOnceFlown()
		{
			SignInCheckedIn();
			Global.Player.IsInGameTutorial = true;	// back from the game tutorial
			Global.LobbyPanelType = TopMenuEvent.TopMenuPanelType.MODE_NONE;	// a first lobby: its records tab
			Application.LoadLevel("RenewalLobbyScene");
			RunUntil(() => GameObject.Find("LobbyTutorialPanel") != null, 2f);

			// the missions: each button it shows, then the message that explains it
			foreach (var step in new[] { eMessage.MSG_LobbyTutorialHelp1, eMessage.MSG_LobbyTutorialHelp2, eMessage.MSG_LobbyTutorialHelp3, eMessage.MSG_LobbyTutorialHelp12 })
			{
				// The first message appears by itself. Each later one needs StartLevelButton
				// clicked.
				if (step != eMessage.MSG_LobbyTutorialHelp1) Click("StartLevelButton");
				RunUntil(() => Shown("LobbyPanel/CommonPanel/CommonMessageBox") == Text(step), 5f);
				Assert.Equal(Text(step), Shown("LobbyPanel/CommonPanel/CommonMessageBox"));
				Click("OkButton");
			}
			Assert.Null(GameObject.Find("StartLevelButton"));
			Click("ReturnHangarButton");
			Player.Step(Frame);
			Assert.Null(GameObject.Find("LobbyTutorialPanel"));
			Assert.True(Global.Player.IsLobbyTutorial);

			// a flight, then back in the lobby the plane tutorial is offered; yes tells the server
			Fly();
			Application.LoadLevel("RenewalLobbyScene");
			Player.Run(0.5f);
			Assert.Equal(Text(eMessage.MSG_LobbyTutorialHelp4), Shown("LobbyPanel/CommonPanel/CommonMessageBox"));
			// Before yes, the server does not yet have the reward.
			Assert.False(Init().IsTutorialReward);
			Click("MBOkButton");
			// Uses the base's clock-paced wait, which gives the server's answer time to arrive.
			ServerTest.RunUntil(() => Global.Player.IsTutorialReward);

			Assert.True(Global.Player.IsTutorialReward);
			Assert.True(Init().IsTutorialReward);
			Player.Run(1f);
			Assert.NotNull(GameObject.Find("LobbyPanel/CommonTopMenuPrefab/TutorialPopup/InviteButton"));	// the plane tutorial's first step
		}

		[Fact]
		public void ThePlaneTutorialEndsOnceTheWeaponIsAtItsMaxLevel()
		{
			const string Hangar = "LobbyPanel/HangarPanelPrefab/HangarUIManager/", Box = "LobbyPanel/CommonPanel/CommonMessageBox";
			SignInCheckedIn();
			Global.Player.IsInGameTutorial = Global.Player.IsLobbyTutorial = Global.Player.IsGamePlayLobbyTutorial = true;	// flown after the lobby tutorial
			Global.LobbyPanelType = TopMenuEvent.TopMenuPanelType.MODE_HANGER;	// back in the hangar tab, which offers the plane tutorial
			Application.LoadLevel("RenewalLobbyScene");
			Player.Run(0.5f);
			Assert.Equal(Text(eMessage.MSG_LobbyTutorialHelp4), Shown(Box));
			Click("MBOkButton");	// yes to the plane tutorial
			ServerTest.RunUntil(() => Global.Player.IsTutorialReward);
			Player.Run(1f);

			// each button it shows, then the messages that explain it
			foreach (var step in new object[] { "InviteButton", eMessage.MSG_LobbyTutorialHelp5, "BtnAllGet", eMessage.MSG_LobbyTutorialHelp6, "PlaneButton", eMessage.MSG_LobbyTutorialHelp7,
				"UpgradeButton", eMessage.MSG_LobbyTutorialHelp8, eMessage.MSG_LobbyTutorialHelp9, eMessage.MSG_LobbyTutorialHelp10 })
			{
				// A string is a button to click. An eMessage is a message to wait for and dismiss
				// with OkButton.
				if (step is string) { Click((string)step); continue; }
				RunUntil(() => Shown(Box) == Text((eMessage)step), 2f);
				Assert.Equal(Text((eMessage)step), Shown(Box));
				Click("OkButton");
			}

			// the weapon upgraded twice, to its max level (the bomb and the ability stay at 1): the last message, and the tutorial is over
			Click(Hangar + "Button_Upgrade");
			for (int i = 0; i < 2; i++)
			{
				GameObject.Find(Hangar + "MainUpgradePanel/Grid_PartsUpgrade/UpgradePartsItem0/Button_PartsUpgrade").SendMessage("OnClick");
				// Waits until the network wait key is empty, so the next upgrade is not sent while
				// one is pending.
				ServerTest.RunUntil(() => string.IsNullOrEmpty(WaitNetworkMgr.Ins.GetKey()));
				Player.Step(Frame);
			}
			// The ship as a whole is not at max level, so the tutorial's end depends on the
			// weapon's level alone.
			Assert.False(Global.Player.mainShipInfo.IsMaxLevel);
			RunUntil(() => Shown(Box) == Text(eMessage.MSG_LobbyTutorialHelp11), 2f);
			Assert.Equal(Text(eMessage.MSG_LobbyTutorialHelp11), Shown(Box));
			Click("OkButton");
			Player.Run(0.5f);
			Assert.Null(GameObject.Find("LobbyPanel/CommonTopMenuPrefab/TutorialPopup"));
			Assert.False(Global.Player.IsTutorialPlay);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void TheLobbyOffersTheGameTutorialToANewPilotAndNoTutorialOnceTheServerHasTheReward()
		{
			SignInCheckedIn();
			Application.LoadLevel("RenewalLobbyScene");
			RunUntil(() => Shown("LobbyPanel/CommonPanel/CommonMessageBox") == Text(eMessage.MSG_TutorialHelp1), 5f);
			Assert.Equal(Text(eMessage.MSG_TutorialHelp1), Shown("LobbyPanel/CommonPanel/CommonMessageBox"));
			Click("MBOkButton");
			RunUntil(() => Application.loadedLevelName == "TutorialGameScene", 2f);
			Assert.Equal("TutorialGameScene", Application.loadedLevelName);

			Answer<RES_LOBBYTUTORIAL>((ok, fail) => NetPlayManager.Instance.RequestLobbyTutorial(new REQ_LOBBYTUTORIAL { userid = "pilot", accesstoken = Global.Account.AccessToken }, ok, fail));
			// Re-reads init so the player takes the server's tutorial state before the lobby
			// loads.
			Global.Player.OnInit(Init());
			Application.LoadLevel("RenewalLobbyScene");
			Player.Run(2.5f);
			Assert.Null(GameObject.Find("LobbyTutorialPanel"));
			Assert.NotEqual(Text(eMessage.MSG_TutorialHelp1), Shown("LobbyPanel/CommonPanel/CommonMessageBox"));
		}

		// START_V31 to the server, and the stage loaded on its answer
		void Fly()
		{
			SendStart(init);
			Player.Step(Frame);
		}

		static Transform[] Planes(BackgroundControllerExtend controller)
		{
			return Enumerable.Range(0, controller.transform.childCount).Select(i => controller.transform.GetChild(i)).ToArray();
		}

		[Fact]
		public void TheStageBackgroundScrollsByItsSpeedAndWrapsItsPlanesToTheTop()
		{
			SignIn();
			Fly();
			var controller = UnityEngine.Object.FindObjectOfType<BackgroundControllerExtend>();
			var planes = Planes(controller);
			Assert.Equal(2, planes.Length);
			// The spacing between the two planes, which must hold after a wrap.
			float height = planes[1].position.z - planes[0].position.z;
			var bounds = Global.Bound.worldBound;

			float before = planes[0].position.z;
			Player.Run(0.5f);
			// For example, a flowSpeed of 0.2 and a bound depth of 1000 give 0.2 × 1000 × 0.5 =
			// 100 in half a second, compared to one decimal place.
			Assert.Equal(controller.flowSpeed * bounds.size.z * 0.5f, before - planes[0].position.z, 1);	// flowSpeed screens a second

			// the plane that leaves the bottom goes on top of the other
			var low = planes.OrderBy(p => p.position.z).First();
			var high = planes.First(p => p != low);
			// The low plane has wrapped once it is above the other.
			RunUntil(() => low.position.z > high.position.z, 5f);
			Assert.Equal(height, low.position.z - high.position.z, 1);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void AStreamModeChangesTheBackgroundUnderItsPlaneAndGivesTheStageItBackScrollingWhenItEnds()
		{
			SignIn();
			Fly();
			var mgr = BackGroundControlMgr.Get;
			var controller = UnityEngine.Object.FindObjectOfType<BackgroundControllerExtend>();
			var stage = controller.transform.parent.gameObject;
			var before = Planes(controller);

			var picture = mgr.StreamPlane.transform.Find("StreamPicture");
			float top = picture.position.z;
			var eye = Camera.main.transform.position;
			// At y 0, under the camera's x and z.
			Assert.Equal(new Vector3(eye.x, 0f, eye.z), picture.position);	// under the camera: the view's centre

			mgr.StartStreamMode();
			Player.Run(mgr.StreamPlane.IntroTime + 0.1f);
			Assert.False(stage.activeSelf);	// changed while the stream plane covers the screen
			Assert.Equal(top, picture.position.z);	// the stream's picture stays on the screen
			// Unity's == reports destroyed planes as null. The old planes are gone and two new
			// ones replace them.
			Assert.All(before, p => Assert.True(p == null));
			Assert.Equal(2, controller.transform.childCount);

			mgr.EndStreamMode();
			Player.Step(Frame);
			Assert.True(stage.activeInHierarchy);
			var plane = Planes(controller)[0];
			float z = plane.position.z;
			Player.Run(0.5f);
			Assert.True(plane.position.z < z, "the new background does not scroll");
			// Another IntroTime lets the stream plane finish leaving before its hidden state is
			// checked.
			Player.Run(mgr.StreamPlane.IntroTime);
			Assert.False(mgr.StreamPlane.gameObject.activeSelf);
			Assert.Empty(Player.Exceptions);
		}
	}
}
