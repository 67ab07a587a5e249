/*
 * Builds a horizontally scrolled grid of main-plane slots from the player's inventory, filtered by
 * the hangar's current view type, and keeps the centred slot in step with the player's selected
 * main ship. Start hooks the drag-finished callback, makes sure a UIGrid exists, caches the parent
 * panel and calls UpdateUI, which clears every slot and rebuilds them. Selection comes from two
 * directions: a finished drag reads the centred child in OnDragFinished, while SetSelect and
 * MoveNextPlane tween the grid onto a slot. Both paths set player.mainShipInfo, and the drag and
 * MoveEnd paths then refresh HangarUIManager. _IsMoving is true from SetSelect until MoveEnd, and
 * MoveNextPlane ignores calls during that time.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlaneItemGrid : MonoBehaviour {
	// Grid prefab
	public GameObject _Grid;
	// Slot child prefab
	public GameObject _SlotPrefab;
	// Grid를 관리하는 DraggablePanel
	public UIDraggablePanel _DraggablePanel;
	// 그리드를 관리하는 패널
	private UIPanel _Panel;
	// 선택 이동 중인가
	private bool _IsMoving = false;
	void Start()
	{
		// 스크롤뷰 콜백 추가
		if(null != _DraggablePanel)
		{
			// When a drag stops, this callback selects whichever slot ended up centred.
			_DraggablePanel.onDragFinished += OnDragFinished;
		}
		if(null == _Grid)
		{
			// If no grid object is assigned, this object itself becomes the grid, and a UIGrid is
			// added if it has none.
			UIGrid uiGrid = gameObject.GetComponent<UIGrid>();
			if(null == uiGrid)
			{
				uiGrid = gameObject.AddComponent<UIGrid>();
				_Grid = gameObject;
			}
			else
				_Grid = gameObject;
		}

		// RemoveUI dereferences _Panel whenever the grid has children, so UpdateUI relies on Start
		// having run first.
		_Panel = NGUITools.FindInParents<UIPanel>(gameObject);

		UpdateUI();
	}

	/// <summary>
	/// Removing first means FindGridItemByIndex in CreateMainPlane normally finds nothing, so every
	/// qualifying ship gets a fresh slot.
	/// </summary>
	public void UpdateUI()
	{
		RemoveUI();
		CreateMainPlane();
	}

	// Main 전투기 목록 만들기
	private void CreateMainPlane()
	{
		PlayerInfo player = Global.Player;
		if(null == player)
			return;

		// Sorting by ascending Id fixes the slot order, so _ItemListCount follows Id order among
		// the ships shown.
		List<MainShipInfo> shipList = player.Inventory.MainShipList;

		// 일단 정렬
		shipList.Sort(SortByID);

		// 슬롯 그리기
		int index = 0;
		// first holds the Id of the first ship that gets a slot, and 0 means none has been created
		// yet.
		int first = 0;
		int n = 0;
		// n advances once per ship on every path, but index advances only when a slot is made, so
		// slot positions stay contiguous. For example, with ships of Ids 3, 5 and 8 where 5 is
		// filtered out, Id 3 gets position 0 and Id 8 gets position 1.
		while(n < shipList.Count)
		{
			MainShipInfo shipInfo = shipList[n];

			PlaneItemUI planeItem = FindGridItemByIndex(shipInfo.Idx);
			// Filtering by view: Basic shows only unlocked ships, Buy shows those passing
			// IsBuyPlane, Look shows all of them, and Sale shows those with a plane-selective-shop
			// sale entry. Any other view type creates no slot.
			if(null == planeItem)
			{
				// BuyPlane일때 비추
				if(HangarUIManager.Get.ViewType == ePlaneViewType.Basic)
				{
					if(false == shipInfo.IsLocked)
					{
						if(0 == first)
						{
							first = shipInfo.Id;
							// 가장 처음 플레인이 데이타
						}
						planeItem = NGUITools.AddChild(_Grid, _SlotPrefab).GetComponent<PlaneItemUI>();
					}
				}
				// BuyPlane
				else if(HangarUIManager.Get.ViewType == ePlaneViewType.Buy)
				{
					if(true == IsBuyPlane(shipInfo))
					{
						if(0 == first)
						{
							first = shipInfo.Id;
							// 가장 처음 플레인이 데이타
						}
						planeItem = NGUITools.AddChild(_Grid, _SlotPrefab).GetComponent<PlaneItemUI>();
					}
				}
				else if(HangarUIManager.Get.ViewType == ePlaneViewType.Look)
				{
					if(0 == first)
					{
						first = shipInfo.Id;
						// 가장 처음 플레인이 데이타
					}
					planeItem = NGUITools.AddChild(_Grid, _SlotPrefab).GetComponent<PlaneItemUI>();
				}
				else if(HangarUIManager.Get.ViewType == ePlaneViewType.Sale)
				{
					// A ship counts as on sale when Find_Sale_Info returns a non-null entry for
					// its Id.
					bool isSale = null == player.Inventory.Find_Sale_Info(Inventory.SALE_CATEGORY.PLANE_SELECTIVE_SHOP, shipInfo.Id) ? false : true;
					if(true == isSale)
					{
						if(0 == first)
						{
							first = shipInfo.Id;
							// 가장 처음 플레인이 데이타
						}
						planeItem = NGUITools.AddChild(_Grid, _SlotPrefab).GetComponent<PlaneItemUI>();
					}
				}

			}

			if(null == planeItem)
			{
				++n;
				continue;
			}
			
			// The zero-based position is used by SetSelect to compute the scroll offset and by
			// MoveNextPlane to find neighbours.
			planeItem._ItemListCount = index++;
			planeItem._Index = shipInfo.Idx;
			planeItem._ItemID = shipInfo.Id;

			// Slot Icon
			planeItem.IconTextureName = shipInfo.FindPlaneAbilityData.Icon_Resource;

			// New 배지
			bool isUpgrade = !(player.Inventory.MainPlaneMaxUpgradeAndClass(shipInfo) == 0); // 업그레이드가 가능하면 N 표시
			// The badge shows when the upgrade check returns non-zero or a sale entry exists.
			SaleInfo info = player.Inventory.Find_Sale_Info(Inventory.SALE_CATEGORY.PLANE_SELECTIVE_SHOP, shipInfo.Id); 
			bool isNew = null == info ? false : true; 
			planeItem.IsNew = isUpgrade ? true : isNew;

			// BuyPlane라서
			if(shipInfo.FindPlaneAbilityData.PlaneType == MAIN_PLANE_TYPE.Ghost1)
			{
				// Ghost1 is unlocked only when group data exists and IsMax is true. Ghost2 to
				// Ghost4 also need IsBuy. The result is written back to shipInfo.IsLocked, so the
				// selection check after the loop sees it.
				GroupData data = Global.Group.groupData;
				bool isLock = null == data ? true : data.IsMax() ? false : true; 
				planeItem.IsLock = isLock;
				shipInfo.IsLocked = isLock;
			}
			else if(shipInfo.FindPlaneAbilityData.PlaneType == MAIN_PLANE_TYPE.Ghost2 ||
			        shipInfo.FindPlaneAbilityData.PlaneType == MAIN_PLANE_TYPE.Ghost3 ||
			        shipInfo.FindPlaneAbilityData.PlaneType == MAIN_PLANE_TYPE.Ghost4)
			{
				GroupData data = Global.Group.groupData;
				bool isLock = null == data ? true : data.IsMax() ? !shipInfo.IsBuy : true;
				planeItem.IsLock = isLock;
				shipInfo.IsLocked = isLock;
			}
			else
				planeItem.IsLock = shipInfo.IsLocked;

			// Saved Position Icon
			planeItem.BookMarkIndex = shipInfo.Favorite;
			// Every slot starts deselected, and the real selection is applied after the loop
			// through SetSelect.
			planeItem.IsSelect = false;

			planeItem._PlaneType = HangarUIManager.UI_PLANETYPE.PLANE_MAIN;
			planeItem.BasePlaneID = shipInfo.FindPlaneAbilityData.BaseGroup;

			++n;
		}

		// Repositioning before SetSelect gives the slots their final cell positions before the
		// grid is scrolled.
		RefreshRootGrid();

		// 갱신시에는 유저가 선택한 전투기가 있으면 pass
		if(0 != first)
		{
			// The first shown ship replaces the current one when the player has none, when the
			// view is Buy or Sale, or when the view is Basic and the current ship is locked. In
			// Look view an existing choice is kept.
			if(null == player.mainShipInfo ||
			   HangarUIManager.Get.ViewType == ePlaneViewType.Buy ||
			   HangarUIManager.Get.ViewType == ePlaneViewType.Sale ||
			   (HangarUIManager.Get.ViewType == ePlaneViewType.Basic && player.mainShipInfo.IsLocked)
			   )
			{
				player.mainShipInfo = player.Inventory.FindMainShipByDataId(first);
			}
		}

		if(null != player.mainShipInfo)
		{
			// SetSelect returns without doing anything if the current ship has no slot in this
			// view.
			SetSelect(player.mainShipInfo.Id);
		}
	}

	// Buy Plane
	// Buy Plane 조건에 맞는가
	private bool IsBuyPlane(MainShipInfo ship)
	{
		// The checks run in order. Without a player or inventory the result is false. InLegion and
		// Invite buy types are never offered, and neither are ships that are unlocked or bought. A
		// base plane, whose BasePlaneID equals its own Id, is offered, and a derived plane is
		// offered only when its base ship is at max level.
		if(null == Global.Player)
			return false;

		Inventory inventory = Global.Player.Inventory;
		if(null == inventory)
			return false;

		// 태그가 '함대기지' 혹은 '초대'인 경우
		if(ship.FindPlaneAbilityData.BuyType == BUY_TYPE.InLegion || ship.FindPlaneAbilityData.BuyType == BUY_TYPE.Invite)
			return false;

		// 이미 보유하고 있으면
		if(false == ship.IsLocked || true == ship.IsBuy)
			return false;

		if(ship.FindPlaneAbilityData.BasePlaneID == ship.Id)
			return true;

		// 베이스 전투기가 모두 구매 했으면
		if(false == IsBasePlaneMaxLevel(ship))
			return false;

		// 위 조건이 true면 class1부터 등급이 높은 기체까지 구매가능
		return true;
	}

	/// <summary>
	/// Returns false for a base plane itself or when the base ship is missing from the inventory.
	/// </summary>
	private bool IsBasePlaneMaxLevel(MainShipInfo ship)
	{
		// 등급이 높은 기체('idx'값)가 있으면
		// 해당 전투기를 베이스로 합성하던 기체 '0'을 제외하고 '모두' 보유해야 구매 가능
		if(ship.FindPlaneAbilityData.BasePlaneID != ship.Id)
		{
			MainShipInfo baseShip = Global.Player.Inventory.FindMainShipByDataId(ship.FindPlaneAbilityData.BasePlaneID);
			if(null == baseShip)
				return false;
			return baseShip.IsMaxLevel;
		}

		return false;
	}

	// 그리드 가변 패널 정렬
	private void RefreshRootGrid()
	{
		// Turning off sorting keeps the creation order, ascending Id, instead of letting NGUI sort
		// the children by name.
		_Grid.GetComponent<UIGrid>().sorted = false;
		_Grid.GetComponent<UIGrid>().Reposition();
		// 패널 업데이트
		NGUITools.FindInParents<UIPanel>(base.gameObject).Refresh();

		_DraggablePanel.ResetPosition();
	}

	// 인덱스로 슬롯 찾기
	private PlaneItemUI FindGridItemByIndex(int index)
	{
		// Matches by inventory index (_Index), unlike GetPlaneItemUI, which matches by data Id.
		PlaneItemUI[] items = _Grid.GetComponentsInChildren<PlaneItemUI>();
		if(null == items)
			return null;

		for(int i = 0; i < items.Length; ++i)
		{
			if(items[i]._Index == index)
				return items[i];
		}
		
		return null;
	}

	// UI 전부 제거
	private void RemoveUI()
	{
		// With no children, this returns before touching _Panel or the draggable panel.
		int count = _Grid.transform.GetChildCount();
		if(0 >= count)
			return;

		// The panel's releaseAnchors value is saved here and restored after the teardown.
		bool anchor = _Panel.releaseAnchors;
		_Panel.releaseAnchors = false;
		// Children are destroyed from last to first, so the remaining indices stay valid as each
		// child goes.
		for(int i = count-1; i >= 0; --i)
		{
			Transform grid = _Grid.transform.GetChild(i);
			if(null != grid)
			{
				NGUITools.DestroyImmediate(grid.gameObject);
			}
		}

		// This pulls the scroll view back inside the bounds of the now empty content.
		bool beforebounds = _DraggablePanel.RestrictWithinBounds(true);

		SpringPanel spring = _Panel.GetComponent<SpringPanel>();
		if(null != spring)
		{
			// Zeroing the spring target stops any leftover spring motion from dragging the panel
			// back to an old offset.
			Vector3 horizontalVec = spring.targetPos;
			horizontalVec.Set(0,0,0);
			spring.targetPos = horizontalVec;
		}

		_Panel.releaseAnchors = anchor;
		_Grid.transform.DetachChildren();
		return;
	}

	// 드래그 Finish Callback
	private void OnDragFinished()
	{
			// Assumes the grid carries a UICenterOnChild. Nothing changes when no slot is centred.
			GameObject centered = _Grid.GetComponent<UICenterOnChild>().CenteredObject;
			PlaneItemUI item = null == centered ? null : centered.GetComponent<PlaneItemUI>();
			if(null == item)
				return;
			item.IsSelect = true;
			
			PlayerInfo player = Global.Player;
			if(null != player)
			{
				player.mainShipInfo = player.Inventory.FindMainShip(item._Index);
			}
		HangarUIManager.Get.UpdateUI();
	}

	// UI의 Select 셋팅
	public void SetSelect(int itemID)
	{
		PlaneItemUI item = GetPlaneItemUI(itemID);
		if(null == item)
			return;

		float width = _Grid.GetComponent<UIGrid>().cellWidth;
		// Target x is the clip region's x minus the cell width times the slot position. For
		// example, a clip x of 0, a cellWidth of 200 and slot position 3 give -600.
		float posX = _DraggablePanel.GetComponent<UIPanel>().finalClipRegion.x - (width*item._ItemListCount);

		// The tween moves this object over 0.1 s, and MoveEnd runs when it finishes.
		UITweener tween = TweenPosition.Begin(base.gameObject, 0.1f, new Vector3(posX, 0,0));
		tween.method = UITweener.Method.EaseInOut;
		tween.onFinished = MoveEnd;

		item.IsSelect = true;
		PlayerInfo player = Global.Player;
		if(null != player)
		{
			player.mainShipInfo = player.Inventory.FindMainShip(item._Index);
		}

		// The flag is set only after a slot was found, so a missing itemID never blocks
		// MoveNextPlane.
		_IsMoving = true;
	}

	private void MoveEnd(UITweener tween)
	{
		// Recenter lets UICenterOnChild snap to the slot the tween brought near the centre, and
		// then the hangar refreshes.
		_Grid.GetComponent<UICenterOnChild>().Recenter();
		HangarUIManager.Get.UpdateUI();

		_IsMoving = false;
	}

	public GameObject GetCenterItem()
	{
		GameObject item = _Grid.GetComponent<UICenterOnChild>().CenteredObject;
		return item;
	}

	/// <summary>
	/// Recenter is forced only when nothing is centred yet, and the result can still be null on an
	/// empty grid.
	/// </summary>
	public GameObject GetCenterItemRecenter()
	{
		if(null == _Grid.GetComponent<UICenterOnChild>().CenteredObject)
			_Grid.GetComponent<UICenterOnChild>().Recenter();

		GameObject item = _Grid.GetComponent<UICenterOnChild>().CenteredObject;
		return item;
	}

	public void MoveNextPlane(bool isNext)
	{
		if(true == _IsMoving)
			return;

		GameObject center = GetCenterItem();
		if(null == center)
			return;
		PlaneItemUI item = center.GetComponent<PlaneItemUI>();
		if(null == item)
			return;

		// Moves one position left or right. At either end no slot has that position, so nothing
		// happens and there is no wrap-around.
		int next = isNext == false ? -1 : 1;
		int index = item._ItemListCount+next;
		PlaneItemUI nextItem = GetListCountPlaneItemUI(index);
		if(null != nextItem)
			SetSelect(nextItem._ItemID);
	}

	/// <summary>
	/// Scans from the last child, so if two slots shared an Id, the later one would be returned.
	/// </summary>
	private PlaneItemUI GetPlaneItemUI(int itemID)
	{
		// 그리드를 돌면서 해당 인덱스를 가진 슬롯 찾기
		int childCount = _Grid.transform.childCount;
		for(int i = childCount-1; i >= 0; --i)
		{
			Transform transform = _Grid.transform.GetChild(i);
			if(null != transform)
			{
				PlaneItemUI item = transform.GetComponent<PlaneItemUI>();
				if(null != item)
				{
					if(item._ItemID == itemID)
					{
						return item;
					}
				}
			}
		}
		
		return null;
	}

	private PlaneItemUI GetListCountPlaneItemUI(int itemCount)
	{
		// 그리드를 돌면서 해당 인덱스를 가진 슬롯 찾기
		int childCount = _Grid.transform.childCount;
		for(int i = childCount-1; i >= 0; --i)
		{
			Transform transform = _Grid.transform.GetChild(i);
			if(null != transform)
			{
				PlaneItemUI item = transform.GetComponent<PlaneItemUI>();
				if(null != item)
				{
					if(item._ItemListCount == itemCount)
					{
						return item;
					}
				}
			}
		}
		
		return null;
	}

	/// <summary>
	/// Puts unlocked ships before locked ones, then orders by ascending Id. Equal lock state and
	/// equal Id give 0.
	/// </summary>
	public static int SortByItem(MainShipInfo a, MainShipInfo b)
	{
		if(a.IsLocked == b.IsLocked)
		{
			if(a.Id > b.Id)
				return 1;
			else if(a.Id < b.Id)
				return -1;
		}
		else
		{
			if(a.IsLocked && false == b.IsLocked)
				return 1;
			else if(false == a.IsLocked && b.IsLocked)
				return -1;
		}
		
		return 0;
	}
	
	/// <summary>
	/// Orders by ascending Id only and ignores lock state.
	/// </summary>
	public static int SortByID(MainShipInfo a, MainShipInfo b)
	{
		if(a.Id > b.Id)
			return 1;
		else if(a.Id < b.Id)
			return -1;
		
		return 0;
	}
}
