/*
 * Puts the UI text row chosen by uiType into the first child UILabel once at Start; a missing
 * label or row leaves the text unchanged.
 */
using UnityEngine;

public class UITextLabel : MonoBehaviour 
{
    public eUIText uiType;

	// Use this for initialization
	void Start () 
    {
        UILabel lb = this.gameObject.GetComponentInChildren<UILabel>();
	    if(null != lb)
        {
            QDataUIText uiText = GaldeVioDataMgr.Get.FindUIText(uiType);
	        if(null != uiText)
            {
	            lb.text = uiText.Context;
	        }
	    }
		
	}
}
