/*
 * Fills a scrollable list with the parts taken during the run. ShowGetPartsList raises
 * OnPlayerStop, resets the clip panel's range and position, then creates one row per
 * GetTakePartsList entry, filling icon, count, grade, install type and name from the parts data
 * table; RemovePartsItems destroys every row under the draggable panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetPartsPanelHandler : MonoBehaviour {

	public GameObject mPartsItemTemplate;
	public GameObject mPartsItemsPanel;
	public GameObject mItemDragablePanel;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void PlayerStop()
	{
	    if (Global.Player.GameInfo.OnPlayerStop != null) 
        {
            Global.Player.GameInfo.OnPlayerStop();
        }	
	}
	
	public void ShowGetPartsList()
	{
		PlayerStop();
		
		InitDragablePanel();
		AddPartsItems();
	}
	
	void InitDragablePanel()
	{
		UIPanel panel = mPartsItemsPanel.GetComponent<UIPanel>();
		// NGUI clip range: centre x, y, then width and height.
		panel.clipRange = new Vector4(0, 5, 634, 500);
		panel.transform.localPosition = new Vector3(0, 0, -1);
	}
	
	void AddPartsItems()
	{
		Dictionary<string, int> list = Global.Player.GameInfo.GetTakePartsList();
		int takeCount = 0;
		
		foreach(KeyValuePair<string, int> kv in list)
		{
			// Keys are parts IDs held as text; int.Parse throws on one that is not a number.
			int partsID = int.Parse(kv.Key);
			int count 	= kv.Value;
			
			GameObject newItem = GameObject.Instantiate(mPartsItemTemplate) as GameObject;
			
			QDataPartsAbility partsAbilityItemData = GaldeVioDataMgr.Get.FindPartsAbilityItem(partsID);
			if(partsAbilityItemData == null) 
				continue;
			
			newItem.transform.parent = mItemDragablePanel.transform;
			// Rows stack downward 103 units apart from y 435, so the third row sits at 435 - 206 =
			// 229; takeCount grows only for rows with data.
			newItem.transform.localPosition = new Vector3(0, 435 - 103 * takeCount, -2);
			newItem.transform.localRotation = Quaternion.identity;
			newItem.transform.localScale = new Vector3(1, 1 ,1);
			newItem.name = partsAbilityItemData.PartsID.ToString();
			newItem.GetComponent<UIDragPanelContents>().draggablePanel = transform.parent.GetComponent<UIDraggablePanel>();
			
			Global.Util.GetChild(newItem, "PartsIcon").GetComponent<UISlicedSprite>().spriteName 		= partsAbilityItemData.IconResource;	
			Global.Util.GetChild(newItem, "PartsCount").GetComponent<UILabel>().text 					= count.ToString();	
			Global.Util.GetChild(newItem, "PartsGrade").GetComponent<UILabel>().text 					= partsAbilityItemData.ScriptGrade;	
			Global.Util.GetChild(newItem, "PartsInstallType").GetComponent<UILabel>().text 			= partsAbilityItemData.ScriptUsablePlane;	
			Global.Util.GetChild(newItem, "PartsName").GetComponent<UILabel>().text 					= partsAbilityItemData.ScriptName;		
		
			++takeCount;
		}
		
		// Flags the grid to lay out its children again on its next update.
		mItemDragablePanel.GetComponent<UIGrid>().repositionNow = true;
	}
	
	public void RemovePartsItems()
	{
		for(int i = mItemDragablePanel.transform.childCount - 1; i >= 0; --i)
		{
			GameObject.Destroy(mItemDragablePanel.transform.GetChild(i).gameObject);
		}
	}

}
