/*
 * A panel that slides in to list upgrade rows for the main ship's weapon, bomb and ability. init
 * runs once on first use: it sets the title and message texts, maps each part type to a fixed
 * child row under Grid_PartsUpgrade, and records the panel's resting local position.
 * CreateMainItem fills each row from the upgrade tables through CreateNextLevelListItem. It then
 * sets the progress bar to the summed current part levels over the summed maxima. IsPreview tweens
 * the panel between x = 0 and the recorded position and tells the sibling ClassUpgradePanel.
 */
using UnityEngine;
using System.Collections.Generic;

public class PartsUpgradePanel : MonoBehaviour
{
	#region value
	public UILabel 		m_Title;
	public UISprite		m_Power;	
	public UILabel 		m_ProgressbarText;				
	public UISlider 	m_ExperienceBar;	
	public UILabel 		m_Message;					///< Parts upgrade message to the user

	private Vector3 m_ScreenCenterPos;		
	private bool m_IsPreview;

	private bool m_IsInitialize;
	/// <summary>
	/// Filled once by init. Dictionary.Add throws on a duplicate key, so init's guard also keeps it
	/// from being filled twice.
	/// </summary>
	Dictionary<ListItem_Upgrade.UI_UPGRADE_PARTS, GameObject> m_Upgrade = new Dictionary<ListItem_Upgrade.UI_UPGRADE_PARTS, GameObject>();
	#endregion
	
	#region property
	public bool IsPreview  
	{
		get {
				return m_IsPreview;
			}
		set {
				// init runs first so the resting position is recorded before any tween. Setting
				// the same value only refreshes through ClassUpgradePanel.UpdateUpgradeItem. A
				// change tweens over 0.2 s: a resting position of (800, 0, 0) slides to (0, 0, 0)
				// for preview and back on exit.
				init();
				
				if( m_IsPreview == value ) {
					GetComponent<ClassUpgradePanel>().UpdateUpgradeItem();
					return;
				}
				
				m_IsPreview = value;
				
				GetComponent<ClassUpgradePanel>().UpgradePanelVisible = value;
				
				Vector3 endPos = m_ScreenCenterPos;
				if (m_IsPreview) {
					endPos.x = 0.0f;
				}
				
				TweenPosition.Begin(gameObject, 0.2f, endPos).method = UITweener.Method.EaseIn;
			}
	}
	#endregion
	
	// Use this for initialization
	void Start ()
	{
		
	}

	#region core

	void init()
	{
		if( m_IsInitialize ) {
			return;
		}
		
		m_Title.text = GaldeVioDataMgr.Get.FindUIText(eUIText.Upgrade).Context;
		m_Message.text= GaldeVioDataMgr.Get.FindUIText(eUIText.FighterEQImproveResult).Context;
		
		Transform trans = transform.FindChild("Grid_PartsUpgrade");
		// The child order differs from the enum order: item 0 is the weapon, item 1 the bomb, item
		// 2 the ability.
		m_Upgrade.Add(ListItem_Upgrade.UI_UPGRADE_PARTS.UPGRADE_WEAPON, trans.FindChild("UpgradePartsItem0").gameObject);
		m_Upgrade.Add(ListItem_Upgrade.UI_UPGRADE_PARTS.UPGRADE_BOMB, trans.FindChild("UpgradePartsItem1").gameObject);
		m_Upgrade.Add(ListItem_Upgrade.UI_UPGRADE_PARTS.UPGRADE_ABILITY, trans.FindChild("UpgradePartsItem2").gameObject);
		
		// Must be read before any tween moves the panel, which IsPreview ensures by calling init
		// first.
		m_ScreenCenterPos = this.gameObject.transform.localPosition;
		
		m_IsInitialize = true;
	}
	
	
	/// <summary>
	/// main ship upgrade item
	/// </summary>
	public void CreateMainItem()
	{
		// check player
		PlayerInfo player = Global.Player;
		if(null == player){
			return;
		}

		init();
		
		// Create Panel each Item for ship
		GameObject weaponItem = CreateNextLevelListItem( ListItem_Upgrade.UI_UPGRADE_PARTS.UPGRADE_WEAPON );
		GameObject bombItem = CreateNextLevelListItem( ListItem_Upgrade.UI_UPGRADE_PARTS.UPGRADE_BOMB );
		GameObject abilityItem = CreateNextLevelListItem( ListItem_Upgrade.UI_UPGRADE_PARTS.UPGRADE_ABILITY );
		
		// check mainship
		MainShipInfo mainship = player.mainShipInfo;
		if( null == mainship ) {
			return;
		}else{
			// Example: ability 2, bomb 1 and weapon 3 sum to 6. With maxima 5 + 5 + 5 = 15, the
			// bar shows "6/15" at 0.4.
			int sum = mainship.aeAbility.AbilityData.PartsLevel + mainship.aeBomb.BombData.PartsLevel + mainship.aeBullet.WeaponData.PartsLevel;
			int max = mainship.FindPlaneAbilityData.MaxUpgradeAbility + mainship.FindPlaneAbilityData.MaxUpgradeBomb + mainship.FindPlaneAbilityData.MaxUpgradeWeapon;

			UpdateProgressBar( sum, max );
		}
	}
	
	/// <summary>
	/// Returns null when the player, the row, the main ship or the current-level record is missing.
	/// Otherwise it writes current-level values, then overwrites description, next level and cost
	/// from the next-level record when one exists.
	/// </summary>
	GameObject CreateNextLevelListItem(ListItem_Upgrade.UI_UPGRADE_PARTS partsType)
	{
		PlayerInfo player = Global.Player;
		if(null == player){
			return null;
		}

		ListItem_Upgrade upGradeItem = null;
		if( m_Upgrade.ContainsKey(partsType) )
		{
			upGradeItem = m_Upgrade[partsType].GetComponent<ListItem_Upgrade>();
		}
		if( null == upGradeItem )
		{
			return null;
		}

		MainShipInfo mainShipInfo = player.mainShipInfo;
		if( null == mainShipInfo ){
			return null;
		}

		upGradeItem._Index = mainShipInfo.Idx;
		upGradeItem._ItemID = mainShipInfo.Id;
		upGradeItem._Type = partsType;
		
		switch( partsType )
		{
		case ListItem_Upgrade.UI_UPGRADE_PARTS.UPGRADE_WEAPON:
				// display WEAPON CurrentLevel
			{
				QDataUpGradeWeapon currentLevel = GaldeVioDataMgr.Get.FindUpgradeWeaponData(mainShipInfo.aeBullet.Id);
				if( null == currentLevel ) {
					return null;
				}
				
				// _MaxLevel is assigned before _Level because the level setter compares against
				// it.
				upGradeItem._MaxLevel = mainShipInfo.FindPlaneAbilityData.MaxUpgradeWeapon;
        		upGradeItem._Level 	  = currentLevel.PartsLevel;
        		upGradeItem._Title	  = FindUIText(eUIText.Weapon).Context;	
        		upGradeItem._Description = currentLevel.UpgardeScript;
				upGradeItem._SpriteName = "FIT_ICO_WEAPON";			

				// Display next level
				QDataUpGradeWeapon nextLevel = GaldeVioDataMgr.Get.FindUpgradeWeaponData(currentLevel.NextUpgrade);
				if( null != nextLevel )
				{
					// Only the weapon row also requires the part level to be below the weapon
					// maximum before showing next-level values; bomb and ability rely on the next
					// record existing.
					if(mainShipInfo.FindPlaneAbilityData.MaxUpgradeWeapon > mainShipInfo.aeBullet.WeaponData.PartsLevel)
					{
						upGradeItem._LevelValue	= nextLevel.PartsLevel;
						// The cost is looked up by the next upgrade's id in the WEAPON sale
						// category.
						upGradeItem._Cost		= player.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.WEAPON, currentLevel.NextUpgrade);
						upGradeItem._Description = nextLevel.UpgardeScript;
					}
				}
			}
			break;
		case ListItem_Upgrade.UI_UPGRADE_PARTS.UPGRADE_BOMB:
				// display BOMB CurrentLevel
			{
				QDataUpGradeBomb currentLevel = GaldeVioDataMgr.Get.FindUpgradeBombData(mainShipInfo.aeBomb.Id);
				if( null == currentLevel ) {
					return null;
				}
				
				upGradeItem._MaxLevel = mainShipInfo.FindPlaneAbilityData.MaxUpgradeBomb;
        		upGradeItem._Level 	  = currentLevel.PartsLevel;
        		upGradeItem._Title	  = FindUIText(eUIText.Bomb).Context;	
        		upGradeItem._Description = currentLevel.UpgardeScript;
				upGradeItem._SpriteName = "FIT_ICO_BOMB";			

				// Display next level
				QDataUpGradeBomb nextLevel = GaldeVioDataMgr.Get.FindUpgradeBombData(currentLevel.NextUpgrade);
				if( null != nextLevel )
				{
					upGradeItem._Cost			= player.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.BOMB, currentLevel.NextUpgrade);
					upGradeItem._LevelValue	= nextLevel.PartsLevel;
					upGradeItem._Description = nextLevel.UpgardeScript;
				}
			}
			break;
		case ListItem_Upgrade.UI_UPGRADE_PARTS.UPGRADE_ABILITY:
				// display ABILITY CurrentLevel
			{
				QDataUpGradeAbility currentLevel = GaldeVioDataMgr.Get.FindUpgradeAbilityData(mainShipInfo.aeAbility.Id);
				if( null == currentLevel ) {
					return null;
				}
				
				upGradeItem._MaxLevel = mainShipInfo.FindPlaneAbilityData.MaxUpgradeAbility;
        		upGradeItem._Level 	  = currentLevel.PartsLevel;
        		upGradeItem._Title	  = FindUIText(eUIText.Ability).Context;	
        		upGradeItem._Description = currentLevel.UpgardeScript;
				upGradeItem._SpriteName = "FIT_ICO_ABILITY";			
				
				// Display next level
				QDataUpGradeAbility nextLevel = GaldeVioDataMgr.Get.FindUpgradeAbilityData(currentLevel.NextUpgrade);
				if( null != nextLevel )
				{
					upGradeItem._Cost			= player.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.ABILITY, currentLevel.NextUpgrade);
					upGradeItem._LevelValue	= nextLevel.PartsLevel;
					upGradeItem._Description = nextLevel.UpgardeScript;
				}
			}
			break;
		}
		
		return upGradeItem.gameObject;
	}
	
	
	/// <summary>
	/// upgrade max point = total upgrade value
	/// mainship upgrade value total
	/// </summary>
	void UpdateProgressBar(int current, int max)
	{
		// Nothing is updated when the text label is unassigned. With max 0 the float division
		// gives NaN or Infinity rather than throwing.
		if( null != this.m_ProgressbarText ){
			m_ProgressbarText.text 	= string.Format("{0}/{1}", current.ToString(), max.ToString());
			m_ExperienceBar.sliderValue 	= (float)current/(float)max;
		} 		
	}
	
	QDataUIText FindUIText(eUIText type)
	{
		// Logs an error and returns null when the text is missing; callers read .Context right
		// away.
		QDataUIText text = GaldeVioDataMgr.Get.FindUIText(type);
		if( null == text )
		{
			Debug.LogError( "UIText find ");
		}
		return text;
	}
	#endregion
}
