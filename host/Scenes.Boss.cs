// The bosses of the stage: the spawner's boss ships (in BOSS_TYPE order), the points a boss comes in by ("Spawn
// Position", above the screen) and fights from ("Appear Position"), the fire pillars' lanes (LaserSpawner), the
// chaser laser's flash that the preloader holds, and the boss's own UI under MainUICamera: the appearance banner
// (BossAppearUI), the HP gauge (BossHP) and the stunner (BossStunnerPanel: its gauge fills while a boss fights,
// its button stuns the boss).
using System;
using System.Linq;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		static partial void GameBoss(GameObject bossSpawner)
		{
			var spawner = bossSpawner.GetComponent<BossSpawner>();
			var warning = spawner.mAppearBossPos.position;
			bossSpawner.transform.position = new Vector3(0f, 0f, 1400f);	// a boss is made here, above the screen
			spawner.mAppearBossPos.position = warning;
			spawner.mBossShips = Prefabs.GamePrefabs(Enum.GetNames(typeof(BOSS_TYPE)).Select(n => "Boss/" + n).ToArray()).ToList();
			Child(bossSpawner, "Spawn Position").transform.position = new Vector3(0f, 0f, 1400f);
			Child(bossSpawner, "Appear Position").transform.position = new Vector3(0f, 0f, 560f);	// low enough to be hit (BossAttackBehavior.ProcessDamage)
			var lanes = Child(bossSpawner, "LaserSpawner");
			for (int i = 1; i <= 5; i++) Child(lanes, "Spawn" + i).transform.position = new Vector3(-240f + 120f * (i - 1), 0f, 795f);

			roots.First(r => r.name == "preloader").GetComponent<Preloader>().frn = Prefabs.GamePrefabs("Boss/Flash")[0];	// BossChaserLaserSkill
			// the shark missiles of each minute of a normal stage's flight (SpawnEnemyMgr.ShootShorkMissile): one a salvo at first, up to five
			roots.First(r => r.name == "SpawnEnemyMgr").GetComponent<SpawnEnemyMgr>().m_nSharkMissileByStage = new[] { 1, 2, 3, 4, 5 };

			var ui = roots.First(r => r.name == "MainUICamera");
			spawner.mHUDStageInfo = ui.transform.Find("StageInfoPanel").gameObject;

			var appear = Child(ui, "BossAppearUI");
			appear.tag = "BossAppearUI";
			appear.AddComponent<BossAppearUI>();
			Child(appear, "StageLabel").AddComponent<UILabel>();
			Child(appear, "BossLabel").AddComponent<UILabel>();

			var hp = Child(ui, "BossHP").AddComponent<BossHPGaugeBar>();
			hp.BossGaugeUI = BossGauge(hp.gameObject, "BossGaugeUI");
			hp.MiddleBossGaugeUI = BossGauge(hp.gameObject, "MiddleBossGaugeUI");

			var panel = Child(ui, "BossStunnerPanel");
			var button = Child(panel, "BossStunnerButton").AddComponent<BossStunnerButton>();
			var gauge = Child(panel, "BossStunnerGauge").AddComponent<BossStunGauge>();
			gauge.pBossSpawner = button.pBossSpawner = spawner;
			gauge.pActiveEffect = button.gameObject;		// the button lights up when the gauge is full
			gauge.omUISlider = Child(gauge.gameObject, "StunGauge").AddComponent<UISlider>();
			button.pBossStunGauge = gauge;
			panel.AddComponent<BossStunnerPanel>();
		}

		/// <summary>One of the HP gauge's two looks (boss, middle boss): the gauge with its line colour in front and the
		/// next line's behind, the damage and virtual sliders, the boss's name and the lines left.</summary>
		static GameObject BossGauge(GameObject hp, string name)
		{
			var gauge = Child(hp, name);
			BossSlider(gauge, "BossHpGaugeSlider", "GaugeForeground");
			Child(gauge, "GaugeBackground").AddComponent<UISlicedSprite>();
			BossSlider(gauge, "DamageSlider", "DamageForeground");
			BossSlider(gauge, "VirtualSlider", "VirtualForeground");
			Child(gauge, "BossInfoLabel").AddComponent<UILabel>();
			Child(gauge, "LineCountLabel").AddComponent<UILabel>();
			return gauge;
		}

		static void BossSlider(GameObject gauge, string name, string foreground)
		{
			var slider = Child(gauge, name).AddComponent<UISlider>();
			slider.foreground = Child(slider.gameObject, foreground).AddComponent<UISlicedSprite>().transform;
		}
	}
}
