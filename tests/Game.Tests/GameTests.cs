using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
	// The stage as MainGameScene builds it, started through START_V31 to the game-server stand-in.
	public class GameTests : ServerTest
	{
		RES_INIT init;

		// the player signed in, in the mode the lobby selected
		void SignIn(MODE_LEVEL_TYPE mode)
		{
			init = SignInAsPilot();
			SetupDataInfo.Get.i_ModeLevel = (int)mode;
		}

		// signed in as the login leaves the player: the friends' scores that the result ranks, the platform's key that the finish carries
		void SignInForTheResult(MODE_LEVEL_TYPE mode)
		{
			SignIn(mode);
			Global.Player.ScoreDataList = Answer<RES_LIST_FRIEND_SCORE>((ok, fail) => NetPlayManager.Instance.RequestListFriendScore(new REQ_LIST_FRIEND_SCORE_V31 { userid = "pilot", accesstoken = Global.Account.AccessToken }, ok, fail)).FriendScore;
			Global.PlatformHandler.wNetws = WemeManager.Instance;
		}

		// the lobby's start: START_V31, and the game scene loaded on its answer
		void StartStage(MODE_LEVEL_TYPE mode = MODE_LEVEL_TYPE.NORMAL)
		{
			SignIn(mode);
			SendStart(init, mode);
			Assert.Equal("MainGameScene", Application.loadedLevelName);
		}

		// the flight's finish keeps its warp (at the boss row, the wave and the stage level given); then the lobby's start with the warp
		void Warp(int boss, int wave, int stageLevel)
		{
			Warp(new REQ_FINISH_V31 { userid = "pilot", accesstoken = Global.Account.AccessToken, starthash = Global.Player.GameInfo.StartCode, mode = (int)MODE_LEVEL_TYPE.NORMAL, score = 1000, flight = "", get_parts_list = "", playerkey = "",
				boss_id = boss, enemy_id = wave, stage_level = stageLevel, get_score = 1000 });
		}

		// the finish given, then the lobby's start with the warp it keeps
		void Warp(REQ_FINISH_V31 finish)
		{
			Answer<RES_FINISHWARP>((ok, fail) => NetPlayManager.Instance.RequestFinishWarp(finish, ok, fail));
			QUseNetworkHelper.Get.SendStart(new REQ_START_V31 { accesstoken = Global.Account.AccessToken, userid = "pilot", main = init.MainFlightIDX, sub = init.SubFlightIDX, mode = (int)MODE_LEVEL_TYPE.NORMAL, warp = 1 });
			RunUntil(() => Global.Player.warpMode);
			Player.Step(Frame);
		}

		static EnemyBaseBehavior[] Enemies() { return UnityEngine.Object.FindObjectsOfType<EnemyBaseBehavior>(); }

		static EnemyBaseBehavior[] NextWave(float seconds = 10f)
		{
			for (float t = 0f; t < seconds && Enemies().Length == 0; t += Frame) Player.Step(Frame);
			return Enemies().OrderBy(e => e.GetEnemySpawnID()).ThenBy(e => e.transform.position.x).ToArray();
		}

		static Vector3 Point(string name) { return GameObject.Find("SpawnEnemyMgr/" + name).transform.position; }

		[Fact]
		public void AStartedStageSpawnsTheFirstWaveOfTheTableAtItsPositions()
		{
			StartStage();
			Assert.Equal(init.Star - 1, Global.Player.GameTicket.TickCount);
			var row = GaldeVioDataMgr.Get.FindEnemyAppearData(1, ENEMY_APPEAR_TABLE_TYPE.NORMAL);
			var ability = GaldeVioDataMgr.Get.FindEnemyAbilityData(row.Enemy[0]);

			var wave = NextWave();

			Assert.Equal(row.Enemy.Count(id => id != 0), wave.Length);
			for (int i = 0; i < wave.Length; i++)
			{
				Assert.Equal(ability.EnemyName + "(Clone)", wave[i].name);
				Assert.Equal(Point("SpawnTop" + (i + 1)), wave[i].transform.position);
				Assert.Equal(new Vector3(Point("SpawnTop" + (i + 1)).x, 0f, Point("AppearPoint").z), wave[i].GetAppearPosition());
				Assert.IsType<MoveTopBeeLine>(wave[i].GetMoveHandler());
				Assert.Equal(Point("DisappearPos10").z, wave[i].GetDisappearPosition().z);
			}
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void AnEnemyOnABeeLineReachesItsDisappearPointAndIsDespawned()
		{
			StartStage();
			var enemy = NextWave()[0];
			enemy.GetComponent<DamageInfo>().Unkillable = true;	// out of reach of the plane's shots: only its own flight is watched
			var target = enemy.GetDisappearPosition();
			var last = enemy.transform.position;
			for (float t = 0f; t < 10f && enemy != null; t += Frame)
			{
				last = enemy.transform.position;
				Player.Step(Frame);
			}
			Assert.True(enemy == null, "still flying at " + last);
			// it arrives within 10 of the point; the last frame seen was at most one frame's flight (about 12) before
			Assert.InRange(Vector3.Distance(last, target), 0f, 25f);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void AnEnemyFiresAtThePlayerOnItsTimer()
		{
			StartStage();
			var enemy = NextWave()[0];
			enemy.GetComponent<DamageInfo>().Unkillable = true;	// out of reach of the plane's shots: only its own flight is watched
			var player = GameObject.FindWithTag("Player");
			float cool = enemy.GetMoveHandler().GetFireDelayTime();
			var shots = new List<float>();
			var seen = new HashSet<EnemyMissileBehavior>();
			for (float t = 0f; t < 6f && enemy != null; t += Frame)
			{
				Player.Step(Frame);
				foreach (var missile in UnityEngine.Object.FindObjectsOfType<EnemyMissileBehavior>().Where(seen.Add))
				{
					if (Vector3.Distance(missile.transform.position, enemy.enemyMissileFiringPosition.position) > 1f) continue;
					shots.Add(Time.time);
					Assert.True(Vector3.Angle(missile.dir, player.transform.position - missile.transform.position) < 1f, "aimed away from the player");
				}
			}
			Assert.True(shots.Count >= 2, shots.Count + " shots");
			Assert.InRange(shots[1] - shots[0], cool - 2 * Frame, cool + 2 * Frame);	// its timer, give or take a frame of each of its three delays
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void TheHudGoesOnStageByStageAndTheAreaClearsWhenItsEndBossFallsThenTheNextAreaStartsWithStage21AndItsFirstBoss()
		{
			StartStage();
			int wave = 1;	// the first wave of stage 19, after the ends of the first 18
			for (int ends = 0; ends < 18; wave++)
				if (GaldeVioDataMgr.Get.FindEnemyAppearData(wave, ENEMY_APPEAR_TABLE_TYPE.NORMAL).AppearPattern[0] == (int)SPAWN_ENEMY_TYPE.SKIP_INDEX) ends++;
			Warp(37, wave, 1);	// a warp at the first boss of stage 19 (its row 37)
			HUDStageInfoHandler hud = null;

			// the stages the HUD shows until the area clears, each wave and boss shot down
			Func<List<int>> flyToTheClear = () =>
			{
				var leveling = SpawnEnemyMgr.Instance._YSpawnStageLeveling;
				hud = UnityEngine.Object.FindObjectOfType<HUDStageInfoHandler>();
				var shown = new List<int>();
				var player = GameObject.FindWithTag("Player");
				player.GetComponent<DamageInfo>().Unkillable = true;
				for (float t = 0f; t < 240f && leveling.GetAllClearStageIndex() == 1; t += Frame)
				{
					if (shown.LastOrDefault() != hud.GetCurrentStage()) shown.Add(hud.GetCurrentStage());
					Player.Step(Frame);
					foreach (var enemy in Enemies())
						enemy.GetComponent<DamageInfo>().OnDamage(enemy.GetComponent<EnemyInfo>().m_enemyInfo.HP, player);	// one shot of the enemy's table HP
					foreach (var boss in UnityEngine.Object.FindObjectsOfType<BossAttackBehavior>().Where(b => b.IsBossWarState()))
						boss.GetComponent<DamageInfo>().OnDamage(boss.GetComponent<DamageInfo>().CurrentHP, player);
				}
				Assert.Equal(2, leveling.GetAllClearStageIndex());
				Assert.True(GameObject.FindWithTag("BossSpawner").GetComponent<BossSpawner>().is_destroy_all_boss(), "cleared while its end boss stands");
				return shown;
			};
			// the clear's stream over, the next area starts with stage 21 on the HUD and in its pop-up
			Func<string> popUp = () =>
			{
				var text = UnityEngine.Object.FindObjectOfType<ShowStageStartHandler>().stageText;
				for (float t = 0f; t < 40f && !text.gameObject.activeInHierarchy; t += Frame) Player.Step(Frame);
				Assert.Equal(21, hud.GetCurrentStage());
				return text.text;
			};

			Assert.Equal(new[] { 19, 20 }, flyToTheClear());
			Assert.Equal("21", popUp());
			Assert.Equal("[2DFA62]20", hud.viewStageNumLabel.text);	// the warp kept names stage 20

			// and on to the next area's first boss: each boss row, also row 1 after row 40, leaves one not among the last four shown
			BossAttackBehavior next = null;
			var frames = new System.Threading.Thread(() => { for (float t = 0f; t < 60f && next == null; t += Frame) { Player.Step(Frame); next = UnityEngine.Object.FindObjectOfType<BossAttackBehavior>(); } }) { IsBackground = true };
			frames.Start();
			Assert.True(frames.Join(TimeSpan.FromSeconds(60)), "a frame never ended");
			Assert.NotNull(next);
			Assert.Equal(21, hud.GetCurrentStage());

			// the plane lost there, the finish keeps the warp at stage 20's area boss; its warp reads 20 while that boss lives
			// (also when the warp's stream ends with it on the screen), then 21
			var finish = Global.Player.GameInfo.MakeFinishWarpRequest();
			Assert.Equal(40, finish.boss_id);
			Warp(finish);
			Assert.True(RunUntil(() => hud == null));	// the game scene started again
			Player.Step(Frame);
			Assert.Equal(new[] { 20 }, flyToTheClear());
			Assert.Equal("21", popUp());
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void TheScoreOverAShotDownEnemyFadesOutAndGrowsOverItsLife()
		{
			StartStage();
			var enemy = NextWave()[0];
			int reward = enemy.GetComponent<RewardInfo>().CoreReward;
			enemy.GetComponent<DamageInfo>().OnDamage(enemy.GetComponent<EnemyInfo>().m_enemyInfo.HP, GameObject.FindWithTag("Player"));
			Player.Step(Frame);
			var text = UnityEngine.Object.FindObjectsOfType<tk2dTextMesh>().Single(t => t.transform.parent != null && t.transform.parent.name.StartsWith("ScoreText"));
			Assert.Equal(reward.ToString(), text.text);

			Player.Run(0.5f);
			Assert.InRange(text.color.a, 0.4f, 0.6f);
			Assert.InRange(text.transform.localScale.x, 1.2f, 1.3f);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void AWarpStartBeginsAtTheWarpsWaveAndStageLevel()
		{
			StartStage();
			Warp(3, 4, 2);	// at the first boss of stage 2 (its row 3), wave 4, on stage level 2: stage 22, as the lobby names it
			Assert.Equal(1000, Global.Player.GameInfo.Score);	// the warp goes on from its record's score
			var row = GaldeVioDataMgr.Get.FindEnemyAppearData(4, ENEMY_APPEAR_TABLE_TYPE.NORMAL);

			EnemyBaseBehavior[] wave = new EnemyBaseBehavior[0];
			for (float t = 0f; t < 10f && wave.Length == 0; t += Frame)
			{
				Player.Step(Frame);
				wave = Enemies().Where(e => !(e.GetMoveHandler() is MoveTopBeeLineStream)).ToArray();	// the warp's stream aside
			}

			Assert.Equal(2, SpawnEnemyMgr.Instance._YSpawnStageLeveling.GetAllClearStageIndex());
			Assert.Equal(22, UnityEngine.Object.FindObjectOfType<HUDStageInfoHandler>().GetCurrentStage());
			Assert.Equal(22, Global.Util.GetBestWarpStage());
			Assert.All(wave, e => Assert.Equal(row.Enemy[0], e.GetEnemyPrefabNum()));
			Assert.Equal(row.Enemy.Count(id => id != 0), wave.Length);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void AnEnemyBulletThatReachesThePlaneTakesOneOfItsLives()
		{
			StartStage();
			var plane = GameObject.FindWithTag("Player").GetComponent<DamageInfo>();
			for (float t = 0f; t < 10f && UnityEngine.Object.FindObjectsOfType<EnemyMissileBehavior>().Length == 0; t += Frame) Player.Step(Frame);
			int lives = plane.CurrentHP;
			Assert.Equal(Global.Player.GameInfo.CurrentMainShip.FindPlaneAbilityData.MaxHP, lives);

			for (float t = 0f; t < 5f && plane.CurrentHP == lives; t += Frame) Player.Step(Frame);	// aimed at the plane, which stays where it is (a body's touch takes nothing)

			Assert.Equal(lives - 1, plane.CurrentHP);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void APlaneShotDownDuringTheEasyClearSendsOneFinishWhichIsSaved()
		{
			SignInForTheResult(MODE_LEVEL_TYPE.EASY);
			SendStart(init, MODE_LEVEL_TYPE.EASY);
			Player.Step(Frame);
			var plane = GameObject.FindWithTag("Player").GetComponent<DamageInfo>();
			UnityEngine.Object.FindObjectOfType<AllClearHandler>().playingStageClearEffct = true;	// as the spawn manager flags the easy stage cleared
			Player.Run(1f);

			plane.OnDamage(plane.CurrentHP, plane.gameObject);
			float end = Time.time + 15f;
			RunUntil(() => Time.time > end, 30f);	// past the clear's panels and the death's result

			Assert.Equal(1, Init().TotalPlayCount);
			Assert.Equal(Global.Player.GameInfo.CalculateTotalScore(), Global.Player.RecentScore);
			Assert.Null(GameObject.Find("MainUICamera/CommonPanel/CommonMessageBox/MBMessageBox"));	// no "Could not save your result."
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void AnEasyClearOpensNormalMode()
		{
			SignInForTheResult(MODE_LEVEL_TYPE.EASY);
			SendStart(init, MODE_LEVEL_TYPE.EASY);
			Player.Step(Frame);
			UnityEngine.Object.FindObjectOfType<AllClearHandler>().playingStageClearEffct = true;	// as the spawn manager flags the easy stage cleared
			Assert.True(RunUntil(() => Application.loadedLevelName == "RenewalLobbyScene", 30f));	// past the clear's panels and its finish
			Assert.True(Global.Player.IsNormalModeClear);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void TheCoresPickedUpAreTheCoresTheResultShowsAndTheFinishCredits()
		{
			SignInForTheResult(MODE_LEVEL_TYPE.NORMAL);
			SendStart(init);
			Player.Step(Frame);
			var plane = GameObject.FindWithTag("Player").GetComponent<DamageInfo>();
			var enemy = NextWave()[0];
			enemy.GetComponent<DamageInfo>().OnDamage(enemy.GetComponent<DamageInfo>().CurrentHP, plane.gameObject);	// one kill
			foreach (var item in UnityEngine.Object.FindObjectsOfType<ItemBehavior>()) Global.PrefabMgr.Despawn(item.gameObject);
			for (int i = 0; i < 3; i++)	// three cores dropped on the plane, as a shot-down enemy drops them (RewardInfo)
			{
				var core = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.itemPrefabs.transform);
				core.GetComponent<ItemBehavior>().m_SpawnIndex = 1;
				core.transform.position = plane.transform.position;
				Player.Run(0.2f);
			}
			int cores = 3 * GaldeVioDataMgr.Get.FindInGameItemData(1).IntValue;
			Assert.Equal(cores, Global.Player.GameInfo.CurrentCore);

			plane.OnDamage(plane.CurrentHP, plane.gameObject);
			string shown = string.Format(GaldeVioDataMgr.Get.FindUIText(eUIText.RESULT_COUNT_FORMAT).Context, "+" + cores);
			Assert.True(RunUntil(() => GameObject.Find("MainUICamera/IngameResultPanel/coreLabel") != null && GameObject.Find("MainUICamera/IngameResultPanel/coreLabel").GetComponent<UILabel>().text == shown, 20f));

			Assert.Equal(1, Global.Player.GameInfo.Kill);
			Assert.Equal(init.Core + cores, Init().Core);	// no bonus cores on this plane
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void ACoreCountTamperedInMemoryIsNotCredited()
		{
			SignInForTheResult(MODE_LEVEL_TYPE.NORMAL);
			SendStart(init);
			Player.Step(Frame);
			var plane = GameObject.FindWithTag("Player").GetComponent<DamageInfo>();
			var cores = (SafeInt)typeof(GameInfo).GetField("safeValue_CurrentCore", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Global.Player.GameInfo);
			cores.Secure.Value = 50000;	// a memory cheat on the flight's core count

			plane.OnDamage(plane.CurrentHP, plane.gameObject);
			Assert.True(RunUntil(() => GameObject.Find("MainUICamera/IngameResultPanel/coreLabel") != null, 20f));
			Assert.Equal(init.Core, Init().Core);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void AClearedStagesStreamSendsTheStreamTableDownPastTheScreenAndEnds()
		{
			StartStage();
			Player.Step(Frame);
			UnityEngine.Object.FindObjectOfType<AllClearHandler>().playingStageClearEffct = true;	// as the spawn manager flags a cleared stage
			EnemyBaseBehavior[] wave = null;
			for (float t = 0f; t < 15f && (wave == null || wave.Length == 0); t += Frame)
			{
				Player.Step(Frame);
				wave = Enemies().Where(e => e.GetMoveHandler() is MoveTopBeeLineStream).ToArray();
			}
			Assert.True(Global.Player.GameInfo.IsStreamMode);
			Assert.Contains(wave, e => e.transform.position == GameObject.Find("SpawnStreamEnemyMgr/Spawn01").transform.position);
			Player.Run(2f);
			Assert.All(wave, e => Assert.True(e == null));
			for (float t = 0f; t < 10f && Global.Player.GameInfo.IsStreamMode; t += Frame) Player.Step(Frame);
			Assert.False(Global.Player.GameInfo.IsStreamMode);
			Assert.False(SpawnStreamEnemyMgr.Get.isStreaming);
			Assert.Empty(Player.Exceptions);
		}
	}
}
