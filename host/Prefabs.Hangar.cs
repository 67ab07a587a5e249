// The prefabs the hangar instantiates: a plane slot of the plane lists and of the favor panel
// (PlaneItemUI), an item of the class-up panel (ListItem_PlaneClassUpgrade), and the plane models
// of the 3D view by plane and sub type, named as the data's ShopPlayerShip_Prefap (a blank model with
// the muzzle points and the Animation the view plays on it).
using UnityEngine;
using UnityEngine.Internal;

namespace Host
{
	public static partial class Prefabs
	{
		static partial void RegisterHangar()
		{
			Player.RegisterPrefab("Prefabs/UI/Hangar/PlaneItemSlot", () =>
			{
				var go = new GameObject("PlaneItemSlot");
				// The collider on the slot root lets the whole slot take touches.
				go.AddComponent<BoxCollider>();
				var slot = go.AddComponent<PlaneItemUI>();
				slot._Icon = LobbyWidget<UISprite>(go, "Icon");
				slot._NameSprite = LobbyWidget<UISprite>(go, "Name");
				slot._LockPanel = LobbyWidget<UISprite>(go, "Lock").gameObject;
				slot._BookMarkRoot = LobbyWidget<UISprite>(go, "BookMark").gameObject;
				slot._BookMarkLabel = LobbyWidget<UILabel>(slot._BookMarkRoot, "Label");
				slot._NewBadge = LobbyWidget<UISprite>(go, "New").gameObject;
				return go;
			});

			Player.RegisterPrefab("Prefabs/UI/Hangar/ClassUpgradeItem", () =>
			{
				var go = new GameObject("ClassUpgradeItem");
				var item = go.AddComponent<ListItem_PlaneClassUpgrade>();
				item.m_Name = LobbyWidget<UILabel>(go, "Name");
				item.m_Core = LobbyWidget<UILabel>(go, "Core");
				item.m_Not = LobbyWidget<UILabel>(go, "Not");
				item.m_Description = LobbyWidget<UILabel>(go, "Description");
				item.m_Icon = LobbyWidget<UISlicedSprite>(go, "Icon");
				var button = LobbyWidget<UIButton>(go, "Button_ClassUp");
				button.gameObject.AddComponent<BoxCollider>();
				button.background = LobbyWidget<UISprite>(button.gameObject, "Background").gameObject;
				var message = button.gameObject.AddComponent<UIButtonMessage>();
				message.target = go;
				message.functionName = "OnClassUpgrade_Core";
				item.m_Button = button.gameObject;
				var texture = LobbyWidget<QRenderToTexture>(go, "RenderToTexture");
				texture.RenderTextureUsed = texture.gameObject.AddComponent<UITexture>();
				// One object serves as both the render source and its target fields.
				item.m_RenderToTexture = item.m_RenderToTextureTarget = texture.gameObject;
				item.m_CoreFadeIn = LobbyWidget<UISprite>(go, "CoreFadeIn").gameObject;
				LobbyWidget<UILabel>(item.m_CoreFadeIn, "Label");
				item.m_CoreFadeOut = LobbyWidget<UISprite>(go, "CoreFadeOut").gameObject;
				LobbyWidget<UILabel>(item.m_CoreFadeOut, "Label");
				return go;
			});

			// One prefab per MAIN_PLANE_TYPE value, at "Prefabs/Hangar/ShopPlayerShip_" plus the
			// enum name. Adding an enum value adds a prefab.
			foreach (MAIN_PLANE_TYPE type in System.Enum.GetValues(typeof(MAIN_PLANE_TYPE)))
			{
				Player.RegisterPrefab("Prefabs/Hangar/ShopPlayerShip_" + type, () =>
				{
					var go = HangarModel("ShopPlayerShip_" + type);
					// The plane data is looked up each time the prefab is built, not at
					// registration. With no data found, UpGradeWeaponInfo stays unset.
					var data = GaldeVioDataMgr.Get.FindPlaneAbilityData(type);
					var weapon = go.AddComponent<WeaponEquip>();
					weapon.WeaponMesh = GamePrefabs("Player/Weapon")[0];
					// This depends on HangarModel having created the "Gun" child.
					weapon.Root = go.transform.Find("Gun");
					// The weapon is set to the plane's highest upgrade level (MaxUpgradeWeapon).
					if (data != null) weapon.UpGradeWeaponInfo = GaldeVioDataMgr.Get.FindUpgradeWeaponData(data.PlaneID, data.MaxUpgradeWeapon);
					return go;
				});
			}
			foreach (SUB_TYPE type in System.Enum.GetValues(typeof(SUB_TYPE)))
			{
				// Copied per iteration so each lambda builds its own sub type's model.
				var name = "ShopSubShip_" + type;
				Player.RegisterPrefab("Prefabs/Hangar/" + name, () => HangarModel(name));
			}
		}

		/// <summary>A plane model of the hangar's view: its muzzle ("Gun") and wing points, and its Animation;
		/// a main plane's model carries its weapon mount (WeaponEquip, at its top weapon level), as the view shows it firing.</summary>
		static GameObject HangarModel(string name)
		{
			var go = new GameObject(name);
			go.AddComponent<Animation>();
			foreach (var point in new[] { "Gun", "SubPosLeft", "SubPosRight", "SubPosLeft2", "SubPosRight2" })
				new GameObject(point).transform.parent = go.transform;
			return go;
		}
	}
}
