/*
 * Builds an NGUI scroll grid of sub-plane items from the player's inventory, filtered by the
 * hangar's current view type. It also keeps the player's selected sub ship in step with the item
 * centered in the scroll view. UpdateUI clears the grid and rebuilds it: a fixed empty slot at
 * list position 0, then the matching ships sorted by Id at positions 1, 2, 3 and so on. Selection
 * happens in two ways: by dragging, where OnDragFinished reads the centered child, or by
 * SetSelect, which tweens the grid and lets MoveEnd recenter it. Both paths write
 * Global.Player.subShipInfo and then ask HangarUIManager to refresh.
 */
using UnityEngine;
using System.Collections.Generic;

public class SubPlaneItemGrid : MonoBehaviour {
	public GameObject gridRoot;
	public GameObject itemPrefab;
	public UIDraggablePanel dragPanel;
	private UIPanel rootPanel;
	/// <summary>
	/// True from the moment SetSelect starts a tween until MoveEnd runs; while it is set,
	/// MoveNextPlane ignores input so a second step cannot start mid-tween.
	/// </summary>
	private bool isMoving = false;
	// Use this for initialization
	void Start () {
		if(dragPanel!=null) {
			dragPanel.onDragFinished += OnDragFinished;
		}
		// With no root assigned, this object becomes the grid root and gets a UIGrid if it lacks
		// one; later code fetches UIGrid and UICenterOnChild from gridRoot without null checks.
		if(gridRoot==null) {
			UIGrid root = this.gameObject.GetComponent<UIGrid>();
			if(root==null) {
				this.gameObject.AddComponent<UIGrid>();
				gridRoot=this.gameObject;
			} else {
				gridRoot=this.gameObject;
			}
		}
		// Cached before UpdateUI runs because RemoveUI toggles panelEnabled on it.
		this.rootPanel = NGUITools.FindInParents<UIPanel> (this.gameObject);
		UpdateUI();
	}
	
	public void UpdateUI() {
		RemoveUI();
		CreateSubPlane();
	}
	
	private void CreateSubPlane() {
		PlayerInfo player = Global.Player;
		if(player == null) {
			return;
		}

		List<SubShipInfo> subShips = player.Inventory.SubShipList;
		// Sorts the inventory's own list in place, ascending by Id.
		subShips.Sort(SortByID);
		// The empty slot has item ID 0, Index 0 and list position 0; CreateSubPlane selects it
		// when the player has no sub ship.
		PlaneItemUI emptySlot = NGUITools.AddChild(gridRoot, itemPrefab).GetComponent<PlaneItemUI>();
		emptySlot._ItemListCount = 0;
		emptySlot._Index = 0;
		emptySlot._ItemID = 0;
		emptySlot.IsLock = false;
		emptySlot.IsSelect = false;
		emptySlot.IsNew = false;
		emptySlot._PlaneType = HangarUIManager.UI_PLANETYPE.PLANE_SUB;
		emptySlot.PlaneName = "FIT_MAIN_SLOT";
		
		// i is the next list position and starts at 1 because the empty slot holds 0. selectID
		// records the Id of the first ship shown in sorted order.
		int i = 1;
		int selectID = 0;
		for(int j=0; j<subShips.Count; j++) {
			SubShipInfo subship = subShips[j];
			// An existing child with the same Idx is reused; a new item is created only when none
			// is found.
			PlaneItemUI sub = FindGridItemByIndex(subship.Idx);
			
			if(null == sub) {
				// The view type decides what is shown: ALL shows unlocked ships, FIT shows ships
				// IsSubPlaneBuy accepts, UPGRADE shows every ship and SALE shows ships with a sale
				// entry. Any other view adds nothing, leaving only the empty slot.
				if(HangarUIManager.Get.ViewType==ePlaneViewType.TYP_ALL) {
					if(!subship.IsLocked) {
						if(selectID==0){
							selectID=subship.Id;
						}
						sub = NGUITools.AddChild(gridRoot, itemPrefab).GetComponent<PlaneItemUI>();
					}
				} else if(HangarUIManager.Get.ViewType==ePlaneViewType.TYP_FIT) {
					if(IsSubPlaneBuy(subship)) {
						if(selectID==0){
							selectID=subship.Id;
						}
						sub = NGUITools.AddChild(gridRoot, itemPrefab).GetComponent<PlaneItemUI>();
					}
				} else if(HangarUIManager.Get.ViewType==ePlaneViewType.TYP_UPGRADE) {
					if(selectID==0){
						selectID=subship.Id;
					}
					sub = NGUITools.AddChild(gridRoot, itemPrefab).GetComponent<PlaneItemUI>();
				} else if(HangarUIManager.Get.ViewType==ePlaneViewType.TYP_SALE) {
					bool isSalePlane = !(null == player.Inventory.Find_Sale_Info(Inventory.SALE_CATEGORY.PLANE_SUB, subship.Id));
					if(isSalePlane) {
						if(selectID==0){
							selectID=subship.Id;
						}
						sub = NGUITools.AddChild(gridRoot, itemPrefab).GetComponent<PlaneItemUI>();
					}
				}
			}
			
			if(null == sub) {
				continue;
			}
			// Advances only for ships actually shown, so list positions stay contiguous for
			// SetSelect's offset and MoveNextPlane's ±1 stepping.
			sub._ItemListCount = i++;
			sub._Index = subship.Idx;
			sub._ItemID = subship.Id;
			sub.IconTextureName = subship.SubData.Icon_Resource;
			sub.IsLock = subship.IsLocked;
			sub.IsSelect = false;
			bool isUpgrade = !(0 == player.Inventory.SubPlaneMaxUpgradeAndClass(subship));
			bool isSale = !(null == player.Inventory.Find_Sale_Info(Inventory.SALE_CATEGORY.PLANE_SUB, subship.Id));
			// Marked new when the max-upgrade lookup is nonzero or a sale entry exists.
			sub.IsNew = isUpgrade ? true : isSale;
			sub._PlaneType = HangarUIManager.UI_PLANETYPE.PLANE_SUB;
			sub.PlaneName = "FIT_MAIN_SLOT";
			continue;
		}
		
		RefreshRootGrid();

		// && binds tighter than ||, so the lock check applies only to the ALL view. In FIT and
		// SALE views, an existing selection is always replaced by the first shown ship.
		if(selectID!=0){
			if(player.subShipInfo!=null) {
				if(HangarUIManager.Get.ViewType==ePlaneViewType.TYP_FIT ||
				   HangarUIManager.Get.ViewType==ePlaneViewType.TYP_SALE ||
				   HangarUIManager.Get.ViewType==ePlaneViewType.TYP_ALL && player.subShipInfo.IsLocked) {
					player.subShipInfo=player.Inventory.FindSubShipByDataId(selectID);
				}
			}
		}
		// 선택
		if(player.subShipInfo!=null) {
			// If no grid item carries this Id, SetSelect returns without moving or selecting.
			SetSelect(player.subShipInfo.Id);
		} else {
			SetSelect(emptySlot._ItemID);
		}
	}
	
	/// <summary>
	/// Returns true for locked ships, and for unlocked ships flagged IsSubStepUp whose data names a
	/// nonzero StepUpSub; it returns false otherwise or when the player or inventory is missing.
	/// </summary>
	private bool IsSubPlaneBuy(SubShipInfo ship)
	{
		if(null == Global.Player) {
			return false;
		}
		
		Inventory Inven = Global.Player.Inventory;
		if(null == Inven) {
			return false;
		}

		// 해금되어있고 판매중
		if(!ship.IsLocked && ship.IsSubStepUp) {
			// 스탭업 플레인이 없으면 구입 가능 플레인이 아님
			if(0 != ship.SubData.StepUpSub) {
				return true;
			}
		}
		
		// 구입된 플레인(잠김상태)
		if(ship.IsLocked) {
			return true;
		}
		return false;	
	}
	
	private void RefreshRootGrid()
	{
		// Repositions immediately rather than on the next frame, so the panel refresh and
		// ResetPosition see the final layout. ResetPosition expects the grid's direct parent to
		// hold the UIDraggablePanel.
		gridRoot.GetComponent<UIGrid>().repositionNow = false;
        gridRoot.GetComponent<UIGrid>().Reposition();
        NGUITools.FindInParents<UIPanel>(this.gameObject).Refresh();
		gridRoot.transform.parent.GetComponent<UIDraggablePanel>().ResetPosition();
	}
	
	private PlaneItemUI FindGridItemByIndex(int index) {
        // GetComponentsInChildren searches all descendants, not only direct children.
        PlaneItemUI[] items = gridRoot.GetComponentsInChildren<PlaneItemUI>();
        if (items == null) {
            return null;
        }
        for (int i = 0; i < items.Length; i++) {
            if (items[i]._Index == index) {
                return items[i];
            }
        }
        return null;
	}
	
	private void RemoveUI() {
		int count = gridRoot.transform.GetChildCount();
		if(count <= 0) {
			return;
		}
		
		// The panel is disabled while children are destroyed and then restored to its earlier
		// state. The spring target is zeroed so the scroll does not spring back to an old offset.
		bool state = this.rootPanel.panelEnabled;
		this.rootPanel.panelEnabled = false;
		for(int i = count-1; i>=0; --i) {
			Transform child = gridRoot.transform.GetChild(i);
			if(null == child) {
				continue;
			}
            NGUITools.DestroyImmediate(child.gameObject);
		}
		this.dragPanel.RestrictWithinBounds(true);
		SpringPanel sp = this.rootPanel.GetComponent<SpringPanel>();
		if(null != sp) {
			Vector3 v = sp.target;
			v.Set(0,0,0);
			sp.target = v;
		}
		this.rootPanel.panelEnabled = state;
		gridRoot.transform.DetachChildren();
	}
	
	private void OnDragFinished()
	{
		// A null centered object means nothing is selected, and nothing changes.
		GameObject centered = gridRoot.GetComponent<UICenterOnChild>().centeredObject;
		PlaneItemUI sub = null == centered ? null : centered.GetComponent<PlaneItemUI>();
		if(null == sub) {
			return;
		}
		sub.IsSelect = true;
		PlayerInfo player = Global.Player;
		if(player!=null) {
			// Looks the ship up by _Index (Idx), whereas SetSelect finds the item by _ItemID.
			player.subShipInfo = player.Inventory.FindSubShip(sub._Index);
		}
		HangarUIManager.Get.UpdateUI();
	}

	public void SetSelect(int itemID) {
		PlaneItemUI item = GetPlaneItemUI(itemID);
		if(null == item) {
			return;
		}
		float width = gridRoot.GetComponent<UIGrid>().cellWidth;
		// Offsets the grid by one cell per list position. Example: clip x 0, cellWidth 200,
		// position 3 gives a target x of -600.
		float cx = dragPanel.GetComponent<UIPanel>().clipRange.x - width * item._ItemListCount;
		UITweener to = TweenPosition.Begin(this.gameObject, 0.1f, new Vector3(cx, 0, 0));
		to.method = UITweener.Method.EaseInOut;
		to.onFinished = MoveEnd;
		item.IsSelect = true;
		PlayerInfo player = Global.Player;
		if(player!=null) {
			player.subShipInfo = player.Inventory.FindSubShip(item._Index);
		}
		isMoving = true;
	}
	
	private void MoveEnd(UITweener tween) {
		// Snaps to the nearest child after the 0.1 s tween, then refreshes the whole hangar UI.
		gridRoot.GetComponent<UICenterOnChild>().Recenter();
		HangarUIManager.Get.UpdateUI();
		isMoving = false;
	}
	
	public void MoveNextPlane(bool isNext)
	{
		if(isMoving) {
			return;
		}
		
		GameObject center = GetCenterItem();
		if(null == center) {
			return;
		}
		PlaneItemUI current = center.GetComponent<PlaneItemUI>();
		if(null == current) {
			return;
		}
		// Steps one list position. At either end no item has the new position, so nothing happens;
		// for example, position 0 going back gives -1.
		int iNext = isNext == true ? 1 : -1;
		int iItemCount = current._ItemListCount + iNext;
		PlaneItemUI next = GetListCountPlaneItemUI(iItemCount);
		if(null != next) {
			SetSelect(next._ItemID);
		}
	}
	
	public GameObject GetCenterItem() {
		GameObject uiobj = gridRoot.GetComponent<UICenterOnChild>().centeredObject;
		return uiobj;
	}
	
	/// <summary>
	/// Forces a Recenter when nothing is centered yet, so callers get an item right after a
	/// rebuild.
	/// </summary>
	public GameObject GetCenterItemRecenter() {
		if(null == gridRoot.GetComponent<UICenterOnChild>().centeredObject) {
			gridRoot.GetComponent<UICenterOnChild>().Recenter();
		}
		GameObject uiobj = gridRoot.GetComponent<UICenterOnChild>().centeredObject;
		return uiobj;
	}
	
	/// <summary>
	/// Scans direct children from last to first and returns the first one whose item ID matches.
	/// </summary>
	private PlaneItemUI GetPlaneItemUI(int itemID)
	{
		int count = gridRoot.transform.childCount;
		for(int i = count-1; i>=0; --i) {
			Transform child = gridRoot.transform.GetChild(i);
			if(null == child) {
				continue;
			}
			PlaneItemUI ui = child.GetComponent<PlaneItemUI>();
			if(null == ui) {
				continue;
			}
			if(ui._ItemID == itemID) {
				return ui;
			}
		}
		return null;
	}
	
	private PlaneItemUI GetListCountPlaneItemUI(int itemCount)
	{
		int count = gridRoot.transform.childCount;
		for(int i = count-1; i>=0; --i) {
			Transform child = gridRoot.transform.GetChild(i);
			if(null == child) {
				continue;
			}
			PlaneItemUI ui = child.GetComponent<PlaneItemUI>();
			if(null == ui) {
				continue;
			}
			if(ui._ItemListCount == itemCount) {
				return ui;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Puts unlocked ships before locked ones, then orders by ascending Id; for example, unlocked
	/// Id 5 sorts before locked Id 2.
	/// </summary>
	public static int SortByItem(SubShipInfo a, SubShipInfo b) {
		if(a.IsLocked == b.IsLocked) {
			if(a.Id > b.Id) {
				return 1;
			} else if(a.Id < b.Id) {
				return -1;
			}
		} else {
			if(a.IsLocked && !b.IsLocked) {
				return 1;
			}
			if(!a.IsLocked&& b.IsLocked) {
				return -1;
			}
		}
		return 0;
	}
	
	public static int SortByID(SubShipInfo a, SubShipInfo b) {
		if(a.Id > b.Id) {
			return 1;
		} else if(a.Id < b.Id) {
			return -1;
		}
		return 0;
	}
}
