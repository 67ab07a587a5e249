/*
 * Button that gives itself the localized coupon text and, when clicked, opens the coupon web view
 * through the CouponBrowser on storePopup.
 */
using UnityEngine;

public class CouponBtn : MonoBehaviour {
	
	public	GameObject	storePopup;
	// Use this for initialization
	void Start () {

        // Each lookup is null-checked, so a missing child, label or text entry leaves the label
        // unchanged instead of failing.
        GameObject label_obj = Global.Util.GetChild(gameObject, "CouponLabel");
        if (null != label_obj)
        {
            UILabel label = label_obj.GetComponent<UILabel>();
            if (null != label)
            {
                QDataUIText data = GaldeVioDataMgr.Get.FindUIText(eUIText.TX_GET_COUPON);
                if (data != null)
                {
                    label.text = data.Context;
                }
            }
        }
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick()
	{
		CouponBrowser Browser = storePopup.GetComponent<CouponBrowser>();
		
		Browser.ShowPopup();
    }
}
