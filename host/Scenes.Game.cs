// The game scenes: the stage with its spawners, the player's plane and the in-game UI under
// "MainUICamera", and the tutorial game.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		static void BuildMainGame()
		{
			// a guest's game comes without the start's game info: the one GameController makes when it wakes (GameInfoFactory)
			if (Global.Player.GameInfo == null) Global.Player.GameInfo = GameInfoFactory.Create();

			// The camera looks down on the x-z plane; the screen is 720 x 1080 around it (UtilFunc.CameraBounds).
			var camera = Root("Main Camera");
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			var music = camera.AddComponent<QBgm>();	// the stage's music, which a boss's destruction turns back on (QBgmMgr.PlayGameBGM)
			music.bgmClip = (AudioClip)Resources.Load("Sound/BGM/Stage", typeof(AudioClip));
			music.bgmBossRushClip = (AudioClip)Resources.Load("Sound/BGM/BossRush", typeof(AudioClip));	// mode 2's
			// Pitch 90° looks straight down from y 1000. At z 540 the view covers z 0 to 1080 and
			// x -360 to 360.
			camera.transform.position = new Vector3(0f, 1000f, 540f);
			camera.transform.rotation = Quaternion.Euler(90f, 0f, 0f);

			// the scrolling background (one, without art) and the stream mode's plane, which the stage clear and
			// the stream mode switch on and off (BackGroundControlMgr.StartStreamMode / EndStreamMode)
			var stageBackground = Root("Background01");	// woken before the manager, which lays out its planes after their script's Start
			var background = Root("BackGroundControlMgr");
			var flow = Child(stageBackground, "Background").AddComponent<BackgroundControllerExtend>();
			// 720 x 1080, the same as the screen area the camera covers.
			flow.Size = new Vector2(720f, 1080f);
			flow.m_TextureArray = new Texture[0];
			var backgrounds = background.AddComponent<BackGroundControlMgr>();
			backgrounds.BackGrounds_List = new System.Collections.Generic.List<GameObject> { stageBackground };
			backgrounds.StreamPlane = Child<StreamModePlane>(background, "StreamBackGround");
			var streaming = Child(backgrounds.StreamPlane.gameObject, "StreamPicture");	// the picture it fades
			streaming.transform.position = new Vector3(0f, 0f, 540f);	// at the view's centre
			streaming.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Unlit/Texture"));
			backgrounds.FXBackObject = Child(background, "FXBackObject");
			backgrounds.FXBackObject.AddComponent<ParticleSystem>();

			var ui = Root("MainUICamera");
			Child(ui, "StageInfoPanel");	// the stage clear reads the HUD's stage info (HUDStageInfoHandler) on it
			var allClear = Child<AllClearHandler>(ui, "IngameAllClearPanel");
			// Twelve children, "ResetData0".."ResetData11".
			allClear.resetDatas = new GameObject[12];
			for (int i = 0; i < allClear.resetDatas.Length; i++) allClear.resetDatas[i] = Child(allClear.gameObject, "ResetData" + i);

			var preloader = Root("preloader").AddComponent<Preloader>();
			preloader.FontSpawnPos = Prefabs.GamePrefabs("FX/ScoreText")[0].transform;	// the score over a shot-down enemy
			preloader._uiBombLabelRoot = preloader.FontSpawnPos.gameObject;			// and over a swept squadron
			Fill(preloader, 1);
			// The spawn manager below picks from these arrays by index: Unit 4 Dron, 5 EscortA;
			// Named 0 GuardMachine, 1 EscortB, 3 BeamChaser, 4 BonusMissile, 5 PowerUpRider.
			// Reordering a list means updating those indices.
			preloader.UnitPrefabEnemy = Prefabs.GamePrefabs("Enemy/Rider", "Enemy/RocketRider", "Enemy/KillerB", "Enemy/HuntingC", "Enemy/Dron", "Enemy/EscortA");
			preloader.NamedPrefabEnemy = Prefabs.GamePrefabs("Enemy/GuardMachine", "Enemy/EscortB", "Enemy/EscortH", "Enemy/BeamChaser", "Enemy/BonusMissile", "Enemy/PowerUpRider");
			preloader.ShipPrefabEnemy = Prefabs.GamePrefabs("Enemy/EnemyShipTemplate_Floating01", "Enemy/EnemyShipTemplate_Floating02", "Enemy/EnemyShipTemplate_Floating03");
			preloader.fkj = preloader.UnitPrefabEnemy[0];	// the stream mode's enemy (eStreamAppear 2001)
			// The pool's name matches its object's name.
			Add<SpawnPool>(Root("ObjectPool")).poolName = "ObjectPool";

			var bossSpawner = Add<BossSpawner>(Root("BossSpawner"));
			bossSpawner.tag = "BossSpawner";
			// The boss enters at z 900, the same as "AppearPointOnBoss".
			bossSpawner.mAppearBossPos.position = new Vector3(0f, 0f, 900f);

			var spawner = Add<SpawnEnemyMgr>(Root("SpawnEnemyMgr"));
			spawner.pbGuardMachine = preloader.NamedPrefabEnemy[0];
			spawner.pbBeamChaser = preloader.NamedPrefabEnemy[3];
			spawner.pbShorkMissile = Prefabs.GamePrefabs("Enemy/ShorkMissile")[0];
			spawner.pbBonusMissile = preloader.NamedPrefabEnemy[4];
			spawner.pbPowerUpRider = preloader.NamedPrefabEnemy[5];
			spawner.pbDron = preloader.UnitPrefabEnemy[4];
			spawner.pbEscort_A = preloader.UnitPrefabEnemy[5];
			spawner.pbEscort_B = preloader.NamedPrefabEnemy[1];
			spawner.m_nSharkMissileByStage = new[] { 0 };	// shark missiles per stage: the bosses' part sets them
			GameSpawnPoints(spawner.gameObject);

			var stream = Add<SpawnStreamEnemyMgr>(Root("SpawnStreamEnemyMgr"));
			for (int i = 0; i < 5; i++)
			{
				// Five lanes at x -300, -150, 0, 150, 300. Each spawns at z 1250, above the
				// screen's top edge (1080), and despawns at z -500, below it.
				Child(stream.gameObject, string.Format("Spawn{0:00}", i + 1)).transform.position = new Vector3(-300f + 150f * i, 0f, 1250f);
				Child(stream.gameObject, string.Format("DeSpawn{0:00}", i + 1)).transform.position = new Vector3(-300f + 150f * i, 0f, -500f);
			}

			Add<GameController>(Root("GameController"));

			var player = Root("PlayerShip");
			player.tag = "Player";
			// The player starts at z 150, low on the 0..1080 screen.
			player.transform.position = new Vector3(0f, 0f, 150f);
			Add<PlayerBehavior>(player);
			player.AddComponent<PlayerBombInfo>();
			player.AddComponent<DamageInfo>().activeCrisisAvoid = true;	// a Save Shield's buff (CrisisManagement) keeps it from a fatal hit
			player.AddComponent<PlayerDamageHandler>();	// a hit takes its HP or is stopped by a shield; at zero the plane fails
			Child<RiskArea>(player, "RiskArea").gameObject.AddComponent<SphereCollider>().isTrigger = true;	// enemies close by: risk shot
			// The same 60 x 40 x 60 box as an enemy's.
			player.AddComponent<BoxCollider>().size = new Vector3(60f, 40f, 60f);

			// These run last because they depend on objects built above. GameHud finds
			// "StageInfoPanel" and the all-clear handler, and GameItems reads the preloader's
			// filled enemy arrays.
			GamePlayer(player);
			GameBoss(bossSpawner.gameObject);
			GameHud(ui);
			GameItems(preloader);
			GameVisual(background);
		}

		/// <summary>The spawn manager's points (SpawnPositionTable): the appear point in the upper screen, five
		/// spawn points above it, four on each side, the bezier box, and 32 disappear points around the screen
		/// (01-09 left, 10-14 bottom, 15-23 right, 24-32 top: the ones an enemy from the right leaves by are on the left).</summary>
		static void GameSpawnPoints(GameObject spawner)
		{
			GamePoint(spawner, "AppearPoint", 0f, 800f);
			GamePoint(spawner, "AppearPointOnBoss", 0f, 900f);
			// The bezier box spans x -300..300 and z 300..900, inside the screen.
			GamePoint(spawner, "BezierMax", 300f, 900f);
			GamePoint(spawner, "BezierMin", -300f, 300f);
			GamePoint(spawner, "BezierCenter", 0f, 600f);
			// "SpawnTop1".."5" sit at x -300..300, z 1250, just above the screen.
			for (int i = 0; i < 5; i++) GamePoint(spawner, "SpawnTop" + (i + 1), -300f + 150f * i, 1250f);
			for (int i = 0; i < 4; i++)
			{
				// The side points at x ±600 lie outside the ±360 screen edge, at z 1000, 850, 700
				// and 550.
				GamePoint(spawner, "SpawnLeft" + (i + 1), -600f, 1000f - 150f * i);
				GamePoint(spawner, "SpawnRight" + (i + 1), 600f, 1000f - 150f * i);
			}
			for (int k = 1; k <= 32; k++)
			{
				// Points 1-9 are at x -560, z 1000 down to 0 in steps of 125. Points 10-14 are at
				// z -200, x -240..240 in steps of 120. Points 15-23 are at x 560, z 0..1000.
				// Points 24-32 are at z 1300, x 480 down to -480.
				float x = k <= 9 ? -560f : k <= 14 ? -240f + 120f * (k - 10) : k <= 23 ? 560f : 480f - 120f * (k - 24);
				float z = k <= 9 ? 1000f - 125f * (k - 1) : k <= 14 ? -200f : k <= 23 ? 125f * (k - 15) : 1300f;
				GamePoint(spawner, string.Format("DisappearPos{0:00}", k), x, z);
			}
		}

		static void GamePoint(GameObject parent, string name, float x, float z)
		{
			Child(parent, name).transform.position = new Vector3(x, 0f, z);
		}

		// The parts that other parts of the game add to the stage: the player's weapons and bombs, the bosses
		// (the spawner's boss ships), the in-game HUD and panels, the items that enemies drop.
		static partial void GamePlayer(GameObject player);
		static partial void GameBoss(GameObject bossSpawner);
		static partial void GameHud(GameObject ui);
		static partial void GameItems(Preloader preloader);
		static partial void GameVisual(GameObject background);
	}
}
