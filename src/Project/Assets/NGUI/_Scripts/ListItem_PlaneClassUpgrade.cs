/*
 * A list-item component that shows one main or sub ship offered for a class upgrade, with its
 * name, core price, note, description and purchase button. On Start, init finds the shared message
 * box under the object tagged CommonPanel and records the icon scale, then UpdateButton looks the
 * ship up in the player's inventory and data tables. UpdatePanel then shows either the core-price
 * group or a status group whose label carries CurrentOwned or ShipSpace UI text. Clicking the core
 * button asks for confirmation with the formatted price, and on OK RecvMsgBox_Core sends a
 * change-main or change-sub request built from _Index and _Id. Most property setters push their
 * value straight into the matching label or button sprite.
 */
using UnityEngine;

/// <summary>
/// Item upgrade
/// </summary>
public class ListItem_PlaneClassUpgrade : MonoBehaviour
{
	#region value

	public UILabel m_Name;
	public UILabel m_Core;
	public UILabel m_Not;
	public UILabel m_Description;

	public UISlicedSprite m_Icon;
	public	GameObject	m_Button;
	public	GameObject	m_RenderToTexture;
	public	GameObject	m_RenderToTextureTarget;
	/// <summary>
	/// Set by init from the CommonMessageBox child of the object tagged CommonPanel; it stays null
	/// when no object carries that tag.
	/// </summary>
	CommonMessageBox	m_Popup;

	/// <summary>
	/// UpdatePanel always activates one of m_CoreFadeIn and m_CoreFadeOut and deactivates the
	/// other: FadeIn holds the buyable price, FadeOut holds a status label.
	/// </summary>
	public	GameObject	m_CoreFadeIn;
	public	GameObject	m_CoreFadeOut;

	public enum UIPANEL_TYPE
	{
		NONE,
		LOCK,
		UNLOCK,
		ONE,		// 강화 기체 1개 (가운데)
		TWO,		// 강화 기체 2개 (좌/우)
	}
	/// <summary>
	/// Only stored and returned; assigning PanelType changes nothing on screen.
	/// </summary>
	UIPANEL_TYPE m_PanelType;

	public enum UPGRADE_PANEL_STATE
	{
		ACTIVE,
		UPGRADE,
		ARCADE_MODE,
	}
	UPGRADE_PANEL_STATE m_UpgradeState;

	string	m_Title				= null;
	int		m_CorePrice;
	string	m_NotText			= null;
	string	m_DescriptionText	= null;
	string	m_SemiConductor		= null;
	string	m_SpriteNameFlag	= null;
	
	/// <summary>
	/// Starts true, so the first ButtonActive = true is ignored by the setter's early return even
	/// if the button was disabled by other means.
	/// </summary>
	bool	m_bButtonActive			= true;	// button active

	// Variables that are set externally 

	private HangarUIManager.UI_PLANETYPE	m_MyType;			///< Created Item type ex) main or Sub or ShipList

	private int		m_MyIndex;				// Sequence No.
	private int		m_MyId;					// ID

	Vector3			m_CoreFadeInPos;
	Vector3			m_CoreFadeOutPos;
	Vector3			m_FirstScale;
	Vector3			m_CoreScale;
	#endregion

	#region property
	public HangarUIManager.UI_PLANETYPE _PlaneType
	{
		get				{ return m_MyType;	}
		set				{ m_MyType = value;	}
	}

	public int		_Index
	{
		get 			{ return m_MyIndex;	}
		set 			{ m_MyIndex = value; }
	}

	public int		_Id 
	{
		get 			{ return m_MyId; }
		set 			{ m_MyId = value; }
	}


	public UIPANEL_TYPE PanelType
	{
		get { return m_PanelType; }
		set
		{
			m_PanelType = value;
		}
	}
	
	public string LabelName
	{
		get { return m_Title; }
		set
		{
			m_Title = value;
			if( m_Name != null )
				m_Name.text = m_Title;
		}
	}
	
	/// <summary>
	/// The raw price is kept for the confirmation message, while the label gets the text returned
	/// by Global.Util.AddComaString.
	/// </summary>
	public int CorePrice
	{
		get { return m_CorePrice; }
		set
		{
			m_CorePrice = value;
			if( m_Core != null )
				m_Core.text = Global.Util.AddComaString(m_CorePrice);
		}
	}

	public string NotText
	{
		get { return m_NotText; }
		set
		{
			m_NotText = value;
			if( m_Not != null )
				m_Not.text = m_NotText;
		}
	}
	
	public string Description
	{
		get { return m_DescriptionText; }
		set
		{
			m_DescriptionText = value;
			if( m_Description != null )
				m_Description.text = m_DescriptionText;
		}
	}

	public string Semiconductor
	{
		get { return m_SemiConductor; }
		set
		{
			m_SemiConductor = value;
		}
	}

	public string SpriteName
	{
		get { return m_SpriteNameFlag; }
		set {
				m_SpriteNameFlag = value;
				
				if(null != m_Button){
					// Writes the sprite name onto the background sprite of m_Button's UIButton,
					// not onto m_Icon.
					m_Button.GetComponent<UIButton>().background.GetComponent<UISprite>().spriteName = value;
				}
			}
	}

	public bool ButtonActive
	{
		get { return m_bButtonActive; }
		
		set {
				if ( m_bButtonActive == value ) {
					return;
				}

				m_bButtonActive = value;

				m_Button.gameObject.GetComponent<UIButton>().isEnabled = value;
			}
	}

	public UPGRADE_PANEL_STATE UpgradeState
	{
		get { return m_UpgradeState; }
		set {
				m_UpgradeState = value;
				// Every assignment hides m_RenderToTexture, whichever state is set.
				NGUITools.SetActive( m_RenderToTexture, false );		
			}
	}
	#endregion

	void Start ()
	{
		init();
	}

	#region core
	/// <summary>
	/// Runs from Start and can be called again to refresh. The order is popup lookup, scale
	/// capture, then UpdateButton. m_CoreScale widens only x: a first scale of (100, 100, 1) gives
	/// (170, 100, 1).
	/// </summary>
	public void init()
	{
		GameObject popup = GameObject.FindWithTag("CommonPanel");
		if(null != popup)
		{
			Transform popuptrans = popup.transform.FindChild("CommonMessageBox");
			m_Popup = popuptrans.GetComponent<CommonMessageBox>();
		}

		m_FirstScale = m_Icon.transform.localScale;
		m_CoreScale = new Vector3(m_FirstScale.x*1.7f, m_FirstScale.y, m_FirstScale.z);

		this.UpdateButton();
	}


	/// ListItem button state update
	public void UpdateButton()
	{
		PlayerInfo player = Global.Player;
		if(null == player){
			return;
		}

		// For a main ship the panel is updated only when the ability data exists and the ship is
		// in the inventory, passing true when it is not locked. For a sub ship it is updated
		// whenever the data exists, passing whether the player has it. Other plane types change
		// nothing.
		switch(this._PlaneType)
		{
			case HangarUIManager.UI_PLANETYPE.PLANE_MAIN:
			{
				MainShipInfo shipinfo = player.Inventory.FindMainShipByDataId(_Id);
				QDataPlaneAbility data = GaldeVioDataMgr.Get.FindPlaneAbilityData(_Id);
				if(null != data){
					if( null != shipinfo ){
						// Ship currently in use
						//
						UpdatePanel( (shipinfo.IsLocked == false) );
					}
				}else{
					Debug.LogWarning("not find PlaneData");
				}
			}break;
			case  HangarUIManager.UI_PLANETYPE.PLANE_SUB:
			{
				SubShipInfo subinfo = player.Inventory.FindSubShipByDataId(_Id);
				QDataSubAbility data = GaldeVioDataMgr.Get.FindSubAbilityData(_Id);
				if(null != data){
					UpdatePanel( (null != subinfo) );
				}else{
					Debug.LogWarning("not find PlaneData");
				}
			}break;
		}
	}

	private void UpdatePanel(bool isFindShip)
	{
		PlayerInfo player = Global.Player;
		if(null == player){
			return;
		}

		// A found ship shows the status group with the CurrentOwned text instead of a price.
		if( isFindShip )
		{
			NGUITools.SetActive(m_CoreFadeIn, false);
			NGUITools.SetActive(m_CoreFadeOut, true);
			
			//Change text
			QDataUIText data = GaldeVioDataMgr.Get.FindUIText(eUIText.CurrentOwned);
			if( null != data ){
				m_CoreFadeOut.gameObject.GetComponentInChildren<UILabel>().text = data.Context;
			}
		}
		else
		{
			// isEnable stays false for plane types other than main and sub, so those fall into the
			// unbuyable branch.
			bool isEnable = false;
			switch( this._PlaneType )
			{
				case HangarUIManager.UI_PLANETYPE.PLANE_MAIN:
					isEnable = !player.MainInventoryFull;
					break;
				case  HangarUIManager.UI_PLANETYPE.PLANE_SUB:
					isEnable = !player.SubInventoryFull;
					break;
			}

			if( isEnable )
			{
				// Buy, core
				//
				NGUITools.SetActive(m_CoreFadeIn, true);
				NGUITools.SetActive(m_CoreFadeOut, false);

				// Only the buyable branch re-enables the button; the unbuyable branch leaves its
				// current state alone.
				ButtonActive = true;
			}
			else
			{
				// unbuyable
				//
				NGUITools.SetActive(m_CoreFadeIn, false);
				NGUITools.SetActive(m_CoreFadeOut, true);

				// A full inventory of the matching kind shows the ShipSpace text in place of the
				// price.
				QDataUIText data = GaldeVioDataMgr.Get.FindUIText(eUIText.ShipSpace);
				if( null != data ){
					m_CoreFadeOut.gameObject.GetComponentInChildren<UILabel>().text = data.Context;
				}
			}
		}
	}
	
	public void SetRenderToTextureCamera(Camera camera)
	{
		// The camera is handed to the QRenderToTexture on the target; nothing happens when no
		// target is assigned.
		if( null != this.m_RenderToTextureTarget ){
			this.m_RenderToTextureTarget.GetComponent<QRenderToTexture>().RenderCamera = camera;
		}
	}
	#endregion

	#region delegate
	void OnClassUpgrade_Core(GameObject button)
	{
		QDataMessage data = null;
		// Message 79 is used as a format string whose {0} receives the price as formatted by
		// AddComaString. The dialog is shown only when the message exists and m_Popup was found.
		data = GaldeVioDataMgr.Get.FindMessage(79);
		if( null != data ){
			m_Popup.SendMsg( string.Format(data.Context, Global.Util.AddComaString(m_CorePrice)),
							CommonMessageBox.MessageType.CANCLE_MODE, 
							RecvMsgBox_Core
							);
		}
	}

	private void RecvMsgBox_Core(bool isOk)
	{
		// A cancelled dialog or a missing player sends nothing.
		if(!isOk )
			return;
			
		PlayerInfo player = Global.Player;
		if(null == player){
			return;
		}

		switch(_PlaneType)
		{
			case HangarUIManager.UI_PLANETYPE.PLANE_MAIN:
			{
				REQ_CHANGE_MAIN	changeMainData		= new REQ_CHANGE_MAIN();
				changeMainData.accesstoken	= Global.Account.AccessToken;
				changeMainData.userid		= player.UserID;
				// _Index travels as flight_idx and _Id as change_id, so both must be set by the
				// creator of this item before the click.
				changeMainData.flight_idx	= this._Index;
				changeMainData.change_id	= this._Id;
				QUseNetworkHelper.Get.SendChangeMain(changeMainData);
			}break;
			case HangarUIManager.UI_PLANETYPE.PLANE_SUB:
			{
				REQ_CHANGE_SUB changeSubData	= new REQ_CHANGE_SUB();
				changeSubData.accesstoken	= Global.Account.AccessToken;
				changeSubData.userid		= player.UserID;
				changeSubData.flight_idx	= this._Index;
				changeSubData.change_id 	= this._Id;
				QUseNetworkHelper.Get.SendChangeSub(changeSubData);
			}break;
		}
	}
	
	void RecvGoCorePanel(bool isOk)
	{
		// Opens the core buy panel only on OK.
		if( isOk == true ) {
			OpenBuyPanel(CommonBottomMenu.EventType.CORE);
		}
	}

	/// Open Buy panel, gold or core
	void OpenBuyPanel(CommonBottomMenu.EventType type)
	{
		// Looks up the bottom menu under the lobby; if it is not found, nothing happens.
		GameObject child = Global.Util.GetChild_AtLobby("CommonBottomMenuPrefab");
		if( null != child ){
			child.GetComponent<CommonBottomMenu>().OnClickEvent(type);
		}
	}
	#endregion //delegate
}
