/*
 * Close button that finds the DirectBillingBrowser object in the lobby and hides its web view. If
 * the object or its component is missing, the click does nothing.
 */
using UnityEngine;

public class DirectBillingBrowserCloseBtn : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick()
	{
        GameObject browser_go = Global.Util.GetChild_AtLobby("DirectBillingBrowser");
        if (null != browser_go)
        {
            DirectBillingBrowser browser = browser_go.GetComponent<DirectBillingBrowser>();
            if (null != browser)
            {
                browser.DeactivateWebView();
            }
        }
	}
}
