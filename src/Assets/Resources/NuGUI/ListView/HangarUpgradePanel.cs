/*
 * Builds step-up cards for the plane currently centered in the hangar list. CreateUpgradePanel
 * first clears old cards. A main plane then gets two cards (power-up left, transform right) or one
 * middle card, and a sub plane gets one middle card. Each card is filled from ability data, priced
 * through sale-money lookups, and given a render-to-texture camera showing the target model.
 * ActiveArrow then picks the single or double arrow by card count. upgradeItems tracks the cards
 * so UpdateUpgradeItem can refresh their buttons and RemoveUpgradePanel can clear them.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClassUpgradePanel : MonoBehaviour {
	public enum POSITION
	{
		LEFT = 0,
		MIDDLE = 1,
		RIGHT = 2,
	}
	
	public GameObject itemRoot;
	public GameObject itemPrefab;
	private UILabel titleLabel;
	private UISprite iconSprite;
	public GameObject singleArrow;
	public GameObject doubleArrow;
	public Camera powerUpCamera;
	public Camera transformCamera;
	public SaleMark saleMark;
	private bool upgradePanelVisible = false;
	public Vector3 middleOffset = new Vector3 (147f, 30f, 0f);
	public int leftX = -160;
	public int rightX = 160;
	
	private List<ListItem_PlaneClassUpgrade> upgradeItems 
		= new List<ListItem_PlaneClassUpgrade>();
	
	/// <summary>
	/// Setting true rebuilds the cards every time; setting false only stores the flag and leaves
	/// existing cards in place.
	/// </summary>
	public bool UpgradePanelVisible {
		get {
			return this.upgradePanelVisible;
		}
		set {
			this.upgradePanelVisible = value;
			if(upgradePanelVisible == true) {
				CreateUpgradePanel();
			}
		}
	}
	
	// Use this for initialization
	void Start () {
	}
	
	public void CreateUpgradePanel() {
		RemoveUpgradePanel();
		GameObject uiobj = HangarUIManager.Get.GetCenterItem();
		if(null == uiobj) {
			return;
		}
		PlayerInfo player = Global.Player;
		if(player == null) {
			return;
		}
		// Hidden by default and shown only when the max-upgrade lookup is nonzero, using that
		// value as the percent.
		this.saleMark.IsShow = false;
		PlaneItemUI item = uiobj.GetComponent<PlaneItemUI>();
		string textureName = string.Empty;
		// Plane types other than MAIN and SUB fall to default, add no cards and hide both arrows.
		switch(item._PlaneType) {
		case HangarUIManager.UI_PLANETYPE.PLANE_MAIN: {
				MainShipInfo mShip = player.mainShipInfo;
				if(null == mShip) {
					return;
				}
				int mLimitMax = player.Inventory.MainPlaneMaxUpgradeAndClass(mShip);
				if(mLimitMax != 0) {
					this.saleMark.IsShow = true;
					this.saleMark.SalePercent = mLimitMax;
				}
				
				// 아이콘 텍스쳐 설정.
				textureName = mShip.FindPlaneAbilityData.Icon_Resource;
				// 강화 플레인 확인.
				STEPUP_TYPE stepType = mShip.FindPlaneAbilityData.StepUPType[0];
				STEPUP_TYPE transformType = mShip.FindPlaneAbilityData.StepUPType[1];
				// Index 0 of StepUPType is the power-up step and index 1 the transform. When both
				// are None, no card is built.
				if(stepType == STEPUP_TYPE.None && transformType == STEPUP_TYPE.None) {
					break;
				}
				
				if(stepType != STEPUP_TYPE.None && transformType != STEPUP_TYPE.None){
					// 파워업 아이템 추가
					ListItem_PlaneClassUpgrade stepItem = CreateMainPlaneItem(mShip, STEPUP_TYPE.PowerUp);
					if(null != stepItem)
					{
						stepItem.PanelType = ListItem_PlaneClassUpgrade.UIPANEL_TYPE.TWO;
						SetPosition(stepItem, POSITION.LEFT);
						upgradeItems.Add(stepItem);
					}
					// 트렌스폼 아이템 추가
					ListItem_PlaneClassUpgrade transformItem = CreateMainPlaneItem(mShip, STEPUP_TYPE.Transform);
					if(null != transformItem)
					{
						transformItem.PanelType = ListItem_PlaneClassUpgrade.UIPANEL_TYPE.TWO;
						SetPosition(transformItem, POSITION.RIGHT);
						upgradeItems.Add(transformItem);
					}
				} else {
					// Exactly one of the two types is non-None here, and that one is used.
					STEPUP_TYPE type = stepType == STEPUP_TYPE.None ? transformType : stepType;
					ListItem_PlaneClassUpgrade item1 = CreateMainPlaneItem(mShip, type);
					if(null != item1)
					{
						item1.PanelType = ListItem_PlaneClassUpgrade.UIPANEL_TYPE.ONE;
						SetPosition(item1, POSITION.MIDDLE);
						upgradeItems.Add(item1);
					}
				}
			}
			break;
		case HangarUIManager.UI_PLANETYPE.PLANE_SUB: {
				SubShipInfo subShip = player.subShipInfo;
				if(null == subShip) {
					return;
				}
				
				int sLimitMax = player.Inventory.SubPlaneMaxUpgradeAndClass(subShip);
				if(sLimitMax != 0) {
					this.saleMark.IsShow = true;
					this.saleMark.SalePercent = sLimitMax;
				}
				
				// 아이콘 텍스쳐 설정.
				textureName = subShip.SubData.Icon_Resource;
				ListItem_PlaneClassUpgrade item1 = CreateSubItem(subShip);
				if(null != item1)
				{
					item1.PanelType = ListItem_PlaneClassUpgrade.UIPANEL_TYPE.ONE;
					SetPosition(item1, POSITION.MIDDLE);
					upgradeItems.Add(item1);
				}
			}
			break;
		default:
			break;
		}
		ActiveArrow(textureName);
	}
	
	public void UpdateUpgradeItem()
	{
		for(int i=0; i<upgradeItems.Count; i++){
			upgradeItems[i].UpdateButton();
		}
	}
	
	private void ActiveArrow(string textureName) {
		bool isLeft = false;
		bool isRight = false;
		
		if(upgradeItems.Count > 0) {
			// One card shows the single arrow, more cards the double arrow, and zero cards hides
			// both. A main plane whose second card failed to build therefore shows the single
			// arrow.
			bool type1 = upgradeItems.Count == 1;
			if(type1) {
				isLeft = true;
			} else {
				isRight = true;
			}
		}
		
		NGUITools.SetActive(singleArrow, isLeft);
		NGUITools.SetActive(doubleArrow, isRight);
		
		if(isLeft) {
			// Each arrow object must have a child named Sprite_Icon.
			singleArrow.transform.FindChild("Sprite_Icon").GetComponent<UISprite>().spriteName = textureName;
		}
		if(isRight) {
			doubleArrow.transform.FindChild("Sprite_Icon").GetComponent<UISprite>().spriteName = textureName;
		}
	}
	
	private void SetPosition(ListItem_PlaneClassUpgrade list, POSITION pos) {
		if(null == list){
			return;
		}
		// Keeps the item's world z as its local z. LEFT and RIGHT set only x with y at 0, while
		// MIDDLE adds middleOffset, which defaults to (147, 30, 0).
		Vector3 p = new Vector3(0, 0, list.transform.position.z);
		switch(pos) {
		case POSITION.LEFT:
			p.x = leftX;
			break;
		case POSITION.MIDDLE:
			p += middleOffset;
			break;
		case POSITION.RIGHT:
			p.x = rightX;
			break;
		}
		list.transform.localPosition = p;
	}
	
	private ListItem_PlaneClassUpgrade CreateMainPlaneItem(MainShipInfo ship, STEPUP_TYPE type) 
	{
		int planeIndex = 0;
		Camera rttcamera = null;
		PlayerInfo player = Global.Player;
		int price = 0;
		// PowerUp uses StepUpPlane[0], powerUpCamera and the BASIC_STEPUP price; Transform uses
		// StepUpPlane[1], transformCamera and the BASIC_SKIP price. Any other type keeps index 0,
		// no camera and price 0.
		switch(type) {
		case STEPUP_TYPE.PowerUp:
			planeIndex = 0;
			rttcamera = powerUpCamera;
			price = player.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.PLANE_BASIC_STEPUP, ship.Id);
			break;
		case STEPUP_TYPE.Transform:
			planeIndex = 1;
			rttcamera = transformCamera;
			price = player.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.PLANE_BASIC_SKIP, ship.Id);
			break;
		}
		
		// 플레인능력치 확인.
		QDataPlaneAbility data = GaldeVioDataMgr.Get.FindPlaneAbilityData(ship.FindPlaneAbilityData.StepUpPlane[planeIndex]);
		// 업그레이드 가능한 플레인이 없으면 미생성.
		MainShipInfo planeShip = player.Inventory.FindMainShipByDataId(ship.FindPlaneAbilityData.StepUpPlane[planeIndex]);
		// A card is made only when both the target's ability data and a main ship with that data
		// Id in the inventory exist.
		if(null == data || null == planeShip) {
			return null;
		}
		ListItem_PlaneClassUpgrade obj = AddItem(data);
		if(null == obj) {
			return null;
		}
		obj._Index = ship.Idx;
		obj._PlaneType = HangarUIManager.UI_PLANETYPE.PLANE_MAIN;
		// The button is enabled only when the source ship is flagged IsMainStepUp and is unlocked.
		obj.ButtonActive = ship.IsMainStepUp == true && ship.IsLocked == false ? true : false;
		obj.CorePrice = price;
		// 캐릭터 3D 모델 설정.
		if(null != rttcamera) {
			Transform model = rttcamera.transform.FindChild("Model");
			if(null != model) {
				RenderToTextureModel obj1 = model.GetComponent<RenderToTextureModel>();
				obj1.SetMainPlanePrefab(data.PlaneType);
				obj.SetRenderToTextureCamera(rttcamera);
			}
		}
		// 보유중인 플레인 체크.
		MainShipInfo ownedShip = Global.Player.Inventory.FindMainShipByDataId(ship.FindPlaneAbilityData.StepUpPlane[planeIndex]);
		if(null != ownedShip) {
			obj.ButtonActive = false;
		}
		return obj;
	}
	
	/// <summary>
	/// Builds one card for the sub ship's StepUpSub target, priced by the SUB_PLANE_STEPUP sale
	/// lookup. It uses powerUpCamera for the model and returns null when no ability data exists.
	/// </summary>
	private ListItem_PlaneClassUpgrade CreateSubItem(SubShipInfo ship) {
		// 플레인능력치 확인.
		QDataSubAbility data = GaldeVioDataMgr.Get.FindSubAbilityData(ship.SubData.StepUpSub);
		// 업그레이드 가능한 플레인이 없으면 미생성.
		if(null == data) {
			return null;
		}
		ListItem_PlaneClassUpgrade obj = AddItem(data);
		if(null == obj) {
			return null;
		}
		obj._Index = ship.Idx;
		obj._PlaneType = HangarUIManager.UI_PLANETYPE.PLANE_SUB;
		obj.ButtonActive = ship.IsSubStepUp == true && ship.IsLocked == false ? true : false;
		obj.CorePrice = Global.Player.Inventory.FindSaleMoney(Inventory.SALE_CATEGORY.SUB_PLANE_STEPUP, ship.Id);
		// 캐릭터 3D 모델 설정.
		if(null != powerUpCamera) {
			Transform model = powerUpCamera.transform.FindChild("Model");
			if(null != model) {
				RenderToTextureModel obj1 = model.GetComponent<RenderToTextureModel>();
				obj1.SetSubPlanePrefab(data.SubType);
				obj.SetRenderToTextureCamera(powerUpCamera);
			}
		}
		return obj;
	}
	
	/// <summary>
	/// Both AddItem overloads put the prefab under itemRoot, call init, and copy the id, name,
	/// class and description from the ability record; they differ only in the source fields.
	/// </summary>
	private ListItem_PlaneClassUpgrade AddItem(QDataPlaneAbility planeAbility)
	{
		GameObject item = NGUITools.AddChild(itemRoot, itemPrefab);
		if(null != item)
		{
			ListItem_PlaneClassUpgrade upgradeItem = item.GetComponent<ListItem_PlaneClassUpgrade>();
			upgradeItem.init();
			upgradeItem._Id = planeAbility.PlaneID;
			upgradeItem.LabelName = planeAbility.PlaneName;
			upgradeItem.Semiconductor = planeAbility.PlaneClass;
			upgradeItem.Description = planeAbility.StepUpScript;
			return upgradeItem;
		}
		return null;
	}
	
	private ListItem_PlaneClassUpgrade AddItem(QDataSubAbility subAbility)
	{
		GameObject item = NGUITools.AddChild(itemRoot, itemPrefab);
		if(null != item)
		{
			ListItem_PlaneClassUpgrade upgradeItem = item.GetComponent<ListItem_PlaneClassUpgrade>();
			upgradeItem.init();
			upgradeItem._Id = subAbility.SubID;
			upgradeItem.LabelName = subAbility.SubName;
			upgradeItem.Semiconductor = subAbility.Class;
			upgradeItem.Description = subAbility.Script;
			return upgradeItem;
		}
		return null;
	}
	
	/// <summary>
	/// Destroys the cards from last to first, then clears the list so UpdateUpgradeItem never
	/// touches destroyed cards.
	/// </summary>
	private void RemoveUpgradePanel()
	{
		int count = itemRoot.transform.GetChildCount();
		if(count <= 0) {
			return;
		}
		for(int i = count-1; i>=0; --i) {
			Transform child = itemRoot.transform.GetChild(i);
			if(null == child) {
				continue;
			}
			NGUITools.DestroyImmediate(child.gameObject);
		}
		upgradeItems.Clear();
	}
	
	// Update is called once per frame
	void Update () {
    }
	
	private void CloseEvent()
	{
		this.UpgradePanelVisible = false;
	}
	
	private void ResetView() {
	}
}
