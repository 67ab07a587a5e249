/*
 * Starts a normal-mode stage through the start request, then flies the plane with fed touches,
 * button clicks and frame steps, checking its movement, weapon fire, item use and bomb against the
 * data tables. SignIn has to run before StartStage because the INIT it stores supplies the flights
 * that StartStage starts. Upgrades, unlocks and purchases are made between the two calls so that
 * the stage reads them when it builds the plane. Touch feeds one touch and advances one frame, so
 * each phase of a drag is handled before the next is fed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
	// The player's plane in the stage as MainGameScene builds it: its control, its weapons and its bomb.
	public class PlayerTests : ServerTest
	{
		/// <summary>
		/// This field is set by SignIn and read by StartStage and by the tests for the selected
		/// flight indexes.
		/// </summary>
		RES_INIT init;

		void SignIn()
		{
			init = SignInAsPilot();
			// The mode is set before the start request so that the stage is built in normal mode.
			SetupDataInfo.Get.i_ModeLevel = (int)MODE_LEVEL_TYPE.NORMAL;
		}

		// the lobby's start, and the plane flown in (its entry over, play started)
		GameObject StartStage()
		{
			SendStart(init);
			Assert.Equal("MainGameScene", Application.loadedLevelName);
			// A fifth of a second of frames covers the plane's entry, so it can be steered as soon
			// as this returns.
			Player.Run(0.2f);
			return GameObject.FindWithTag("Player");
		}

		// a bomb item bought in the shop (store goods 8), as the lobby does before a flight
		void BuyBomb()
		{
			var res = Answer<RES_BUY_STORE_ITEM>((ok, fail) => NetPlayManager.Instance.RequestBuyStoreItem(new REQ_BUY_ITEM { userid = "pilot", store_item = "8", accesstoken = Global.Account.AccessToken }, ok, fail));
			// The bought count is stored as the BombOn store item. Without it the bomb gauge does
			// not charge, as the last test shows.
			Global.Player.Inventory.SetStoreItem(STOREITEM_VALUETYPE.BombOn, res.Count);
		}

		static void Touch(float x, float y, TouchPhase phase)
		{
			Input.FeedTouch(new Vector2(x, y), phase);
			Player.Step(Frame);
		}

		[Fact]
		public void ATouchDragMovesThePlaneWhichStopsAtTheBoundAndItsSubPlanesFollow()
		{
			SignIn();
			var ship = StartStage();
			var left = ship.GetComponent<PlayerBehavior>().LeftWeapon.transform;
			var start = ship.transform.position;
			// This offset between the plane and its left weapon is what the sub-plane has to keep
			// while the plane moves.
			var wing = left.position - start;
			float speed = SetupDataInfo.Get.GetSpeed();	// the option's control speed

			Touch(300f, 500f, TouchPhase.Began);
			// The drag moves 40 pixels right and 20 pixels up.
			Touch(340f, 520f, TouchPhase.Moved);
			Touch(340f, 520f, TouchPhase.Stationary);

			// Pixels are scaled to a 720 by 1080 world, times the speed option. For example, on a
			// 720-pixel-wide screen at speed 1, 40 pixels move the plane 40 units in x.
			Assert.Equal(start.x + 40f * 720f / Camera.main.pixelWidth * speed, ship.transform.position.x, 3);
			Assert.Equal(start.z + 20f * 1080f / Camera.main.pixelHeight * speed, ship.transform.position.z, 3);
			Assert.InRange(Vector3.Distance(ship.transform.position + wing, left.position), 0f, 0.01f);

			// far past the upper right corner: the plane stops inside the screen, its collider's width from the edge
			Touch(3000f, 3000f, TouchPhase.Moved);
			Touch(3000f, 3000f, TouchPhase.Ended);
			var bounds = Global.Bound.worldBound;
			// For example, a collider 5 wide stops the plane 10 short of the right bound and 20
			// short of the top bound.
			float margin = ship.GetComponent<BoxCollider>().size.x * 2f;
			Assert.Equal(bounds.max.x - margin, ship.transform.position.x);
			Assert.Equal(bounds.max.z - 2f * margin, ship.transform.position.z);
			// The extra frame gives the sub-plane time to catch up with the plane's final position
			// before its offset is checked.
			Player.Step(Frame);
			Assert.InRange(Vector3.Distance(ship.transform.position + wing, left.position), 0f, 0.01f);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void ThePlaneFiresItsUpgradedMainBulletsOnItsIntervalAndItsAddShotAndSubPlanesTheirOwnKinds()
		{
			SignIn();
			var main = Global.Player.Inventory.FindMainShip(init.MainFlightIDX);
			// Upgrading to the weapon's NextUpgrade is expected to leave it at parts level 2, and
			// the answer's id is written into the local ship so that the stage uses it.
			var up = Answer<RES_UPGRADE_MAIN>((ok, fail) => NetPlayManager.Instance.RequestUpgradeMain(new REQ_UPGRADE_MAIN { userid = "pilot", flight_idx = init.MainFlightIDX, upgrade_type = (int)ListItem_Upgrade.UI_UPGRADE_PARTS.UPGRADE_WEAPON, upgrade_id = main.aeBullet.WeaponData.NextUpgrade, accesstoken = Global.Account.AccessToken }, ok, fail));
			main.aeBullet.Id = up.UpgradeID;
			var ship = StartStage();
			GameObject.Find("SpawnEnemyMgr").SendMessage("OffSpawnEnemy");	// an empty sky: nothing in the way of the shots
			var weapon = main.aeBullet.WeaponData;
			Assert.Equal(2, weapon.PartsLevel);
			var addShot = GaldeVioDataMgr.Get.FindWeaponAddShotData(main.Id, weapon.PartsLevel);
			var sub = Global.Player.GameInfo.CurrentSubShip.LevelData;
			// Instance IDs of all three bullet kinds share one set, so a shot already present, or
			// one seen in an earlier frame, is never recorded twice.
			var ids = new HashSet<int>(UnityEngine.Object.FindObjectsOfType<MissileBullet>().Select(b => b.GetInstanceID()));	// the shots fired before
			var times = new List<float>();
			var bullets = new List<string>();	// each shot as it left: its damage, size, sprite or heading
			var sides = new List<string>();
			var rockets = new List<string>();
			var path = new Dictionary<int, Vector3>();
			var steps = new List<bool>();	// each frame of an add-shot bullet: moved by its heading at its speed
			for (float t = 0f; t < 6f; t += Frame)
			{
				Player.Step(Frame);
				// Only the main weapon's "Bullet(Clone)" shots are timed. Each is recorded as its
				// damage, collider radius and sprite name, to be compared with the weapon table.
				foreach (var b in UnityEngine.Object.FindObjectsOfType<MissileBullet>().Where(b => b.name == "Bullet(Clone)" && ids.Add(b.GetInstanceID())))
				{
					times.Add(Time.time);
					var sprite = b.GetComponentInChildren<tk2dSprite>();
					bullets.Add(b.GetComponent<DamageInfo>().damage + " " + b.GetComponent<SphereCollider>().radius + " " + sprite.Collection.spriteDefinitions[sprite.spriteId].name);
				}
				foreach (var b in UnityEngine.Object.FindObjectsOfType<SidePlayerSubBullet>().Where(b => ids.Add(b.GetInstanceID())))
					sides.Add(b.attackDamage + " " + b.forwardVec.x);
				foreach (var b in UnityEngine.Object.FindObjectsOfType<SidePlayerSubBullet>())
				{
					Vector3 last;
					// A side bullet's step in one frame must equal its heading times its speed
					// times the frame, to within 0.01.
					if (path.TryGetValue(b.GetInstanceID(), out last)) steps.Add(Vector3.Distance(b.transform.position - last, b.forwardVec * b.speed * Frame) < 0.01f);
					path[b.GetInstanceID()] = b.transform.position;
				}
				foreach (var b in UnityEngine.Object.FindObjectsOfType<GuidedBullet>().Where(b => ids.Add(b.GetInstanceID())))
					rockets.Add(b.GetComponent<DamageInfo>().damage + " " + b.strmBulletSpeed);
			}

			// the main weapon: a bullet of its level each interval
			float interval = ship.GetComponentInChildren<Weapon>().m_DefaultStraight_Normal_FireInterval;
			// For example, an interval of 0.25 with a 0.05 frame allows from (int)(6 / 0.3) = 20
			// shots up to (int)(6 / 0.25) + 1 = 25.
			Assert.InRange(times.Count, (int)(6f / (interval + Frame)), (int)(6f / interval) + 1);
			for (int i = 1; i < times.Count; i++) Assert.InRange(times[i] - times[i - 1], interval - Frame, interval + Frame);
			Assert.All(bullets, b => Assert.Equal(weapon.BulletDamage + " " + weapon.ColliderSize + " " + weapon.Bullet, b));

			// the add shot at its level's cool time: a pair of the plane's side bullets, fanned out
			Assert.Equal(PLAYER_SUBWEAPON_TYPE.SideShot, addShot.ShotType);
			// Exactly two side bullets are expected within the six seconds, heading at x −0.2 and
			// x 0.2, and sorting the strings puts them in that order.
			Assert.Equal(new[] { addShot.ShotDamage + " -0.2", addShot.ShotDamage + " 0.2" }, sides.OrderBy(x => x));
			Assert.NotEmpty(steps);
			Assert.All(steps, Assert.True);

			// each sub plane: its sub's homing rocket with the sub's damage and speed
			Assert.Equal(new[] { sub.ShotDamage + " " + sub.ShotSpeed, sub.ShotDamage + " " + sub.ShotSpeed }, rockets);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void APowerUpPickedUpRaisesTheWeaponToItsNextUpgrade()
		{
			SignIn();
			var ship = StartStage();
			var bullet = Global.Player.GameInfo.CurrentMainShip.aeBullet;
			int level = bullet.WeaponData.PartsLevel, next = bullet.WeaponData.NextUpgrade;

			// The item is created on the plane's position, so half a second is enough for it to be
			// picked up.
			var item = RewardInfo.CreateItem(ship.transform.position, INGAME_ITEM_ID.magnet).GetComponent<ItemBehavior>();	// the loot's power-up (RewardInfo.DropItem)
			Assert.Equal(INGAME_ITEM_CATEGORY.PowerUp, GaldeVioDataMgr.Get.FindInGameItemData(item.m_SpawnIndex).Category);
			Player.Run(0.5f);

			// Picking it up replaces the bullet id with NextUpgrade, which raises the parts level
			// by one and changes what the weapon component fires.
			Assert.Equal(next, bullet.Id);
			Assert.Equal(level + 1, bullet.WeaponData.PartsLevel);
			Assert.Equal(next, ship.GetComponentInChildren<Weapon>().CurrentWeaponInfo.PartsID);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void ABoughtSlowTimeIsUsedByItsButtonAndSlowsTheFlight()
		{
			SignIn();
			var res = Answer<RES_BUY_STORE_ITEM>((ok, fail) => NetPlayManager.Instance.RequestBuyStoreItem(new REQ_BUY_ITEM { userid = "pilot", store_item = "5", accesstoken = Global.Account.AccessToken }, ok, fail));
			// The SlowTime item is stored with the bought count, so the stage shows its button.
			Global.Player.Inventory.SetStoreItem(STOREITEM_VALUETYPE.SlowTime, res.Count);
			StartStage();
			var button = GameObject.Find("MainUICamera/ItemPanel/buttonObject");

			button.SendMessage("OnClick");
			Player.Run(1f);

			Assert.Equal(1, Global.Player.GameInfo.SlowTimeUseCount);
			Assert.False(button.activeSelf);
			// One use hides the button and leaves the time scale at 0.25.
			Assert.Equal(0.25f, Time.timeScale);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void APlaneAndASubBoughtForTheirShotsFireThem()
		{
			SignIn();
			var main = Global.Player.Inventory.FindMainShipByDataId(1211);	// the Volcano, with its capsule splash
			var sub = Global.Player.Inventory.FindSubShipByDataId(2005);	// and the flame sub
			// Each flight is unlocked on the server and then marked unlocked locally, so the start
			// request can select them.
			Answer<RES_UNLOCK_MAIN>((ok, fail) => NetPlayManager.Instance.RequestUnlockMain(new REQ_UNLOCK_MAIN { userid = "pilot", flight_idx = main.Idx, accesstoken = Global.Account.AccessToken }, ok, fail));
			Answer<RES_UNLOCK_SUB>((ok, fail) => NetPlayManager.Instance.RequestUnlockSub(new REQ_UNLOCK_SUB { userid = "pilot", flight_idx = sub.Idx, accesstoken = Global.Account.AccessToken }, ok, fail));
			main.IsLocked = sub.IsLocked = false;
			QUseNetworkHelper.Get.SendStart(new REQ_START_V31 { accesstoken = Global.Account.AccessToken, userid = "pilot", main = main.Idx, sub = sub.Idx, mode = (int)MODE_LEVEL_TYPE.NORMAL });
			// This start bypasses StartStage, so the wait lasts until the stage has built the
			// Volcano as its main plane and the player object exists.
			RunUntil(() => Global.Player.GameInfo != null && Global.Player.GameInfo.CurrentMainShip != null && Global.Player.GameInfo.CurrentMainShip.Id == 1211 && GameObject.FindWithTag("Player") != null);

			bool shot = false, subShot = false;
			for (float t = 0f; t < 10f && !(shot && subShot); t += Frame)
			{
				Player.Step(Frame);
				// The |= keeps a kind of shot counted once it has been seen, even if that bullet
				// is later gone.
				shot |= Seen<CapsuleSplashSubBullet>();
				subShot |= Seen<SubFlameBullet>();
			}
			Assert.True(shot, "the plane's shot");
			Assert.True(subShot, "the sub's shot");
			Assert.Empty(Player.Exceptions);
		}

		static bool Seen<T>() where T : Component { return UnityEngine.Object.FindObjectsOfType<T>().Length > 0; }

		// enemies of the first wave on screen, and their bullets out
		static EnemyBaseBehavior[] EnemiesFiring()
		{
			for (float t = 0f; t < 10f && UnityEngine.Object.FindObjectsOfType<EnemyMissileBehavior>().Length == 0; t += Frame) Player.Step(Frame);
			// Only enemies inside the camera view, with no margin, are returned, since only those
			// are expected to be hit by the bomb.
			return UnityEngine.Object.FindObjectsOfType<EnemyBaseBehavior>().Where(e => Global.Util.ContainsCamera(e.transform.position, 0f)).ToArray();
		}

		[Fact]
		public void ABombWithAFullGaugeClearsTheEnemyBulletsDamagesTheEnemiesOnScreenAndEmptiesTheGauge()
		{
			SignIn();
			BuyBomb();
			var gauge = StartStage().GetComponent<PlayerBombInfo>();
			var enemies = EnemiesFiring();
			Assert.NotEmpty(enemies);
			// HP is captured before the bomb goes off, so that it can be compared with the bomb's
			// power afterwards.
			var hp = enemies.Select(e => e.GetComponent<DamageInfo>().CurrentHP).ToArray();
			var plane = Global.Player.GameInfo.CurrentMainShip;
			// The bomb's power is the plane's own bomb power plus whatever the bomb item adds.
			int power = plane.FindPlaneAbilityData.BombPower + plane.aeBomb.BombData.AddBombPower;

			var bullets = UnityEngine.Object.FindObjectsOfType<EnemyMissileBehavior>();
			gauge.Increase(gauge._max_bp);	// hits fill it
			Assert.True(gauge.IsFull);
			GameObject.Find("Bomb Button").SendMessage("OnClick");
			Player.Run(0.1f);

			Assert.Equal(0, gauge.Bp);
			Assert.Equal(1, Global.Player.GameInfo.UseBombCount);
			Assert.All(bullets, b => Assert.True(b == null, "an enemy bullet outlived the bomb"));
			// Every enemy on screen had HP no greater than that power, so a single bomb is enough
			// to destroy all of them.
			Assert.All(hp, h => Assert.True(h <= power));
			Assert.All(enemies, e => Assert.True(e == null, e + " outlived the bomb"));
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void ABombWithAShortGaugeDoesNothing()
		{
			SignIn();
			BuyBomb();
			var gauge = StartStage().GetComponent<PlayerBombInfo>();
			// The gauge is filled to one point short of its maximum.
			gauge.Increase(gauge._max_bp - 1);

			GameObject.Find("Bomb Button").SendMessage("OnClick");
			Player.Step(Frame);

			// A short gauge is neither spent nor counted, and no explosion is created.
			Assert.Equal(gauge._max_bp - 1, gauge.Bp);
			Assert.Equal(0, Global.Player.GameInfo.UseBombCount);
			Assert.Empty(UnityEngine.Object.FindObjectsOfType<PlayerBombExplosion>());
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void WithoutABombItemTheGaugeDoesNotCharge()
		{
			SignIn();
			var gauge = StartStage().GetComponent<PlayerBombInfo>();

			// Without a bought bomb item, even a full increase leaves the gauge at 0.
			gauge.Increase(gauge._max_bp);

			Assert.Equal(0, gauge.Bp);
			Assert.Empty(Player.Exceptions);
		}
	}
}
