/*
 * Reveals gacha rewards one at a time in a scrolling NGUI grid, applying gold capsule and parts
 * rewards to player data as they appear. Update calls ItemAddProcess each frame. Once the previous
 * item's particle has run its start lifetime, ChangeCurrentEffect builds the next icon through
 * AddItem and scrolls the clipped panel when rows overflow. m_iCheckCount is the shared cursor
 * into the response's reward list. GachaResultComplete clears the list, restores the panel state
 * saved by Init and hands control back to the parent GachaResultBefor.
 */
using UnityEngine;

public partial class Gacharesult : MonoBehaviour {

	/// <summary>
	/// Matched against CapsuleRewardInfo.RewardType in AddItem; a RewardType of 0 yields no icon,
	/// and an unlisted value still gets an icon with the prefab's default text.
	/// </summary>
	public enum CapsuleReward
	{
		GOLD_CAPSULE = 1,
		PARTS = 2,
		GACHA_TIKET = 3
	}

	/// <summary>
	/// Indices into m_atItemAtlas; the parts branch uses PARTS_ITEM, so the array needs at least
	/// two entries.
	/// </summary>
	private enum GACHA_ATLAS
	{
		DEFAULT = 0,
		PARTS_ITEM = 1,
		ADD_ITEM = 2
	}

    public UIAtlas[] m_atItemAtlas;
	/// <summary>
	/// Response read by index from m_iCheckCount; GachaResultBefor.ClearData sets it to null, so it
	/// must be assigned again before the next reveal.
	/// </summary>
	public RES_GACHA m_GachaResultConvert = new RES_GACHA();
	public GameObject m_UIPanel;
	public GameObject m_ChaPanel;
	public GameObject m_ItemIcon;
	public GameObject m_AddButton;
	private UIGrid m_gridUIGrid;
	private UIPanel m_uipGachaUIPanel;
	private UIButton m_addButton;
	private UIDraggablePanel m_DraggablePanel;
	private ParticleSystem	m_particle ;
	Vector3 ItemCapScale = new Vector3(81.0f,81.0f,1.0f);
	Vector3 PartsCapScale = new Vector3(85.0f,85.0f,1.0f);
	Vector4 UIPanelVec;
	Vector3 UIPanelLocalPosition;
	private int m_iCheckCount;
	private int m_iItemListCount;
	/// <summary>
	/// Number of rewards to reveal; rewards are read by index below it, so it must not exceed
	/// CapsuleRewardList's count.
	/// </summary>
	public int m_ItemListCount
	{
		get { return m_iItemListCount; }
		set { m_iItemListCount = value; }
	}

	private bool m_bTiket; //기존에 결과창을 재활용하면서 이런 더러운 변수ㅠㅠ
	public bool m_Tiket
	{
		get { return m_bTiket; }
		set { m_bTiket = value; }
	}

	// Use this for initialization
	void Start () {
	
		Init();
	}

	/// <summary>
	/// Caches components plus the starting clip range and panel position; reveal and reset both
	/// rely on these caches.
	/// </summary>
	public void Init()
	{
		m_gridUIGrid = m_ChaPanel.GetComponent<UIGrid>();
		m_uipGachaUIPanel = m_UIPanel.GetComponent<UIPanel>();
		m_addButton = m_AddButton.GetComponent<UIButton>();
		m_DraggablePanel = m_UIPanel.GetComponent<UIDraggablePanel>();
		UIPanelVec = m_uipGachaUIPanel.clipRange;
		UIPanelLocalPosition = m_uipGachaUIPanel.transform.localPosition;

		Transform OKText = m_AddButton.transform.FindChild("Label");
		UILabel OKTextLabel = OKText.GetComponent<UILabel>();
		OKTextLabel.text = GaldeVioDataMgr.Get.FindUIText(eUIText.UI_OK).Context;
		m_addButton.isEnabled = false;
	}

	// Update is called once per frame
	void Update () {

		ItemAddProcess();
	}

	/// <summary>
	/// Resets this window for reuse and hides it, then re-enables the parent's buttons and clears
	/// its restart lock; in ticket mode it also closes the parent.
	/// </summary>
	void GachaResultComplete()
	{
		ClearItem();
		m_iCheckCount = 0;
		m_particle = null;
		m_addButton.isEnabled = false;
		m_uipGachaUIPanel.clipRange = UIPanelVec;
		m_uipGachaUIPanel.transform.localPosition = UIPanelLocalPosition;
		gameObject.SetActiveRecursively(false);

		GachaResultBefor m_ResultBefor = null;
		if (transform.parent != null)
		{
			m_ResultBefor = transform.parent.gameObject.GetComponent<GachaResultBefor>();
			if (m_ResultBefor != null)
			{
				m_ResultBefor.ResetButton(true);
				m_ResultBefor.m_bReStart = false;
				if (m_bTiket == true)
				{
					m_bTiket = false;
					m_ResultBefor.GachaResultBeforClose();
				}
			}
		}
	}

	/// <summary>
	/// 지급한 아이템 목록을 비운다.
	/// </summary>
	void ClearItem()
	{
		for (int i = m_ChaPanel.transform.childCount - 1; i >= 0; --i)
		{
			NGUITools.Destroy(m_ChaPanel.transform.GetChild(i).gameObject);
		}
	}

	/// <summary>
	/// 실제 아이템을 지급해주기 위해 호출
	/// </summary>
	void ItemAddProcess()
	{
		// Nothing left to reveal, or an empty list: dragging and the OK button are re-enabled on
		// every frame from then on.
		if (m_ItemListCount <= 0 || m_iCheckCount >= m_ItemListCount)
		{
			m_DraggablePanel.enabled = true;
			m_addButton.isEnabled = true;
			return;
		}

		if (m_particle == null)
		{
			m_DraggablePanel.enabled = false;
			ChangeCurrentEffect();
		}
		else
		{
			// Paces the reveal: the next reward appears only after the current item's particle has
			// run for its start lifetime.
			if (m_particle.time >= m_particle.startLifetime)
			{
				ChangeCurrentEffect();
			}
		}
	}

	/// <summary>
	/// 현제 그리드에 빈공간이 어느정도 남아있는지 검사한다.
	/// </summary>
	int OverGrid()
	{
		// E.g. clip height 400 and cell height 90 fit (int)4.44 = 4 rows; with m_iCheckCount 3,
		// one row is still free.
		int gridCount = (int)(m_uipGachaUIPanel.clipRange.w / m_gridUIGrid.cellHeight);			// 그리드에 들어갈수 있는 아이템 갯수 확인
		return gridCount - m_iCheckCount;
	}


	/// <summary>
	/// 이펙트를 변경한다.
	/// </summary>
	void ChangeCurrentEffect()
	{
		GameObject obj = null;
		GachaItem gachaitem = null;
		
		if (m_ItemIcon == null || m_ChaPanel == null)
			return;

		obj = AddItem(m_GachaResultConvert.CapsuleRewardList[m_iCheckCount]);

		if (obj != null)
		{
			gachaitem = obj.GetComponent<GachaItem>();
		}
		else
		{
			m_iCheckCount++;
			return;
		}
		
		if (gachaitem != null)
		{
			m_particle = gachaitem.m_ParticleSystem;
		}
		else
		{
			return;
		}
		
		m_gridUIGrid.repositionNow = false;
		m_gridUIGrid.Reposition();

		// Checked after the new item is placed but before the cursor advances, so 0 means this
		// item is the first one that does not fit.
		if (OverGrid() <= 0)	//꽉찼으면...
		{
			float panelY = 0.0f;
		
			if (OverGrid() == 0)		//직전 프레임까지는 여백이 있었음....
			{
				int fullGrid = (int)(m_uipGachaUIPanel.clipRange.w / m_gridUIGrid.cellHeight);			// 그리드에 들어갈수 있는 아이템 갯수 확인

				float gridRemain = 0.0f;
				// Scrolls just far enough to bring the partial row fully into view: with clip 400
				// and cell 90, the remainder is 400 - 360 = 40, so the shift is 90 - 40 = 50.
				gridRemain = m_uipGachaUIPanel.clipRange.w - (m_gridUIGrid.cellHeight * fullGrid);
				gridRemain = m_gridUIGrid.cellHeight - gridRemain;
				
				// Raising the panel and lowering the clip centre by the same amount scrolls the
				// content while the visible window stays in place on screen.
				Vector3 vecPanel = new Vector3 ( m_uipGachaUIPanel.transform.localPosition.x, m_uipGachaUIPanel.transform.localPosition.y + gridRemain, m_uipGachaUIPanel.transform.localPosition.z );
				m_uipGachaUIPanel.transform.localPosition = vecPanel;

				panelY = m_uipGachaUIPanel.clipRange.y - gridRemain;
				Vector4 vec = new Vector4( m_uipGachaUIPanel.clipRange.x, panelY, m_uipGachaUIPanel.clipRange.z, m_uipGachaUIPanel.clipRange.w );

				m_uipGachaUIPanel.clipRange = vec;
			}
			else
			{
				panelY = m_uipGachaUIPanel.clipRange.y - m_gridUIGrid.cellHeight;			//한칸씩 밀어준다...
				
				Vector4 vec = new Vector4( m_uipGachaUIPanel.clipRange.x, panelY, m_uipGachaUIPanel.clipRange.z, m_uipGachaUIPanel.clipRange.w );
				
				m_uipGachaUIPanel.clipRange = vec;
				
				Vector3 vecPanel = new Vector3 ( m_uipGachaUIPanel.transform.localPosition.x, m_uipGachaUIPanel.transform.localPosition.y + m_gridUIGrid.cellHeight, m_uipGachaUIPanel.transform.localPosition.z );
				m_uipGachaUIPanel.transform.localPosition = vecPanel;
			}
		}
		
		m_iCheckCount++;
	}
	
	/// <summary>
	/// 지급한 아이템으로 게임데이터도 업데이트 한다....
	/// </summary>
	private GameObject AddItem (CapsuleRewardInfo info)
	{
		if (info == null)
			return null;

		if (info.RewardType == 0)
			return null;

		GameObject obj = null;

		if (m_ChaPanel != null)
		{
			GachaItem gachaitem = null;

			GameObject childObject = NGUITools.AddChild(m_ChaPanel, m_ItemIcon );
			if (childObject != null )
			{
				gachaitem = childObject.GetComponent<GachaItem>();

				switch((Gacharesult.CapsuleReward)info.RewardType)
				{
				case Gacharesult.CapsuleReward.GOLD_CAPSULE:
					{
						QDataGoldCapsule gc = GaldeVioDataMgr.Get.FindGoldCapsule(info.RewardID);
						if (gc == null)
							return null;

						gachaitem.strItemInfo2 = gc.ScriptName;
						gachaitem.strEquip = string.Empty;
						gachaitem.strLevel = string.Empty;
						gachaitem.strItemInfo = string.Empty;
						gachaitem.gameObject.transform.localPosition = new Vector3( gachaitem.gameObject.transform.localPosition.x, 0.0f, gachaitem.gameObject.transform.localPosition.z );

						// ScoreBonus stands for no store item: ReturnIDs outside the mapped ones,
						// including 1, leave it set and skip the inventory update.
						STOREITEM_VALUETYPE gcType = STOREITEM_VALUETYPE.ScoreBonus;

						switch (gc.ReturnID)
						{
                            case 102: gcType = STOREITEM_VALUETYPE.MagneticRange; break;
                            case 103: gcType = STOREITEM_VALUETYPE.SaveShield; break;
                            case 105: gcType = STOREITEM_VALUETYPE.HyperBooster; break;
                            case 106: gcType = STOREITEM_VALUETYPE.BossStunner; break;
                            case 107: gcType = STOREITEM_VALUETYPE.BombOn; break;
                            case 108: gcType = STOREITEM_VALUETYPE.GigaBooster; break;
                            case 116: gcType = STOREITEM_VALUETYPE.SlowTime; break;
                            // ReturnID 1 assigns the ticket count outright, so TotalCount is taken
                            // as the new total, not an increment.
                            case 1: Global.Player.GameTicket.TickCount = info.TotalCount; break;
						}

						if (gcType != STOREITEM_VALUETYPE.ScoreBonus)
						{
							Global.Player.Inventory.SetStoreItem(gcType, info.TotalCount);
						}

						// Switches atlas only when the names differ, taking the m_atItemAtlas
						// entry whose name matches; if none matches, the current atlas stays.
						if (gachaitem.m_ItemSprite.atlas.name != gc.Atlas)
						{
							for (int i=0; i<m_atItemAtlas.Length; i++) 
							{
								if (gc.Atlas == m_atItemAtlas[i].name)
								{
									gachaitem.m_ItemSprite.atlas = m_atItemAtlas[i];
								}
							}
						}

						gachaitem.strSpriteName = gc.IconResource;
						gachaitem.m_ItemSprite.transform.localScale = ItemCapScale;

						BottomUIdate();
					}
					break;
					
				case Gacharesult.CapsuleReward.PARTS:
					{
						QDataPartsAbility pa = GaldeVioDataMgr.Get.FindPartsAbilityItem(info.RewardID);
						if (pa == null)
							return null;

						// Each parts reward adds one part whatever TotalCount holds, and the list
						// is re-sorted right away.
						Global.Player.Inventory.AddParts(info.RewardID, 1);
						Global.Player.Inventory.SortPartsList();

						gachaitem.strItemInfo = pa.ScriptName;
						gachaitem.strItemInfo2 = string.Empty;
						gachaitem.strLevel = pa.ScriptGrade;
						gachaitem.strEquip = pa.ScriptUsablePlane;

						// Unless the current atlas is named LOBBY_00, parts icons use the
						// PARTS_ITEM atlas.
						if (gachaitem.m_ItemSprite.atlas.name != "LOBBY_00")
							gachaitem.m_ItemSprite.atlas = m_atItemAtlas[(int)GACHA_ATLAS.PARTS_ITEM];

						gachaitem.strSpriteName = pa.IconResource;
						gachaitem.m_ItemSprite.transform.localScale = PartsCapScale;
					}
					break;
					
				case Gacharesult.CapsuleReward.GACHA_TIKET:
					{
						QDataGaChaTiket gt = GaldeVioDataMgr.Get.FindGachaTiket(info.RewardID);
						if (gt == null)
							return null;

						gachaitem.strItemInfo2 = string.Empty;
						gachaitem.strItemInfo = string.Empty;
						gachaitem.strLevel = gt.ScriptName;
						gachaitem.strEquip = gt.ScriptEffect;

						if (gachaitem.m_ItemSprite.atlas.name != gt.Atlas)
						{
							for (int i=0; i<m_atItemAtlas.Length; i++) 
							{
								if (gt.Atlas == m_atItemAtlas[i].name)
								{
									gachaitem.m_ItemSprite.atlas = m_atItemAtlas[i];
								}
							}
						}

						gachaitem.strSpriteName = gt.IconResource;
					}
					break;
				}

				gachaitem.Init();
			}

			obj = childObject;
		}

		return obj;
	}

	/// <summary>
	/// Pushes the player's current ticket count to the CommonBottomMenu found by tag, doing nothing
	/// if the player, the menu or its component is missing.
	/// </summary>
	void BottomUIdate()
	{
		PlayerInfo playerinfo = Global.Player;
		if (playerinfo != null)
		{
			GameObject UICommonMenu = GameObject.FindWithTag("UI_CommonBottomMenu");
			if (UICommonMenu != null)
			{
				CommonBottomMenu ComBottMenu = UICommonMenu.GetComponent<CommonBottomMenu>();
				if (ComBottMenu != null)
				{
					ComBottMenu.UpdateStar(playerinfo.GameTicket.TickCount);
				}
			}
		}
	}
}
