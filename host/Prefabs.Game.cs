// The stage's enemy prefabs, which the game scene hands to the Preloader and the spawn manager: each kind
// with its own behaviour (its move state is chosen at spawn from the appear table), EnemyBehavior (hits and
// the out-of-bounds check), DamageInfo, EnemyDamageHandler, EnemyInfo, RewardInfo and a trigger collider;
// its model with the attack animations (and a named part beside it), its firing point, and the bullets it fires;
// and the score text shown over a shot-down enemy, which fades out and grows.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Internal;

namespace Host
{
	public static partial class Prefabs
	{
		/// <summary>The registered prefabs at these paths.</summary>
		public static GameObject[] GamePrefabs(params string[] paths)
		{
			// The result keeps the order of `paths`, and callers index into it by position (the
			// [0] after a single path).
			return paths.Select(p => (GameObject)Resources.Load(p)).ToArray();
		}

		static partial void RegisterGame()
		{
			Player.RegisterPrefab("Enemy/EnemyMissile", () => GameBullet<EnemyMissileBehavior>("EnemyMissile"));
			Player.RegisterPrefab("Enemy/EnemyMissileFixed", () => GameBullet<EnemyMissileLevelingBehavior>("EnemyMissileFixed"));
			// The beam's trigger box is 20 x 20 x 600, long along z; other bullets get the default
			// 16-unit cube.
			Player.RegisterPrefab("Enemy/EnemyBeam", () => GameBullet<DamageInfo>("EnemyBeam", new Vector3(20f, 20f, 600f)));
			Player.RegisterPrefab("Enemy/SharkWarningLane", () => new GameObject("SharkWarningLane"));
			Player.RegisterPrefab("FX/ScoreText", () =>
			{
				var go = new GameObject("ScoreText");
				go.AddComponent<TimeDespawner>().LifeTime = 1f;
				var text = GamePart(go, "Text", Vector3.zero);
				text.AddComponent<tk2dTextMesh>();
				// over its life the text fades out and grows (animTween)
				var fade = text.AddComponent<animTweenFadeOutTk2dTextmesh>();
				fade.duration = 1f;
				fade.startAlpha = 1f;
				var grow = text.AddComponent<animTweenScale>();
				grow.duration = 1f;
				grow.startScale = 1f;
				grow.endScale = 1.5f;
				return go;
			});

			GameEnemy<RiderBehavior>("Rider");
			GameEnemy<RoketRiderBehavior>("RocketRider", "Enemy_B_Missile");
			GameEnemy<KillerBBehavior>("KillerB");
			GameEnemy<HuntingCBehavior>("HuntingC");
			GameEnemy<DronBehavior>("Dron");
			GameEnemy<EscortABehavior>("EscortA");
			GameEnemy<GuardMachineBehavior>("GuardMachine");
			GameEnemy<EscortBBehavior>("EscortB");
			GameEnemy<EscortHBehavior>("EscortH");
			GameEnemy<BeamChaserBehavior>("BeamChaser");
			GameEnemy<BounsMissileBehavior>("BonusMissile");
			GameEnemy<RiderBehavior>("PowerUpRider");
			// The setup runs in each factory call, after every component is in place, so it sees
			// the finished enemy.
			GameEnemy<ShorkMissileBehavior>("ShorkMissile", null, shark => shark.soundShortMissileWarning = GamePrefabs("Enemy/SharkWarningLane")[0]);
			// i = 1..3 gives "EnemyShipTemplate_Floating01".."03" with parts
			// "Floating_01_Mesh".."Floating_03_Mesh"; {0:00} pads to two digits.
			for (int i = 1; i <= 3; i++) GameEnemy<BrokenPlaneBehavior>("EnemyShipTemplate_Floating0" + i, string.Format("Floating_{0:00}_Mesh", i));
		}

		/// <summary>Registers "Enemy/NAME": an enemy of behaviour T, with the named part (if any) beside its model.</summary>
		static void GameEnemy<T>(string name, string part = null, System.Action<T> setup = null) where T : EnemyBaseBehavior
		{
			Player.RegisterPrefab("Enemy/" + name, () =>
			{
				var go = new GameObject(name) { tag = "Enemy" };
				var model = GamePart(go, name + "_Model", Vector3.zero);
				if (part != null) GamePart(go, part, Vector3.zero);
				var animation = model.AddComponent<Animation>();
				foreach (var set in new[] { "Idle", "Attack_Ready", "Attack_Gun", "Attack_ReadyBack" })
					animation.AddClip(new AnimationClip { length = 0.3f }, set);

				var enemy = go.AddComponent<T>();
				enemy.enemyAnimation = animation;
				// The firing point is 40 units toward -z, which is down the screen, where the
				// player flies (the player sits at z 150 and enemies enter at z 800 and above).
				enemy.enemyMissileFiringPosition = GamePart(go, "FiringPosition", new Vector3(0f, 0f, -40f)).transform;
				enemy.enemyMissileArray = new List<GameObject>(GamePrefabs("Enemy/EnemyMissile", "Enemy/EnemyMissileFixed"));
				// Only the BeamChaser fires the beam; every other kind fires the plain missile.
				enemy.enemyMissile = GamePrefabs(typeof(T) == typeof(BeamChaserBehavior) ? "Enemy/EnemyBeam" : "Enemy/EnemyMissile")[0];
				go.AddComponent<EnemyBehavior>().FairyObj = model;
				go.AddComponent<DamageInfo>();
				// An empty array rather than null.
				go.AddComponent<EnemyDamageHandler>().m_Renderers = new Renderer[0];
				go.AddComponent<EnemyInfo>();
				go.AddComponent<RewardInfo>();
				var box = go.AddComponent<BoxCollider>();
				box.isTrigger = true;
				box.size = new Vector3(60f, 40f, 60f);
				if (setup != null) setup(enemy);
				return go;
			});
		}

		static GameObject GameBullet<T>(string name, Vector3? size = null) where T : Component
		{
			var go = new GameObject(name) { tag = "EnemyBullet" };
			// The `as` cast gives null when T is not a missile, for example DamageInfo for the
			// beam, so only missiles get the initial speed.
			var missile = go.AddComponent<T>() as EnemyMissileBehavior;
			if (missile != null) missile.initialSpeed = 300f;
			// When T is DamageInfo itself (the beam), the component just added is reused instead
			// of a second one being added.
			var damage = go.GetComponent<DamageInfo>();
			if (damage == null) damage = go.AddComponent<DamageInfo>();
			// a bullet is a collision (damageType 1, as the fire code sets it), whose damage DamageInfo scales by the
			// frame time: at 30 frames a second a hit takes one of the plane's lives (its table HP)
			damage.damageType = (int)DamageInfo.DamageType.COLLISION;
			damage.damage = 45;
			var box = go.AddComponent<BoxCollider>();
			box.isTrigger = true;
			// The default bullet hitbox is a 16-unit cube.
			box.size = size ?? new Vector3(16f, 16f, 16f);
			return go;
		}

		static GameObject GamePart(GameObject parent, string name, Vector3 localPosition)
		{
			var go = new GameObject(name);
			go.transform.parent = parent.transform;
			go.transform.localPosition = localPosition;
			return go;
		}
	}
}
