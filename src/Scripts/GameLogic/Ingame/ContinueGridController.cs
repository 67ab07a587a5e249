/*
 * Fills a UIGrid with one item per ship the player may continue with, rebuilding it each time the
 * object is enabled. Locked ships, ships whose plane type is in LeftPlayerPlanes and, at mode
 * level 2, ships below STEP4 are left out; the rest are sorted with favourites first. After
 * repositioning, the panel is reset and the selector recentred. OnSelectPlane, also hooked to the
 * draggable panel's OnFinished, grows the centred item and shrinks the one centred before.
 */
using UnityEngine;
using System.Collections.Generic;

public class ContinueGridController : MonoBehaviour 
{
	public GameObject m_gridItemPrefab = null;
	public UIGrid m_grid = null;
	public UICenterOnChild m_planeSelector = null;
	
	/// <summary>
	/// Ships in display order, rebuilt by FavorListPlaneSort each time the grid is shown.
	/// </summary>
	List<MainShipInfo>	m_mainShipList	= new List<MainShipInfo>();
	
	/// <summary>
	/// Item last enlarged by OnSelectPlane, kept so it can be shrunk when another item is centred.
	/// </summary>
	GameObject m_centeredObject = null;
	
	void Start()
	{
	}
	
	/// <summary>
	/// Rebuilds the grid every time the object becomes active.
	/// </summary>
	void OnEnable()
	{
		ShowGrid();
	}
	
	/// <summary>
	/// Starts from an empty list, so a missing player yields an empty grid; otherwise it takes the
	/// inventory's ship list and sorts it with SortByItem.
	/// </summary>
	void FavorListPlaneSort()
	{
		m_mainShipList = new List<MainShipInfo>();
		PlayerInfo player = Global.Player;
		if(null != player)
		{
			m_mainShipList = player.Inventory.MainShipList;
			m_mainShipList.Sort(SortByItem);
		}
	}
	
	/// <summary>
	/// Favourites come before ships with Favorite -1, lower favourite values first, so 0 sorts
	/// ahead of -1 and 1 ahead of 2. Two non-favourites are ordered by Id, so Ids 5 and 3 put 3
	/// first. Equal favourites compare as 0, and List.Sort is not stable, so their order can vary.
	/// </summary>
	public static int SortByItem(MainShipInfo a, MainShipInfo b)
	{
		if(a.Favorite != -1 || b.Favorite != -1)
		{
			if(a.Favorite == -1) return 1;
			if(b.Favorite == -1) return -1;
			
			if(a.Favorite > b.Favorite) return 1;
			if(a.Favorite < b.Favorite) return -1;
		}
		else 
		{
			if(a.Favorite == b.Favorite) 
			{
				if(a.Id > b.Id) return 1;
				if(a.Id < b.Id) return -1;
			}
		}
		
		return 0;
	}
	
	void ShowGrid()
	{
		// Clears the previous items first, so repeated enabling does not stack duplicates.
		RemoveUI();
		FavorListPlaneSort();
		
		
		string fitTypeSpr;
		
		foreach(MainShipInfo shipInfo in m_mainShipList)
		{
			if( shipInfo.IsLocked )
				continue;


			if(Global.Player.GameInfo.LeftPlayerPlanes.Contains(shipInfo.FindPlaneAbilityData.PlaneType))
				continue;

			//2단계 방지
			if( 2==SetupDataInfo.Get.i_ModeLevel && (int)shipInfo.FindPlaneAbilityData.Step < (int)CLASS_UPGRADE_STEP.STEP4 )
				continue;
			
			GameObject	item	= NGUITools.AddChild(m_grid.gameObject, m_gridItemPrefab);
			ContinueGridPlaneItem continueGridItem = item.GetComponent<ContinueGridPlaneItem>();
						
			continueGridItem.m_MainPlanType	= shipInfo.FindPlaneAbilityData.PlaneType;
			continueGridItem.m_strOriginTextureName	= shipInfo.FindPlaneAbilityData.Icon_Resource;
			// 0.85 matches the size OnSelectPlane gives items that are not centred.
			continueGridItem.transform.localScale	= continueGridItem.transform.localScale * 0.85f;
			continueGridItem.m_FavoriteType	= shipInfo.Favorite;
			
			// The back sprite follows the family of the bomb data's plane type; unlisted types
			// share FIT_MAIN_SLOT_1 with the Saver family.
			switch(shipInfo.aeBomb.BombData.PlaneType)
			{
				case MAIN_PLANE_TYPE.Saver1:
				case MAIN_PLANE_TYPE.Saver2:
				case MAIN_PLANE_TYPE.Saver3:
				case MAIN_PLANE_TYPE.Saver4:
				case MAIN_PLANE_TYPE.Saver5:
					fitTypeSpr	= "FIT_MAIN_SLOT_1";
					break;
				case MAIN_PLANE_TYPE.SkyWing1:
				case MAIN_PLANE_TYPE.SkyWing2:
				case MAIN_PLANE_TYPE.SkyWing3:
				case MAIN_PLANE_TYPE.SkyWing4:
				case MAIN_PLANE_TYPE.SkyWing5:
				case MAIN_PLANE_TYPE.Huntress1:
				case MAIN_PLANE_TYPE.Huntress2:
				case MAIN_PLANE_TYPE.Huntress3:
				case MAIN_PLANE_TYPE.Huntress4:
					fitTypeSpr = "FIT_MAIN_SLOT_2";
				break;
				case MAIN_PLANE_TYPE.SilverHawk1:
				case MAIN_PLANE_TYPE.SilverHawk2:
				case MAIN_PLANE_TYPE.SilverHawk3:
				case MAIN_PLANE_TYPE.SilverHawk4:
				case MAIN_PLANE_TYPE.SilverHawk5:
				case MAIN_PLANE_TYPE.TopGun1:
				case MAIN_PLANE_TYPE.TopGun2:
				case MAIN_PLANE_TYPE.TopGun3:
				case MAIN_PLANE_TYPE.TopGun4:
					fitTypeSpr = "FIT_MAIN_SLOT_3";
				break;
				case MAIN_PLANE_TYPE.Angel1:
				case MAIN_PLANE_TYPE.Angel2:
				case MAIN_PLANE_TYPE.Angel3:
				case MAIN_PLANE_TYPE.Angel4:
				case MAIN_PLANE_TYPE.Angel5:
					fitTypeSpr = "FIT_MAIN_SLOT_4";
				break;
				case MAIN_PLANE_TYPE.Ghost1:
				case MAIN_PLANE_TYPE.Ghost2:	
				case MAIN_PLANE_TYPE.Ghost3:
				case MAIN_PLANE_TYPE.Ghost4:
					fitTypeSpr = "FIT_MAIN_SLOT_5";
				break;
				case MAIN_PLANE_TYPE.Claymore1 :
				case MAIN_PLANE_TYPE.Claymore2 :
				case MAIN_PLANE_TYPE.Claymore3 :
				case MAIN_PLANE_TYPE.Claymore4 :
				case MAIN_PLANE_TYPE.Claymore5 :
				case MAIN_PLANE_TYPE.Volcano1  :
				case MAIN_PLANE_TYPE.Volcano2  :
				case MAIN_PLANE_TYPE.Volcano3  :
				case MAIN_PLANE_TYPE.Volcano4  :
					fitTypeSpr = "FIT_MAIN_SLOT_6";
				break;
				case MAIN_PLANE_TYPE.DarkSoul1:
				case MAIN_PLANE_TYPE.HolyAvenger1:
					fitTypeSpr = "FIT_MAIN_SLOT_7";
				break;
				default:
					fitTypeSpr = "FIT_MAIN_SLOT_1";
				break;
			}
			continueGridItem.m_strOriginFitTextureName	= fitTypeSpr;
		}
		
		NGUITools.FindInParents<UIDraggablePanel>(gameObject).OnFinished += OnSelectPlane;
		
		// Repositioning comes before the panel reset and Recenter so that centring uses final item
		// positions; the last call highlights the first centred item.
		m_grid.Reposition();
		
		InitPanelPos();
		m_planeSelector.Recenter();
		
		OnSelectPlane();
	}
	
	/// <summary>
	/// Tweens the newly centred item to 1.1 over 0.1 seconds and a different previous item back to
	/// 0.85; it does nothing while nothing is centred.
	/// </summary>
	void OnSelectPlane()
	{
		GameObject centeredObject = m_planeSelector.centeredObject;
		if (null == centeredObject)
		{
			return;
		}
		
		if (null != m_centeredObject)
		{
			if (m_centeredObject != centeredObject)
			{
				TweenScale centeredObjTweener = TweenScale.Begin(m_centeredObject, 0.1f, Vector3.one * 0.85f);
			}
		}
		
		TweenScale tweener = TweenScale.Begin(centeredObject, 0.1f, Vector3.one * 1.1f);
		
		m_centeredObject = centeredObject;
	}
	
	/// <summary>
	/// Removes every grid item while clipping is off, then pulls the drag panel back within bounds
	/// and aims any SpringPanel at the origin before restoring clipping.
	/// </summary>
	void RemoveUI()
	{
		int gridItemCount = transform.GetChildCount();
		
		if(gridItemCount <= 0)
			return;
		
		UIPanel panel = transform.parent.GetComponent<UIPanel>();
		UIDraggablePanel dragPanel = transform.parent.GetComponent<UIDraggablePanel>();
		
		bool bTempFlag = panel.allowClipping;
		panel.allowClipping = false;
		// Walks backwards because DestroyImmediate removes each child at once, which would shift
		// the indices of a forward walk.
		for (int i = gridItemCount - 1; i >= 0; --i) 
		{
			Transform item = transform.GetChild(i);
			if(null != item)
			{
				NGUITools.DestroyImmediate(item.gameObject);
			}
		}
		
		bool bRestrict = dragPanel.RestrictWithinBounds(true);
		SpringPanel	springPanel = panel.GetComponent<SpringPanel>();
		if(null != springPanel)
		{
			Vector3 vec = springPanel.target;
			vec.Set(0, 0, 0);
			springPanel.target = vec;
		}
		
		panel.allowClipping	= bTempFlag;
		
		transform.DetachChildren();
	}
	
	/// <summary>
	/// Moves the panel to x = 173.4545 and its clip centre to x = -173.4545, so the two offsets
	/// cancel along x.
	/// </summary>
	void InitPanelPos()
	{
		UIPanel panel = transform.parent.GetComponent<UIPanel>();
		
		if(null == panel) return;
		
		Vector3 position = panel.transform.localPosition;
		
		position.x	= 173.4545f;
		
		panel.transform.localPosition = position;
		
		Vector4 range = panel.clipRange;
		
		range.x	= -173.4545f;
		
		panel.clipRange = range;
	}
}
