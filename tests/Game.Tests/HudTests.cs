using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.Internal;
using Object = UnityEngine.Object;
using Xunit;

namespace Game.Tests
{
	// Damage, items and drops, the HUD, the continue and the result of a stage as MainGameScene builds it,
	// started through START_V31 to the game-server stand-in.
	public class HudTests : ServerTest
	{
		/// <summary>Runs frames until done (or the game time runs out), at a pace that lets the server answer
		/// (unlike the base's, the game time bounds it too).</summary>
		new static bool RunUntil(Func<bool> done, float seconds = 20f)
		{
			float end = Time.time + seconds;
			// Bounded by game time and by 20 seconds of wall clock, whichever ends first, so a
			// longer seconds value still stops after 20 real seconds. The 1 ms sleep gives the
			// server time to answer between frames.
			for (var until = DateTime.Now.AddSeconds(20); !done() && Time.time < end && DateTime.Now < until; Thread.Sleep(1)) Player.Step(Frame);
			// Checked once more, so a condition met on the last frame still counts.
			return done();
		}

		// the player signed in as the login leaves them (the platform's key, the friends' scores), and the stage
		// started as the lobby starts it; play begins when the plane is in
		static GameObject StartStage(MODE_LEVEL_TYPE mode = MODE_LEVEL_TYPE.NORMAL)
		{
			var init = SignInAsPilot();
			// Friend scores are loaded before the start, as the login leaves them.
			Global.Player.ScoreDataList = Answer<RES_LIST_FRIEND_SCORE>((ok, fail) => NetPlayManager.Instance.RequestListFriendScore(new REQ_LIST_FRIEND_SCORE_V31 { userid = "pilot", accesstoken = Global.Account.AccessToken }, ok, fail)).FriendScore;
			Global.PlatformHandler.wNetws = WemeManager.Instance;
			SetupDataInfo.Get.i_ModeLevel = (int)mode;
			SendStart(init, mode);
			// Play begins when the one plane in LeftPlayerPlanes is in the scene.
			Assert.True(RunUntil(() => Application.loadedLevelName == "MainGameScene" && Global.Player.GameInfo.LeftPlayerPlanes.Count == 1));
			return GameObject.FindWithTag("Player");
		}

		// goods of the item shop bought before the flight (the pilot signed in first), as the lobby buys them
		static void Buy(params int[] storeIds)
		{
			AuthAsPilot();
			foreach (int id in storeIds)
				Answer<RES_BUY_STORE_ITEM>((ok, fail) => NetPlayManager.Instance.RequestBuyStoreItem(new REQ_BUY_ITEM { userid = "pilot", store_item = id.ToString(), accesstoken = Global.Account.AccessToken }, ok, fail));
		}

		// the first wave, the plane holding its fire (as the tutorial holds it) so that only the test's shots hit
		static EnemyBaseBehavior[] FirstWave(GameObject player)
		{
			// DontRequireReceiver: children without a SetWeaponState handler raise no error.
			player.BroadcastMessage("SetWeaponState", Weapon.WEAPON_STATE.TOUCH_WAIT, SendMessageOptions.DontRequireReceiver);
			Assert.True(RunUntil(() => Object.FindObjectsOfType<EnemyBaseBehavior>().Length > 0));
			// Ordered by x, so wave[0] is the leftmost enemy and the indexes are the same on every
			// run.
			return Object.FindObjectsOfType<EnemyBaseBehavior>().OrderBy(e => e.transform.position.x).ToArray();
		}

		static GameObject Spawn(string prefab, Vector3 position)
		{
			var go = Global.PrefabMgr.Spawn(((GameObject)Resources.Load(prefab)).transform);
			go.transform.position = position;
			return go;
		}

		// an enemy bullet on the plane (the fixed-aim kind, which hits what it touches)
		static void Shoot(GameObject player)
		{
			Spawn("Enemy/EnemyMissileFixed", player.transform.position);
			// One frame for the bullet's collision to register.
			Player.Step(Frame);
		}

		static void ShootDown(GameObject player)
		{
			var hp = player.GetComponent<DamageInfo>();
			// A shot while RiskShield is up takes no HP, so the test only shoots when it is off,
			// until HP reaches 0.
			Assert.True(RunUntil(() => { if (!BuffInfo.HasBuff(player, BuffInfo.Buff_Type.RiskShield)) Shoot(player); return hp.CurrentHP == 0; }));
		}

		// despawned back to the pool, or destroyed
		static bool Gone(Object o) { return o == null || !(o is Component ? ((Component)o).gameObject : (GameObject)o).activeSelf; }

		static GameObject Ui(string path) { return GameObject.Find("MainUICamera/" + path); }

		static string Text(string path) { return Ui(path).GetComponent<tk2dTextMesh>().text; }

		[Fact]
		public void EachPlayerBulletHitTakesItsDamageFromTheEnemyAndTheLastKillsAndScoresIt()
		{
			var player = StartStage();
			var enemy = FirstWave(player)[0];
			Assert.True(RunUntil(() => enemy.transform.position.z < 500f));	// into the lower half of the screen, where shots reach (EnemyBehavior)
			var hp = enemy.GetComponent<DamageInfo>();
			int full = hp.CurrentHP, score = enemy.GetComponent<RewardInfo>().CoreReward;
			Assert.Equal(GaldeVioDataMgr.Get.FindEnemyAbilityData(201).HP, full);

			const int damage = 30;
			// Ceiling division, e.g. 100 HP at 30 a shot is 4 shots, the last taking the remaining
			// 10.
			int shots = (full + damage - 1) / damage;
			for (int i = 1; i <= shots; i++)
			{
				var bullet = Spawn("Player/Bullet", enemy.transform.position - new Vector3(0f, 0f, 20f));
				bullet.GetComponent<DamageInfo>().damage = damage;
				// A bullet that hits is despawned, so its leaving within half a second means the
				// hit landed.
				Assert.True(RunUntil(() => Gone(bullet), 0.5f));
				// HP is not read after the last shot, because that shot kills the enemy.
				if (i < shots) Assert.Equal(full - i * damage, hp.CurrentHP);
			}

			Assert.True(Gone(enemy));
			Assert.Equal(1, Global.Player.GameInfo.Kill);
			Assert.Equal(score, Global.Player.GameInfo.Score);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void ASplashHitsTheEnemiesInItsRadiusOnly()
		{
			var player = StartStage();
			var wave = FirstWave(player);
			var splash = new GameObject("Splash");
			splash.AddComponent<DamageInfo>();
			var bullet = splash.AddComponent<SplashDamageBullet>();
			bullet.splashPatern = SplashDamageCheckPatern.CIRCLE;
			bullet.splashRadius = 100f;
			bullet.splashDamage = 40;
			var hp = wave.Select(e => e.GetComponent<DamageInfo>().CurrentHP).ToArray();

			// on the first; the next is 150 away and its box reaches into the radius, the third 300 away does not
			Global.PrefabMgr.Spawn(splash.transform).transform.position = wave[0].transform.position;
			Player.Run(0.2f);

			// Only the third enemy, out of the radius, keeps its HP.
			Assert.Equal(new[] { hp[0] - 40, hp[1] - 40, hp[2] }, wave.Select(e => e.GetComponent<DamageInfo>().CurrentHP));
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void AHitTakesALifeAndTheShieldItLeavesStopsTheNextUntilItWearsOff()
		{
			var player = StartStage();
			var hp = player.GetComponent<DamageInfo>();
			Assert.Equal(Global.Player.GameInfo.CurrentMainShip.FindPlaneAbilityData.MaxHP, hp.CurrentHP);

			Shoot(player);
			// A hit takes one HP (one life), whatever the bullet.
			Assert.Equal(hp.MaxHP - 1, hp.CurrentHP);
			Assert.True(BuffInfo.HasBuff(player, BuffInfo.Buff_Type.RiskShield));
			Shoot(player);
			Assert.Equal(hp.MaxHP - 1, hp.CurrentHP);

			// HitSafetyTime is in milliseconds, e.g. 2000 becomes 2 seconds.
			Player.Run(Global.Player.GameInfo.CurrentMainShip.FindPlaneAbilityData.HitSafetyTime * 0.001f);
			Assert.False(BuffInfo.HasBuff(player, BuffInfo.Buff_Type.RiskShield));
			Shoot(player);
			Assert.Equal(hp.MaxHP - 2, hp.CurrentHP);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void TheMagnetSaveShieldAndScoreBonusBoughtAreTakenByTheStartAndTakeEffect()
		{
			Buy(1, 2, 9);	// a Magnet, a Save Shield, a Score Bonus
			var player = StartStage();
			Assert.True(Global.Player.GameInfo.MagneticRange > Object.FindObjectOfType<GameController>().CalculateDefaultPickupShip_Air);	// the pick-up widened
			Assert.True(Global.Player.GameInfo.IsActive(STOREITEM_VALUETYPE.ScoreBonus));

			var hp = player.GetComponent<DamageInfo>();
			// Shots until one HP is left, waiting out each RiskShield.
			Assert.True(RunUntil(() => { if (!BuffInfo.HasBuff(player, BuffInfo.Buff_Type.RiskShield)) Shoot(player); return hp.CurrentHP == 1; }));
			// The shield from the last hit must be gone, or the fatal shot below would be stopped
			// by it.
			Assert.True(RunUntil(() => !BuffInfo.HasBuff(player, BuffInfo.Buff_Type.RiskShield)));
			Shoot(player);	// a fatal hit: the shield keeps the plane, once
			Player.Step(Frame);
			Assert.Equal(1, hp.CurrentHP);
			Assert.False(BuffInfo.HasBuff(player, BuffInfo.Buff_Type.CrisisManagement));
			ShootDown(player);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void AHitPlaysItsSoundAndShakesTheCamerasForAMoment()
		{
			var player = StartStage();
			var cameras = new[] { Camera.main, GameObject.Find("BgCamera").GetComponent<Camera>() };
			float y = cameras[0].rect.y, most = 0f;
			Func<bool> played = () => Object.FindObjectsOfType<AudioSource>().Any(s => s.name == "PlayerDamage_Obj(Clone)" && s.clip != null);	// the sound object the sound manager plays
			Assert.False(played());

			Shoot(player);
			Assert.True(played());
			// Records the largest offset over ten frames, since the shake moves the camera back
			// and forth.
			for (int i = 0; i < 10; i++) { Player.Step(Frame); most = Mathf.Max(most, Mathf.Abs(cameras[0].rect.y - y)); }
			Assert.True(most > 0.02f, "shaken by " + most);	// a shake that can be seen
			Player.Run(2f);
			// Compared to 2 decimal places.
			Assert.All(cameras, c => Assert.Equal(y, c.rect.y, 2));		// back as it was
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void ABulletPassingInsideTheRiskAreaTurnsTheRiskShotOnUntilItLeaves()
		{
			var player = StartStage();
			var weapon = player.GetComponent<WeaponEquip>();
			var risk = player.GetComponentInChildren<RiskArea>();

			// beside the plane: inside the risk sphere, clear of the plane's own box
			var bullet = Spawn("Enemy/EnemyMissileFixed", player.transform.position + new Vector3(44f, 0f, 0f));
			Player.Run(0.1f);
			Assert.True(risk.IsIn);
			Assert.True(weapon.IsRiskMode);
			Assert.Equal(player.GetComponent<DamageInfo>().MaxHP, player.GetComponent<DamageInfo>().CurrentHP);

			// Once the bullet leaves, the risk shot ends without any hit.
			Global.PrefabMgr.Despawn(bullet);
			Player.Run(0.1f);
			Assert.False(risk.IsIn);
			Assert.False(weapon.IsRiskMode);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void ThePlaneInTheSlowZonesLitZoneIsSlowedUntilTheZonesEnd()
		{
			var player = StartStage();
			var zones = new GameObject("SlowZone");
			foreach (var name in new[] { "left", "mid", "right" })
			{
				var zone = new GameObject(name);
				zone.transform.parent = zones.transform;
				// Three lanes at x -200, 0 and 200. At 150 wide they leave 50-unit gaps, and their
				// 1080 depth centred on z 540 spans z 0 to 1080.
				zone.transform.position = new Vector3(name == "left" ? -200f : name == "mid" ? 0f : 200f, 0f, 540f);
				var box = zone.AddComponent<BoxCollider>();
				box.isTrigger = true;
				box.size = new Vector3(150f, 40f, 1080f);
				var trigger = zone.AddComponent<TriggerDelegate>();
				// Each lane's trigger sends OnSlowZone to the parent holding the SlowZone; there
				// is no stay method.
				trigger.delegator = zones;
				trigger.onTriggerEnterMethod = "OnSlowZone";
				trigger.onTriggerStayMethod = "";
				new GameObject("Particle").AddComponent<ParticleSystem>().transform.parent = zone.transform;
			}
			var slow = zones.AddComponent<SlowZone>();
			Player.Step(Frame);

			slow.SetActive(10f);
			// Single throws unless exactly one lane was lit by SetActive.
			var lit = zones.transform.Cast<Transform>().Single(t => t.gameObject.activeSelf);
			var behavior = player.GetComponent<PlayerBehavior>();
			Assert.False(behavior.IsSlow);
			// Only x changes, which moves the plane into the lit lane at its current height.
			player.transform.position = new Vector3(lit.position.x, 0f, player.transform.position.z);
			Player.Run(0.1f);
			Assert.True(behavior.IsSlow);

			slow.DeActive();
			// DeActive clears the slow at once, without a frame.
			Assert.False(behavior.IsSlow);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void AKilledEnemysDropFromItsLootTableIsPickedUpForItsShield()
		{
			var player = StartStage();
			var enemy = FirstWave(player)[0];
			UnityEngine.Random.seed = 66;	// the loot roll: an item (not a zem or a core), and of the loot table's row, the shield
			// Damage equal to its current HP kills the enemy in one call.
			enemy.GetComponent<DamageInfo>().OnDamage(enemy.GetComponent<DamageInfo>().CurrentHP, player);
			var item = Object.FindObjectsOfType<ItemBehavior>().Single();
			Assert.Equal(INGAME_ITEM_CATEGORY.Shield, item.InGameItemData.Category);

			// the plane flies under it as it falls (the wave's bullets cleared as they come: only the item reaches it)
			Assert.True(RunUntil(() => { BackGroundControlMgr.Get.ClearEnemyBullet(); return Gone(item) || (player.transform.position = new Vector3(item.transform.position.x, 0f, Mathf.Min(item.transform.position.z, 700f))) == null; }, 5f));
			BuffInfo shield = null;
			Assert.True(BuffInfo.FindBuff(player, BuffInfo.Buff_Type.ItemShield, ref shield));
			Shoot(player);
			// While ItemShield is on, a hit takes no HP.
			Assert.Equal(player.GetComponent<DamageInfo>().MaxHP, player.GetComponent<DamageInfo>().CurrentHP);
			// BuffTime is in milliseconds.
			Player.Run(item.InGameItemData.BuffTime * 0.001f);
			Assert.False(BuffInfo.HasBuff(player, BuffInfo.Buff_Type.ItemShield));
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void APartABossDropsIsTakenShownInTheResultAndKeptByTheServer()
		{
			var player = StartStage();
			// Single throws unless stage 1 has exactly one drop with one part.
			var dropped = Global.Player.GameInfo.PartsDropList.Single(d => d.StageID == 1).PartsIDs.Single();	// the first stage's boss
			player.GetComponent<DamageInfo>().Unkillable = true;	// until the boss comes and fights
			// The 60 seconds are still capped by RunUntil's 20-second wall clock.
			Assert.True(RunUntil(() => Object.FindObjectOfType<BossAttackBehavior>() != null && Object.FindObjectOfType<BossAttackBehavior>().IsBossWarState(), 60f));
			player.GetComponent<DamageInfo>().Unkillable = false;
			var boss = Object.FindObjectOfType<BossAttackBehavior>().GetComponent<DamageInfo>();
			boss.OnDamage(boss.CurrentHP, player);
			// The pool may hold inactive parts; only the active one was dropped.
			var part = Object.FindObjectsOfType<PartsBehavior>().Single(p => p.gameObject.activeSelf);
			Assert.Equal(dropped, part.PartsID);
			// Moving the plane onto the part picks it up.
			player.transform.position = part.transform.position;
			Assert.True(RunUntil(() => Gone(part), 1f));

			ShootDown(player);
			// Null until the result panel exists; the part's row is named by its id.
			Func<Transform> shown = () => Object.FindObjectOfType<GetPartsPanelHandler>() == null ? null : Object.FindObjectOfType<GetPartsPanelHandler>().mItemDragablePanel.transform.Find(dropped.ToString());
			Assert.True(RunUntil(() => shown() != null));
			Assert.Equal(GaldeVioDataMgr.Get.FindPartsAbilityItem(dropped).ScriptName, shown().Find("PartsName").GetComponent<UILabel>().text);
			var kept = Answer<RES_PARTSLIST>((ok, fail) => NetPlayManager.Instance.RequestPartsList(new REQ_PARTSLIST { userid = "pilot", accesstoken = Global.Account.AccessToken }, ok, fail));
			// The server keeps parts as a JSON map from id to count: one of the dropped part.
			Assert.Equal("{\"" + dropped + "\":1}", kept.PartsList);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void AStreamDropsCoresUntilItEnds()
		{
			StartStage();
			Object.FindObjectOfType<AllClearHandler>().playingStageClearEffct = true;	// a cleared stage: its stream follows
			Func<ItemBehavior[]> falling = () => Object.FindObjectsOfType<ItemBehavior>().Where(i => i.IsTakeOrLooseItem && i.gameObject.activeSelf).ToArray();
			// The stream's items are the falling items marked as take-or-lose items.
			Assert.True(RunUntil(() => falling().Length > 0, 15f));
			Assert.True(Global.Player.GameInfo.IsStreamMode);
			Assert.All(falling(), i => Assert.Equal(INGAME_ITEM_CATEGORY.Core, i.InGameItemData.Category));

			Assert.True(RunUntil(() => !Global.Player.GameInfo.IsStreamMode, 30f));
			Player.Run(2f);
			Assert.Empty(falling());
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void TheHudShowsTheScoreTheComboAndTheLives()
		{
			var player = StartStage();
			var wave = FirstWave(player);
			Assert.Equal("0", Text("ScoreText"));
			Assert.False(Ui("ComboPanel").GetComponent<UIPanel>().enabled);

			wave[0].GetComponent<DamageInfo>().OnDamage(wave[0].GetComponent<DamageInfo>().CurrentHP, player);
			wave[1].GetComponent<DamageInfo>().OnDamage(wave[1].GetComponent<DamageInfo>().CurrentHP, player);
			Shoot(player);

			Assert.Equal(Global.Util.AddComaString(Global.Player.GameInfo.Score), Text("ScoreText"));
			// Two kills make a combo of 2.
			Assert.Equal("2", Text("ComboPanel/ComboNumber"));
			Assert.True(Ui("ComboPanel").GetComponent<UIPanel>().enabled);
			// Six life sprites; after one hit two are shown.
			Assert.Equal(new[] { true, true, false, false, false, false }, Enumerable.Range(1, 6).Select(i => Ui("HPBar/Life" + i).GetComponent<UISprite>().enabled));
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void TheDistanceGrowsInFlight()
		{
			StartStage();
			float before = Global.FlyDistance;
			Player.Run(2f);
			Assert.True(Global.FlyDistance > before + 500f);		// the background's scroll, about half a screen a second
			// Shown as a whole number, rounded down.
			Assert.Equal(Mathf.Floor(Global.FlyDistance).ToString(), Text("FlightDistance"));
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void ABoostersEasyFlightFromItsPanelEndsOnTheStageItJumpsToWhoseNumberTheHudAndThePopUpShowAndWhoseBossComesThenPlaysOnToTheEasyClear()
		{
			const int landsOn = 2;	// the hyper booster's flight jumps one stage
			AuthAsPilot();
			Answer<RES_BUY_STORE_ITEM>((ok, fail) => NetPlayManager.Instance.RequestBuyStoreItem(new REQ_BUY_ITEM { userid = "pilot", accesstoken = Global.Account.AccessToken, store_item = "3" }, ok, fail));
			var player = StartStage(MODE_LEVEL_TYPE.EASY);
			player.GetComponent<DamageInfo>().Unkillable = true;
			// This button exists only for the giga booster, which was not bought.
			Assert.Null(Ui("HyperBoosterPanel/gigaBoosterButton"));		// only the booster bought

			Ui("HyperBoosterPanel").SendMessage("OnHyperBooster");	// as its button sends it
			Assert.Null(Ui("HyperBoosterPanel"));
			Assert.True(RunUntil(() => Ui("IngameStageStartPanel/stageText") != null, 60f));	// its flight over, the stage it lands on starts
			Assert.Equal(landsOn, Ui("StageInfoPanel").GetComponent<HUDStageInfoHandler>().GetCurrentStage());
			Assert.Equal(landsOn.ToString(), Text("IngameStageStartPanel/stageText"));
			Assert.Equal("[FFCD00]" + landsOn, Ui("StageInfoPanel/viewStartStageLabel").GetComponent<UILabel>().text);
			var alert = Ui("BossAppearUI/StageLabel").GetComponent<UILabel>();
			Assert.True(RunUntil(() => !string.IsNullOrEmpty(alert.text), 30f));	// its waves from the table's first row, then its boss
			// Each stage has two boss rows, the first of stage n at 2n - 1: row 3 for stage 2.
			Assert.Equal(GaldeVioDataMgr.Get.FindBossAppearData(2 * landsOn - 1).StageScript, alert.text);	// the first of its two boss rows

			// on through the easy table's later stages, each wave and boss shot down, to the easy clear and its finish
			var clear = Object.FindObjectOfType<AllClearHandler>().pnlEasyModeClear;
			var hud = Ui("StageInfoPanel").GetComponent<HUDStageInfoHandler>();
			// At most 300 game seconds, a frame at a time, until the easy clear panel shows.
			for (float t = 0f; t < 300f && !clear.activeSelf; t += Frame)
			{
				Player.Step(Frame);
				foreach (var enemy in Object.FindObjectsOfType<EnemyBaseBehavior>())
					enemy.GetComponent<DamageInfo>().OnDamage(enemy.GetComponent<EnemyInfo>().m_enemyInfo.HP, player);
				foreach (var boss in Object.FindObjectsOfType<BossAttackBehavior>().Where(b => b.IsBossWarState()))
					boss.GetComponent<DamageInfo>().OnDamage(boss.GetComponent<DamageInfo>().CurrentHP, player);
			}
			Assert.True(clear.activeSelf);
			Assert.Equal(4, hud.GetCurrentStage());	// the easy table's last stage
			Assert.True(RunUntil(() => Application.loadedLevelName == "RenewalLobbyScene", 30f));
			Assert.True(Global.Player.IsNormalModeClear);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void APaidContinueChargesItsPriceThroughTheServerAndRestoresThePlaneWithTheNextPlane()
		{
			var player = StartStage();
			Global.Player.Inventory.FindMainShipByDataId(1101).IsLocked = false;	// a second plane to continue with
			Global.Player.GameInfo.MaxComebackCount = 0;	// the free continues spent
			// The continue's price comes from row 1 of the continue table.
			int core = Global.Player.Core, price = GaldeVioDataMgr.Get.FindContinueData(1).Normal_Final_Core;

			ShootDown(player);
			Assert.True(RunUntil(() => Ui("ContinuePanel") != null && Ui("ContinuePanel/CancleButton") != null, 3f));
			Assert.Equal(price.ToString(), Ui("ContinuePanel/CountLabel").GetComponent<UILabel>().text);
			// CancleButton is the paid continue here: clicking it charges the price.
			Ui("ContinuePanel/CancleButton").SendMessage("OnClick");

			Assert.True(RunUntil(() => Global.Player.Core == core - price, 5f));
			Assert.Null(Ui("ContinuePanel"));
			Assert.Equal(MAIN_PLANE_TYPE.SkyWing1, Global.Player.GameInfo.CurrentMainShip.FindPlaneAbilityData.PlaneType);
			// The continue keeps the fallen Saver in the list and adds the plane continued with.
			Assert.Equal(new[] { MAIN_PLANE_TYPE.Saver1, MAIN_PLANE_TYPE.SkyWing1 }, Global.Player.GameInfo.LeftPlayerPlanes);
			Assert.Equal(player.GetComponent<DamageInfo>().MaxHP, player.GetComponent<DamageInfo>().CurrentHP);
			Assert.True(BuffInfo.HasBuff(player, BuffInfo.Buff_Type.ItemShield));

			Spawn("Enemy/EnemyMissileFixed", player.transform.position + new Vector3(44f, 0f, 0f));	// close by: the risk shot again
			Player.Run(0.1f);
			Assert.True(player.GetComponent<WeaponEquip>().IsRiskMode);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void AFreeContinueCanBeDeclinedForTheResult()
		{
			var player = StartStage();
			Global.Player.Inventory.FindMainShipByDataId(1101).IsLocked = false;	// a second plane to continue with
			int core = Global.Player.Core;

			ShootDown(player);
			Assert.True(RunUntil(() => Ui("ContinuePanel/HaveCoreTitleLabel") != null, 3f));
			Assert.Equal("Continue?", Ui("ContinuePanel/HaveCoreTitleLabel").GetComponent<UILabel>().text);
			Ui("ContinuePanel/ResultButton").SendMessage("OnClick");
			Assert.Null(Ui("ContinuePanel"));

			Assert.True(RunUntil(() => Ui("IngameResultPanel/scoreText") != null));
			Assert.Equal(new[] { MAIN_PLANE_TYPE.Saver1 }, Global.Player.GameInfo.LeftPlayerPlanes);
			// Nothing paid for the declined continue; only the finish's cores are added.
			Assert.Equal(core + Global.Player.GameInfo.CalculateTotalCore(), Global.Player.Core);	// the finish's cores
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void TheContinuesLeftCountThePlanesOwned()
		{
			var player = StartStage();
			Global.Player.Inventory.FindMainShipByDataId(1101).IsLocked = false;	// one other plane owned: one continue, fewer than the mode's two

			ShootDown(player);
			Assert.True(RunUntil(() => Ui("ContinuePanel/LeftContinueCount_Label") != null, 3f));
			Assert.Equal("1", Ui("ContinuePanel/LeftContinueCount_Label").GetComponent<UILabel>().text);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void ThePauseButtonShowsInPlayPausesTheGameAndThePauseDialogResumesIt()
		{
			var player = StartStage();
			Assert.NotNull(Ui("PauseButton"));
			Ui("PauseButton").SendMessage("OnClick");
			// Pause sets timeScale to 0, so game time stops.
			Assert.Equal(0f, Time.timeScale);
			float time = Global.Player.GameInfo.GameTime;
			Player.Run(1f);
			Assert.Equal(time, Global.Player.GameInfo.GameTime);	// the play time stands too

			Ui("PauseDialog").SendMessage("OnClick");
			Assert.Equal(1f, Time.timeScale);
			Assert.Null(Ui("PauseDialog"));
			ShootDown(player);
			Assert.Null(Ui("PauseButton"));	// no longer in play
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void TheFinishSendsThePlayTimeOfTheFlight()
		{
			var player = StartStage();
			Player.Run(3f);
			ShootDown(player);
			Assert.True(RunUntil(() => Ui("IngameResultPanel/scoreText") != null));
			Assert.True(Global.Player.GameInfo.GameTime >= 3f);
			// The server stores whole seconds, truncated: e.g. 3.7 becomes 3.
			Assert.Equal((int)Global.Player.GameInfo.GameTime, Init().TotalPlayTime);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void TheLobbyShowsTheBombsLeftAfterAFlightThatUsedOne()
		{
			Buy(8);	// one Bomb On
			var player = StartStage();
			var gauge = player.GetComponent<PlayerBombInfo>();
			// The gauge is filled to its maximum so the bomb can be fired.
			gauge.Increase(gauge._max_bp);
			GameObject.Find("Bomb Button").SendMessage("OnClick");
			Player.Step(Frame);
			Assert.Equal(1, Global.Player.GameInfo.UseBombCount);

			ShootDown(player);
			Assert.True(RunUntil(() => Ui("IngameResultPanel/lobbyButton") != null));
			Ui("IngameResultPanel/lobbyButton").SendMessage("OnClick");
			Assert.True(RunUntil(() => Application.loadedLevelName == "RenewalLobbyScene", 2f));
			Player.Run(1f);
			var bombs = Object.FindObjectsOfType<Iphone5TopMenuItem>().Single(i => i.itemType == STOREITEM_VALUETYPE.BombOn);
			Assert.Equal(0, bombs.ItemCount);
			Assert.Equal("0", bombs.m_ItemCountLabel.text);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void AShotDownWithoutAPlaneToContinueSendsTheFinishAndTheResultShowsTheScoreAndTheHighScore()
		{
			var player = StartStage();
			var wave = FirstWave(player);
			wave[0].GetComponent<DamageInfo>().OnDamage(wave[0].GetComponent<DamageInfo>().CurrentHP, player);
			Global.Player.GameInfo.Score += 10000;	// as the score items add to it: above the next flight's

			ShootDown(player);
			Assert.True(RunUntil(() => Ui("IngameResultPanel/scoreText") != null));
			long total = Global.Player.GameInfo.CalculateTotalScore();
			Assert.True(total > 0);
			Assert.Equal(total, Global.Player.RecentScore);
			// A finish that reached the server leaves no FinishData saved.
			Assert.False(DataSerializeMgr.HasKey("FinishData"));
			Assert.Equal(total, Global.Player.HighScore);
			Assert.Equal(Global.Util.AddComaString(total), Ui("IngameResultPanel/scoreText").GetComponent<tk2dTextMesh>().text);
			Assert.Equal(Global.Util.AddComaString(total), Ui("IngameHighScorePanel/highScoreLabal").GetComponent<UILabel>().text);

			Ui("IngameResultPanel/lobbyButton").SendMessage("OnClick");
			Assert.True(RunUntil(() => Application.loadedLevelName == "RenewalLobbyScene", 2f));

			ShootDown(StartStage());	// a lower flight after it: no high score
			Assert.True(RunUntil(() => Ui("IngameResultPanel/scoreText") != null));
			Assert.True(Global.Player.RecentScore < total);
			// The high-score panel's OK button only shows for a new high score.
			Assert.Null(Ui("IngameHighScorePanel/OkButton"));
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void AFinishPastARankShowsItsRewardInTheLobbyWhereThePartyRecordHoldsTheFlight()
		{
			var net = NetPlayManager.Instance;
			AuthAsPilot();
			// The lobby tutorial is marked done and a party is created, so the ranking opens on
			// the flight and the party record has a row.
			Answer<RES_LOBBYTUTORIAL>((ok, fail) => net.RequestLobbyTutorial(new REQ_LOBBYTUTORIAL { userid = "pilot", accesstoken = Global.Account.AccessToken }, ok, fail));
			Answer<RES_GROUP_CREATE>((ok, fail) => net.RequestGroupCreate(new REQ_GROUP_CREATE { userid = "pilot", accesstoken = Global.Account.AccessToken, groupname = "Aces", comment = "" }, ok, fail));
			var player = StartStage();
			Global.Player.GameInfo.Score = 100000;	// as the score items add to it: the Pilot rank's least
			ShootDown(player);
			Assert.True(RunUntil(() => Ui("IngameResultPanel/rankButton") != null));
			Ui("IngameResultPanel/rankButton").SendMessage("OnClick");
			Assert.True(RunUntil(() => GameObject.Find("LobbyPanel/CommonPanel/LevelupRankRewardPopupPrefab(Clone)/Contents/Title") != null, 5f));
			Assert.Equal("Rank up: Pilot!", GameObject.Find("LobbyPanel/CommonPanel/LevelupRankRewardPopupPrefab(Clone)/Contents/Title").GetComponent<UILabel>().text);

			GameObject.Find("LobbyPanel/RankingPanelPrefab/TabGroup/Checkbox_PartyRecord").SendMessage("OnClick");
			Player.Step(Frame);
			var rows = GameObject.Find("LobbyPanel/RankingPanelPrefab/PartyRecordList").GetComponentsInChildren<UILabel>().Select(l => l.text).ToList();
			// The value is the row right after its label.
			Assert.Equal(ScoreTextUtil.ScoreToText(Global.Player.RecentScore), rows[rows.IndexOf("Party high score") + 1]);	// the flight's score
		}

		[Fact]
		public void AContinueWithoutTheCoresItCostsIsNotOfferedAndTheCountDownEndsTheGame()
		{
			var player = StartStage();
			Global.Player.Inventory.FindMainShipByDataId(1101).IsLocked = false;
			Global.Player.GameInfo.MaxComebackCount = 0;
			int core = Global.Player.Core;
			// One core short of the price, so no paid continue is offered.
			Global.Player.Core = GaldeVioDataMgr.Get.FindContinueData(1).Normal_Final_Core - 1;

			ShootDown(player);
			Assert.True(RunUntil(() => Ui("ContinuePanel") != null, 3f));
			Assert.Null(Ui("ContinuePanel/CancleButton"));
			Assert.NotNull(Ui("ContinuePanel/BackGroudSprite"));

			Assert.True(RunUntil(() => Ui("IngameResultPanel/scoreText") != null));
			Assert.Equal(new[] { MAIN_PLANE_TYPE.Saver1 }, Global.Player.GameInfo.LeftPlayerPlanes);
			Assert.Equal(core + Global.Player.GameInfo.CalculateTotalCore(), Global.Player.Core);	// the finish's cores, nothing paid
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void AFinishTheServerDoesNotAnswerIsKeptAndTheBoxOffersToSendItAgainOrLeave()
		{
			ShootDown(StartStage());
			// Stopped after the shoot-down and before the finish is answered, so the finish fails.
			server.Stop();

			var box = GameObject.Find("MainUICamera").transform.Find("CommonPanel/CommonMessageBox/MBMessageBox/Message").GetComponent<UILabel>();
			Assert.True(RunUntil(() => box.text == GaldeVioDataMgr.Get.FindMessageString(eMessage.MSG_ResultSyncFailed) && box.gameObject.activeInHierarchy, 5f));
			Assert.True(DataSerializeMgr.HasKey("FinishData"));	// sent again at the next sign-in (QFinishPacketUtil)

			Ui("CommonPanel/CommonMessageBox/MBMessageBox/MBCancleButton").SendMessage("OnClick");
			Assert.True(RunUntil(() => Application.loadedLevelName == "RenewalLobbyScene", 2f));
			Assert.True(DataSerializeMgr.HasKey("FinishData"));
		}

		[Fact]
		public void AGuestGameEndsWithoutTheServerBackAtTheLogin()
		{
			server.Stop();
			// A guest sign-in goes straight into play without the server.
			new GameObject("GuestButton").AddComponent<GuestLoginEventHandler>().SendMessage("OnClick");
			Assert.True(RunUntil(() => Global.Player.GameInfo != null && Global.Player.GameInfo.LeftPlayerPlanes.Count == 1));

			ShootDown(GameObject.FindWithTag("Player"));
			Assert.True(RunUntil(() => Application.loadedLevelName == "LoginScene", 6f));	// no finish was sent: its failure would have stopped here with a box
			Assert.Empty(Player.Exceptions);
		}
	}
}
