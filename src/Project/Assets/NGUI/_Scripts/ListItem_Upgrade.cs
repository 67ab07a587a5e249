/*
 * One upgrade row for a main-ship part (weapon, ability, bomb) or the wingman, filled by the
 * upgrade panels through its properties. The _Level setter switches the row between an upgradeable
 * state and a maxed state by comparing against _MaxLevel, so _MaxLevel must be set first.
 * UpgradeClick builds and sends a sub or main upgrade request whose target id is the current id
 * plus one, then disables the button. CheckCore compares the player's core with the cost and, if
 * short, offers to open the core buy panel.
 */
using UnityEngine;
//
// ShippartsSystem upgrade ListItem
//
public class ListItem_Upgrade : MonoBehaviour {
	/// <summary>
	/// The numeric value is sent as upgrade_type, so the order WEAPON = 0, ABILITY = 1, BOMB = 2
	/// matters.
	/// </summary>
	public enum UI_UPGRADE_PARTS
	{
		UPGRADE_WEAPON = 0,		// Weapon
		UPGRADE_ABILITY,		// Ability
		UPGRADE_BOMB,			// Bomb
		UPGRADE_SUB,			// wingman
		UNKNOWN,
	}

	/// <summary>
	/// UNKNOWN makes UpgradeClick ignore clicks until a panel assigns _Type.
	/// </summary>
	private UI_UPGRADE_PARTS m_Parts = UI_UPGRADE_PARTS.UNKNOWN;
	private int m_UpgradePrice;	///< Upgrade Cost
	private int	m_Level;		///< parts level

	private int m_NextLevel;	///< next parts level

	private string		m_ItemName		 = string.Empty;	///< Parts type name : text	
	private string		m_DescText		 = string.Empty;	///< Upgrade Detail	: text
	private string		m_SpriteName	 = string.Empty;	///< Parts type Image
	
	public UILabel   m_Title;
	public UILabel	m_Description;
	public UILabel	m_NextValueLabel;
	public UILabel	m_LevelLabel;	
	public UILabel m_Cost;
	public UISprite m_SpriteNameFlag;
	public Transform m_ButtonObject;
	public GameObject m_FlagUpgradeResources;			// flag image for upgrade resources sufficiency
	
	private int m_Index;
	private int m_ItemId;
	private int m_MaximumLevel;
	#region Property
	public UI_UPGRADE_PARTS _Type
	{
		get
		{
			return m_Parts;
		}
		set
		{
			if(m_Parts == value)
				return;
			m_Parts = value;
		}
	}
	public int _Index
	{
		get 			{ return m_Index;		}
		set				{ m_Index = value;		}
	}
	public int _ItemID
	{
		get 			{ return m_ItemId;		}
		set 			{ m_ItemId = value;		}
	}

	public int _Cost
	{
		get { return m_UpgradePrice; }
		set {
			m_UpgradePrice = value;
			if( m_Cost != null )
				m_Cost.text = Global.Util.AddComaString(m_UpgradePrice);
			}
	}
	public int _MaxLevel
	{ 
		get { return m_MaximumLevel; }
		set { m_MaximumLevel = value; }
	}
	public int _Level
	{
		get { return m_Level; }
		set {
			m_Level = value;
			// Example: with _MaxLevel 5, level 3 shows "Lv. 3" with an enabled blue button. Level
			// 5 shows "Lv. MAX" with a disabled upgrade-complete sprite and hides the next-level
			// label, cost and button label. Left at the default 0, _MaxLevel makes every level
			// count as maxed.
			bool bVisible = (m_Level < _MaxLevel);
			if( null != m_LevelLabel )
			{
				m_LevelLabel.text = (bVisible)? string.Format("Lv. {0}", m_Level.ToString()): "Lv. MAX" ;
			}
			UIButton button	= this.m_ButtonObject.GetComponent<UIButton>();
			if (null != button) {
				button.isEnabled = bVisible;

				UISprite sprite = button.background.GetComponent<UISprite>();
				if (null != sprite) {
					if (bVisible) {
						sprite.spriteName = "COM_BTN_BLUE_LARGE";
					} else {
						sprite.spriteName = "FIT_BTN_UPGRADECOMPLETE";
						button.UpdateColor(true, false);
					}
				}
			}

			m_NextValueLabel.enabled			= bVisible;
			m_Cost.enabled						= bVisible;
			
			UILabel label						= this.m_ButtonObject.GetComponentInChildren<UILabel>();
			// The button label gets the UPGRADEBTN_FALSE text in both states; only its visibility
			// follows bVisible.
			QDataUIText data					= GaldeVioDataMgr.Get.FindUIText(eUIText.UPGRADEBTN_FALSE);
			if( null != data ) {
				label.text						= data.Context;
			}
			label.enabled							= bVisible;

			// Toggles the resource flag only when its state differs from bVisible.
			if(m_FlagUpgradeResources.active != bVisible) NGUITools.SetActive(m_FlagUpgradeResources, bVisible);
		}
	}

	public int _LevelValue
	{
		get { return m_NextLevel; }
		set { 
				m_NextLevel = value;
				if( null != m_NextValueLabel )
				{
					// Shows the next level in the same "Lv. n" form as the current level.
					m_NextValueLabel.text = string.Format("Lv. {0}", m_NextLevel.ToString());
                    
				} 
			}
	}
	public string _Title
	{
		get { return m_ItemName; }
		set {
				// Equal values return early, so the label is only rewritten on change.
				if( m_ItemName == value )
					return;
				m_ItemName = value;
        		if( m_Title != null  )
					m_Title.text = m_ItemName;
			}
	}
	public string _Description
	{
		get { return m_DescText; }
		set {
				if( m_DescText == value ) 
					return;
				m_DescText = value;
				if( m_Description != null )
					m_Description.text = m_DescText;
			}
	}
	public string _SpriteName
	{
		get { return m_SpriteName; }
		set { 
				m_SpriteName = value;
				if( null != m_SpriteNameFlag )
				{
					m_SpriteNameFlag.spriteName = m_SpriteName;
				}
			}
	}
	#endregion // Property

	// Use this for initialization
	void Start ()
	{
		
	}
	#region Delegate
	void UpgradeClick()
	{
		if(m_Parts == UI_UPGRADE_PARTS.UNKNOWN)
			return;
		// Only exact equality with the maximum stops the request.
		if(this._Level == this._MaxLevel)
			return;

		PlayerInfo player = Global.Player;
		if( player != null )
		{
			if( this.m_Parts == UI_UPGRADE_PARTS.UPGRADE_SUB )
			{
				SubShipInfo info = player.subShipInfo;
				if( info != null )
				{
					// REQ_UPGRADE_SUB UpgradeSub
					REQ_UPGRADE_SUB data	= new REQ_UPGRADE_SUB();
					data.userid		= player.UserID;
					data.accesstoken	= Global.Account.AccessToken;
					data.flight_idx	= player.subShipInfo.Idx;
					// The wingman's target is its current LevelId plus one: LevelId 204 requests
					// 205.
					data.upgrade_id	= info.LevelId + 1;
	
					QUseNetworkHelper.Get.SendUpgradeSub(data);
					// The button is disabled after sending, so a second request cannot go out from
					// this row before something re-enables it.
					this.m_ButtonObject.GetComponent<UIButton>().isEnabled = false;
				}
			}else{
				// Start of upgrade value of 1 on the next level.
				int upgradeID = 1;
				
	
				// Main ship information
				MainShipInfo mainShip = player.mainShipInfo;
				if( null == mainShip )
					return;
				
				// The target id is the part's current id plus one: a weapon with Id 1003 requests
				// 1004. UPGRADE_SUB never reaches this switch.
				switch( m_Parts )
				{
				case  UI_UPGRADE_PARTS.UPGRADE_WEAPON:			// Main weapon
					upgradeID += mainShip.aeBullet.Id;
					break;
				case UI_UPGRADE_PARTS.UPGRADE_ABILITY:		// main ability
					upgradeID += mainShip.aeAbility.Id;
					break;
				case  UI_UPGRADE_PARTS.UPGRADE_BOMB:			// Main bomb
					upgradeID += mainShip.aeBomb.Id;
					break;
				}
				
				// REQ_UPGRADE_MAIN UpgradeMain
				REQ_UPGRADE_MAIN data	= new REQ_UPGRADE_MAIN();
				data.userid		= player.UserID;
				data.accesstoken	= Global.Account.AccessToken;
				data.flight_idx	= player.mainShipInfo.Idx;
				data.upgrade_type	= (int)m_Parts;
				data.upgrade_id	= upgradeID;
			
				QUseNetworkHelper.Get.SendUpgradeMain(data);
				this.m_ButtonObject.GetComponent<UIButton>().isEnabled = false;
			}
		}
	}
	#endregion //Delegate

	#region Core
	/// <summary>
	/// Returns false and shows message 12 with a cancel option when the player's core is below the
	/// cost. It returns true when the core is enough or no player exists.
	/// </summary>
	bool CheckCore()
	{
		PlayerInfo player = Global.Player;
		if( player != null )
		{
			if( player.Core < m_UpgradePrice )
			{
				QDataMessage data = GaldeVioDataMgr.Get.FindMessage(12);
				if( data != null )
				{
					GameObject child = Global.Util.GetChild_AtLobby("CommonMessageBox");
					child.GetComponent<CommonMessageBox>().SendMsg( data.Context, CommonMessageBox.MessageType.CANCLE_MODE, recvMoveCorePanel );
				}
				return false;
			}
		}
		return true;
	}

	void recvMoveCorePanel(bool isOk)
	{
		if( isOk == true )
			{
				// Opens the core buy panel only on OK.
				OpenBuyPanel( CommonBottomMenu.EventType.CORE );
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
	#endregion //core
}
