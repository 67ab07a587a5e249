// The bosses: one boss ship per BOSS_TYPE (the spawner's mBossShips), each with BossAttackBehavior, BossSkillManager
// and its two skill slots (BossSkillFire: the skill prefabs in BOSS_ATTACK_TYPE order), DamageInfo, BossDamageHandler,
// RewardInfo and a trigger collider; its firing points (ShotPos, ShotPos1-4 down, ShotPos5-8 four ways, Gatling,
// MainLaserPos); two parts, Object01 on the left and Object02 on the right (BossPartBehavior, DamageInfo,
// BossPartDamageHandler, their own firing points, the models stand turned -90 about x as exported); and its
// destruction (BossDestroyEffect). Then one prefab per boss skill class and the bullets, lasers and flames they fire.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Internal;

namespace Host
{
	public static partial class Prefabs
	{
		static partial void RegisterBoss()
		{
			Player.RegisterPrefab("Boss/Effect", () =>
			{
				var go = new GameObject("BossEffect");
				var particle = go.AddComponent<ParticleSystem>();
				particle.duration = 1f;
				particle.loop = false;
				return go;
			});
			Player.RegisterPrefab("Boss/Flash", () =>
			{
				var go = new GameObject("BossFlash");		// the chaser laser's muzzle flash turns its first child
				GamePart(go, "Flash", Vector3.zero).AddComponent<ParticleSystem>();
				return go;
			});
			Player.RegisterPrefab("Boss/Bullet", () => BossShot<MissileBullet>("BossBullet", 12f));
			Player.RegisterPrefab("Boss/ReflectBullet", () => BossShot<ReflectBullet>("BossReflectBullet", 12f));
			Player.RegisterPrefab("Boss/CrescendoBullet", () => BossShot<BossCrescendoBullet>("BossCrescendoBullet", 12f));
			Player.RegisterPrefab("Boss/RocketMissile", () => BossShot<BossRocketMissile>("BossRocketMissile", 14f));
			Player.RegisterPrefab("Boss/GuidedMissile", () => BossShot<BossGuidedBullet>("BossGuidedMissile", 14f));
			Player.RegisterPrefab("Boss/ExplosionBullet", () =>
			{
				var go = BossShot<ExplosionBullet>("BossExplosionBullet", 20f);
				go.GetComponent<ExplosionBullet>().ExplosionObject = GamePrefabs("Boss/Effect")[0];
				return go;
			});
			Player.RegisterPrefab("Boss/Mine", () =>
			{
				var go = BossShot<SpreadMineBullet>("BossMine", 20f);
				var mine = go.GetComponent<SpreadMineBullet>();
				mine.m_BulletObj = GamePrefabs("Boss/Bullet")[0];
				mine.m_Explosion = GamePrefabs("Boss/Effect")[0];
				mine.m_fExplosionDelayTime = 3f;
				return go;
			});
			Player.RegisterPrefab("Boss/StunBullet", () =>
			{
				var go = BossShot<BossBulletStun>("BossStunBullet", 16f);
				var stun = go.GetComponent<BossBulletStun>();
				stun.m_collisionTags = new List<string> { "Player" };
				stun.m_effectHitTags = new List<string> { "Player" };
				stun.effectObj = GamePrefabs("Boss/Effect")[0];
				return go;
			});
			Player.RegisterPrefab("Boss/Laser", () => BossBeam<BoxCollider>("BossLaser", c => { c.size = new Vector3(30f, 30f, 1000f); c.center = new Vector3(0f, 0f, -500f); }));
			Player.RegisterPrefab("Boss/FirePillar", () => BossBeam<CapsuleCollider>("BossFirePillar", c => { c.radius = 40f; c.height = 300f; c.direction = 2; }));
			Player.RegisterPrefab("Boss/Fire", () => BossBeam<BoxCollider>("BossFire", c => { c.size = new Vector3(80f, 30f, 300f); c.center = new Vector3(0f, 0f, -150f); }));
			Player.RegisterPrefab("Boss/Turret", () => new GameObject("BossTurret"));
			Player.RegisterPrefab("Boss/FlameShield", () =>
			{
				var go = new GameObject("BossFlameShield") { tag = "Enemy" };
				go.AddComponent<BossFlameShield>();
				go.AddComponent<DamageInfo>();
				var sphere = go.AddComponent<SphereCollider>();
				sphere.isTrigger = true;
				sphere.radius = 180f;
				foreach (var name in new[] { "Boss_Shield_Loop", "Boss_Shield_20%", "Boss_Shield_End", "Boss_Shield_Loop_End" })
					GamePart(go, name, Vector3.zero).AddComponent<ParticleSystem>();
				return go;
			});

			foreach (BOSS_ATTACK_TYPE type in Enum.GetValues(typeof(BOSS_ATTACK_TYPE)))
			{
				var skill = BossSkillClass(type);
				Player.RegisterPrefab("Boss/Skill/" + type, () =>
				{
					var go = new GameObject(skill.Name);
					var c = go.AddComponent(skill);
					foreach (var f in skill.GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => f.FieldType == typeof(GameObject)))
						f.SetValue(c, GamePrefabs("Boss/" + BossSkillObject(f.Name))[0]);
					return go;
				});
			}

			BossShip(BOSS_TYPE.IronCrab, BOSS_PARTS_TYPE.Claw, null);
			BossShip(BOSS_TYPE.SandWorm, BOSS_PARTS_TYPE.Turret, boss =>
			{
				var zone = boss.AddComponent<BossSkillSlowZone>();
				zone.DigZone = GamePart(boss, "DigZone", Vector3.zero);
				zone.MoveZone = GamePart(boss, "MoveZone", Vector3.zero);
				zone.RumbleZone = GamePart(boss, "RumbleZone", Vector3.zero);
			});
			BossShip(BOSS_TYPE.AbyssEye, BOSS_PARTS_TYPE.TrinityArms, boss =>
			{
				var weapon = boss.AddComponent<SpecialWeapon>();
				weapon.shotTransform = boss.transform.Find("MainLaserPos");
				weapon.throwTransform = boss.transform.Find("ShotPos");
				weapon.setPrefabNear = weapon.setPrefabFar = weapon.particleObject = GamePrefabs("Boss/Effect")[0];
				weapon.shotObject = GamePrefabs("Boss/Laser")[0];
				weapon.throwObject = GamePrefabs("Boss/Bullet")[0];
			});
			BossShip(BOSS_TYPE.HeavyGunner, BOSS_PARTS_TYPE.Claw, boss => boss.AddComponent<BossHeavyGunnerBehavior>());	// the hell mode's boss, which comes back each stage
		}

		/// <summary>The skill class of an attack type: BossNAMESkill, or BossNAME (BossSpreadMine), or BossNAMESpawner (BossVulcanSpawner).</summary>
		static Type BossSkillClass(BOSS_ATTACK_TYPE type)
		{
			var game = typeof(BossSkillManager).Assembly;
			return new[] { "Boss{0}Skill", "Boss{0}", "Boss{0}Spawner" }.Select(f => game.GetType(string.Format(f, type))).First(t => t != null);
		}

		/// <summary>The boss prefab a skill's object field holds: its bullets, lasers and flames by the field's name, else an effect.</summary>
		static string BossSkillObject(string field)
		{
			switch (field)
			{
				case "prefabCrescendoBullet": case "Prefab_CrescendoBullet": return "CrescendoBullet";
				case "prefabReflectBullet": return "ReflectBullet";
				case "Prefab_ExplosionBullet": return "ExplosionBullet";
				case "m_mine": return "Mine";
				case "m_missile": return "RocketMissile";
				case "Missile": return "GuidedMissile";
				case "bullet": return "StunBullet";
				case "Prefab": return "FirePillar";
				case "fire": return "Fire";
				case "shield": return "FlameShield";
				case "turrectObj": return "Turret";
				case "prefabBulletZero": return "Effect";
				case "Prefab_Laser": case "laserShot": case "laserObj": case "ChaserLaserObject": case "ConsecutiveLaserObject": return "Laser";
			}
			var name = field.ToLower();
			return name.Contains("bullet") || name.Contains("projec") || name.Contains("missile") || name.Contains("popcorn") ? "Bullet" : "Effect";
		}

		/// <summary>A boss bullet: T moves it, DamageInfo gives its damage, a trigger sphere hits the player.</summary>
		static GameObject BossShot<T>(string name, float radius) where T : BulletBase
		{
			var go = new GameObject(name) { tag = "EnemyBullet" };
			var missile = go.AddComponent<T>() as MissileBullet;
			if (missile != null)
			{
				missile.speed = 250f;
				missile.ignoreTags = new List<string> { "Enemy", "EnemyBullet", "Missile" };
			}
			go.AddComponent<DamageInfo>().damage = 10;
			var sphere = go.AddComponent<SphereCollider>();
			sphere.isTrigger = true;
			sphere.radius = radius;
			return go;
		}

		/// <summary>A laser or flame that stays where its skill puts it: DamageInfo and a trigger collider of its shape.</summary>
		static GameObject BossBeam<T>(string name, Action<T> shape) where T : Collider
		{
			var go = new GameObject(name) { tag = "EnemyBullet" };
			go.AddComponent<DamageInfo>().damage = 10;
			var collider = go.AddComponent<T>();
			collider.isTrigger = true;
			shape(collider);
			return go;
		}

		static void BossShip(BOSS_TYPE type, BOSS_PARTS_TYPE parts, Action<GameObject> setup)
		{
			Player.RegisterPrefab("Boss/" + type, () =>
			{
				var boss = new GameObject(type.ToString()) { tag = "Enemy" };
				boss.AddComponent<BossAttackBehavior>()._BossData = new QDataBossAbility();	// a [Serializable] field: never null in a prefab
				boss.AddComponent<BossSkillManager>();
				var skills = GamePrefabs(Enum.GetNames(typeof(BOSS_ATTACK_TYPE)).Select(n => "Boss/Skill/" + n).ToArray());
				foreach (var slot in new[] { BossSkillManager.BOSS_SKILL_TYPE.NORMAL_ATTACK, BossSkillManager.BOSS_SKILL_TYPE.MOVE })
				{
					var fire = boss.AddComponent<BossSkillFire>();
					fire.Slot = slot;
					fire.SkillPrefabs = skills;
				}
				boss.AddComponent<DamageInfo>();
				boss.AddComponent<BossDamageHandler>();
				boss.AddComponent<RewardInfo>();
				boss.AddComponent<BossBGM>().bgmStartUpClip = new AudioClip { name = "BossBGM" };
				var box = boss.AddComponent<BoxCollider>();
				box.isTrigger = true;
				box.size = new Vector3(240f, 60f, 160f);

				BossPoint(boss, "ShotPos", 0f, -80f, 180f);
				for (int i = 1; i <= 4; i++) BossPoint(boss, "ShotPos" + i, (i % 2 == 1 ? -1f : 1f) * (i <= 2 ? 60f : 110f), i <= 2 ? -80f : -50f, 180f);
				for (int i = 5; i <= 8; i++) BossPoint(boss, "ShotPos" + i, i <= 6 ? 60f : -60f, i == 5 || i == 8 ? 60f : -60f, 45f + 90f * (i - 5));
				BossPoint(boss, "Gatling", 0f, -40f, 180f);
				BossPoint(boss, "MainLaserPos", 0f, -80f, 180f);
				BossPart(boss, "Object01", parts, false, -170f, 2, 4);
				BossPart(boss, "Object02", parts, true, 170f, 3, 5);

				var end = GamePart(boss, "DestroyEffect", Vector3.zero).AddComponent<BossDestroyEffect>();
				end.bossBody = boss;
				end.Effects = GamePrefabs("Boss/Effect", "Boss/Effect", "Boss/Effect").ToList();
				end.EffectTimes = new List<float> { 0f, 0.5f, 1f };
				end.EffectObjs = new List<GameObject> { boss.transform.Find("Object01").gameObject, boss.transform.Find("Object02").gameObject };
				end.ClearEffectPrefab = GamePrefabs("Boss/Effect")[0];
				if (setup != null) setup(boss);
				return boss;
			});
		}

		/// <summary>A part of a boss beside its body: its own firing points ShotPos (down) and the numbered ones the part skills
		/// look for on this side, and the sub cannon that the spin and side shots turn.</summary>
		static void BossPart(GameObject boss, string name, BOSS_PARTS_TYPE type, bool right, float x, params int[] points)
		{
			var part = GamePart(boss, name, new Vector3(x, 0f, 0f));
			part.tag = "Enemy";
			part.transform.rotation = Quaternion.Euler(-90f, 0f, 0f);
			var behavior = part.AddComponent<BossPartBehavior>();
			behavior.mParent = boss;
			behavior.mShotType = type;
			behavior.mRightSide = right;
			behavior.eShotPos = new List<GameObject>();
			part.AddComponent<DamageInfo>();
			part.AddComponent<BossPartDamageHandler>();
			var sphere = part.AddComponent<SphereCollider>();
			sphere.isTrigger = true;
			sphere.radius = 50f;
			BossPoint(part, "ShotPos", x, -50f, 180f);
			foreach (int n in points) BossPoint(part, "ShotPos" + n, x, -50f, 180f);
			BossPoint(part, "Boss_Trinity_sub_cannon", x, 0f, 0f);
		}

		/// <summary>A point of a boss at (x, z) from the boss's centre, facing the yaw (180: down the screen).</summary>
		static void BossPoint(GameObject parent, string name, float x, float z, float yaw)
		{
			var go = GamePart(parent, name, Vector3.zero);
			go.transform.position = new Vector3(x, 0f, z);
			go.transform.rotation = Quaternion.Euler(0f, yaw, 0f);
		}
	}
}
