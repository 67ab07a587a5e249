// The hangar tab ("HangarPanelPrefab" under LobbyPanel): HangarUIManager with its main and sub plane
// lists (radio tabs "Button_Main" and "Button_Sub" switch them), the selected plane's name, price or
// level and the buy/upgrade button ("Button_Upgrade"), the upgrade panels of the main plane (weapon,
// bomb, ability: "UpgradePartsItem0..2", each with its "Button_PartsUpgrade") and of the sub, each with
// its class-up list, the installed parts and the parts panels (which QUseNetworkHelper hands the
// server's answers to), the 3D view of the plane (Plane3D, with the lobby's "preloader" and "ObjectPool"
// it reads the add-shots from), and the favor panel ("FavorPanel", opened by "Button_Favor") with its
// set and done buttons. Buttons have colliders, as NGUI's do, so that a disabled one takes no touch.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		static partial void LobbyHangar(GameObject lobby)
		{
			var panel = lobby.transform.Find("HangarPanelPrefab").gameObject;
			panel.AddComponent<HangarPanel>();
			panel.AddComponent<HangarControl>();
			var slot = (GameObject)Resources.Load("Prefabs/UI/Hangar/PlaneItemSlot");

			var go = Child(panel, "HangarUIManager");
			var hangar = go.AddComponent<HangarUIManager>();
			var tabs = Child(go, "PlaneTabs");
			HangarTab(tabs, "Button_Main", go, "ViewChangeMain", HangarUIManager.UI_PLANETYPE.PLANE_MAIN);
			HangarTab(tabs, "Button_Sub", go, "ViewChangeSub", HangarUIManager.UI_PLANETYPE.PLANE_SUB);

			var main = HangarList<PlaneItemGrid>(go, "PlaneListMain");
			main._Grid = main.gameObject;
			main._SlotPrefab = slot;
			main._DraggablePanel = main.transform.parent.GetComponent<UIDraggablePanel>();
			hangar.PlaneListMain = main.gameObject;
			var sub = HangarList<SubPlaneItemGrid>(go, "PlaneListSub");
			sub.gridRoot = sub.gameObject;
			sub.itemPrefab = slot;
			sub.dragPanel = sub.transform.parent.GetComponent<UIDraggablePanel>();
			hangar.PlaneListSub = sub.gameObject;
			foreach (var name in new[] { "Button_Prev", "Button_Next" })
				LobbyMessage(Child(go, name), go, "OnEventChange");

			var button = HangarButton(go, "Button_Upgrade");
			var upgrade = button.gameObject;
			button.defaultSprite = LobbyWidget<UISprite>(upgrade, "Background").gameObject;
			var buy = upgrade.AddComponent<Event_BuyAndUpgrade>();
			buy.EventTitle = LobbyLabel(upgrade, "Label");
			buy.alphaEffect = LobbyWidget<UISprite>(upgrade, "Glow").gameObject.AddComponent<AlphaTween>();
			LobbyMessage(upgrade, go, "EventUpgradeAndBuy");
			hangar._Event_BuyAndUpgrade = buy;

			var view = Child(go, "Button_PlaneView");
			LobbyMessage(view, go, "OnPlaneView");
			hangar.ButtonState = LobbyWidget<UISlicedSprite>(view, "ButtonState");
			hangar.ButtonStateList = LobbyWidget<UISlicedSprite>(view, "ButtonStateList");

			var price = Add<MainPriceAndLevelPanel>(Child(go, "PriceAndLevelPanel"));
			price.goCoreIcon.AddComponent<UISprite>();
			hangar._PriceAndLevel = price;
			hangar._PopupScript = Child(go, "PopupScript");
			LobbyLabel(hangar._PopupScript, "Label_Script");

			var parts = Child(go, "PartsManagePanel", false);
			parts.AddComponent<PanelPartsManage>();
			hangar.ObjPartsMagemantPanel = parts;
			var equip = HangarButton(go, "Button_PartsInstalled").gameObject;
			equip.AddComponent<PartsEquip_Ani>().lblTitleDesc = LobbyLabel(equip, "Label");
			LobbyMessage(equip, go, "EventPartsEquip");
			hangar.Button_PartsInstalled = equip;
			hangar._InstalledPartsButton = InstalledParts(go, "InstalledParts0", 0);
			hangar._InstalledPartsButton_2 = InstalledParts(go, "InstalledParts1", 1);
			var network = QUseNetworkHelper.Get;
			network.m_PartsManagePanel = parts;
			network.m_PartsCombinePanel = Child(go, "PartsCombinePanel", false);
			network.m_PartsCombinePanel.AddComponent<PanelPartsCombine>();

			hangar.PlaneView = PlaneView(go);
			hangar._ObjMainUpgradePanel = UpgradePanel<PartsUpgradePanel>(go, "MainUpgradePanel", 3, hangar.PlaneView);
			hangar._ObjSubUpgradePanel = UpgradePanel<SubPartsUpgradePanel>(go, "SubUpgradePanel", 1, hangar.PlaneView);
			HangarPreloader();
			FavorPanel(go, slot);
			Fill(hangar, 1);
		}

		/// <summary>A radio tab of the plane kinds: it calls the manager's view change when checked, and shows a mark on a sale.</summary>
		static void HangarTab(GameObject tabs, string name, GameObject receiver, string function, HangarUIManager.UI_PLANETYPE type)
		{
			var check = LobbyCheckbox(tabs, name, receiver, tabs.transform);
			check.functionName = function;
			check.startsChecked = type == HangarUIManager.UI_PLANETYPE.PLANE_MAIN;
			var change = check.gameObject.AddComponent<Event_PlaneChange>();
			change.PLANETYPE = type;
			change.EventMark = LobbyWidget<UISprite>(check.gameObject, "EventMark").gameObject;
		}

		/// <summary>A plane list: the grid (UIGrid, UICenterOnChild and the list's script) in its draggable panel.</summary>
		static T HangarList<T>(GameObject parent, string name) where T : Component
		{
			var drag = Child(parent, name + "Panel");
			drag.AddComponent<UIPanel>();
			drag.AddComponent<UIDraggablePanel>();
			var grid = LobbyWidget<UIGrid>(drag, name);
			grid.gameObject.AddComponent<UICenterOnChild>();
			return grid.gameObject.AddComponent<T>();
		}

		/// <summary>A button with its collider.</summary>
		static UIButton HangarButton(GameObject parent, string name)
		{
			var button = LobbyWidget<UIButton>(parent, name);
			button.gameObject.AddComponent<BoxCollider>();
			return button;
		}

		static GameObject InstalledParts(GameObject parent, string name, int index)
		{
			var button = HangarButton(parent, name);
			button.mChild = LobbyWidget<UISprite>(button.gameObject, "Icon").gameObject;
			button.gameObject.AddComponent<InstalledPartsButton>()._Index = index;
			return button.gameObject;
		}

		/// <summary>An upgrade panel (main or sub) with its class-up list: the level items "UpgradePartsItem0.."
		/// under "Grid_PartsUpgrade", each with its upgrade button, the arrows and the class-up views.</summary>
		static GameObject UpgradePanel<T>(GameObject parent, string name, int items, Plane3D view) where T : Component
		{
			var go = Child(parent, name);
			var grid = Child(go, "Grid_PartsUpgrade");
			for (int i = 0; i < items; i++)
			{
				var item = Add<ListItem_Upgrade>(Child(grid, "UpgradePartsItem" + i));
				var button = item.m_ButtonObject.gameObject.AddComponent<UIButton>();
				button.gameObject.AddComponent<BoxCollider>();
				button.gameObject.name = "Button_PartsUpgrade";
				button.background = LobbyWidget<UISprite>(button.gameObject, "Background").gameObject;
				LobbyLabel(button.gameObject, "Label");
				LobbyMessage(button.gameObject, item.gameObject, "UpgradeClick");
			}
			Add<T>(go);
			var classUp = go.AddComponent<ClassUpgradePanel>();
			classUp.itemRoot = Child(go, "ClassUpgradeItems");
			classUp.itemPrefab = (GameObject)Resources.Load("Prefabs/UI/Hangar/ClassUpgradeItem");
			foreach (var arrow in new[] { "SingleArrow", "DoubleArrow" })
				LobbyWidget<UISprite>(Child(go, arrow), "Sprite_Icon");
			classUp.singleArrow = go.transform.Find("SingleArrow").gameObject;
			classUp.doubleArrow = go.transform.Find("DoubleArrow").gameObject;
			classUp.powerUpCamera = ClassUpCamera(go, "PowerUpCamera", view);
			classUp.transformCamera = ClassUpCamera(go, "TransformCamera", view);
			Fill(classUp, 1);
			return go;
		}

		/// <summary>A camera of a class-up item's picture, with the model it shows from the 3D view's planes.</summary>
		static Camera ClassUpCamera(GameObject parent, string name, Plane3D view)
		{
			var camera = LobbyWidget<Camera>(parent, name);
			LobbyWidget<RenderToTextureModel>(camera.gameObject, "Model")._Plane3D = view;
			return camera;
		}

		/// <summary>The 3D view: the plane, its two subs and what turns around it, with the models by plane and sub type.</summary>
		static Plane3D PlaneView(GameObject parent)
		{
			var spin = Child(parent, "PlaneSpin");
			spin.AddComponent<QSpinUI>();
			var view = spin.AddComponent<Plane3D>();
			view.objMainPlanePrefabList = new List<GameObject>();
			foreach (MAIN_PLANE_TYPE type in Enum.GetValues(typeof(MAIN_PLANE_TYPE)))
				view.objMainPlanePrefabList.Add((GameObject)Resources.Load("Prefabs/Hangar/ShopPlayerShip_" + type));
			view.objSubPlanePrefabList = new List<GameObject>();
			foreach (SUB_TYPE type in Enum.GetValues(typeof(SUB_TYPE)))
				if (type != SUB_TYPE.None) view.objSubPlanePrefabList.Add((GameObject)Resources.Load("Prefabs/Hangar/ShopSubShip_" + type));
			var turn = new[] { "Preview_Rotation0to180", "Preview_Rotation180to0" };
			view.playerShip = AnimatedChild(spin, "PlayerShip", turn);
			view.subLeftShip = AnimatedChild(spin, "SubLeftShip", turn);
			view.subRightShip = AnimatedChild(spin, "SubRightShip", turn);
			view.rotateTemp1 = AnimatedChild(spin, "RotateTemp1", turn);
			view.rotateTemp1.AddComponent<RotateParentsObject>();
			view.shipViewCamera = AnimatedChild(spin, "ShipViewCamera", new[] { "Preview_Camera_Up", "Preview_Camera_Down" }).AddComponent<Camera>();
			view.enemyDisplayLeft = Child<HangarDisplayEnemy>(spin, "EnemyDisplayLeft").gameObject;
			view.enemyDisplayRight = Child<HangarDisplayEnemy>(spin, "EnemyDisplayRight").gameObject;
			view.mainPlaneIdleClip = HangarAsset<AnimationClip>("Animation/Hangar/MainIdle");
			view.subLeftIdleClip = HangarAsset<AnimationClip>("Animation/Hangar/SubLIdle");
			view.subRightIdleClip = HangarAsset<AnimationClip>("Animation/Hangar/SubRIdle");
			Fill(view, 1);
			return view;
		}

		/// <summary>The lobby's object pool and preloader, whose add-shots and sub weapons the 3D view fires
		/// (the stage's own prefabs, as the player's plane in the stage has them).</summary>
		static void HangarPreloader()
		{
			Add<SpawnPool>(Root("ObjectPool")).poolName = "ObjectPool";
			var preloader = Add<Preloader>(Root("preloader"));
			ArmPlanes(preloader);
		}

		static GameObject AnimatedChild(GameObject parent, string name, string[] clips)
		{
			var animation = LobbyWidget<Animation>(parent, name);
			foreach (var clip in clips) animation.AddClip(HangarAsset<AnimationClip>("Animation/Hangar/" + clip), clip);
			return animation.gameObject;
		}

		static T HangarAsset<T>(string path) where T : UnityEngine.Object
		{
			return (T)Resources.Load(path, typeof(T));
		}

		/// <summary>The favor panel (shut until "Button_Favor" opens it): the player's planes in a draggable
		/// list, the centered one's name and levels, the set/cancel button and the done button.</summary>
		static void FavorPanel(GameObject parent, GameObject slot)
		{
			var go = Child(parent, "FavorPanel", false);
			var favor = go.AddComponent<FavorPanel>();
			var drag = Child(go, "FavorListPanel");
			drag.AddComponent<UIPanel>();
			favor.dragPanel = drag.AddComponent<UIDraggablePanel>();
			favor.Container = LobbyWidget<UIGrid>(drag, "FavorGrid").gameObject;
			favor.Container.AddComponent<UICenterOnChild>();
			favor.MainPlanePrefab = slot;
			var set = HangarButton(go, "Button_SetFavor");
			set.gameObject.AddComponent<EventHandler_SetFavor>().TextObj = LobbyLabel(set.gameObject, "Label");
			LobbyMessage(set.gameObject, go, "EventHandlerSetFavor");
			favor.BtnOpen = set;
			favor.BtnClose = HangarButton(go, "Button_FavorDone");
			LobbyMessage(favor.BtnClose.gameObject, go, "EventHandlerSetFavorComplete");
			Fill(favor, 1);

			var open = LobbyWidget<UICheckbox>(parent, "Button_Favor");
			open.startsChecked = false;
			open.gameObject.AddComponent<Event_PlaneFavor>().FavorPanel = go;
		}
	}
}
