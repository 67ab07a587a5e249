/*
 * The same sliding panel as the main-part upgrade, but for the equipped wingman, using a single
 * row UpgradePartsItem0 that is looked up on each fill. init runs once, from Start or from the
 * first use, and records the resting position. CreateSubItem fills the row from the sub upgrade
 * table and sets the progress bar to current level over MaxUpgradeSub.
 */
using UnityEngine;

//
// SubParts Upgrade
//
public class SubPartsUpgradePanel : MonoBehaviour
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
	
	#endregion
	
	#region property
	public bool IsPreview
	{
		get {
				return m_IsPreview;
			}
		set {
				// Same rules as the main panel: init first, then either a refresh for an unchanged
				// value or a 0.2 s tween between x = 0 and the resting position.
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
		init();
	}
	
	#region core
	void init()
	{
		if( m_IsInitialize ) {
			return;
		}
		
		m_Title.text = GaldeVioDataMgr.Get.FindUIText(eUIText.SubUpgrade).Context;
		m_Message.text= GaldeVioDataMgr.Get.FindUIText(eUIText.FighterEQImproveResult).Context;
		
		// The resting position for IsPreview's tween back.
		m_ScreenCenterPos = this.gameObject.transform.localPosition;
		
		m_IsInitialize = true;
	}
	
	
	/// <summary>
	/// Sub item upgrade.
	/// </summary>
	public void CreateSubItem()
	{
		init();
		// Create Panel each Item for ship
		GameObject subItem = CreateNextLevelListItem();
		
		PlayerInfo player = Global.Player;
		if(null != player){
			SubShipInfo subShipInfo = player.subShipInfo;
			if( null != subShipInfo ){
				// Example: level 3 of a maximum of 10 shows "3/10" at 0.3.
				UpdateProgressBar( subShipInfo.LevelData.Level, subShipInfo.SubData.MaxUpgradeSub );
			}
		}
	}
	
	/// <summary>
	/// Returns null only without a player or row. Without a sub ship it returns the row unchanged.
	/// </summary>
	GameObject CreateNextLevelListItem()
	{
		PlayerInfo player = Global.Player;
		if(null == player){
			return null;
		}

		Transform grid = transform.FindChild("Grid_PartsUpgrade");
		Transform itemTrans = grid.FindChild("UpgradePartsItem0");
		if( null == itemTrans ) {
			return null;
		}
		ListItem_Upgrade upGradeItem = itemTrans.GetComponent<ListItem_Upgrade>();
		
		SubShipInfo subShipInfo = player.subShipInfo;
		if( null != subShipInfo )
		{
			upGradeItem._Index = subShipInfo.Idx;
			upGradeItem._ItemID = subShipInfo.Id;
			// UPGRADE_SUB makes the row's UpgradeClick send a sub upgrade request.
			upGradeItem._Type = ListItem_Upgrade.UI_UPGRADE_PARTS.UPGRADE_SUB;

			// Wingman display the current level of initial values
			QDataUpGradeSub currentLevel = GaldeVioDataMgr.Get.FindUpgradeSubData(subShipInfo.LevelId);
			if( null != currentLevel ) {
				// Set before _Level so the row's maxed check uses the wingman maximum.
				upGradeItem._MaxLevel = subShipInfo.SubData.MaxUpgradeSub;
        		upGradeItem._Level 	  = currentLevel.Level;
        		upGradeItem._Title	  = FindUIText(eUIText.Wingman).Context;	
        		upGradeItem._Description = currentLevel.UpgardeScript;
				upGradeItem._SpriteName = "FIT_ICO_WEAPON";			

				// Wingman display the level of the next
				QDataUpGradeSub nextLevel = GaldeVioDataMgr.Get.FindUpgradeSubData(currentLevel.NextUpgrade);
				if( null != nextLevel )
				{
					// The cost is looked up by the next upgrade's id in the SUB_LEVEL sale
					// category.
					upGradeItem._Cost			= player.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.SUB_LEVEL, currentLevel.NextUpgrade);
					upGradeItem._LevelValue		= nextLevel.Level;
					upGradeItem._Description = nextLevel.UpgardeScript;
				}
			}
		}
		
		return itemTrans.gameObject;
	}
	
	/// <summary>
	/// upgrade max point = total upgrade value
	/// </summary>
	void UpdateProgressBar(int current, int max)
	{
		// Unlike the main panel, this has no null check on the label.
		m_ProgressbarText.text 	= string.Format("{0}/{1}", current.ToString(), max.ToString());
		m_ExperienceBar.sliderValue 	= (float)current/(float)max;
	}
	
	QDataUIText FindUIText(eUIText type)
	{
		QDataUIText text = GaldeVioDataMgr.Get.FindUIText(type);
		if( null == text )
		{
			Debug.LogError( "UIText find ");
		}
		return text;
	}
	
	#endregion
}
