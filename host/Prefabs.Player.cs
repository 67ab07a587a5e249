// The player's weapon and bomb prefabs: the main weapon (Weapon) that WeaponEquip mounts, its bullets
// (a MissileBullet flying straight, the laser of the beam planes), each plane's add-shot bullet (a
// PlayerSubBullet kind, with the level visuals SubWeaponEquip puts on it), the sub planes' weapon
// (WeaponChild) with a bullet for each sub kind, and the bombs PlayerBomb drops. Player bullets are
// tagged "Missile" (what EnemyBehavior takes damage from) and pass through the player and each other.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Internal;

namespace Host
{
	public static partial class Prefabs
	{
		static readonly List<string> PlayerPassTags = new List<string> { "Player", "Missile" };

		/// <summary>The layers of the plane (with its parts) and of its bullets (the code's 15, and 21 of a Janus or
		/// shining bullet when it turns), which the project's collision matrix keeps apart.</summary>
		public const int PlaneLayer = 8, PlayerBulletLayer = 15, PlayerBulletTurnedLayer = 21;

		static partial void RegisterPlayer()
		{
			Physics.IgnoreLayerCollision(PlaneLayer, PlayerBulletLayer);
			Physics.IgnoreLayerCollision(PlaneLayer, PlayerBulletTurnedLayer);

			// the bullets' sprite collection: a sprite for each weapon level's bullet (and its risk-shot look) and each add shot
			Player.RegisterPrefab("Player/BulletSprites", () =>
			{
				var names = new List<string>();
				foreach (QDataUpGradeWeapon w in GaldeVioDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eUpgradeWeapon).Values) names.AddRange(new[] { w.Bullet, w.Bullet + "risk" });
				foreach (QDataWeaponAddShot a in GaldeVioDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eWeaponAddShot).Values) names.Add(a.ShotFX);
				var go = new GameObject("BulletSprites");
				go.AddComponent<tk2dSpriteCollectionData>().spriteDefinitions = names.Distinct().Select(n => new tk2dSpriteDefinition { name = n }).ToArray();
				return go;
			});
			Player.RegisterPrefab("Player/Weapon", () =>
			{
				var go = new GameObject("Weapon");
				go.AddComponent<Weapon>();
				return go;
			});
			Player.RegisterPrefab("Player/Bullet", () => PlayerMissile("Bullet", 1500f, 11f));
			Player.RegisterPrefab("Player/SuperBullet", () => PlayerMissile("SuperBullet", 1800f, 30f));
			Player.RegisterPrefab("Player/Laser", () => PlayerLaser("Laser"));
			Player.RegisterPrefab("Player/SuperLaser", () => PlayerLaser("SuperLaser"));
			foreach (var name in new[] { "ShotParticle", "Overheat", "UpgradeEffect", "HitParticle", "LevelVisual", "SplashEffect" })
				PlayerEffect(name);
			foreach (var name in new[] { "MainShot", "RiskShot", "SuperShot", "PlayerDamage", "PlayerInvincible" }) LobbySound("Sound/Sound/" + name + "_Obj");	// the weapon's shot sounds, the plane's hit sounds

			// add shots: the plane's own sub-bullet, one kind for each PLAYER_SUBWEAPON_TYPE its table names
			PlayerAddShot<SidePlayerSubBullet>("Side");
			PlayerAddShot<GuidePlayerSubBullet>("Guide");
			Player.RegisterPrefab("Player/AddShot/Splash", () =>
			{
				var go = new GameObject("Splash");
				go.AddComponent<DamageInfo>();
				var splash = go.AddComponent<SplashDamageBullet>();
				splash.splashRadius = 150f;
				splash.despawnTime = 0.5f;
				return go;
			});
			PlayerAddShot<BombPlayerSubBullet>("Bomb", b => b.BombVisual = GamePrefabs("Player/AddShot/Splash")[0]);
			PlayerAddShot<LaserPlayerSubBullet>("Laser", b => b.GetComponent<BoxCollider>().size = new Vector3(50f, 100f, 1000f));
			PlayerAddShot<ReflectPlayerSubBullet>("Reflect");
			PlayerAddShot<ReturnPlayerSubBullet>("Return");
			Player.RegisterPrefab("Player/AddShot/CapsuleSplash", () =>	// the line grenade's burst: a strip ahead of it
			{
				var go = new GameObject("CapsuleSplash");
				go.AddComponent<DamageInfo>();
				go.AddComponent<CapsuleSplashSubBullet>();
				return go;
			});
			PlayerAddShot<BombPlayerSubBullet>("LineGrenade", b =>
			{
				b.BombVisual = GamePrefabs("Player/AddShot/CapsuleSplash")[0];
				b.DestroyTime = 0.5f;	// it bursts half-way up the screen
			});
			PlayerAddShot<PlayerSubBullet>("Target", b => b.gameObject.AddComponent<TargetPlayerSubBullet>());	// aimed at an enemy (HomingShot)
			PlayerAddShot<WiperLaserPlayerSubBullet>("WiperLaser", b => b.GetComponent<BoxCollider>().size = new Vector3(9f, 10f, 1000f));

			// the sub planes' weapon and its bullets, by the sub's ShotFx (WeaponChild.InstantiateBullet)
			Player.RegisterPrefab("Player/Sub/Gun", () => PlayerMissile("SubGun", 900f, 8f));
			Player.RegisterPrefab("Player/Sub/Rocket", () =>
			{
				var go = PlayerBulletBase("SubRocket", 8f);
				var guided = go.AddComponent<GuidedBullet>();
				guided.strmExclusionTagList = new List<string>(PlayerPassTags);
				guided.strmFindTagList = new List<string> { "Enemy" };
				return go;
			});
			Player.RegisterPrefab("Player/Sub/Laser", () =>
			{
				var go = new GameObject("SubLaser") { tag = "Missile", layer = PlayerBulletLayer };
				go.AddComponent<DamageInfo>();
				go.AddComponent<TimeDespawner>().LifeTime = 0.3f;
				var box = go.AddComponent<BoxCollider>();
				box.isTrigger = true;
				box.size = new Vector3(16f, 10f, 1000f);
				box.center = new Vector3(0f, 0f, 500f);
				foreach (var fx in new[] { "SubShot_Laser1", "SubShot_Laser2", "SubShot_Laser3" })
					PlayerPart(go, fx).AddComponent<ParticleSystem>();
				return go;
			});
			Player.RegisterPrefab("Player/Sub/Flame", () =>
			{
				var go = new GameObject("SubFlame") { tag = "Missile", layer = PlayerBulletLayer };
				go.AddComponent<DamageInfo>();
				go.AddComponent<SubFlameBullet>().m_Lifetime = 0.4f;
				go.AddComponent<CapsuleCollider>().isTrigger = true;
				return go;
			});
			Player.RegisterPrefab("Player/Sub/BusterBlast", () =>	// the buster shell's burst, which hits each enemy in it once
			{
				var go = new GameObject("SubBusterBlast") { layer = PlayerBulletLayer };
				go.AddComponent<DamageInfo>();
				go.AddComponent<SplashDamageOnce>();
				go.AddComponent<SphereCollider>().isTrigger = true;
				return go;
			});
			Player.RegisterPrefab("Player/Sub/Buster", () =>
			{
				var go = PlayerBulletBase("SubBuster", 10f);
				var shell = go.AddComponent<BusterBullet>();
				shell.forwardVec = Vector3.forward;
				shell.ExplosionObject = GamePrefabs("Player/Sub/BusterBlast")[0];
				shell.ExcludeTagList = new List<string>(PlayerPassTags);
				return go;
			});
			Player.RegisterPrefab("Player/WeaponChildLeft", () => PlayerWeaponChild("WeaponChildLeft", true));
			Player.RegisterPrefab("Player/WeaponChildRight", () => PlayerWeaponChild("WeaponChildRight", false));

			// bombs: the blast over the whole screen (a tick of damage each half second for its three seconds),
			// the Claymore line's widening ring and the shining bomb's homing shots
			Player.RegisterPrefab("Player/Bomb", () =>
			{
				var go = new GameObject("Bomb");
				go.AddComponent<PlayerBombBehavior>();
				var blast = PlayerPart(go, "Explosion");
				blast.AddComponent<DamageInfo>();
				var area = blast.AddComponent<InstantBombDamage>();
				area.DamageCheckPattern = SplashDamageCheckPatern.Box;
				area.mRectWidth = 360f;
				area.mRectHeight = 360f;
				blast.AddComponent<PlayerBombExplosion>().adjustCrossPosition = new Vector3(0f, 0f, 360f);	// the box then covers the screen
				return go;
			});
			Player.RegisterPrefab("Player/ClaymoreBomb", () =>
			{
				var go = new GameObject("ClaymoreBomb");
				go.AddComponent<DamageInfo>();
				go.AddComponent<PlayerClaymoreBomb>();
				return go;
			});
			Player.RegisterPrefab("Player/ShiningBombBullet", () =>
			{
				var go = PlayerBulletBase("ShiningBombBullet", 20f);
				go.AddComponent<PlayerShiningBombBullet>();
				return go;
			});
			Player.RegisterPrefab("Player/ShiningBomb", () =>
			{
				var go = new GameObject("ShiningBomb");
				go.AddComponent<DamageInfo>();
				go.AddComponent<InstantBombDamage>().mRectWidth = 1300f;
				var bomb = go.AddComponent<PlayerShiningBomb>();
				bomb.attackEffects = GamePrefabs("Player/ShiningBombBullet");
				bomb.bombSpreadEffect = GamePrefabs("Player/SplashEffect")[0];
				bomb.bulletCount = 3;
				return go;
			});
		}

		/// <summary>A player bullet: tagged "Missile" on the bullets' layer, a DamageInfo and a trigger sphere of the given radius.</summary>
		static GameObject PlayerBulletBase(string name, float radius)
		{
			var go = new GameObject(name) { tag = "Missile", layer = PlayerBulletLayer };
			go.AddComponent<DamageInfo>();
			var sphere = go.AddComponent<SphereCollider>();
			sphere.isTrigger = true;
			sphere.radius = radius;
			return go;
		}

		/// <summary>A bullet that flies straight ahead (MissileBullet) with its sprite.</summary>
		static GameObject PlayerMissile(string name, float speed, float radius)
		{
			var go = PlayerBulletBase(name, radius);
			var missile = go.AddComponent<MissileBullet>();
			missile.speed = speed;
			missile.forwardVec = Vector3.forward;
			missile.ignoreTags = new List<string>(PlayerPassTags);
			PlayerSprite(go);
			return go;
		}

		/// <summary>The beam planes' main laser: a trigger box ahead of the gun, with a visual for each weapon level.</summary>
		static GameObject PlayerLaser(string name)
		{
			var go = new GameObject(name) { tag = "Missile", layer = PlayerBulletLayer };
			go.AddComponent<DamageInfo>();
			var box = go.AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.size = new Vector3(11f, 10f, 1200f);
			box.center = new Vector3(0f, 0f, 600f);
			var laser = go.AddComponent<PlayerLaserMainBullet>();
			laser.mLauncherVisual = GamePrefabs("Player/LevelVisual", "Player/LevelVisual", "Player/LevelVisual");
			laser.SLauncherVisual = laser.mLauncherVisual;
			return go;
		}

		static void PlayerEffect(string name)
		{
			Player.RegisterPrefab("Player/" + name, () =>
			{
				var go = new GameObject(name);
				var particles = go.AddComponent<ParticleSystem>();
				particles.duration = 0.3f;
				particles.loop = false;
				return go;
			});
		}

		/// <summary>Registers "Player/AddShot/NAME": a PlayerSubBullet of kind T with its sprite and its four level visuals.</summary>
		static void PlayerAddShot<T>(string name, System.Action<T> setup = null) where T : PlayerSubBullet
		{
			Player.RegisterPrefab("Player/AddShot/" + name, () =>
			{
				var go = PlayerBulletBase("AddShot" + name, 9f);
				go.AddComponent<BoxCollider>().isTrigger = true;
				var bullet = go.AddComponent<T>();
				bullet.speed = 1200f;
				bullet.ignoreCollisionTags = new List<string>(PlayerPassTags);
				bullet.bulletHitParticle = GamePrefabs("Player/HitParticle")[0];
				bullet.effectParticles = GamePrefabs("Player/LevelVisual", "Player/LevelVisual", "Player/LevelVisual", "Player/LevelVisual");
				PlayerSprite(go);
				if (setup != null) setup(bullet);
				return go;
			});
		}

		/// <summary>A sub plane's weapon: WeaponChild with the bullet of each sub kind.</summary>
		static GameObject PlayerWeaponChild(string name, bool left)
		{
			var go = new GameObject(name);
			var child = go.AddComponent<WeaponChild>();
			child.isLeft = left;
			child.MiniRaserGo = child.MiniBulletGo = child.VulcanBullet = child.DrillerBulletGo = GamePrefabs("Player/Sub/Gun")[0];
			child.HomingMissileGo = child.MissileGo = child.MissileGo_2 = GamePrefabs("Player/Sub/Rocket")[0];
			child.RaserNormalGo = GamePrefabs("Player/Sub/Laser")[0];
			child.FrameBulletGo = GamePrefabs("Player/Sub/Flame")[0];
			child.BusterBullet = child.BusterBullet_2 = GamePrefabs("Player/Sub/Buster")[0];
			return go;
		}

		static void PlayerSprite(GameObject bullet)
		{
			PlayerPart(bullet, "Sprite").AddComponent<tk2dSprite>().Collection = GamePrefabs("Player/BulletSprites")[0].GetComponent<tk2dSpriteCollectionData>();
		}

		static GameObject PlayerPart(GameObject parent, string name)
		{
			var go = new GameObject(name);
			go.transform.parent = parent.transform;
			return go;
		}
	}
}
