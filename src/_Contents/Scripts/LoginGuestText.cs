/*
 * Sets this object's label to the guest ID text, falling back to "Guest" when no text is found.
 */
using UnityEngine;


public class LoginGuestText : MonoBehaviour {
	void Start () {
		string strText = "Guest";

		UILabel label = gameObject.GetComponent<UILabel>();
		if(null == label)
			return;
		
		QDataUIText stData = GaldeVioDataMgr.Get.FindUIText(eUIText.GUEST_ID);
		if(stData != null)
			strText = stData.Context;	
		
		
		label.text = strText;
	}
}
