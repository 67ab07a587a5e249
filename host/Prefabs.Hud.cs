// The prefabs of the game's items and HUD: the items that enemies drop and the player picks up (ItemBehavior,
// its row of the in-game item table given by m_SpawnIndex), the parts a boss drops (PartsBehavior on a
// trigger), and the rows the HUD's lists add (a plane of the continue grid, a parts line of the result).
using UnityEngine;
using UnityEngine.Internal;

namespace Host
{
	public static partial class Prefabs
	{
		static partial void RegisterHud()
		{
			// the core the enemies drop and the crystal a boss drops for missing parts (a core); the zems, the loot
			// table's items (their rows given by the code that spawns them) and the parts a boss drops
			HudItem("Item/Core", 0);
			HudItem("Item/Crystal", 1);
			foreach (var name in HudItems)
				if (name.StartsWith("Parts")) HudParts("Item/" + name);
				else HudItem("Item/" + name, 0);

			Player.RegisterPrefab("UI/ContinueGridPlaneItem", () =>
			{
				var go = new GameObject("ContinueGridPlaneItem");
				var item = go.AddComponent<ContinueGridPlaneItem>();
				item.m_sprPlaneImage = HudWidget<UISprite>(go, "PlaneImage");
				item.m_sprPlaneBookBack = HudWidget<UISprite>(go, "PlaneBookBack");
				item.m_sprPlaneBookmark = HudWidget<UISlicedSprite>(go, "PlaneBookmark");
				return go;
			});
			Player.RegisterPrefab("UI/GetPartsItem", () =>
			{
				var go = new GameObject("GetPartsItem");
				go.AddComponent<UIDragPanelContents>();
				HudWidget<UISlicedSprite>(go, "PartsIcon");
				foreach (var label in new[] { "PartsCount", "PartsGrade", "PartsInstallType", "PartsName" }) HudWidget<UILabel>(go, label);
				return go;
			});
			// the blast of a hit on the plane (the preloader's DamageBoomObj): a short burst that shakes the cameras while it lasts
			Player.RegisterPrefab("FX/DamageBoom", () =>
			{
				var go = new GameObject("DamageBoom");
				var particle = go.AddComponent<ParticleSystem>();
				particle.duration = 2f;	// as long as the shake (CameraShake's own 2 s)
				particle.loop = false;
				go.AddComponent<CameraShake>();
				return go;
			});
		}

		/// <summary>The items of the preloader, by its fields (zemPrefabs_S.., itemPrefabs_scoreUp.., eItemEquipCommon..).</summary>
		public static readonly string[] HudItems =
		{
			"ZemS", "ZemA", "ZemB", "ZemC", "scoreUp", "coreUp", "shield", "Tp", "mine", "tShot", "powerUp", "magnet", "medal", "trophy", "pointUp",
			"PartsCommon", "PartsSpecial", "PartsExcellent", "PartsUltimate",
		};

		/// <summary>Registers an item that gives the effect of its row of the in-game item table (0: the spawner sets it).</summary>
		static void HudItem(string path, int row)
		{
			Player.RegisterPrefab(path, () =>
			{
				var go = new GameObject(path.Substring(5));
				go.AddComponent<ItemBehavior>().m_SpawnIndex = row;
				return go;
			});
		}

		/// <summary>Registers a parts item: the player who touches it takes the parts (PartsBehavior, its PartsID set by PartsDropMgr).</summary>
		static void HudParts(string path)
		{
			Player.RegisterPrefab(path, () =>
			{
				var go = new GameObject(path.Substring(5));
				go.AddComponent<PartsBehavior>();
				var box = go.AddComponent<BoxCollider>();
				box.isTrigger = true;
				box.size = new Vector3(40f, 40f, 40f);
				return go;
			});
		}

		static T HudWidget<T>(GameObject parent, string name) where T : Component
		{
			var go = new GameObject(name);
			go.transform.parent = parent.transform;
			return go.AddComponent<T>();
		}
	}
}
