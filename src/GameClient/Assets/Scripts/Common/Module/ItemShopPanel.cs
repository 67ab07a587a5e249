/*
 * The store panel window: Start sets the title from STORE_TITLE text, and an event from an object
 * named Close_Button deactivates the panel through NGUITools.
 */
using UnityEngine;

public class ItemShopPanel : MonoBehaviour
{
	#region EVENT FUNC
	void OnEventClick( GameObject sendObj )
	{
		// Dispatches on the sender GameObject's name; other names are ignored.
		switch (sendObj.name)
		{
			case "Close_Button":
				{
					ClosePanel();
				}
				break;
		}
	}
	#endregion
	
	#region PRIVATE FUNC
	void ClosePanel()
	{
		NGUITools.SetActive(this.gameObject, false );
	}
	#endregion

	// Use this for initialization
	void Start () {
	
		GameObject LabelObj = Global.Util.GetChild( this.gameObject , "Label - title" );
		if( null != LabelObj )
		{
			UILabel BuyLabel = LabelObj.GetComponent<UILabel>();
			if( null != BuyLabel )
			{
				QDataUIText uidata = GaldeVioDataMgr.Get.FindUIText( eUIText.STORE_TITLE );
				if( uidata != null )
				{
					BuyLabel.text = uidata.Context;
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
