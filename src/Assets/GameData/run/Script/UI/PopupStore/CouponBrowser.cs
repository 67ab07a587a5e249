/*
 * Opens the coupon page from Global.CouponUrl in the platform web view. When the view reports
 * back, WmShowWebViewHandler asks the server for the player's message list.
 */
using UnityEngine;

public class CouponBrowser : MonoBehaviour {
	
	private const long ERR_CANCELED_BY_USER = 268435466L;

	public bool 	Is3G = false;
	
	public GameObject storePopup;


	void Awake()
	{
		
	}
	
	
	void Update () {
		
	}
	
	public void ShowPopup()
	{
		string url = Global.CouponUrl;
		
        Global.PlatformHandler.WmShowWebView(url, WmShowWebViewHandler);
	}
	
	private void WmShowWebViewHandler(string resultString)
	{
		if (WemeManager.isSuccess(resultString) == false)
		{
			long errorCode = Global.PlatformHandler.GetErrorCode(resultString);
			
			// if user canceled the dialog, go on
			if (ERR_CANCELED_BY_USER != errorCode)
			{
				Global.PlatformHandler.ShowLoginErrorMessage(resultString, "WmShowWebView", errorCode);
				return;
			}
		}
		


		// Reached on success or when the user cancels. Any other error code has already shown an
		// error and returned, so no list request goes out for it.
		REQ_LIST_MSG_V31  req = new REQ_LIST_MSG_V31 ();
		req.userid = Global.Player.UserID;
		req.accesstoken = Global.Account.AccessToken;
		req.playerkey = Global.PlatformHandler.PlayerKey();
		QUseNetworkHelper.Get.SendListMsg(req);
	}
	
	
	public void DeactivateWebView()
	{
	}
	
	
	private void ProcessMessages()
	{
	}
}
