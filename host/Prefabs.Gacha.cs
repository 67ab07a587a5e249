// The prefabs of the gacha, the events and the missions: the item atlases the gacha's and the event
// popups' sprites take ("Atlas/..."), a drawn item of the gacha result (GachaItem), the event popups
// that TopMenuEvent and QUseNetworkHelper add under the common panel (the cross-marketing event, the
// event in progress and the finished event), and the mission panel, its mission item, the reward popup
// and a reward line of it, which the mission scripts instantiate by path.
using UnityEngine;
using UnityEngine.Internal;

namespace Host
{
	public static partial class Prefabs
	{
		/// <summary>
		/// Each entry registers a factory under a path, and each call of it builds a new object
		/// tree. GachaAtlas loads "Atlas/NAME", the same paths the first loop registers, so the
		/// gacha item and the event popups depend on those atlas entries.
		/// </summary>
		static partial void RegisterGacha()
		{
			foreach (var atlas in new[] { "LOBBY_00", "PartsAtlas", "ItemAtlas" })
			{
				// The factory closes over this per-iteration copy, so when it runs later it builds
				// the atlas it was registered under.
				var name = atlas;
				// The atlas object carries only an empty UIAtlas, with no sprites or material set.
				Player.RegisterPrefab("Atlas/" + name, () => { var go = new GameObject(name); go.AddComponent<UIAtlas>(); return go; });
			}

			Player.RegisterPrefab("Prefabs/UI/Gacha/GachaItem", () =>
			{
				var go = new GameObject("GachaItem");
				var item = go.AddComponent<GachaItem>();
				item.m_ItemLevel = LobbyWidget<UILabel>(go, "Level");
				item.m_ItemType = LobbyWidget<UILabel>(go, "Type");
				item.m_ItemInfo = LobbyWidget<UILabel>(go, "Info");
				item.m_ItemInfo2 = LobbyWidget<UILabel>(go, "Info2");
				item.m_ItemSprite = LobbyWidget<UISprite>(go, "Icon");
				// The icon takes its sprites from the LOBBY_00 atlas registered above.
				item.m_ItemSprite.atlas = GachaAtlas("LOBBY_00");
				// the opening effect: it runs once, for as long as a particle lives
				item.m_ParticleSystem = LobbyWidget<ParticleSystem>(go, "Effect");
				item.m_ParticleSystem.loop = false;
				// The chained assignment gives the duration and the particle lifetime the same 0.5
				// s.
				item.m_ParticleSystem.duration = item.m_ParticleSystem.startLifetime = 0.5f;
				return go;
			});

			Player.RegisterPrefab("Prefabs/UI/Event/CrossMarketingEvent", () =>
			{
				var go = new GameObject("CrossMarketingEvent");
				var cross = go.AddComponent<CrossMarketing>();
				cross.TitleMessage = LobbyWidget<UILabel>(go, "TitleMessage").gameObject;
				cross.EventMessage = LobbyWidget<UILabel>(go, "EventMessage").gameObject;
				// The same steps build both buttons. Each gets a BoxCollider so NGUI can deliver
				// touches to it, and each points back at the panel root through
				// oCrossMarketingPanel.
				foreach (var name in new[] { "NextButton", "CancelButton" })
				{
					var button = LobbyWidget<CrossMarketingButtonEvent>(go, name);
					button.gameObject.AddComponent<BoxCollider>();
					button.oCrossMarketingPanel = go;
					var label = LobbyWidget<UILabel>(button.gameObject, "Label").gameObject;
					// The button's name picks which field of CrossMarketing receives its label:
					// NextButton goes to NextButtonLabel, and anything else goes to
					// CancelButtonLabel.
					if (name == "NextButton") cross.NextButtonLabel = label; else cross.CancelButtonLabel = label;
				}
				return go;
			});
			// Passing true adds the EventDateInfoLabel. The result popup below passes false, so it
			// has no date label.
			Player.RegisterPrefab("Prefabs/UI/Event/CommonEventInfoPopupPrefab", () => GachaEventPopup<CommonEventInfoPopup, CommonEventInfoButtonEvent>("CommonEventInfoPopupPrefab", true));
			Player.RegisterPrefab("Prefabs/UI/Event/CommonEventInfoResultPopupPrefab", () => GachaEventPopup<CommonEventInfoResultPopup, CommonEventInfoResultButtonEvent>("CommonEventInfoResultPopupPrefab", false));

			Player.RegisterPrefab("Prefabs/UI/MissionSystem/MissionPanel", () =>
			{
				var go = new GameObject("MissionPanel");
				var main = go.AddComponent<MissionSystemMain>();
				main.m_Background = LobbyWidget<UISprite>(go, "Background");
				main.m_Title = LobbyWidget<UILabel>(go, "Title");
				// Both tabs use the panel as their radio root, so checking one unchecks the other.
				// The day tab starts checked.
				main.m_DayCheckbox = GachaTab(go, "OneDayMissionCheckbox", true);
				main.m_WeekCheckbox = GachaTab(go, "SeasonMissionCheckbox", false);
				// Each tab's label and new-mark are children of the tab's own object, not of the
				// panel.
				main.m_DayMon = LobbyWidget<UILabel>(main.m_DayCheckbox.gameObject, "Label");
				main.m_WeekMon = LobbyWidget<UILabel>(main.m_WeekCheckbox.gameObject, "Label");
				main.m_DayMark = LobbyWidget<UISprite>(main.m_DayCheckbox.gameObject, "NewMark");
				main.m_WeekMark = LobbyWidget<UISprite>(main.m_WeekCheckbox.gameObject, "NewMark");
				main.m_ScrollBounds = LobbyWidget<UIPanel>(go, "Scroll");
				// The UIPanel and the UIDraggablePanel sit on the same "Scroll" object, and the
				// vertical grid of mission items is its child.
				main.m_Scrollview = main.m_ScrollBounds.gameObject.AddComponent<UIDraggablePanel>();
				main.m_Grid = LobbyWidget<UIGrid>(main.m_ScrollBounds.gameObject, "Grid");
				main.m_Grid.arrangement = UIGrid.Arrangement.Vertical;
				// Both buttons message the panel root, where MissionSystemMain is attached.
				GachaMessage(go, "CloseButton", go, "OnCloseButton");
				GachaMessage(go, "AllRecvButton", go, "OnAllRecvButton");
				return go;
			});

			Player.RegisterPrefab("Prefabs/UI/MissionSystem/MissionItem", () =>
			{
				var go = new GameObject("MissionItem");
				var item = go.AddComponent<MissionSystemItemInfo>();
				item.m_HotObject = LobbyWidget<UISprite>(go, "Hot").gameObject;
				item.m_MissionType = LobbyWidget<UISlicedSprite>(go, "MissionType");
				item.m_MissionStatus = LobbyWidget<UISlicedSprite>(go, "MissionStatus");
				item.m_RewardType = LobbyWidget<UISprite>(go, "RewardType");
				item.m_MissionContextRewardCount = LobbyWidget<UILabel>(go, "RewardCount");
				item.m_MissionContextRewardItem = LobbyWidget<UILabel>(go, "RewardItem");
				item.m_MissionContextTitle = LobbyWidget<UILabel>(go, "Title");
				item.m_MissionContextScript = LobbyWidget<UILabel>(go, "Script");
				// Touching the reward button sends OnTouchItem to the item's root. Its label is a
				// child of the returned button object.
				var button = GachaMessage(go, "RewardButton", go, "OnTouchItem");
				item.m_RewardButtonLabel = LobbyWidget<UILabel>(button, "Label");
				return go;
			});

			Player.RegisterPrefab("Prefabs/UI/MissionSystem/MissionRewardPopup", () =>
			{
				var go = new GameObject("MissionRewardPopup");
				var popup = go.AddComponent<MissionSystemPopup>();
				popup.m_LobbyLayer = LobbyWidget<MissionSystemRewardType1>(go, "OneReward").gameObject;
				// The icon and context widgets are created, but no field keeps them.
				LobbyWidget<UISprite>(popup.m_LobbyLayer, "Ico");
				LobbyWidget<UILabel>(popup.m_LobbyLayer, "Context");
				// The multi-reward list gets a panel, a draggable panel and a child grid on one
				// object, and that object becomes the popup's mission layer.
				var list = LobbyWidget<MissionSystemRewardType2>(go, "Rewards");
				list.panel = list.gameObject.AddComponent<UIPanel>();
				list.draggablePanel = list.gameObject.AddComponent<UIDraggablePanel>();
				list.grid = LobbyWidget<UIGrid>(list.gameObject, "Grid");
				popup.m_MissionLayer = list.gameObject;
				// m_OKButton holds the OK button's label, not the button itself.
				popup.m_OKButton = LobbyWidget<UILabel>(GachaMessage(go, "OkButton", go, "OnReward"), "Label");
				return go;
			});

			Player.RegisterPrefab("Prefabs/UI/MissionSystem/MissionRewardItem", () =>
			{
				var go = new GameObject("MissionRewardItem");
				var info = go.AddComponent<MissionSystemRewardItemInfo>();
				info.m_Image = LobbyWidget<UISprite>(go, "Image");
				info.m_Desc = LobbyWidget<UILabel>(go, "Desc");
				return go;
			});
		}

		/// <summary>An item atlas (an asset that sprites refer to; nothing is drawn).</summary>
		public static UIAtlas GachaAtlas(string name)
		{
			// If nothing loads at "Atlas/NAME", Resources.Load returns null and the GetComponent
			// call throws.
			return ((GameObject)Resources.Load("Atlas/" + name, typeof(GameObject))).GetComponent<UIAtlas>();
		}

		/// <summary>An event popup: its labels and reward sprite (found by name in its Awake) and the
		/// confirm button under "ContextPanel", which tells the popup to close.</summary>
		static GameObject GachaEventPopup<TPopup, TButton>(string name, bool withDate) where TPopup : Component where TButton : Component
		{
			var go = new GameObject(name);
			go.AddComponent<TPopup>();
			var context = new GameObject("ContextPanel");
			context.transform.parent = go.transform;
			// Every popup gets these three labels under ContextPanel. The date label is added only
			// when withDate is set.
			foreach (var label in new[] { "TitleLabel", "EventInfoLabel", "RewardItemLabel" })
				LobbyWidget<UILabel>(context, label);
			if (withDate) LobbyWidget<UILabel>(context, "EventDateInfoLabel");
			// The reward image draws from the ItemAtlas registered in RegisterGacha.
			LobbyWidget<UISprite>(context, "RewardItemImg").atlas = GachaAtlas("ItemAtlas");
			var button = LobbyWidget<TButton>(context, "ConfirmationButton");
			// The confirm button gets a collider so it can be touched, and its label hangs under
			// it.
			button.gameObject.AddComponent<BoxCollider>();
			LobbyWidget<UILabel>(button.gameObject, "ConfirmationButtonLabel");
			return go;
		}

		static UICheckbox GachaTab(GameObject panel, string name, bool on)
		{
			// The panel is both the radio root and the event receiver, so the tab's changes report
			// to the panel's own object.
			var check = LobbyWidget<UICheckbox>(panel, name);
			check.startsChecked = on;
			check.radioButtonRoot = panel.transform;
			check.eventReceiver = panel;
			check.gameObject.AddComponent<BoxCollider>();
			return check;
		}

		/// <summary>
		/// Returns the button's GameObject rather than the UIButtonMessage, so callers can add a
		/// label under it.
		/// </summary>
		static GameObject GachaMessage(GameObject parent, string name, GameObject target, string function)
		{
			var message = LobbyWidget<UIButtonMessage>(parent, name);
			message.target = target;
			message.functionName = function;
			// Without this collider the button would receive no touches.
			message.gameObject.AddComponent<BoxCollider>();
			return message.gameObject;
		}
	}
}
