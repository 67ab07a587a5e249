/*
 * View for one plane slot: it holds the identifiers the grid assigns (inventory index, data Id,
 * list position) and pushes state changes into its NGUI widgets. Most setters return early when
 * the value is unchanged, then update a sprite, a colour or an active flag. Setting IsSelect to
 * true deselects the other slots under the same parent and tweens the scale to 1, or to 0.7 when
 * deselected. BasePlaneID looks up plane data to choose the name sprite, and setting PlaneName
 * reapplies the lock tint.
 */
using UnityEngine;

public class PlaneItemUI : MonoBehaviour {
	// Root Object
	private GameObject _Root;
	// Main Plane 이미지
	public UISprite _Icon;
	// Plane Name 이미지
	public UISprite _NameSprite;
	// Lock 판넬
	public GameObject _LockPanel;
	// Saved Position Icon Root
	public GameObject _BookMarkRoot;
	// New 배지
	public GameObject _NewBadge;
	// Saved Position Number Text
	public UILabel _BookMarkLabel;
	// Base Plane ID
	private int _BasePlaneID = 0;
	// Main Plane 이미지
	private string _IconTextureName;
	// Plane Name
	private string _PlaneName;
	// Lock
	private bool _Lock = true;
	// Saved Position Icon Name
	private int _BookMarkIndex = 0;
	// Inventory Index
	private int _InventoryIndex;
	// DB ID
	private int _DBID;
	// Slot 위치
	private int _ListCount;
	// 선택 상태인가
	private bool _Select = true;
	// UI Type
	private HangarUIManager.UI_PLANETYPE _UIPlaneType;
	// UI Type을 알면 필요한 정보
	private string _NameTexture;

	void Start () 
	{
	}

	public int _Index
	{
		get{ return _InventoryIndex; }
		set{ _InventoryIndex = value; }
	}

	public int _ItemID
	{
		get{ return _DBID; }
		set{ _DBID = value; }
	}

	public int _ItemListCount
	{
		get{ return _ListCount; }
		set{ _ListCount = value; }
	}

	// 전체 슬롯의 큰 부모 셋팅
	public int BasePlaneID
	{
		get
		{
			return _BasePlaneID;
		}

		set
		{
			// The name sprite is refreshed only when the Id changes. Missing data leaves PlaneName
			// as it was.
			if(_BasePlaneID == value)
				return;

			_BasePlaneID = value;

				// Plane types not covered by GetResourcesNameByPlaneType give an empty sprite
				// name.
				QDataPlaneAbility data = GaldeVioDataMgr.Get.FindPlaneAbilityData(_BasePlaneID);
				if(null != data)
				{
					string textureName = GetResourcesNameByPlaneType(data.PlaneType);
					PlaneName = textureName;
				}
		}
	}

	// 선택 상태인가
	public bool IsSelect
	{
		get{ return _Select; }
		set{ Set(value); }
	}

	// UI Plane Type
	public HangarUIManager.UI_PLANETYPE _PlaneType
	{
		get{ return _UIPlaneType; }
		set{ _UIPlaneType = value; }
	}

	// Plane 이미지 텍쳐 이름
	public string _NameTextureName
	{
		get{ return _NameTexture; }
		set{ _NameTexture = value; }
	}

	// Plane 이미지 텍쳐 이름
	public string IconTextureName
	{
		get
		{
			return _IconTextureName;
		}
		
		set
		{
			if(_IconTextureName == value)
				return;
			
			_IconTextureName = value;

			if(null != _Icon)
				_Icon.spriteName = _IconTextureName;
		}
	}

	// 전투기 이름
	public string PlaneName
	{
		get
		{
			return _PlaneName;
		}
		
		set
		{
			if(_PlaneName == value)
				return;
			
			_PlaneName = value;
			
			if(null != _NameSprite)
				_NameSprite.spriteName = _PlaneName;
			
			// Reapplying the lock keeps the lock tint and lock panel in step after the name
			// changes.
			if(true == _Lock)
				IsLock = true;
		}
	}
	
	// 잠김 상태인가
	public virtual bool IsLock
	{
		get
		{
			return _Lock;
		}
		
		set
		{
			_Lock = value;
			
			// Requires _Icon to be assigned. Locked slots get a fixed tint and unlocked ones get
			// white.
			if(true == _Lock)
			{
				_Icon.color = new Color32(151, 171, 215, 255);
			}
			else
			{
				_Icon.color = Color.white;
			}
			
			
			if(null != _LockPanel)
			{
				if(_LockPanel.active != _Lock)
					NGUITools.SetActive(_LockPanel, _Lock);
			}
		}
	}

	// 북마크 아이콘 이름
	public int BookMarkIndex
	{
		get{ return _BookMarkIndex; }
		set
		{
			// A value of -1 means no bookmark and hides the root. Values 0 to 2 choose one of
			// three sprites, and any other value keeps the previous sprite.
			_BookMarkIndex = value;

			if(null != _BookMarkRoot)
			{
				if(_BookMarkRoot.active != IsBookMark)
					NGUITools.SetActive(_BookMarkRoot, IsBookMark);

			}

			if(IsBookMark == true)
			{
				UISprite spSlot = _BookMarkRoot.GetComponent<UISprite>();

				switch(_BookMarkIndex)
				{
				case 0:
					spSlot.spriteName = "FIT_ICO_PLANE_BOOKMARK_1";
					break;
				case 1:
					spSlot.spriteName = "FIT_ICO_PLANE_BOOKMARK_2";
					break;
				case 2:
					spSlot.spriteName = "FIT_ICO_PLANE_BOOKMARK_3";
					break;
				}

				if(null != _BookMarkLabel)
				{
					// The label shows the raw index, so index 0 shows "0".
					_BookMarkLabel.text = _BookMarkIndex.ToString();
				}
			}
		}
	}

	public bool IsBookMark
	{
		// Any value other than -1 counts as bookmarked.
		get{return _BookMarkIndex == -1 ? false : true;}
	}

	// 즐겨찾기 버튼 상태
	private EventHandler_SetFavor.eState _EventHandlerState = EventHandler_SetFavor.eState.Disable;
	public EventHandler_SetFavor.eState EventHanndlerState
	{
		get{ return _EventHandlerState; }
		set{ _EventHandlerState = value; }
	}

	// 전투기 이름(타이틀) 이미지 표시
	public bool IsFlyTitle
	{
		get
		{
			return null != _NameSprite && _NameSprite.gameObject.active;
		}

		set
		{
			if(null != _NameSprite)
			{
				if(_NameSprite.gameObject.active != value)
					NGUITools.SetActive(_NameSprite.gameObject, value);
			}
		}
	}

	// NewBadge UI 표현 설정 프로퍼티
	private bool _ShowNewBadge = true;
	public bool IsNew
	{
		get
		{
			return _ShowNewBadge;
		}

		set
		{
			if(_ShowNewBadge == value) return;

			_ShowNewBadge = value;

			if(null != _NewBadge)
			{
				if(_NewBadge.active != value)
					NGUITools.SetActive(_NewBadge, value);
			}
		}
	}

	// Slot, Panel 켜기 끄기
	private void Set(bool state)
	{
		// Root를 구한다.
		if(null == _Root)
		{
			// The parent is cached on the first call, so a slot must have a parent before it is
			// selected or deselected.
			_Root = this.gameObject.transform.parent.gameObject;
		}
		
		// An unchanged state returns here, before any tween starts.
		if(IsSelect == state)
			return;
		
		if(null != _Root)
		{
			if(true == state)
			{
				// A sibling matches only once its own _Root is cached, which happens on its first
				// Set call. The grid sets IsSelect to false on each new slot, and that caches it.
				PlaneItemUI[] slots = _Root.GetComponentsInChildren<PlaneItemUI>(true);
				for(int i = 0, imax = slots.Length; i < imax; ++i)
				{
					PlaneItemUI slot = slots[i];
					// 자신은 비활성화 할 필요가 없으니까
					if(slot == this) continue;
					
					// 같은 Root를 가지고 있으면
					if(slot._Root == _Root)
					{
						slot.Set(false);
					}
				}
			}
		}
		float animationTime = 0.1f;
		// Deselected slots shrink to 0.7 and the selected slot returns to 1, over 0.1 s.
		float scale =  state == false ? 0.7f : 1;
		Vector3 vec = new Vector3(scale, scale);
		TweenScale ts = TweenScale.Begin(this.gameObject, animationTime, vec);

		_Select = state;
	}

	// plane type에 맞는 text 검색
	private string GetResourcesNameByPlaneType(MAIN_PLANE_TYPE type)
	{
		// The error is only logged, and the lookup still runs.
		if(_PlaneType != HangarUIManager.UI_PLANETYPE.PLANE_MAIN)
			Debug.LogError("Type is not MainPlane");

		string planeName = string.Empty;

		switch(type)
		{
		case MAIN_PLANE_TYPE.Saver1	   : planeName = "FIT_MAIN_SLOT_1"; break;
		case MAIN_PLANE_TYPE.SkyWing1  : planeName = "FIT_MAIN_SLOT_2"; break;
		case MAIN_PLANE_TYPE.SilverHawk1: planeName = "FIT_MAIN_SLOT_3"; break;
		case MAIN_PLANE_TYPE.Claymore1 : planeName = "FIT_MAIN_SLOT_6"; break;
		case MAIN_PLANE_TYPE.Angel1	   : planeName = "FIT_MAIN_SLOT_4"; break;
		case MAIN_PLANE_TYPE.Ghost1	   : planeName = "FIT_MAIN_SLOT_5"; break;
		case MAIN_PLANE_TYPE.DarkSoul1 : planeName = "FIT_MAIN_SLOT_7"; break;
		}

		return planeName;
	}
	
}
