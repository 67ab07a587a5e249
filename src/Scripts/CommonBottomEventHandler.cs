/*
 * A bottom menu button. At Start it sets its ItemName label from the UI text table. On each enable
 * it shows the EventSprite child only while the player's inventory reports a shop-wide sale. On
 * click it passes its configured EventType to the CommonBottomMenu on the object tagged
 * UI_CommonBottomMenu.
 */
using UnityEngine;
using System.Collections.Generic; // Dictonary를 위하여
using System.Xml; // XML 파서를 위하여

public class CommonBottomEventHandler : MonoBehaviour
{
	public CommonBottomMenu.EventType EventType;

	// Use this for initialization
	void Start ()
	{
		GameObject textObj = Global.Util.GetChild(this.gameObject, "ItemName");
		if (null != textObj)
		{
			UILabel label = textObj.GetComponent<UILabel>();
			if (null != label)
			{
				QDataUIText data = GaldeVioDataMgr.Get.FindUIText(eUIText.EVENT_SHOP_BUYEVENT);
				if (null != data)
				{
					label.text = data.Context;
				}
			}
		}
	}
	
	void OnEnable()
	{
		GameObject saleIcon = Global.Util.GetChild(this.gameObject, "EventSprite");
		if (null != saleIcon)
		{
			// Checked in OnEnable rather than Start, so the sale icon is refreshed every time the
			// button is shown again.
			saleIcon.active = Global.Player.Inventory.IsTotalShopSale();
		}
	}

	void Update ()
	{
	
	}
	
	void OnClick()
	{
		GameObject obj = GameObject.FindWithTag("UI_CommonBottomMenu");
		if (null != obj)
		{
			CommonBottomMenu bottompanel = obj.GetComponent<CommonBottomMenu>();
			if (bottompanel != null)
				bottompanel.OnClickEvent(EventType);
		}
	}
}
