// The lobby scene: the root "LobbyPanel" that the lobby's scripts look their panels up under, with the
// lobby's basic parts: the top menu and its tabs ("CommonTopMenuPrefab", switching the five tab
// panels), the bottom menu with the player's cores, crystals and stars ("CommonBottomMenuPrefab"),
// the player's summary ("UserInfoPanel"), the start button and the mode select ("Button_StartAndHangar",
// "SelectModeLevelPanel", "LobbyWarpModePanel"), the settings ("SetupPanel" and its button) and the
// common panel with the message box and notices ("CommonPanel"), the quit dialog ("ApplicationQuit");
// the lobby's music plays from the camera. The other parts of the lobby are added in their own files
// through the hooks below, once these exist; the tab panels they fill are, under LobbyPanel: "RankingPanelPrefab", "HangarPanelPrefab",
// "StorePanelPrefab", "CommunityPanelPrefab" and "PartyPanelPrefab"; the shop's payment and refill
// menus are "PaymentMenu" and "RefillMenu" under the bottom menu.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		static void BuildLobby()
		{
			var lobby = Root("LobbyPanel");
			lobby.AddComponent<UIPanel>();

			var camera = Root("LobbyCamera");
			camera.tag = "MainCamera";
			camera.AddComponent<Camera>();
			camera.AddComponent<AudioListener>();
			camera.AddComponent<QBgm>().bgmClip = LobbyClip("Sound/BGM/Lobby");

			var common = Child(lobby, "CommonPanel");
			common.tag = "CommonPanel";
			var messageBox = MessageBox(common);
			LobbyNotices(common);

			var panels = new[]
			{
				Child(lobby, "RankingPanelPrefab"), Child(lobby, "HangarPanelPrefab"), Child(lobby, "StorePanelPrefab"),
				Child(lobby, "CommunityPanelPrefab"), Child(lobby, "PartyPanelPrefab"),
			};
			var start = StartButton(lobby, messageBox);
			TopMenu(lobby, panels, start);
			BottomMenu(lobby);
			UserInfoPanel(lobby);
			SelectModeLevelPanel(lobby, start.gameObject);
			WarpModePanel(lobby);
			var setup = SetupPanel(lobby, messageBox, common);
			var option = LobbyWidget<OptionSetEventHandler>(lobby, "OptionButton");
			option.m_Setting = setup;
			LobbyLabel(option.gameObject, "Label").gameObject.AddComponent<UITextBehavior>().textIndex = (int)eUIText.UT_OPTION_TITLE;

			LobbyShop(lobby);
			LobbyHangar(lobby);
			LobbyGacha(lobby);
			LobbyEvents(lobby);
			LobbyMissions(lobby);
			LobbyRanking(lobby);
			LobbyParty(lobby);
			LobbyTutorial(lobby);
			QuitDialog();
		}

		/// <summary>The quit dialog ("ApplicationQuit", tagged so), whose children the back key shows and hides:
		/// the labels of its fields and the buttons that ApplicationQuitButtonEvent tells by their names.</summary>
		static void QuitDialog()
		{
			var quit = Root("ApplicationQuit");
			quit.tag = "ApplicationQuit";
			var dialog = quit.AddComponent<ApplicationQuit>();
			dialog.QuitPanel = LobbyLabel(quit, "QuitPanel").gameObject;
			dialog.QuitNotice = LobbyLabel(quit, "QuitNotice").gameObject;
			dialog.QuitDiscription = LobbyLabel(quit, "QuitDiscription").gameObject;
			dialog.FlyingPandaDescription = LobbyLabel(quit, "FlyingPandaDescription").gameObject;
			dialog.SkyBangbangDescription = LobbyLabel(quit, "SkyBangbangDescription").gameObject;
			dialog.QuitSubDescription = LobbyLabel(quit, "QuitSubDescription").gameObject;
			foreach (var name in new[] { "QuitButton", "CancelButton", "FlyingPandaButton", "SkyBangbangButton" })
			{
				var button = Child(quit, name);
				button.AddComponent<BoxCollider>();
				button.AddComponent<ApplicationQuitButtonEvent>();
			}
		}

		static partial void LobbyShop(GameObject lobby);
		static partial void LobbyHangar(GameObject lobby);
		static partial void LobbyGacha(GameObject lobby);
		static partial void LobbyEvents(GameObject lobby);
		static partial void LobbyMissions(GameObject lobby);
		static partial void LobbyRanking(GameObject lobby);
		static partial void LobbyParty(GameObject lobby);

		/// <summary>The common message box ("CommonMessageBox", tagged so; CommonMessageBox.Instance
		/// looks for it under the object tagged "CommonPanel"): the two-button box "MBMessageBox" (OK,
		/// cancel, a lone OK and the text input) and the OK-only "EmptyMessageBox", each with its "Message"
		/// label; its buttons call the box back with their answer. It is built shown, as in the scene
		/// files (so that QUseNetworkHelper finds it by its tag), and shuts itself after two seconds.</summary>
		public static CommonMessageBox MessageBox(GameObject parent)
		{
			var go = Child(parent, "CommonMessageBox");
			go.tag = "CommonMessageBox";
			var box = go.AddComponent<CommonMessageBox>();
			var twoButtons = Child(go, "MBMessageBox");
			LobbyLabel(twoButtons, "Message");
			MessageBoxButton(twoButtons, "MBOkButton", go, true, eUIText.OK_BUTTON);
			MessageBoxButton(twoButtons, "MBCancleButton", go, false, eUIText.CANCEL_BUTTON);
			MessageBoxButton(twoButtons, "OkButton", go, true, eUIText.OK_BUTTON);
			var input = Child(twoButtons, "Input");
			input.AddComponent<UIInput>().label = LobbyLabel(input, "InputLabel");
			var okOnly = Child(go, "EmptyMessageBox");
			LobbyLabel(okOnly, "Message");
			MessageBoxButton(okOnly, "EmptyOkButton", go, true, eUIText.OK_BUTTON).checkBtn = true;
			return box;
		}

		static CommonMessageBoxBtn MessageBoxButton(GameObject parent, string name, GameObject box, bool answer, eUIText text)
		{
			var button = Child(parent, name).AddComponent<CommonMessageBoxBtn>();
			button.m_OwnerPanel = box;
			button.callbackValue = answer;
			button.m_UITextType = text;
			LobbyLabel(button.gameObject, "Label");
			return button;
		}

		/// <summary>The notices of the common panel, each shut until shown: the dated notice with its
		/// closer, the system message, the web notices (and the notice button that opens them) and a
		/// popup whose button goes on to the notice.</summary>
		static void LobbyNotices(GameObject common)
		{
			var notice = Child(common, "NoticePopup", false);
			notice.AddComponent<NoticePopup>();
			LobbyLabel(notice, "LabelTitle");
			LobbyLabel(notice, "LabelMessage");
			Child<NoticePopupCloser>(notice, "CloseButton");

			var sys = Child<SysMessage>(common, "SysMessage", false);
			LobbyLabel(sys.gameObject, "LabelMsg");

			var cyronex = Child(common, "CyronexNoticePopup", false);
			cyronex.AddComponent<CyronexNoticePopup>().goWebCyronex = cyronex;
			cyronex.AddComponent<WebWeme>();
			LobbyWidget<EventHandlerCyronex>(common, "NoticeButton").goUI_wemenoticepopup = cyronex;
			Child<WebNotification>(common, "WebNotification", false);
			Child<TermsNoticePopup>(common, "TermsNoticePopup", false);

			var popup = Child(common, "ContinuePopup", false);
			LobbyLabel(popup, "Message");
			var next = LobbyWidget<PopupMessageBoxContinueEvent>(popup, "ContinueButton");
			next.m_PopupName = "NoticePopup";
			next.gameObject.AddComponent<UITextLabel>().uiType = eUIText.OK_BUTTON;
			LobbyLabel(next.gameObject, "Label");
		}

		/// <summary>The lobby's start button: it opens the mode select before a flight.</summary>
		static EventStartAndReady StartButton(GameObject lobby, CommonMessageBox box)
		{
			var go = Child(lobby, "Button_StartAndHangar");
			var button = go.AddComponent<UIButton>();
			button.defaultSprite = Child(go, "Background");
			button.defaultSprite.AddComponent<UISprite>();
			go.AddComponent<UIButtonSound>();
			var start = go.AddComponent<EventStartAndReady>();
			start.cmtMessageBox = box;
			start.timeLabel = LobbyLabel(go, "StarCount");
			start.startSound = LobbyClip("Sound/UI/Start");
			start.readySound = LobbyClip("Sound/UI/Ready");
			start.supplySound = LobbyClip("Sound/UI/Supply");
			return start;
		}

		/// <summary>The top menu: five tabs (radio checkboxes in "ControlGrid") switching the tab panels,
		/// each tab with its blinking sale mark, and the counts of the stored items.</summary>
		static void TopMenu(GameObject lobby, GameObject[] panels, EventStartAndReady start)
		{
			var go = Child(lobby, "CommonTopMenuPrefab");
			go.tag = "TopMenuPanel";
			var menu = go.AddComponent<TopMenuEvent>();
			menu.Ranking = panels[0];
			menu.Hanger = panels[1];
			menu.Store = panels[2];
			menu.Community = panels[3];
			menu.Formation = panels[4];
			menu.eventStartAndReady = start;
			start.activeGO = go;
			var grid = LobbyWidget<UIGrid>(go, "ControlGrid");
			menu.tabGrid = grid.gameObject;
			var names = new[] { "00_Ranking", "01_Hanger", "02_Store", "03_Community", "04_Formation" };
			var marks = new GameObject[names.Length];
			for (int i = 0; i < names.Length; i++)
			{
				var tab = Child(grid.gameObject, names[i]);
				var check = tab.AddComponent<UICheckbox>();
				check.startsChecked = false;
				check.radioButtonRoot = grid.transform;
				check.eventReceiver = go;
				tab.AddComponent<TopMenuTab>().tabType = (TopMenuEvent.TopMenuPanelType)(i + 1);
				marks[i] = Child(tab, "EventSprite");
				marks[i].AddComponent<UISprite>();
				marks[i].AddComponent<AlphaTween>();
			}
			menu.subRankMenu = marks[0];
			menu.subHangerMenu = marks[1];
			menu.subStoreMenu = marks[2];
			menu.subCommunityMenu = marks[3];
			menu.subFormationMenu = marks[4];
			menu.partyAlarmPanel = Child<PartyAlarmPanel>(go, "PartyAlarmPanel");
			menu.tutorialPopup = Child(go, "TutorialPopup", false);
			menu.subFormationMenu_02 = Child(go, "SubFormationMenu02");

			var items = Child(go, "ItemGrid");
			foreach (var type in new[] { STOREITEM_VALUETYPE.BossStunner, STOREITEM_VALUETYPE.HyperBooster, STOREITEM_VALUETYPE.BombOn })
			{
				var item = Child(items, "Item_" + type).AddComponent<Iphone5TopMenuItem>();
				item.itemType = type;
				item.m_ItemCountLabel = LobbyLabel(item.gameObject, "Count");
				item.m_ItemCountLabel.text = "0";	// a count of 0, which the item's count leaves as it is
			}
		}

		/// <summary>The bottom menu: the player's cores and crystals, the stars (slots and refill clock),
		/// the shop buttons and the clock.</summary>
		static void BottomMenu(GameObject lobby)
		{
			var go = Child(lobby, "CommonBottomMenuPrefab");
			go.tag = "UI_CommonBottomMenu";
			var slots = go.AddComponent<CommonBottomStarSlot>();
			var menu = go.AddComponent<CommonBottomMenu>();
			slots.m_ObjectSlotMGR = Child(go, "StarSlotGrid");
			for (int i = 1; i <= 5; i++) Child(slots.m_ObjectSlotMGR, "StarSlot" + i).AddComponent<UISprite>();
			menu.m_StarSlot = slots;
			menu.m_MoneyLabel = LobbyLabel(go, "MoneyLabel");
			menu.m_CristalLabel = LobbyLabel(go, "CristalLabel");
			menu.m_StarText = LobbyWidget<UILabel>(go, "StarText").gameObject.AddComponent<CommonBottomStarText>();
			menu.m_PayMentMenu = Child(go, "PaymentMenu", false);
			LobbyWidget<UIGrid>(menu.m_PayMentMenu, "TopGrid");
			menu.m_RefillMenu = Child(go, "RefillMenu", false);
			foreach (var panel in new[] { menu.m_PayMentMenu, menu.m_RefillMenu })
				LobbyWidget<CloseEventHandle>(panel, "CloseButton").m_HideObject = panel;

			var core = Child(go, "CoreButton").AddComponent<CoreEventHandler>();
			LobbyLabel(core.gameObject, "Label");
			core.m_GameResourcePanel = menu.m_PayMentMenu;
			core.m_ResourcePurchasePanel = menu.m_RefillMenu;
			var crystal = Child(go, "CrystalButton").AddComponent<CrystalEventHandler>();
			LobbyLabel(crystal.gameObject, "Label");
			crystal.m_GameResourcePanel = menu.m_PayMentMenu;
			crystal.m_ResourcePurchasePanel = menu.m_RefillMenu;

			var shops = new[] { "CoreShopButton", "CrystalShopButton", "StarShopButton", "PaymentButton" };
			for (int i = 0; i < shops.Length; i++)
			{
				var shop = Child(go, shops[i]).AddComponent<CommonBottomEventHandler>();
				shop.EventType = (CommonBottomMenu.EventType)i;
				LobbyLabel(shop.gameObject, "ItemName");
				Child(shop.gameObject, "EventSprite").AddComponent<UISprite>();
			}
			Child(go, "Clock").AddComponent<Iphone5BottomMenu>().m_Hour = LobbyLabel(go, "ClockLabel");
		}

		/// <summary>The player's summary: the cores (as money and as cores), the rank level with its progress, and the stars.</summary>
		static void UserInfoPanel(GameObject lobby)
		{
			var go = Child(lobby, "UserInfoPanel");
			LobbyWidget<UILabel>(go, "CoinLabel").gameObject.AddComponent<CoinText>();
			LobbyWidget<UILabel>(go, "CoreLabel").gameObject.AddComponent<CoreText>();
			var level = Child(go, "LevelInfo");
			var ranking = Child(level, "Ranking");
			LobbyLabel(ranking, "Exp");
			LobbyLabel(ranking, "Level");
			LobbyWidget<UISlider>(ranking, "ExpGauge");
			level.AddComponent<LevelInfo>().Ranking = ranking;
			var stars = LobbyWidget<UIGrid>(go, "StarSlot").gameObject.AddComponent<StarSlot>();
			stars.parentGrid = stars.gameObject;
			stars.childPrefab = (GameObject)Resources.Load("Prefabs/UI/Lobby/StarSlotItem");
			stars.count = 0;
		}

		/// <summary>The mode select shown before a flight: easy, normal and hell checkboxes, the mode and
		/// warp information, the hell stages, and the start, warp and close buttons.</summary>
		static void SelectModeLevelPanel(GameObject lobby, GameObject start)
		{
			var go = Child(lobby, "SelectModeLevelPanel");
			var select = go.AddComponent<SelectModeLevel>();
			select.start_object = start;
			var modes = Child(go, "ModeGroup");
			select.mChkEasy = LobbyModeCheckbox(modes, "Checkbox1Easy", go);
			select.mChkNormal = LobbyModeCheckbox(modes, "Checkbox2Normal", go);
			select.mChkHell = LobbyModeCheckbox(modes, "Checkbox3Hell", go);
			LobbyMessage(select.mChkNormal.gameObject, go, "NormalModeBlockMsg");	// a locked mode says why
			LobbyMessage(select.mChkHell.gameObject, go, "HellModeBlockMsg");
			var warp = Child(go, "WarpButton");
			select.mWarpBtControl = warp.AddComponent<UIButton>();
			warp.AddComponent<UIButtonOffset>();
			warp.AddComponent<UIButtonScale>();
			LobbyMessage(warp, go, "OnWarpStart");
			var drag = Child(go, "StageDragPanel");
			drag.AddComponent<UIPanel>();
			select.m_DraggablePanel = drag.AddComponent<UIDraggablePanel>();
			select.m_StageInfoRoot = LobbyWidget<UIGrid>(drag, "StageGrid").gameObject;
			select.m_StageInfoRoot.AddComponent<UICenterOnChild>();
			select.m_goStageInfoPref = (GameObject)Resources.Load("Prefabs/UI/Lobby/HellStageInfo");
			Child(go, "InfoPanel");
			Child(go, "WarpPanel");
			var hellInfo = Child(Child(go, "HellPanel"), "InfoPanel");
			foreach (var name in new[] { "DifficultyLabel", "DifficultyInfoLabel", "MissionLabel", "HellModeWarningLabel" })
				LobbyLabel(hellInfo, name);
			var startButton = Child(go, "Button_Start");
			startButton.AddComponent<UIButton>();
			startButton.AddComponent<ButtonTimeLocker>().time = 3f;
			LobbyMessage(startButton, go, "OnStart");	// through the start button's choice: the warp offer, or the flight
			LobbyMessage(Child(go, "Button_Close"), go, "ClosePanel");
			Fill(select, 1);
		}

		static UICheckbox LobbyModeCheckbox(GameObject group, string name, GameObject receiver)
		{
			var go = Child(group, name);
			var check = go.AddComponent<UICheckbox>();
			check.startsChecked = false;
			check.radioButtonRoot = group.transform;
			check.eventReceiver = receiver;
			go.AddComponent<UIButtonScale>();
			return check;
		}

		/// <summary>The warp offer before a flight: the best warp's stage and points, warp, normal start and back.</summary>
		static void WarpModePanel(GameObject lobby)
		{
			var go = Child(lobby, "LobbyWarpModePanel", false);
			go.AddComponent<WarpModePanel>();
			LobbyLabel(go, "Label_Stage");
			LobbyLabel(go, "Label_Point");
			var events = new[] { LobbyWarpModeEventHandler.WarpEvent.OnWarpStart, LobbyWarpModeEventHandler.WarpEvent.OnNormalStart, LobbyWarpModeEventHandler.WarpEvent.OnBack };
			foreach (var e in events)
				LobbyWidget<LobbyWarpModeEventHandler>(go, "Button_" + e).m_eventName = e;
		}

		/// <summary>The settings panel (shut until its button opens it): music, effects, the bomb button's
		/// side and the speed, and the close, quit, log-out, notice and terms buttons.</summary>
		static GameObject SetupPanel(GameObject lobby, CommonMessageBox box, GameObject common)
		{
			var go = Child(lobby, "SetupPanel", false);
			var setup = go.AddComponent<SetupPanel>();
			setup.mMsgBox = box;
			setup.mCyronexNoticePop = common.transform.Find("CyronexNoticePopup").gameObject;
			setup.m_kTermsNoticePopup = common.transform.Find("TermsNoticePopup").GetComponent<TermsNoticePopup>();
			setup.mSoundBgm = LobbyCheckbox(go, "Sound_Bgm_checkbox", go, null);
			setup.mSoundEffect = LobbyCheckbox(go, "Sound_Effect_checkbox", go, null);
			var bomb = Child(go, "BombButtonSide");
			setup.mChkLeft = LobbyCheckbox(bomb, "Bomb_Left_checkbox", go, bomb.transform);
			setup.mChkRight = LobbyCheckbox(bomb, "Bomb_Right_checkbox", go, bomb.transform);
			setup.mSlider = LobbyWidget<UISlider>(go, "Speed_Slider");
			setup.mSlider.eventReceiver = go;
			foreach (var name in new[] { "Close_Button", "Drop_Button", "Logout_Button", "Notice_Button", "Button_Terms" })
				LobbyWidget<ButtonClickEventHelper>(go, name);
			Fill(setup, 1);
			return go;
		}

		static UICheckbox LobbyCheckbox(GameObject parent, string name, GameObject receiver, Transform radio)
		{
			var check = LobbyWidget<UICheckbox>(parent, name);
			check.eventReceiver = receiver;
			check.radioButtonRoot = radio;
			return check;
		}

		static UIButtonMessage LobbyMessage(GameObject go, GameObject target, string function)
		{
			var message = go.AddComponent<UIButtonMessage>();
			message.target = target;
			message.functionName = function;
			return message;
		}

		static UILabel LobbyLabel(GameObject parent, string name)
		{
			return LobbyWidget<UILabel>(parent, name);
		}

		/// <summary>A child holding one engine or NGUI component, its fields left as they are.</summary>
		static T LobbyWidget<T>(GameObject parent, string name) where T : Component
		{
			return Child(parent, name).AddComponent<T>();
		}

		static AudioClip LobbyClip(string path)
		{
			return (AudioClip)Resources.Load(path, typeof(AudioClip));
		}
	}
}
