/*
 * Confirm button of the rank reward popup. A click sends OnConfirmation to the popup root, which
 * GetRoot finds as the grandparent when the button's parent is named Contents.
 */
using UnityEngine;
using System.Collections.Generic; // • Dictionary 사용을 위해
using System.Xml; // XML 파서 사용을 위해

public class LevelupRankRewardPopupEventHandler : MonoBehaviour
{
	//-------------------------------------------------------------------------------------------
	// UI EventHandler
	//-------------------------------------------------------------------------------------------
	void OnClick ()
	{
		Transform trans = GetRoot();
		
		if (null == trans )
		{
			return;
		}
		
		trans.gameObject.SendMessage("OnConfirmation");
		
	}
	                 
	//-------------------------------------------------------------------------------------------
	// Private Functions
	//-------------------------------------------------------------------------------------------
	Transform GetRoot()
	{
		Transform trans = transform.parent;
        if (null != trans)
        {
        	// Any other hierarchy returns null, and the click then does nothing. For example,
        	// Popup/Contents/Button yields Popup.
        	if(string.Compare(trans.name, "Contents") == 0)
        	{
        		Transform root = trans.parent;
        		if (null != root)
        		{
        			return root;
        		}
        	}
        }
        
        return null;
	}
}
