/*
 * Drives the hangar screen's UI: it switches between the main-plane and sub-plane lists, fills the
 * name panel, price and level panel, sale mark and buy button from the centered list item, and
 * turns button presses into dialogs and network requests. planetype picks the list and
 * _tmpViewType holds the list filter mode. Assigning _PlaneType re-renders through UpdateUI, and
 * the ViewType setter ends by reassigning _PlaneType. UpdateUI stores a mode in
 * _Event_BuyAndUpgrade.EventType, which EventUpgradeAndBuy later reads; each confirmed dialog
 * calls back into a method that sends a request.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// HangarシーンにおけるUIデータ管理
/// </summary>
public class HangarUIManager : MonoBehaviour {

	/// <summary>
	/// シングルトン実装.
	/// </summary>
	private static HangarUIManager instance = null;
	/// <summary>
	/// Returns the scene's HangarUIManager, searching once and caching it; if none exists, a new
	/// GameObject with a bare manager is created, and its public references are all unset.
	/// </summary>
	public static HangarUIManager Get {
		get {
			if (instance == null) {
				instance = FindObjectOfType(
					typeof(HangarUIManager)) as HangarUIManager;
				
				if (instance == null) {
					GameObject go = new GameObject("HangarUIManager");
					instance = go.AddComponent(typeof(HangarUIManager))
						as HangarUIManager;
				}
			}
			return instance;
		}
	}

	public Event_BuyAndUpgrade    _Event_BuyAndUpgrade;
	public PlaneNamePanel         _Planename;
	public GameObject             PlaneListMain;
	public GameObject             PlaneListSub;
	public GameObject             _ObjMainUpgradePanel;
	public GameObject             _ObjSubUpgradePanel;
	public GameObject             _PopupScript;
	public GameObject             ObjPartsMagemantPanel;
	public Plane3D                PlaneView;
	/// <summary>
	/// Filled in Start from the CommonMessageBox child of the object tagged CommonPanel; stays null
	/// if no such object is found.
	/// </summary>
	private CommonMessageBox      _CommonMsgBox;
	public GameObject             Button_PartsInstalled;
	public GameObject             ClampPanel;
	public MainPriceAndLevelPanel _PriceAndLevel;
	public SaleMark               _SaleMark;
	/// <summary>
	/// ButtonState shows the mode the next press would switch to, while ButtonStateList shows the
	/// current mode.
	/// </summary>
	public UISlicedSprite         ButtonState;
	public UISlicedSprite         ButtonStateList;
	public GameObject             _InstalledPartsButton;
	public GameObject             _InstalledPartsButton_2;

	//UIの状態
	public enum UI_PLANETYPE
	{
		PLANE_NONE,
		PLANE_MAIN,
		PLANE_SUB,
	}

	/// <summary>
	/// 現在表示している機体の種類
	/// </summary>
	private UI_PLANETYPE planetype;
	/// <summary>
	/// Setting this re-renders the hangar: it shows the matching list, hides ClampPanel and
	/// refreshes that grid, then runs UpdateUI and the plane animation. PLANE_NONE toggles no list
	/// but still runs UpdateUI and PlaneAnim.
	/// </summary>
	public UI_PLANETYPE _PlaneType {
		get {
			return planetype;
		}
		set {
			planetype = value;

			SubShipInfo info;
			switch(planetype) {
			case UI_PLANETYPE.PLANE_MAIN:
				info = Global.Player.subShipInfo;
				if(info != null) {
					// A locked sub ship held as the player's current sub selection is dropped when
					// switching to the main plane view.
					if(info.IsLocked) {
						Global.Player.subShipInfo = null;
					}
				}

				NGUITools.SetActive(PlaneListMain, true);
				NGUITools.SetActive(PlaneListSub,  false);
				NGUITools.SetActive(ClampPanel,    false);
				PlaneListMain.GetComponent<PlaneItemGrid>().UpdateUI();
				break;
			case UI_PLANETYPE.PLANE_SUB:
				NGUITools.SetActive(PlaneListMain, false);
				NGUITools.SetActive(PlaneListSub,  true);
				NGUITools.SetActive(ClampPanel,    false);
				PlaneListSub.GetComponent<SubPlaneItemGrid>().UpdateUI();
				break;
			}
			UpdateUI();
			PlaneView.PlaneAnim(planetype);
		}
	}

	/// <summary>
	/// 機体一覧表示の状態
	/// </summary>
	private ePlaneViewType _tmpViewType = ePlaneViewType.VIEW_ALL;
	/// <summary>
	/// Both button sprites are updated before the mode is stored, then _PlaneType is reassigned
	/// with its own value, which re-renders the whole view in the new mode.
	/// </summary>
	public ePlaneViewType ViewType {
		get { 
			return _tmpViewType;
		}
		set {
			ePlaneViewType t = value;
			CurrentViewType = t;
			CurrentListViewType = t;

			_tmpViewType = t;
			this._PlaneType = planetype;
		}
	}

	/// <summary>
	/// Works on a local copy, so _tmpViewType is untouched; it applies the same skip and wrap steps
	/// as GetNextPlaneViewType to pick the icon of the next mode. The skip checks read _PlaneType,
	/// so the result depends on which list is showing.
	/// </summary>
	public ePlaneViewType CurrentViewType {
		set {
			ePlaneViewType viewType = value;
			// 次のアイコンを表示する
			viewType ++;
			// 必要であれば更に次のアイコンを表示する
			if(IsPlaneViewBuy(viewType)) {
				viewType++;
			}
			// 必要であれば更に次のアイコンを表示する
			if(IsPlaneViewEvent(viewType)) {
				viewType++;
			}
			// 機体状態一覧はAll対象なしなので
			if(viewType == ePlaneViewType.VIEW_ALL+1) {
				viewType = ePlaneViewType.VIEW_HOLD;
			}
			string cmd = string.Empty;
			switch(viewType) {
			case ePlaneViewType.VIEW_HOLD:
				cmd = "FIT_BTN_HOLDPLANE";
				break;
			case ePlaneViewType.VIEW_BUY:
				cmd = "FIT_BTN_BUYPLANE";
				break;
			case ePlaneViewType.VIEW_ALL:
				cmd = "FIT_BTN_ALLPLANE";
				break;
            case ePlaneViewType.VIEW_EVENT:
                cmd = "FIT_BTN_EVENTPLANE";
                break;
			default:
				break;
			}
			ButtonState.spriteName = cmd;
		}
	}

	public ePlaneViewType CurrentListViewType {
		set {
			string cmd = string.Empty;
			ePlaneViewType viewType = value;
			switch(viewType) {
			case ePlaneViewType.VIEW_HOLD:
				cmd = "FIT_BTN_HOLDLIST";
				break;
			case ePlaneViewType.VIEW_BUY:
				cmd = "FIT_BTN_BUYLIST";
				break;
			case ePlaneViewType.VIEW_ALL:
				cmd = "FIT_BTN_ALLLIST";
				break;
            case ePlaneViewType.VIEW_EVENT:
                cmd = "FIT_BTN_EVENTLIST";
                break;
			default:
				break;
			}
			ButtonStateList.spriteName = cmd;
		}
	}

    /// <summary>
    /// Hanger画面表示時に呼ばれる
    /// </summary>
    private void Start()
    {
		// Unless planetype was set earlier, it still holds PLANE_NONE here, so this pass sets the
		// button sprites while GetCenterItem returns null and UpdateUI hides the price panel and
		// buy button.
		ViewType = ePlaneViewType.VIEW_HOLD;

		GameObject go = GameObject.FindWithTag("CommonPanel");
		if(null != go) {
			Transform MsgPrefab    = go.transform.FindChild("CommonMessageBox");
			_CommonMsgBox          = MsgPrefab.GetComponent<CommonMessageBox>();
		}
	}

	//機体 ViewChangeボタン
	private void ViewChangeMain(bool isCheck) {
		if(isCheck) {
			// The backing field is set directly; the ViewType assignment then reassigns
			// _PlaneType, so the view renders once, with the new plane type and in VIEW_HOLD.
			planetype = UI_PLANETYPE.PLANE_MAIN;
			ViewType = ePlaneViewType.VIEW_HOLD;		// 表示状態は所持機体に戻しておく
		}
	}
	private void ViewChangeSub(bool isCheck) {
		if(isCheck) {
			planetype = UI_PLANETYPE.PLANE_SUB;
			ViewType = ePlaneViewType.VIEW_HOLD;		// 表示状態は所持機体に戻しておく
		}
	}

	/// <summary>
	/// 初期化以降UIを更新する用　委譲する.
	/// </summary>
	public void UpdateUI() {

		// Recomputes the name panel, price panel, sale mark and buy button mode for the centered
		// list item. Every pass hides the popup and the sale mark; the sale mark is turned on
		// again only when a sale is found.
		PlayerInfo info = Global.Player;

		if(null == info) {
			return;
		}

		GameObject obj = GetCenterItem();
		NGUITools.SetActive(_PopupScript, false);
		_SaleMark.IsShow = false;
		if(null == obj) {
			// データが無い場合は価格表示と購入ボタンを非表示
			_PriceAndLevel.SetActive(false);
			NGUITools.SetActive(_Event_BuyAndUpgrade.gameObject, false);
			return;
		}
		
		PlaneItemUI ui = obj.GetComponent<PlaneItemUI>();

		if(null == ui) {
			return;
		}

		string PlaneName    = string.Empty;
		string Script       = string.Empty;
		string PlaneStatust = string.Empty;
		string Class        = string.Empty;
		// MAIN_BUY survives only for a ui.IsLock main plane that shows its listed price and for a
		// ui.IsLock sub plane; every other branch overwrites it.
		Event_BuyAndUpgrade.BuyAndUpgrade ModelType = Event_BuyAndUpgrade.BuyAndUpgrade.MAIN_BUY;
		// Branches on the centered item's own type, while the data shown comes from
		// Global.Player.mainShipInfo or subShipInfo.
		switch(ui._PlaneType) {
		case UI_PLANETYPE.PLANE_MAIN:
			MainShipInfo main = info.mainShipInfo;
			// Any early return below leaves the name panel and _Event_BuyAndUpgrade.EventType as
			// the previous pass set them.
			if(null == main) { return; }
			QDataPlaneAbility plane = GaldeVioDataMgr.Get.FindPlaneAbilityData(main.Id);
			if(null == plane) { return; }

			PlaneStatust = plane.SPAbility;
			PlaneName    = plane.PlaneName;
			Script       = plane.Script;
			Class        = plane.PlaneClass;

			SaleInfo sale = info.Inventory.Find_Sale_Info(Inventory.SALE_CATEGORY.PLANE_MAIN,main.Id);
			if(sale != null) {
				_SaleMark.IsShow = true;
				_SaleMark.SalePercent = sale.GetSaleRate();
			}

			// When ui.IsLock is set: InLegion or Invite planes get MAIN_BUY_MAX and a free panel
			// with their buy script, a higher class whose base plane differs depends on the
			// player's base ship, and anything else shows its sale price.
			if(ui.IsLock) {
				// Myｱｲﾃﾑの場合

				if((main.FindPlaneAbilityData.BuyType == BUY_TYPE.InLegion) ||
				   (main.FindPlaneAbilityData.BuyType == BUY_TYPE.Invite)) {
					ModelType = Event_BuyAndUpgrade.BuyAndUpgrade.MAIN_BUY_MAX;
					_PriceAndLevel.SetPanelState(MainPriceAndLevelPanel.ePanelState.free,main.FindPlaneAbilityData.BuyScript,BUY_TYPE.None);
				}
				else if(main.FindPlaneAbilityData.Step != CLASS_UPGRADE_STEP.BASIC && main.FindPlaneAbilityData.BasePlaneID != main.Id) {
					MainShipInfo target = info.Inventory.FindMainShipByDataId(main.FindPlaneAbilityData.BasePlaneID);
					if(null == target) { return; }
					// 基礎機体所持
					ModelType = (target.IsMaxLevel) ? Event_BuyAndUpgrade.BuyAndUpgrade.CLASS_UP : Event_BuyAndUpgrade.BuyAndUpgrade.NONE;
					if(target.IsMaxLevel) {
						// 機体クラスアップ
						if(main.IsBuy) {
							ModelType = Event_BuyAndUpgrade.BuyAndUpgrade.NONE;
							_PriceAndLevel.SetPanelState(MainPriceAndLevelPanel.ePanelState.done,main.FindPlaneAbilityData.BuyScript,BUY_TYPE.None);
						}
						else {
							int bycore = info.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.PLANE_BASIC_STEPUP,target.Id);
							if(target.FindPlaneAbilityData.StepUpPlane[1] == main.FindPlaneAbilityData.PlaneID) {
								// スキップアップ
								bycore = info.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.PLANE_BASIC_SKIP,target.Id);
							}
							_PriceAndLevel.SetPanelState(MainPriceAndLevelPanel.ePanelState.soojungBuy,
							                             Global.Util.AddComaString(bycore),BUY_TYPE.Core);
						}
					}
					else {
						// 基礎機体がアンロックされていない
						_PriceAndLevel.SetPanelState(MainPriceAndLevelPanel.ePanelState.done,main.FindPlaneAbilityData.BuyScript,BUY_TYPE.None);
					}
				}
				else {
					// 購入金額取得
					int bycore = info.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.PLANE_MAIN, main.Id);
					_PriceAndLevel.SetPanelState(MainPriceAndLevelPanel.ePanelState.soojungBuy,
					                             Global.Util.AddComaString(bycore),main.FindPlaneAbilityData.BuyType);
				}
			}
			else {
				// まだ手に入れていないアイテム
				bool check =  (main.IsMaxLevel && IsNextMainPlane(main)) ;
				ModelType = (check) ? Event_BuyAndUpgrade.BuyAndUpgrade.MAIN_UPGRADE_MAX : Event_BuyAndUpgrade.BuyAndUpgrade.MAIN_UPGRADE;
				QDataUIText ui121 = GaldeVioDataMgr.Get.FindUIText(eUIText.MAIN_PLANE_LOCK_INFO);
				string str = string.Format(ui121.Context,main.aeAbility.AbilityData.PartsLevel,
				                           main.aeBullet.WeaponData.PartsLevel, main.aeBomb.BombData.PartsLevel);
				_PriceAndLevel.SetPanelState(MainPriceAndLevelPanel.ePanelState.free,str,BUY_TYPE.None);
			}

			// Both installed-parts buttons redraw their slot icons for the current main ship
			// through SendMessage, which reaches their private BackgroundChange by name; this
			// happens only in the main branch.
			_InstalledPartsButton.GetComponent<InstalledPartsButton>().SendMessage("BackgroundChange");
			_InstalledPartsButton_2.GetComponent<InstalledPartsButton>().SendMessage("BackgroundChange");

			break;
		case UI_PLANETYPE.PLANE_SUB:
			SubShipInfo sub = info.subShipInfo;
			// A null sub ship is the empty entry: the panel is hidden, the mode is NONE, and only
			// the entry at index 0 gets the no-sub name and script text.
			if(null == sub) {
				ModelType = Event_BuyAndUpgrade.BuyAndUpgrade.NONE;
				_PriceAndLevel.SetPanelState(MainPriceAndLevelPanel.ePanelState.hide,string.Empty,BUY_TYPE.None);
				if(ui._Index == 0) {
					PlaneName = GaldeVioDataMgr.Get.FindUIText(eUIText.SUB_PLANE_NONE_NAME).Context;
					Script    = GaldeVioDataMgr.Get.FindUIText(eUIText.SUB_PLANE_NONE_SCRIPT).Context;
				}
			}
			else {
				SaleInfo s_sale = info.Inventory.Find_Sale_Info(Inventory.SALE_CATEGORY.PLANE_SUB,sub.Id);
				if(s_sale != null) {
					_SaleMark.IsShow = true;
					_SaleMark.SalePercent = s_sale.GetSaleRate();
				}
				QDataSubAbility data = GaldeVioDataMgr.Get.FindSubAbilityData(sub.Id);
				if(null == data) { return; }
				
				PlaneName = data.SubName;
				Script    = data.Script;
				Class     = data.Class;
				
				// The mode stays MAIN_BUY and the sale price is shown with the sub ship's buy
				// type.
				if(ui.IsLock) {
					int bycore = info.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.PLANE_SUB, sub.Id);
					_PriceAndLevel.SetPanelState(MainPriceAndLevelPanel.ePanelState.soojungBuy,
					                             Global.Util.AddComaString(bycore), sub.SubData.BuyType);
				}
				else {
					// The upgrade button shows its maxed state only when the sub ship is at max
					// level and has no step-up type.
					bool check = (sub.IsMaxLevel && sub.SubData.StepUPType == STEPUP_TYPE.None);
					ModelType = (check) ? Event_BuyAndUpgrade.BuyAndUpgrade.MAIN_UPGRADE_MAX : Event_BuyAndUpgrade.BuyAndUpgrade.MAIN_UPGRADE;
					QDataUIText ui122 = GaldeVioDataMgr.Get.FindUIText(eUIText.SUB_PLANE_LOCK_INFO);
					string str = string.Format(ui122.Context,sub.LevelData.Level);
					_PriceAndLevel.SetPanelState(MainPriceAndLevelPanel.ePanelState.free,str,BUY_TYPE.None);
				}
			}
			break;
		}
		
		// 購入ボタン状態変更
		_Event_BuyAndUpgrade.EventType = ModelType;

		//機体
		_Planename.SetName(PlaneName, Script, Class, PlaneStatust);
		((Plane3D)PlaneView.GetComponent (typeof(Plane3D))).UpdatePlane ();
	}
	
	/// <summary>
	/// 自機体アイテム中央取得.
	/// 現在の機体の種類で自機体中央取得を切り替える.
	/// </summary>
	/// <returns>中央ゲームオブジェクト</returns>
	public GameObject GetCenterItem() {
		// Delegates to the visible list's grid; PLANE_NONE has no list and returns null.
		switch(_PlaneType) {
		case UI_PLANETYPE.PLANE_MAIN:
			return PlaneListMain.GetComponent<PlaneItemGrid>().GetCenterItem();
		case UI_PLANETYPE.PLANE_SUB: 
			return PlaneListSub.GetComponent<SubPlaneItemGrid>().GetCenterItem();
		default:break;
		}
		return null;
	}

	/// <summary>
	/// Same dispatch as GetCenterItem, calling the grids' recenter variant.
	/// </summary>
	public GameObject GetCenterItemRecenter() {
		switch(_PlaneType) {
		case UI_PLANETYPE.PLANE_MAIN:
			return PlaneListMain.GetComponent<PlaneItemGrid>().GetCenterItemRecenter();
		case UI_PLANETYPE.PLANE_SUB: 
			return PlaneListSub.GetComponent<SubPlaneItemGrid>().GetCenterItemRecenter();
		default:break;
		}
		return null;
	}

	/// <summary>
	/// Dialog callbacks that close the matching upgrade preview on OK.
	/// </summary>
	public void RecvMainPanelOff(bool isOk) {
		if(isOk) {
			MainUpgradePanelOnOff(false);
		}
	}
	
	public void RecvSubPanelOff(bool isOk) {
		if(isOk) {
			SubUpgradePanelOnOff(false);
		}
	}
	
	/// <summary>
	/// Visibility goes through the panel's IsPreview flag; nothing happens if the component is
	/// missing.
	/// </summary>
	public void MainUpgradePanelOnOff(bool isVisible) {
		PartsUpgradePanel script = _ObjMainUpgradePanel.GetComponent<PartsUpgradePanel>();
		if(null != script) {
			script.IsPreview = isVisible;
		}
	}
	
	public void SubUpgradePanelOnOff(bool isVisible) {
		SubPartsUpgradePanel script = _ObjSubUpgradePanel.GetComponent<SubPartsUpgradePanel>();
		if(null != script) {
			script.IsPreview = isVisible;
		}
	}

	// 強化ボタンを押したイベント
	private void EventUpgradeAndBuy() {

		if(null == _Event_BuyAndUpgrade) {
			return;
		}

		// Acts on the mode UpdateUI last stored: MAIN_BUY opens a purchase dialog for either list,
		// MAIN_UPGRADE rebuilds and shows the upgrade panel for the centered item's type, and
		// CLASS_UP opens the class-up dialog. Any other mode does nothing.
		switch(_Event_BuyAndUpgrade.EventType) {
		case Event_BuyAndUpgrade.BuyAndUpgrade.MAIN_BUY :
			BuyPlane();
			break;
		case Event_BuyAndUpgrade.BuyAndUpgrade.MAIN_UPGRADE:
			UpdateUpgradePanel();
			UpgradeVisiblePanel(true);
			break;
		case Event_BuyAndUpgrade.BuyAndUpgrade.CLASS_UP:
			ClassUpgradeEvent();
			break;
		default:break;
		}
	}
	
	private void EventPartsEquip() {
		ObjPartsMagemantPanel.GetComponent<PanelPartsManage>().IsOnCall = true;
	}

	/// <summary>
	/// Returns true when the ship has no step-up types at all, or when both step-up types are set
	/// and both step-up planes are owned and unlocked; every other case, including only one step-up
	/// type set, returns false. Example: first target owned and second locked gives isFind1 true,
	/// isFind2 false, so false.
	/// </summary>
	public bool IsNextMainPlane(MainShipInfo ship) {
		PlayerInfo info = Global.Player;
		if(null == info) { return false; }

		bool isNotFind = false;
		if((int)ship.FindPlaneAbilityData.StepUPType[0] == 0 && (int)ship.FindPlaneAbilityData.StepUPType[1] == 0) {
			return true;
		}
		else {
			if((int)ship.FindPlaneAbilityData.StepUPType[0] != 0 &&
			   (int)ship.FindPlaneAbilityData.StepUPType[1] != 0) {
				// Normal or Skip
				bool isFind1 = IsFindMainPlane(ship.FindPlaneAbilityData.StepUpPlane[0]);
				bool isFind2 = IsFindMainPlane(ship.FindPlaneAbilityData.StepUpPlane[1]);
				if(isFind1 && isFind2) {
					isNotFind = true;
				}
				else if(isFind1 && isFind2 == false) {
					isNotFind = false;
				}
			}
		}
		
		return isNotFind;
	}
	
	/// <summary>
	/// True only when the inventory holds an unlocked ship with this data ID; missing ability data
	/// only logs a warning and does not change the result.
	/// </summary>
	private bool IsFindMainPlane(int nextPlaneID) {
		PlayerInfo info = Global.Player;
		if(info != null) {
			MainShipInfo nextShip = info.Inventory.FindMainShipByDataId(nextPlaneID);
			QDataPlaneAbility nextPlaneData = GaldeVioDataMgr.Get.FindPlaneAbilityData(nextPlaneID);
			if(null == nextPlaneData) {
				Debug.LogWarning("not find PlaneData");
			}
			if(null != nextShip) {
				return (nextShip.IsLocked) ? false : true;
			}
			// At this point nextShip is null, so this yields false.
			return (null == nextShip) ? false : true;
		}
		return false;
	}

	/// <summary>
	/// プレーヤの機体を購入するメソッド.
	/// </summary>
	private void BuyPlane() {
		// Shows a confirmation with the plane name and comma-formatted sale price, using the Core
		// or Crystal message; any other buy type shows no dialog. On OK, ReveMainPlane or
		// ReveSubPlane sends the unlock request.
		GameObject target = GetCenterItem();
		if(null == target) { return; }
		PlayerInfo info = Global.Player;
		if(null == info) { return; }

		PlaneItemUI ui = target.GetComponent<PlaneItemUI>();
		if(ui._PlaneType == UI_PLANETYPE.PLANE_MAIN) {
			MainShipInfo main = info.mainShipInfo;
			if(null == main) { return; }
			QDataMessage ByMsg = null;
			if(main.FindPlaneAbilityData.BuyType == BUY_TYPE.Core) {
				ByMsg = GaldeVioDataMgr.Get.FindMessage(11);	// Core_But
			}
			else if(main.FindPlaneAbilityData.BuyType == BUY_TYPE.Crystal) {
				ByMsg = GaldeVioDataMgr.Get.FindMessage(97);	// Crystal_But
			}

			if(ByMsg != null) {
				int bycore = info.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.PLANE_MAIN, main.Id);
				string m = string.Format(ByMsg.Context,main.FindPlaneAbilityData.PlaneName,Global.Util.AddComaString(bycore));
				_CommonMsgBox.SendMsg(m, CommonMessageBox.MessageType.CANCLE_MODE, ReveMainPlane);
			}
		}
		else if(ui._PlaneType == UI_PLANETYPE.PLANE_SUB) {
			SubShipInfo sub = info.subShipInfo;
			if(null == sub) { return; }
			QDataMessage ByMsg = null;
			if(sub.SubData.BuyType == BUY_TYPE.Core) {
				ByMsg = GaldeVioDataMgr.Get.FindMessage(11);	// Core_But
			}
			else if(sub.SubData.BuyType == BUY_TYPE.Crystal) {
				ByMsg = GaldeVioDataMgr.Get.FindMessage(97);   // Crystal_But
			}
			
			if(ByMsg != null) {
				int bycore = info.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.PLANE_SUB, sub.Id);
				string m = string.Format(ByMsg.Context, sub.SubData.SubName, Global.Util.AddComaString(bycore));
				_CommonMsgBox.SendMsg(m, CommonMessageBox.MessageType.CANCLE_MODE, ReveSubPlane);
			}
		}
	}

	/// <summary>
	/// メインプレーンを解除するメソッド.
	/// </summary>
	/// <param name="isOk">trueならば解除.</param>
	private void ReveMainPlane(bool isOk) {

		if(isOk == false) { return; }
		
		PlayerInfo info = Global.Player;
		if(null == info) { return; }

		MainShipInfo main = info.mainShipInfo;
		if(null == main) { return; }

		// The request names the ship by its Idx rather than its data Id, and nothing here updates
		// the UI after sending.
		REQ_UNLOCK_MAIN req = new REQ_UNLOCK_MAIN();
		req.userid     = info.UserID;
		req.accesstoken= Global.Account.AccessToken;
		req.flight_idx = main.Idx;
		QUseNetworkHelper.Get.SendUnlockMain(req);
	}
	
	/// <summary>
	/// サブプレーンを解除するメソッド.
	/// </summary>
	/// <param name="isOk">trueならば解除.</param>
	private void ReveSubPlane(bool isOk) {

		if(isOk == false) { return; }
		
		PlayerInfo info = Global.Player;
		if(null == info) { return; }
		
		SubShipInfo sub = info.subShipInfo;
		if(null == sub) { return; }

		REQ_UNLOCK_SUB req = new REQ_UNLOCK_SUB();
		req.userid     = info.UserID;
		req.accesstoken= Global.Account.AccessToken;
		req.flight_idx = sub.Idx;
		QUseNetworkHelper.Get.SendUnlockSub(req);
	}

	/// <summary>
	/// Dialog callbacks that open the crystal or core shop on OK.
	/// </summary>
	private void RecvGoCrystalPanel(bool isOk) {
		if(isOk) {
			OpenBuyPanel(CommonBottomMenu.EventType.CRISTAL);
		}
	}

	private void RecvGoCorePanel(bool isOk) {
		if(isOk) {
			OpenBuyPanel(CommonBottomMenu.EventType.CORE);
		}
	}

	/// <summary>
	/// ショップ画面を開くメソッド
	/// </summary>
	/// <param name="type"></param>
	private void OpenBuyPanel(CommonBottomMenu.EventType type) {
		// Opens the shop by calling the lobby bottom menu's click handler with the given type;
		// nothing happens if the menu object is not found.
		GameObject obj = Global.Util.GetChild_AtLobby("CommonBottomMenuPrefab");
		if(null != obj) {
			obj.GetComponent<CommonBottomMenu>().OnClickEvent(type);
		}
	}

	/// <summary>
	/// 機体の購入方法の説明文を更新するメソッド.
	/// </summary>
	private void UpdatePopUpScript() {

		GameObject target = GetCenterItem();
		if(null == target) { return; }

		PlaneItemUI ui = target.GetComponent<PlaneItemUI>();

		// Message ID 0 means no popup. A ui.IsLock item gets 57, which main planes with the Invite
		// or InLegion buy type replace with 58 or 59; other items hide the popup.
		int messageNum = 0;
		if(ui.IsLock) {
			messageNum = 57;
			if(ui._PlaneType == UI_PLANETYPE.PLANE_MAIN) {
				QDataPlaneAbility plane = GaldeVioDataMgr.Get.FindPlaneAbilityData(ui._ItemID);
				if(null == plane) { return; }
				switch(plane.BuyType) {
				case BUY_TYPE.Invite    : messageNum = 58; break;
				case BUY_TYPE.InLegion  : messageNum = 59; break;
				}
			}
		}

		bool isVisible = (messageNum != 0) ? true : false;
		NGUITools.SetActive(_PopupScript, isVisible);
		if(null != _PopupScript) {
			if(isVisible) {
				QDataMessage msg = GaldeVioDataMgr.Get.FindMessage(messageNum);
				if(null != msg) {
					UILabel label = _PopupScript.transform.FindChild("Label_Script").GetComponent<UILabel>();
					label.text = msg.Context;
				}
			}

		}
	}

	/// <summary>
	/// 戻るボタンを押した時の処理
	/// </summary>
	public void OnBackSceneEvent() {

		//最後に選択していた自機体の表示を更新する
		_PlaneType = planetype;
		
		// After the re-render above, both upgrade previews are closed.
		SubUpgradePanelOnOff(false);
		MainUpgradePanelOnOff(false);
	}
	

	/// <summary>
	/// 機体強化パネルの更新するメソッド.
	/// </summary>
	public void UpdateUpgradePanel() {
		
		// 強化パネルがない場合は実行しない
		if(null == _ObjMainUpgradePanel) { return; }
		
		if(null == GetCenterItem()) { return; }

		PlaneItemUI obj = GetCenterItem().GetComponent<PlaneItemUI>();
		if(null == obj) { return; }
		
		// Rebuilds the item list and class upgrade entries on the panel matching the centered
		// item's type.
		switch(obj._PlaneType) {
		case UI_PLANETYPE.PLANE_MAIN: 
			_ObjMainUpgradePanel.GetComponent<PartsUpgradePanel>().CreateMainItem ();
			_ObjMainUpgradePanel.GetComponent<ClassUpgradePanel>().UpdateUpgradeItem();
			break;
		case UI_PLANETYPE.PLANE_SUB: 
			_ObjSubUpgradePanel.GetComponent<SubPartsUpgradePanel>().CreateSubItem ();
			_ObjSubUpgradePanel.GetComponent<ClassUpgradePanel>().UpdateUpgradeItem();
			break;
		}
	}

	/// <summary>
	/// 機体強化パネル表示変更メソッド.
	/// </summary>
	/// <param name="isVisible">If set to <c>true</c> is visible.</param>
	public void UpgradeVisiblePanel(bool isVisible) {
		
		// 強化パネルがない場合は実行しない
		if(null == _ObjMainUpgradePanel) { return; }
		
		if(null == GetCenterItem()) { return; }
		
		PlaneItemUI obj = GetCenterItem().GetComponent<PlaneItemUI>();
		if(null == obj) { return; }
		
		switch(obj._PlaneType) {
		case UI_PLANETYPE.PLANE_MAIN: 
			_ObjMainUpgradePanel.GetComponent<PartsUpgradePanel>().IsPreview = isVisible;
			break;
		case UI_PLANETYPE.PLANE_SUB: 
			_ObjSubUpgradePanel.GetComponent<SubPartsUpgradePanel>().IsPreview = isVisible;
			break;
		}
	}

    /// <summary>
    ///  次のプレーンへ系の命令
    /// </summary>
    /// <param name="target"></param>
    public void OnEventChange(GameObject target)
    {
		// Any object not named Button_Next moves to the previous plane.
		bool isNext = target.name == "Button_Next";

		// When no item is centered, the recenter variant is called first, and GetCenterItem is
		// then queried again for the item to move from.
		if(null == GetCenterItem()) {
			GameObject tmp = GetCenterItemRecenter();
		}

		PlaneItemUI ui = GetCenterItem().GetComponent<PlaneItemUI>();
        if (null == ui) { return; }
        
		switch(ui._PlaneType) {
		case UI_PLANETYPE.PLANE_MAIN:
			PlaneListMain.GetComponent<PlaneItemGrid>().MoveNextPlane(isNext); break;
		case UI_PLANETYPE.PLANE_SUB:
			PlaneListSub.GetComponent<SubPlaneItemGrid>().MoveNextPlane(isNext); break;
		}
    }


	/// <summary>
	/// 機体クラスアップイベント.
	/// </summary>
	private void ClassUpgradeEvent() {

		QDataMessage msg = null;
		PlayerInfo info = Global.Player;
		if(null == info) { return; }
		MainShipInfo ship = info.mainShipInfo;
		if(null == ship) { return; }
		QDataPlaneAbility plane = GaldeVioDataMgr.Get.FindPlaneAbilityData(ship.FindPlaneAbilityData.BasePlaneID);
		if (null == plane) { return; }
		int saleMoney = 0;
		// The price depends on which step-up slot of the base plane this ship fills: slot 0 uses
		// the step-up sale price, slot 1 the skip price, and neither leaves 0.
		if(plane.StepUpPlane[0] == ship.Id) {
			saleMoney = info.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.PLANE_BASIC_STEPUP,plane.PlaneID);
		}
		else if(plane.StepUpPlane[1] == ship.Id) {
			saleMoney = info.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.PLANE_BASIC_SKIP,plane.PlaneID);
		}
		msg = GaldeVioDataMgr.Get.FindMessage(79);

		if (null != msg) {
			_CommonMsgBox.SendMsg(string.Format(msg.Context,
			                                    Global.Util.AddComaString(saleMoney)),
			                      CommonMessageBox.MessageType.CANCLE_MODE,
			                      RecvMsgBox_Core);
		}
	}
	
	/// <summary>
	/// クラスアップ用コアアイテムを使用したとき.
	/// </summary>
	/// <param name="isOk">If set to <c>true</c> is ok.</param>
	private void RecvMsgBox_Core(bool isOk) {	
		if(isOk == false) { return; }
		PlayerInfo info = Global.Player;
		if(null == info) { return; }
		MainShipInfo ship = info.mainShipInfo;
		if(null == ship) { return; }
		// The change request targets the owned base ship by its Idx and names the current ship's
		// data ID as the class to change to; the method returns if the base ship is not in the
		// inventory.
		MainShipInfo target = info.Inventory.FindMainShipByDataId(ship.FindPlaneAbilityData.BasePlaneID);
		if(null == target) { return; }
		REQ_CHANGE_MAIN req = new REQ_CHANGE_MAIN();
		req.accesstoken = Global.Account.AccessToken;
		req.userid      = info.UserID;
		req.flight_idx  = target.Idx;
		req.change_id   = ship.Id;
		QUseNetworkHelper.Get.SendChangeMain(req);
	}

	/// <summary>
	/// プラン表示のビュータイプ変更メソッド.
	/// </summary>
	private void OnPlaneView() {
		ViewType = GetNextPlaneViewType();
	}

	/// <summary>
	/// 機体表示の次のViewmodeを取得するメソッド.
	/// </summary>
	/// <returns>The next mode.</returns>
	private ePlaneViewType GetNextPlaneViewType() {
		// Advances the stored mode by one. It skips VIEW_BUY when nothing in the current list can
		// be bought and VIEW_EVENT when that list has no sale, then wraps past VIEW_ALL to
		// VIEW_HOLD. Each check tests only the value reached so far, so each skips at most one
		// step, and the ViewType setter then stores the result again.
		_tmpViewType ++;
		if(IsPlaneViewBuy(_tmpViewType)) {
			_tmpViewType ++;
		}
        if (IsPlaneViewEvent(_tmpViewType)) {
            _tmpViewType ++;
        }
		if(_tmpViewType == ePlaneViewType.VIEW_ALL+1) {
			_tmpViewType = ePlaneViewType.VIEW_HOLD;
		}
		return _tmpViewType;
	}

	/// <summary>
	/// 機体のセール有無を取得する
	/// </summary>
	/// <returns><c>true</c> if this instance is main sale; otherwise, <c>false</c>.</returns>
	private bool IsMainSale() {
		// Returns false when the inventory is null; otherwise the category's sale flag decides.
		Inventory inventory = Global.Player.Inventory;
		if(null == inventory) { return false; }
		return inventory.IsEnableSale(Inventory.SALE_CATEGORY.PLANE_MAIN);
	}
	private bool IsSubSale() {
		Inventory inventory = Global.Player.Inventory;
		if(null == inventory) { return false; }
		return inventory.IsEnableSale(Inventory.SALE_CATEGORY.PLANE_SUB);
	}

	/// <summary>
	/// Gets a value indicating whether this instance is main ship buy state.
	/// </summary>
	/// <returns><c>true</c> if this instance is main ship buy state; otherwise, <c>false</c>.</returns>
	/// <param name="ship">MainShipInfo</param>
	private bool IsMainShipBuyState(MainShipInfo ship) {
		// InLegion and Invite planes never count as buyable. Otherwise a ship counts only while
		// locked and not bought: a basic plane, whose base ID equals its own ID, always counts,
		// and a higher class counts only when the player's base ship is at max level.
		if(ship.FindPlaneAbilityData.BuyType == BUY_TYPE.InLegion ||
		   ship.FindPlaneAbilityData.BuyType == BUY_TYPE.Invite) { return false; }
		if(ship.IsLocked && ship.IsBuy == false) {
			// 未所持機体
			if(ship.FindPlaneAbilityData.BasePlaneID == ship.Id) {
				// 基礎機体
				return true;
			}
			else if(ship.FindPlaneAbilityData.BasePlaneID != ship.Id){
				// クラスアップ条件を満たしていない
				MainShipInfo baseShip = Global.Player.Inventory.FindMainShipByDataId(ship.FindPlaneAbilityData.BasePlaneID);
				if(null == baseShip) { return false; }
				return (baseShip.IsMaxLevel) ? true : false;
			}
			else {
				return true;
			}
		}
		return false;
	}
	private bool IsMainPlaneBuy() {
		// True as soon as any main ship is buyable; an empty list gives false.
		List<MainShipInfo> mainplanes = Global.Player.Inventory.MainShipList;
		for(int i=0; i<mainplanes.Count; i++) {
			MainShipInfo ship = mainplanes[i];
			if(IsMainShipBuyState(ship)) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Gets a value indicating whether this instance is sub ship buy state.
	/// </summary>
	/// <returns><c>true</c> if this instance is sub ship buy state; otherwise, <c>false</c>.</returns>
	/// <param name="ship">SubShipInfo</param>
	private  bool IsSubShipBuyState(SubShipInfo ship) {
		// A sub ship counts when it is locked, or when it is unlocked, at max level and has a
		// step-up target.
		if(!ship.IsLocked && ship.IsMaxLevel && ship.SubData.StepUpSub != 0) {
			// クラスアップ条件を満たしている
			return true;
		}
		else if(ship.IsLocked) {
			// 未所持機体
			return true;
		}
		return false;
	}
	private bool IsSubPlaneBuy() {
		List<SubShipInfo> subplanes = Global.Player.Inventory.SubShipList;
		for(int i=0; i<subplanes.Count; i++) {
			SubShipInfo ship = subplanes[i];
			if(IsSubShipBuyState(ship)) {
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// True means VIEW_BUY should be skipped, because the mode is VIEW_BUY and nothing in the
	/// current list can be bought. PLANE_NONE always gives false, and since &amp;&amp; binds
	/// tighter than ||, each side pairs a plane type with its own check.
	/// </summary>
	private bool IsPlaneViewBuy(ePlaneViewType type) {
		if((_PlaneType == UI_PLANETYPE.PLANE_MAIN) && (IsMainPlaneBuy() == false && type == ePlaneViewType.VIEW_BUY) ||
		   (_PlaneType == UI_PLANETYPE.PLANE_SUB)  && (IsSubPlaneBuy()  == false && type == ePlaneViewType.VIEW_BUY)) {
			return true;
		}
		return false;
	}

    /// <summary>
    /// Same rule for VIEW_EVENT, based on whether the current list's sale category has a sale.
    /// </summary>
    private bool IsPlaneViewEvent(ePlaneViewType type) {
        if ((_PlaneType == UI_PLANETYPE.PLANE_MAIN) && (IsMainSale() == false && type == ePlaneViewType.VIEW_EVENT) ||
            (_PlaneType == UI_PLANETYPE.PLANE_SUB) && (IsSubSale() == false && type == ePlaneViewType.VIEW_EVENT)) {
            return true;
        }
        return false;
    }
}
