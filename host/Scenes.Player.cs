// The player's plane in the stage: its control (InputController), its entry and states (PlayerDirection),
// its shadow, its main weapon (WeaponEquip mounting the Weapon prefab at its gun), its add shot
// (SubWeaponEquip with the plane's own sub-bullet and four muzzles), its bomb (PlayerBomb) and the two
// sub planes that follow it (FollowObject, SubTargetFollowObject) and fire the sub's weapon
// (WeaponChildEquip); the bomb gauge and button and the warp start panel under the in-game UI; and the
// preloader's weapon and bomb prefabs that these read. The plane's own parts (its add-shot bullet, its bomb, its weapon table)
// are those of the main plane the stage was started with, as PlayerControlMgr gives a plane.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>The preloader's prefabs of the planes' wing children and add shots, by plane type (the stage's
		/// and the lobby's 3D view alike).</summary>
		static void ArmPlanes(Preloader preloader)
		{
			preloader.weaponChildPrefabLeft = Prefabs.GamePrefabs("Player/WeaponChildLeft")[0];
			preloader.weaponChildPrefabRight = Prefabs.GamePrefabs("Player/WeaponChildRight")[0];
			preloader.addShotSaver1 = preloader.addShotSaver3 = preloader.addShotShooter1 = Prefabs.GamePrefabs("Player/AddShot/Side")[0];
			preloader.addShotSkyWing1 = preloader.addShotHuntress1 = preloader.flm = Prefabs.GamePrefabs("Player/AddShot/Guide")[0];
			preloader.addShotClaymore1 = Prefabs.GamePrefabs("Player/AddShot/Bomb")[0];
			preloader.addShotSilverHawk1 = preloader.addShotSkyWing3 = Prefabs.GamePrefabs("Player/AddShot/Laser")[0];
			preloader.addShotSaver2 = Prefabs.GamePrefabs("Player/AddShot/Reflect")[0];
			preloader.addShotSkyWing2 = Prefabs.GamePrefabs("Player/AddShot/Return")[0];
			preloader.addShotVolcano1 = Prefabs.GamePrefabs("Player/AddShot/LineGrenade")[0];
			preloader.addShotTopGun1 = Prefabs.GamePrefabs("Player/AddShot/Target")[0];
			preloader.addShotAngel1 = Prefabs.GamePrefabs("Player/AddShot/WiperLaser")[0];
		}

		static partial void GamePlayer(GameObject player)
		{
			var preloader = roots.Find(r => r.name == "preloader").GetComponent<Preloader>();
			preloader.weaponShot = Prefabs.GamePrefabs("Player/Bullet")[0];
			preloader.superbulletparticle = Prefabs.GamePrefabs("Player/SuperBullet")[0];
			preloader.weaponNLaser = Prefabs.GamePrefabs("Player/Laser")[0];
			preloader.weaponSLaser = Prefabs.GamePrefabs("Player/SuperLaser")[0];
			preloader.weaponShotParticle = Prefabs.GamePrefabs("Player/ShotParticle")[0];
			preloader.MainShotSound = Prefabs.GamePrefabs("Sound/Sound/MainShot_Obj")[0];
			preloader.riskShotSound = Prefabs.GamePrefabs("Sound/Sound/RiskShot_Obj")[0];
			preloader.superShotSound = Prefabs.GamePrefabs("Sound/Sound/SuperShot_Obj")[0];
			preloader.soundFXDamageObj = Prefabs.GamePrefabs("Sound/Sound/PlayerDamage_Obj")[0];	// a hit, and a hit the shield takes
			preloader.soundFXInvincibleObj = Prefabs.GamePrefabs("Sound/Sound/PlayerInvincible_Obj")[0];
			preloader.WeaponOverheat = Prefabs.GamePrefabs("Player/Overheat")[0];
			preloader.UpgradeEffectParticle = Prefabs.GamePrefabs("Player/UpgradeEffect")[0];
			ArmPlanes(preloader);

			var ship = Global.Player.GameInfo == null ? null : Global.Player.GameInfo.CurrentMainShip;
			if (ship == null) return;	// the scene loaded without a started flight (START_V31): no plane to arm
			var type = ship.FindPlaneAbilityData.PlaneType;
			player.GetComponent<PlayerBehavior>().m_PlaneType = type;
			player.AddComponent<InputController>();
			player.AddComponent<PlayerDirection>();
			Child(player, "Shadow").AddComponent<PlayerShadow>();

			var gun = Child(player, "Gun").transform;
			gun.localPosition = new Vector3(0f, 0f, 40f);
			var weapon = player.AddComponent<WeaponEquip>();
			weapon.WeaponMesh = Prefabs.GamePrefabs("Player/Weapon")[0];
			weapon.Root = gun;
			weapon.shotSound = preloader.MainShotSound;
			weapon.UpGradeWeaponInfo = ship.aeBullet.WeaponData;

			var addShot = player.AddComponent<SubWeaponEquip>();
			addShot.m_Bullet = (GameObject)typeof(Preloader).GetField("addShot" + type).GetValue(preloader);
			addShot.m_MuzzlePoint = gun;
			addShot.m_MuzzlePoints = new[] { GameMuzzle(player, "SubPosLeft", -30f, 20f), GameMuzzle(player, "SubPosRight", 30f, 20f),
				GameMuzzle(player, "SubPosLeft2", -50f, 0f), GameMuzzle(player, "SubPosRight2", 50f, 0f) };

			var bomb = player.AddComponent<PlayerBomb>();
			var group = Global.Util.GetPlayerGroup(type);
			bomb.bigBomb = Prefabs.GamePrefabs(group == MAIN_PLANE_GROUP.Claymore ? "Player/ClaymoreBomb" : group == MAIN_PLANE_GROUP.SilverHawk ? "Player/ShiningBomb" : "Player/Bomb")[0];
			bomb.deformedBomb_Trail = Prefabs.GamePrefabs("Player/Bomb")[0];	// the support bombing's blast over the screen (OnAirBombing)

			// the sub planes at the wings (when a sub is equipped), and the places they come back to after chasing an enemy
			var behavior = player.GetComponent<PlayerBehavior>();
			if (Global.Player.GameInfo.CurrentSubShip != null)
			{
				GameSubPlane(behavior.LeftWeapon, GameMuzzle(player, "childLeft", -90f, -40f), preloader.weaponChildPrefabLeft);
				GameSubPlane(behavior.RightWeapon, GameMuzzle(player, "childRight", 90f, -40f), preloader.weaponChildPrefabRight);
			}

			var ui = roots.Find(r => r.name == "MainUICamera");
			GameBombUI(ui, player);
			Child<WarpStartPanelHandler>(ui, "IngameWarpStartPanel");	// shown by the plane's entry on a warp start
			foreach (var part in player.GetComponentsInChildren<Transform>(true)) part.gameObject.layer = Prefabs.PlaneLayer;
		}

		static Transform GameMuzzle(GameObject player, string name, float x, float z)
		{
			var t = Child(player, name).transform;
			t.localPosition = new Vector3(x, 0f, z);
			return t;
		}

		static void GameSubPlane(GameObject sub, Transform place, GameObject weapon)
		{
			sub.transform.localPosition = place.localPosition;
			sub.AddComponent<FollowObject>();
			sub.AddComponent<SubTargetFollowObject>();
			var equip = sub.AddComponent<WeaponChildEquip>();
			equip.WeaponMesh = weapon;
			equip.Root = Child(sub, "Gun").transform;
			equip.Root.localPosition = new Vector3(0f, 0f, 30f);
		}

		/// <summary>The bomb's part of the in-game UI: the gauge (BoomGauge, BoomGaugeCharge) and the button,
		/// which sends OnBomb to the plane (InputController fires the bomb when the gauge is full) and then its click to the
		/// panel (PlayerBombEventHandler: a bomb gone off, the plane under its shield, is told to the game).</summary>
		static void GameBombUI(GameObject ui, GameObject player)
		{
			var panel = Child<PlayerBombEventHandler>(ui, "BombPanel").gameObject;
			var button = Child<UIButtonMessage>(panel, "Bomb Button");
			button.target = player;
			button.functionName = "OnBomb";
			var handOn = button.gameObject.AddComponent<UIButtonMessage>();
			handOn.target = panel;
			handOn.functionName = "OnClick";
			var gauge = Child(panel, "Bomb Gauge");
			gauge.AddComponent<UISlider>();
			Child<UISprite>(gauge, "BombGauge");
			Child(gauge, "FilledGauge");
			gauge.AddComponent<BoomGauge>().glowingEffect = Child(gauge, "Glow");
			Child(panel, "Disable Image");
			Child<BoomGaugeCharge>(panel, "Bomb Gauge Charge");
			Child<BoomTexture>(panel, "BoomTexture");
		}
	}
}
