// The prefabs the lobby's basic parts load: the sound objects that QSoundMgr pools by path (an
// AudioSource holding a blank clip; nothing is heard), the network-wait overlay that WaitNetworkMgr
// shows while a request is out, and the items the lobby's lists add (a star of StarSlot, a stage of
// the hell-mode list).
using UnityEngine;
using UnityEngine.Internal;

namespace Host
{
	public static partial class Prefabs
	{
		/// <summary>The sound objects the code plays by path (QSoundMgr.instance.Play("Sound/Sound/...")).</summary>
		static readonly string[] LobbySounds =
		{
			"BossCome", "BossDie", "BossPartsHit", "BossRun", "BossRush", "ClayBoom", "ComboSuccess",
			"Cube_Result", "FireBoom", "FireRotation", "FireWall", "FlameShot", "GameOver",
			"Hell_Boss_Appear_effect", "HuntingComplete", "ItemBoom", "MissileBoom", "MoveGatling",
			"PerfectClear", "PlayerBoom2", "PlayerBoomReady", "PlayerBoomSuper", "PlayerBoom", "PlayerDie2",
			"PlayerDie", "PopconShot", "SlaveDamage2", "SlaveDamage", "SpinGatling", "Start", "TogetherShot",
			"TwinRush", "ViewTouch", "WarningMissile", "WarpMode", "WhiteSoul_AddShot_1", "WhiteSoul_Bomb_1",
			"WhiteSoul_Bomb_2", "symmetryShot",
		};

		static partial void RegisterLobby()
		{
			foreach (var name in LobbySounds) LobbySound("Sound/Sound/" + name + "_Obj");
			for (int i = 0; i <= 10; i++) LobbySound("Sound/Sound/Count_" + i + "_Obj");
			LobbySound("Sound/Sound/Cube_Effect_Obj(Long)");
			foreach (var name in new[] { "DarkSoulBombSound", "DarkSoulRiskSound", "DarkSoulSuperShotSound" })
				LobbySound("Sound/Sound/" + name);

			Player.RegisterPrefab("Prefabs/UI/Common/WaitNetworkUI", () =>
			{
				var go = new GameObject("WaitNetworkUI");
				go.AddComponent<UIPanel>();
				var wait = new GameObject("WaitNetwork");
				wait.transform.parent = go.transform;
				wait.AddComponent<WaitNetworkScript>();
				LobbyWidget<UISprite>(wait, "SpriteLoop");
				LobbyWidget<UILabel>(wait, "Context");
				LobbyWidget<UILabel>(wait, "PackageItemLabel");
				LobbyWidget<UISlicedSprite>(wait, "PackageItemBG");
				return go;
			});

			Player.RegisterPrefab("Prefabs/UI/Lobby/StarSlotItem", () =>
			{
				var go = new GameObject("StarSlotItem");
				go.AddComponent<UISprite>().spriteName = "COM_ICO_STAR";
				return go;
			});

			Player.RegisterPrefab("Prefabs/UI/Lobby/HellStageInfo", () =>
			{
				var go = new GameObject("HellStageInfo");
				var info = go.AddComponent<HellStageLevelInfo>();
				info.Sprite = LobbyWidget<UISlicedSprite>(go, "Sprite").gameObject;
				info.labLevelTitle = LobbyWidget<UILabel>(go, "LevelTitle");
				info.labLevelRate = LobbyWidget<UILabel>(go, "LevelRate");
				info.labLevelPrice = LobbyWidget<UILabel>(go, "LevelPrice");
				info.labLevelRateTitle = LobbyWidget<UILabel>(go, "LevelRateTitle");
				info.labLevelPriceTitle = LobbyWidget<UILabel>(go, "LevelPriceTitle");
				info.mStageLevelText = LobbyWidget<UILabel>(go, "StageLevel");
				return go;
			});
		}

		/// <summary>A sound object: an AudioSource with its (blank) clip of the same name, not playing until asked.</summary>
		static void LobbySound(string path)
		{
			Player.RegisterPrefab(path, () =>
			{
				var name = path.Substring(path.LastIndexOf('/') + 1);
				var go = new GameObject(name);
				var source = go.AddComponent<AudioSource>();
				source.clip = (AudioClip)Resources.Load("Sound/Clips/" + name, typeof(AudioClip));
				source.playOnAwake = false;
				return go;
			});
		}

		static T LobbyWidget<T>(GameObject parent, string name) where T : Component
		{
			var go = new GameObject(name);
			go.transform.parent = parent.transform;
			return go.AddComponent<T>();
		}
	}
}
