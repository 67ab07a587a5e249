/*
 * Runs a gift panel where the player picks one of four planes or gold by checkbox. Each NGUI
 * checkbox change calls OnActivate, which routes to a per-choice display method. That method
 * toggles the choice's flashing mark and, when the choice is selected, rewrites the panel text and
 * records the choice in AeroPlane. PlanetID turns the choice into a ship data id through
 * PlaneMapPlanetID, which Awake fills, and PlaneGiftButtonevent reads both when the receive button
 * is pressed. Open decides which children appear based on type.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlaneGift : MonoBehaviour
{
	public UnityEngine.GameObject _info_label;
	public UnityEngine.GameObject _item_name;
	public UnityEngine.GameObject _item_have;
	public UnityEngine.GameObject _panel_title;
	public UnityEngine.GameObject _recv;
	public UnityEngine.GameObject _screen;

	public UnityEngine.GameObject _check_skywing;
	public UnityEngine.GameObject _check_gold;

	public UnityEngine.GameObject MarkSaver;
	public UnityEngine.GameObject MarkShooter;
	public UnityEngine.GameObject MarkHuntress;
	public UnityEngine.GameObject MarkSkywing;
	public UnityEngine.GameObject MarkGold;

	/// <summary>
	/// These are the values for type. FlightReward selects the letter title and the
	/// GiveFlightReward check in Open; CareReward selects the wind title and hides the _check_gold
	/// and _check_skywing objects.
	/// </summary>
	[HideInInspector] public const int FlightReward = 0;
	[HideInInspector] public const int CareReward = 1;
	[HideInInspector] public int type;

	public ePLANE_GIFT_TYPE AeroPlane = ePLANE_GIFT_TYPE.ET_SAVER; // 선택한 에어플레인 타입
	
	public Dictionary<ePLANE_GIFT_TYPE, int> PlaneMapPlanetID = new Dictionary<ePLANE_GIFT_TYPE, int>(); // 플래닛 번호
	

	/// <summary>
	/// Returns -1 for gold and for any choice missing from the map; for example, ET_SHOOTER gives
	/// 1011.
	/// </summary>
	public int PlanetID
	{
		get
		{
			if( AeroPlane == ePLANE_GIFT_TYPE.ET_GOLD)
			{
				return -1;
			}
			if (PlaneMapPlanetID.ContainsKey(AeroPlane) == true)
			{
				return PlaneMapPlanetID[AeroPlane];
			}
			return -1;
		}
	}
	
	void Awake()
	{
		AllActive (false);

        // Saver starts as the flashing choice, matching the ET_SAVER default of AeroPlane.
        PlayAlphaTween(MarkSaver, true);

        PlayAlphaTween(MarkShooter, false);
        PlayAlphaTween(MarkHuntress, false);
        PlayAlphaTween(MarkSkywing, false);
        PlayAlphaTween(MarkGold, false);
		
		// The map is cleared first because Dictionary.Add throws on a key that already exists.
		// ET_GOLD gets no entry, and PlanetID covers that case.
		PlaneMapPlanetID.Clear();
		PlaneMapPlanetID.Add(ePLANE_GIFT_TYPE.ET_SAVER, 1002);
		PlaneMapPlanetID.Add(ePLANE_GIFT_TYPE.ET_SHOOTER, 1011);
		PlaneMapPlanetID.Add(ePLANE_GIFT_TYPE.ET_SKYWING, 1102);
		PlaneMapPlanetID.Add(ePLANE_GIFT_TYPE.ET_HUNTRESS, 1111);
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	
	public void AllActive( bool isActive )
	{
		for( int iCount = 0; iCount < transform.childCount; ++iCount )
		{
			UnityEngine.Transform trTransform = transform.GetChild(iCount);
			NGUITools.SetActive(trTransform.gameObject, isActive);
		}
	}
	
	void SetUITextMsg(eUIText msg, UnityEngine.GameObject obj)
	{
		if( obj == null )
		{
			return;
		}
		UILabel labelMsg = obj.GetComponent<UILabel>();
		if( labelMsg == null )
		{
			return;
		}
		QDataUIText pDataUIText = GaldeVioDataMgr.Get.FindUIText(msg);
		if ( null == pDataUIText )
		{
			labelMsg.text = string.Format( "" );
			return;
		}			
		
		labelMsg.text = string.Format( pDataUIText.Context );	
	}
	
	void DisplayScreen(string spriteName)
	{
		UISlicedSprite SlicedSprite = _screen.GetComponent<UISlicedSprite> ();
		
		if( SlicedSprite != null )
		{
			SlicedSprite.spriteName = spriteName;
		}
		
		// Only this gold icon name uses the smaller scale; every other name, including an unknown
		// one, gets the plane screen size.
		if (spriteName == "SHOP_POP_ICO_GOLD6")
		{
			_screen.transform.localScale = new Vector3(144,113,0);
		}
		else
		{
			_screen.transform.localScale = new Vector3(159,255,0);
		}
	}

	void DisplayType(eUIText Title,		eUIText ItemName,	eUIText ItemContents,	eUIText ItemHave, int PlaneID, eUIText Recv,   string spriteName)
	{
		DisplayScreen (spriteName);
		SetUITextMsg(Title,		    _panel_title);
		SetUITextMsg(ItemName,		_item_name);
		SetUITextMsg(ItemContents,	_info_label);
		SetUITextMsg(Recv,			_recv);
		SetUITextMsg(ItemHave,		_item_have);
		
		// A PlaneID of -1 means there is no ship to check, so the owned label is hidden. A found
		// ship shows the label only when the ship is unlocked, and an id with no ship in the
		// inventory leaves the label's state unchanged.
		if (PlaneID == -1)
		{
			_item_have.active = false;
		}
		else
		{
			MainShipInfo PlayerShipInfo = Global.Player.Inventory.FindMainShipByDataId(PlaneID);
			
			if (PlayerShipInfo != null)
			{
				_item_have.active = !PlayerShipInfo.IsLocked;
			}
		}
	}
	
	eUIText GetTitle()
	{
		// Any type value other than FlightReward, not only CareReward, gets the wind title.
		if (type == FlightReward)
		{
			return eUIText.Event_Care_TitleLetter; // 사전예약자 이벤트 상단글자
		}
		else
		{
			return eUIText.Event_Care_Title_Wind; // 윈드러너 특별 지급(타이틀 OUT)
		}
	}
	
	void SaverDisplay(bool isSelect)
	{
        PlayAlphaTween(MarkSaver, isSelect);

        // Deselecting only stops the mark, while the panel text and AeroPlane change only on
        // selection. Because of this, the order in which the old and new checkboxes report does
        // not matter.
        if (isSelect)
		{
			int PlanetID = PlaneMapPlanetID[ePLANE_GIFT_TYPE.ET_SAVER];
			DisplayType(GetTitle(), eUIText.Event_Care_Title_PlaneSaver, eUIText.Resource_Famon1_name, eUIText.Event_Common_Have, PlanetID, eUIText.Event_MessageBox_MassageNext, "EVENT_CARE_SCREEN1");
			AeroPlane = ePLANE_GIFT_TYPE.ET_SAVER;
		}
	}

	void ShooterDisplay(bool isSelect)
	{
        PlayAlphaTween(MarkShooter, isSelect);

		if (isSelect)
		{
			int PlanetID = PlaneMapPlanetID[ePLANE_GIFT_TYPE.ET_SHOOTER];
			DisplayType(GetTitle(), eUIText.Event_Care_Title_PlaneShooter, eUIText.Resource_Famon2_name, eUIText.Event_Common_Have, PlanetID, eUIText.Event_MessageBox_MassageNext, "EVENT_CARE_SCREEN2");
			AeroPlane = ePLANE_GIFT_TYPE.ET_SHOOTER;
		}
	}

	void HuntressDisplay(bool isSelect)
	{
        PlayAlphaTween(MarkHuntress, isSelect);

		if (isSelect)
		{
			int PlanetID = PlaneMapPlanetID[ePLANE_GIFT_TYPE.ET_HUNTRESS];
			DisplayType(GetTitle(), eUIText.Event_Care_Title_PlaneHuntress, eUIText.Resource_Famon3_name, eUIText.Event_Common_Have, PlanetID, eUIText.Event_MessageBox_MassageNext, "EVENT_CARE_SCREEN3");
			AeroPlane = ePLANE_GIFT_TYPE.ET_HUNTRESS;
		}
	}

	void SkywingDisplay(bool isSelect)
	{
        PlayAlphaTween(MarkSkywing, isSelect);
		
		if (isSelect)
		{
			int PlanetID = PlaneMapPlanetID[ePLANE_GIFT_TYPE.ET_SKYWING];
			DisplayType(GetTitle(), eUIText.Event_Care_Title_PlaneSkywing, eUIText.Resource_Famon4_name, eUIText.Event_Common_Have, PlanetID, eUIText.Event_MessageBox_MassageNext, "EVENT_CARE_SCREEN4");
			AeroPlane = ePLANE_GIFT_TYPE.ET_SKYWING;
		}
	}

	void GoldDisplay(bool isSelect)
	{
        PlayAlphaTween(MarkGold, isSelect);

		if (isSelect)
		{
			DisplayType(GetTitle(), eUIText.Event_Care_Title_Gold, eUIText.Event_Care_NoPlane, eUIText.Event_Common_Have, -1, eUIText.Event_MessageBox_MassageNext, "SHOP_POP_ICO_GOLD6");
			AeroPlane = ePLANE_GIFT_TYPE.ET_GOLD;
		}

	}
	
	//tigger =====================
	void OnActivate(bool isSelect)
	{
		// UICheckbox.current names the checkbox that fired, so the checkbox objects must keep
		// exactly these names; any other name is ignored.
		switch (UICheckbox.current.name)
		{
			case "00_Saver"		: SaverDisplay(isSelect); break;
			case "01_Shooter"	: ShooterDisplay(isSelect); break;
			case "02_Huntress"	: HuntressDisplay(isSelect); break;
			case "03_Skywing"	: SkywingDisplay(isSelect); break;
			case "04_Gold"		: GoldDisplay(isSelect); break;
		}
	}
	//============================

    /**<새로운 마크를 반짝이게 설정 */
    private void PlayAlphaTween(UnityEngine.GameObject mark, bool isPlay)
    {
        // The mark object must be assigned, since GetComponent is called on it directly. A mark
        // without an AlphaTween is skipped.
        AlphaTween alphaTween = mark.GetComponent<AlphaTween>();
        if (null != alphaTween)
        {
            alphaTween.SetPlay(isPlay);
        }
    }

	public void Open()
	{
		if (type == CareReward)
		{
			AllActive (true);
			// These calls run after AllActive(true) so that the gold and skywing objects stay
			// hidden for the care reward.
			NGUITools.SetActive(_check_gold,false);
			NGUITools.SetActive(_check_skywing,false);
		}
		else
		{
			// For the flight reward, the panel appears only while GiveFlightReward is 0.
			bool isFly = true;
			if (Global.Player.GiveFlightReward != 0)
			{
				isFly = false;
			}
			
			AllActive(isFly);
		}
	}
}
