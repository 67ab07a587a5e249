/*
 * Each test signs in, starts a normal stage and then steps the game in Frame increments, most of
 * them until a boss is found and in its war state, checking what follows against the rows
 * GaldeVioDataMgr returns. Every waiting loop has a budget of stepped seconds and ends in an
 * assertion, so a boss or event that never comes fails the test instead of hanging it. The helpers
 * find scene objects by tag and by path under MainUICamera, so they work only after StartStage has
 * loaded MainGameScene. Every test ends by asserting that Player.Exceptions stayed empty.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;

namespace Game.Tests
{
	// The bosses of MainGameScene: a stage started through START_V31 runs its waves until its boss comes.
	public class BossTests : ServerTest
	{
		/// <summary>
		/// Sign-in answer carried from SignInAsPilot to SendStart; each StartStage call replaces
		/// it.
		/// </summary>
		RES_INIT init;

		// a normal stage as the lobby starts it (with boss stunners bought first, if asked), the plane made unkillable
		void StartStage(int stunners = 0)
		{
			var net = NetPlayManager.Instance;
			init = SignInAsPilot();
			for (int i = 0; i < stunners; i++)
			{
				// The server's count from each purchase is copied into the local inventory, so
				// after the loop it holds the count from the last purchase.
				var bought = Answer<RES_BUY_STORE_ITEM>((ok, fail) => net.RequestBuyStoreItem(new REQ_BUY_ITEM { userid = "pilot", accesstoken = Global.Account.AccessToken, store_item = "4" }, ok, fail));
				Global.Player.Inventory.SetStoreItem(STOREITEM_VALUETYPE.BossStunner, bought.Count);
			}
			// Set before SendStart so that the stage starts in normal mode; the HP gauge test
			// reads the ModeNormal line count for the same reason.
			SetupDataInfo.Get.i_ModeLevel = (int)MODE_LEVEL_TYPE.NORMAL;
			SendStart(init);
			Assert.Equal("MainGameScene", Application.loadedLevelName);
			// Set only after the scene has loaded, since the Player-tagged object exists only
			// then.
			PlayerShip().GetComponent<DamageInfo>().Unkillable = true;
		}

		static GameObject PlayerShip() { return GameObject.FindWithTag("Player"); }
		static BossSpawner Spawner() { return GameObject.Find("BossSpawner").GetComponent<BossSpawner>(); }

		// the stage's waves run until its boss comes in; then until it stands and fights
		static BossAttackBehavior NextBoss()
		{
			BossAttackBehavior boss = null;
			// t counts stepped seconds, up to 40; the loop stops on the first frame that has a
			// BossAttackBehavior.
			for (float t = 0f; t < 40f && boss == null; t += Frame)
			{
				Player.Step(Frame);
				boss = UnityEngine.Object.FindObjectOfType<BossAttackBehavior>();
			}
			Assert.NotNull(boss);
			return boss;
		}

		static void UntilFighting(BossAttackBehavior boss)
		{
			// Up to 10 stepped seconds for the boss to reach its war state, else the assertion
			// fails.
			for (float t = 0f; t < 10f && !boss.IsBossWarState(); t += Frame) Player.Step(Frame);
			Assert.True(boss.IsBossWarState());
		}

		// the plane holds its fire, so that only the test's own damage counts
		static void HoldFire() { PlayerShip().GetComponent<PlayerBehavior>().OnStopShot(120f); }

		static DamageInfo Part(BossAttackBehavior boss, string name) { return boss.transform.Find(name).GetComponent<DamageInfo>(); }

		/// <summary>
		/// Paths are relative to MainUICamera, for example "BossHP/BossGaugeUI/LineCountLabel".
		/// </summary>
		static UILabel Label(string path) { return GameObject.Find("MainUICamera/" + path).GetComponent<UILabel>(); }

		[Fact]
		public void ABossComesAsItsStagesAppearRowSaysAndRunsASkillOfItsTable()
		{
			StartStage();
			// Appear row of the first stage, which the first boss must come from.
			var row = GaldeVioDataMgr.Get.FindBossAppearData(1);

			var boss = NextBoss();

			Assert.Contains(boss.BossData.BossID, row.Boss);
			Assert.Equal(2, Spawner().get_data_index());
			Assert.Equal(row.StageScript, Label("BossAppearUI/StageLabel").text);
			// Only the prefix is checked: the boss's name and a space, whatever follows.
			Assert.StartsWith(boss.BossData.BossName + " ", Label("BossAppearUI/BossLabel").text);

			UntilFighting(boss);
			var slots = boss.GetComponents<BossSkillFire>();
			// A SkillID of 0 counts as an empty slot, so this waits up to 10 seconds for any slot
			// to take a skill.
			for (float t = 0f; t < 10f && slots.All(s => s.SkillID == 0); t += Frame) Player.Step(Frame);
			var fired = slots.First(s => s.SkillID != 0).SkillID;
			var parts = GaldeVioDataMgr.Get.FindBossPartsAbilityData(boss.BossData.Parts[0]);
			// The fired skill may come from the body's own list or from its first part's list.
			Assert.Contains(fired, boss.BossData.SkillID.Concat(parts.SkillIDs));
			var attack = GaldeVioDataMgr.Get.FindBossSkillData(fired).AttackType;
			// The skill's AttackType names a prefab under Boss/Skill; the type of that prefab's
			// MonoBehaviour must then have a live instance in the scene.
			var skill = ((GameObject)Resources.Load("Boss/Skill/" + attack)).GetComponent<MonoBehaviour>().GetType();
			Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType(skill));
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void ANormalStagesFlightSendsItsSharkMissilesDownThePlanesLane()
		{
			StartStage();
			ShorkMissileBehavior shark = null;
			// Up to 12 stepped seconds for the first shark missile.
			for (float t = 0f; t < 12f && shark == null; t += Frame)
			{
				Player.Step(Frame);
				shark = UnityEngine.Object.FindObjectOfType<ShorkMissileBehavior>();
			}

			Assert.NotNull(shark);		// the first salvo of the first minute, before the boss comes
			Assert.Equal(601, shark.GetComponent<RewardInfo>().EnemyID);
			var at = shark.transform.position;
			Player.Run(1.5f);			// the warning lane first, then it runs down the screen
			// Passes if the missile is gone or has moved more than 300 units towards lower z
			// within 1.5 seconds.
			Assert.True(!shark.gameObject.activeSelf || shark.transform.position.z < at.z - 300f);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void APartTakesDamageAndBreaksAtZeroHP()
		{
			StartStage();
			var boss = NextBoss();
			UntilFighting(boss);
			HoldFire();
			var part = Part(boss, "Object01");
			var list = boss.GetComponent<BossSkillManager>().GetPartObjectList();

			part.OnDamage(100, PlayerShip());
			// The upper bound allows for extra damage on top of the 100; the lower bound of 1
			// keeps the part alive: with MaxHP 1000 the range is 1 to 900.
			Assert.InRange(part.CurrentHP, 1, part.MaxHP - 100);		// and the plane's extra boss damage (BossAddDamage)
			Assert.True(part.gameObject.active);

			// Dealing exactly the HP that is left brings the part to zero.
			part.OnDamage(part.CurrentHP, PlayerShip());
			Assert.False(part.gameObject.active);
			// The entries are expected in order: list[0] for Object01, which broke, list[1] for
			// the other part, still whole.
			Assert.True(((BossSkillManager.sBossPartsInfo)list[0]).mPartDestroyed);
			Assert.False(((BossSkillManager.sBossPartsInfo)list[1]).mPartDestroyed);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void TheStunGaugeStunsTheBossAtFullAndFillsAgain()
		{
			// Two stunners: the first click spends one and lets the gauge refill, the second
			// spends the last.
			StartStage(stunners: 2);
			var boss = NextBoss();
			HoldFire();
			var panel = GameObject.Find("MainUICamera/BossStunnerPanel").transform;
			var button = panel.Find("BossStunnerButton").gameObject;
			var gauge = panel.Find("BossStunnerGauge").GetComponent<BossStunGauge>();
			UntilFighting(boss);
			// One more frame after the war state so that the button shows the full gauge.
			Player.Step(Frame);
			Assert.True(button.active, "full at first");		// the gauge starts full

			button.SendMessage("OnClick");
			Player.Step(Frame);
			var at = boss.transform.position;
			// The position is taken a frame after the click and must not change in 2 seconds but
			// must change in the 2 after, so the stun lasts between about 2 and 4 seconds.
			Player.Run(2f);
			Assert.Equal(at, boss.transform.position);		// stunned: it neither moves nor attacks
			Assert.False(button.active, "spent");
			Player.Run(2f);
			Assert.NotEqual(at, boss.transform.position);	// the stun's time is over
			// Up to 20 stepped seconds for the gauge to fill again.
			for (float t = 0f; t < 20f && !button.active; t += Frame) Player.Step(Frame);
			Assert.True(button.active, "full again");
			Assert.True(gauge.fCoolTime >= 15f);		// the stunner's cool time (eStoreItem)

			button.SendMessage("OnClick");			// the last stunner: the stunner goes
			Player.Step(Frame);
			Assert.False(panel.Find("BossStunnerGauge").gameObject.active);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void TheHPGaugeShowsTheLinesOfItsStage()
		{
			StartStage();
			var boss = NextBoss();
			UntilFighting(boss);
			HoldFire();
			var gauge = GameObject.Find("MainUICamera/BossHP").GetComponent<BossHPGaugeBar>();
			// Line count of stage 1 in normal mode, the mode StartStage sets.
			int lines = GaldeVioDataMgr.Get.FindBossHPLineCount(1).ModeNormal;

			Assert.Equal(lines, gauge.InitBossLineCount);
			Assert.Equal("X" + lines, Label("BossHP/BossGaugeUI/LineCountLabel").text);
			Assert.Equal(string.Format("{0} Lv {1}", boss.BossData.BossName, boss.BossData.Level), Label("BossHP/BossGaugeUI/BossInfoLabel").text);
			// Body and both parts together: with 5000, 1000 and 1000 the gauge must start at 7000.
			int whole = boss.GetComponent<DamageInfo>().MaxHP + Part(boss, "Object01").MaxHP + Part(boss, "Object02").MaxHP;
			Assert.Equal(whole, gauge.InitTotalBossHP);

			// Taking one line's HP drops the current line by one: with 5 lines it must show 4.
			gauge.ReceiveDamage(gauge.PerLineHP, true);		// a line's worth of the boss's HP
			Player.Step(Frame);
			Assert.Equal(lines - 1, gauge.CurrentBossLine);
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void ADestroyedBossIsCountedAndTheStageGoesOnWithItsMusic()
		{
			StartStage();
			// Names of the looping clips that are playing, joined by commas, so "Stage" means
			// exactly one such source.
			Func<string> music = () => string.Join(",", UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying && s.loop).Select(s => s.clip.name));
			Assert.Equal("Stage", music());
			var boss = NextBoss();
			UntilFighting(boss);
			Assert.Equal("BossBGM", music());	// the boss's music in place of the stage's
			HoldFire();

			boss.GetComponent<DamageInfo>().OnDamage(boss.GetComponent<DamageInfo>().CurrentHP, PlayerShip());
			// Relies on boss comparing equal to null once its object is destroyed; up to 15
			// seconds.
			for (float t = 0f; t < 15f && boss != null; t += Frame) Player.Step(Frame);

			Assert.True(boss == null, "the boss is still there");
			Assert.Equal(1, Global.Player.GameInfo.BossKill);
			Assert.Equal(1, Global.Player.GameInfo.CurrentBossDestroyTotalCount);
			Assert.False(Spawner().BossAppearing);
			EnemyBaseBehavior[] wave = null;
			// Up to 20 stepped seconds for any enemy of the next waves to appear.
			for (float t = 0f; t < 20f && (wave == null || wave.Length == 0); t += Frame)
			{
				Player.Step(Frame);
				wave = UnityEngine.Object.FindObjectsOfType<EnemyBaseBehavior>();
			}
			Assert.NotEmpty(wave);
			Assert.Equal("Stage", music());
			Assert.Empty(Player.Exceptions);
		}

		// rules the jobs rest on

		[Fact]
		public void EachStageBringsABossOfItsRowNotAmongTheLastFourThatCame()
		{
			StartStage();
			Player.Step(Frame);
			HoldFire();
			var came = new System.Collections.Generic.List<int>();
			// Records each boss id as it appears, in order.
			Global.Player.GameInfo.OnBossAppear += id => came.Add(id);

			// Called directly eight times, with no frames between, so only the choice of boss is
			// tested.
			for (int i = 0; i < 8; i++) Spawner().ProcessAppearLogic();

			Assert.Equal(8, came.Count);
			for (int i = 0; i < came.Count; i++)
			{
				// Rows cycle 1, 2, 3, 1, ...: i = 4 gives row 2 and i = 7 gives row 2.
				Assert.Contains(came[i], GaldeVioDataMgr.Get.FindBossAppearData(i % 3 + 1).Boss);
				var name = GaldeVioDataMgr.Get.FindBossAbilityData(came[i]).BossName;
				// Compares by name with up to four bosses before i: i = 2 checks came[0] and
				// came[1], i = 6 checks came[2] to came[5].
				Assert.DoesNotContain(name, came.Skip(Math.Max(0, i - 4)).Take(Math.Min(i, 4)).Select(id => GaldeVioDataMgr.Get.FindBossAbilityData(id).BossName));
			}
			Assert.Empty(Player.Exceptions);
		}

		[Fact]
		public void BrokenPartsStopTheirSkillsAndLetLooseTheSkillThatWaitsForThem()
		{
			StartStage();
			var boss = NextBoss();
			UntilFighting(boss);
			HoldFire();
			var parts = GaldeVioDataMgr.Get.FindBossPartsAbilityData(boss.BossData.Parts[0]);
			// Single requires exactly one nonzero body skill whose DestroyParts is the first
			// part's type; any other count throws.
			int loose = boss.BossData.SkillID.Single(id => id != 0 && GaldeVioDataMgr.Get.FindBossSkillData(id).DestroyParts == parts.PartsType);
			var slot = boss.GetComponents<BossSkillFire>().Single(s => s.Slot == BossSkillManager.BOSS_SKILL_TYPE.NORMAL_ATTACK);

			foreach (var name in new[] { "Object01", "Object02" }) Part(boss, name).OnDamage(Part(boss, name).CurrentHP, PlayerShip());
			var fired = new System.Collections.Generic.List<int>();
			for (float t = 0f; t < 30f && fired.Count < 2; t += Frame)
			{
				// A slot not under Control counts as 0, so taking control with a skill counts as a
				// new skill.
				int before = slot.Control ? slot.SkillID : 0;
				Player.Step(Frame);
				if (slot.Control && slot.SkillID != before) fired.Add(slot.SkillID);
			}

			Assert.Equal(2, fired.Count);
			Assert.Equal(loose, fired[0]);		// the loosed skill first, then the body's others in turn; the parts' own no more
			Assert.DoesNotContain(fired[1], parts.SkillIDs);
			// The second skill must not wait on any broken part.
			Assert.Equal(BOSS_PARTS_TYPE.None, GaldeVioDataMgr.Get.FindBossSkillData(fired[1]).DestroyParts);
			Assert.Empty(Player.Exceptions);
		}
	}
}
