using UnityEngine;

public class CouponBrowserCloseBtn : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick()
	{
		NGUITools.SetActive(transform.parent.gameObject, false);

        GameObject go = transform.parent.gameObject;
        // The parent must carry a CouponBrowser, otherwise the call below throws.
        CouponBrowser browser = go.GetComponent<CouponBrowser>();
        browser.DeactivateWebView();
	}
}
