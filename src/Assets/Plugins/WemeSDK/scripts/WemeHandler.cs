/*
 * Drives the game's side of a WemeManager SDK session as a Unity component. Init creates a
 * persistent host object and starts the SDK, and WmStartCallback reads the gate info to choose
 * between a forced upgrade, a recommended upgrade, a shutdown notice or the normal flow. The
 * normal flow stores maintenance and notice data in the shared WemeInfo singleton and fires
 * callbackGotAgreement. WmAgreement and CheckAuthorized then lead through terms agreement and
 * login to fetching promotion data. Each asynchronous SDK call reports to a handler that, on
 * failure, shows an error box through ShowLoginErrorMessage. The getters near the end read back
 * whatever WemeInfo holds at that moment.
 */
using UnityEngine;
using System.Collections;
using WmWemeSDK.JSON;
using System.Collections.Generic;
using LitJson;
using System;
using System.Globalization;

public partial class CyronexHandler : MonoBehaviour 
{
	/// <summary>
	/// Shared singleton holding configuration plus cached gate, auth and promotion state; it is
	/// assigned in Init, so every other member needs Init to have run first.
	/// </summary>
	private WemeInfo wemeInfo;
	public WemeManager wNetws;
	/// <summary>
	/// callbackAddApplication is invoked without a null check in WmAgreement and
	/// WemeAgreementHandler, so it must be assigned before WmAgreement is called.
	/// </summary>
	public System.Action callbackGotAgreement, callbackAddApplication;
	public GameObject WemeGameObject;
	/// <summary>
	/// Overwritten by each WmShowPlatformView call, so only the most recent caller's action runs
	/// when the view result arrives.
	/// </summary>
	public System.Action callbackPlatformView;
	/// <summary>
	/// Invoked without a null check when the promotion click report succeeds, so it must be set
	/// before SendPromotionClickedBI is called.
	/// </summary>
	public System.Action callbackClosePromotion;
	
	/// <summary>
	/// Coroutine that adds WemeManager to a new host object, keeps that object across scene loads,
	/// waits one frame, then starts the SDK with the zone, game id, provider, phase and market from
	/// WemeInfo. The start result arrives in WmStartCallback.
	/// </summary>
	public IEnumerator Init ()
	{
		WemeGameObject = new GameObject("WemeGameObject");
		WemeGameObject.AddComponent (typeof(WemeManager));
		wemeInfo	= Singleton<WemeInfo>.Instance;
		wNetws 		= WemeManager.Instance;
		
		wNetws.initWemeManager (WemeGameObject);
		GameObject.DontDestroyOnLoad (WemeGameObject);	
		yield return null;
		
		wNetws.start (wemeInfo.Zone, 
		              wemeInfo.gameId, 
		              wemeInfo.authProvider, 
		              wemeInfo.phase,
		              wemeInfo.market,
		              WmStartCallback);
	}
	
	private void WmStartCallback (string resultString)
	{
		if (WemeManager.isSuccess (resultString) == false) {
			ShowLoginErrorMessage(resultString, "WmStart");
			return;
		}
		
		//앱의 연계정보 획득
		string gateInfo =  WemeManager.getObject ("gateInfo", wNetws.gateInfo()).ToString ();
		
		//앱의 실행상태 획득
		JSONObject clientObject = WemeManager.getObject ("client", gateInfo);
		// The status string picks the branch below; any value other than the three checked,
		// including a missing one, falls through to the normal path.
		string clientStatus = clientObject.GetString ("clientStatus");
		
		if (clientStatus == "upgradeneed") {
			//강제업데이트
			CommonMessageBox.Instance.SendMsg(eMessage.MSG_Client_Upgrade_Need, CommonMessageBox.MessageType.OK_MESSAGE_MODE, ApplicationUpgrade);
		} else if (clientStatus == "upgraderecommend") {
			//권장 업데이트
			CommonMessageBox.Instance.SendMsg(eMessage.MSG_Client_Upgrade_Recommend, CommonMessageBox.MessageType.CANCLE_MODE, ApplicationUpgrade);
		} else if (clientStatus == "finish") {
			//서비스 종료
			CommonMessageBox.Instance.SendMsg(eMessage.MSG_Client_Service_Finish, CommonMessageBox.MessageType.OK_MESSAGE_MODE, ApplicationQuit);
		} else {	//기본 서비스중인 상태
			DidCheckClientStatus ();
		}
	}
	
	public void DidCheckClientStatus ()
	{
		//연계정보 (점검정보, 공지정보) 업데이트,
		GetWemeGateData();
		
		// The null check lets callers skip the agreement step by leaving this callback unset.
		if (callbackGotAgreement != null) {
			callbackGotAgreement ();
		}
	}
	
	//연계정보 (점검정보, 공지정보) 획득
	void GetWemeGateData ()
	{
		// Gate info is read from the SDK again rather than passed in, so this also works when
		// DidCheckClientStatus is reached from ApplicationUpgrade.
		string gateInfo =  WemeManager.getObject ("gateInfo", wNetws.gateInfo()).ToString ();
		
		// Each section is copied only when present; an absent section leaves the fields stored
		// earlier untouched.
		JSONObject maintenanceObject = WemeManager.getObject ("maintenance", gateInfo);
		if (maintenanceObject != null) {
			string maintenance = maintenanceObject.ToString ();
			wemeInfo.maintenance.beginTime	= WemeManager.getString ("beginTime", maintenance);
			wemeInfo.maintenance.endTime	= WemeManager.getString ("endTime", maintenance);
			wemeInfo.maintenance.reason		= WemeManager.getString ("reason", maintenance);
			wemeInfo.maintenance.style		= WemeManager.getString ("style", maintenance);
		}
		
		JSONObject noticeObject = WemeManager.getObject ("notice", gateInfo);
		if (noticeObject != null) {
			string notice = noticeObject.ToString ();
			wemeInfo.notice.beginTime	= WemeManager.getString ("beginTime", notice);
			wemeInfo.notice.endTime		= WemeManager.getString ("endTime", notice);
			wemeInfo.notice.contents	= WemeManager.getString ("contents", notice);
			wemeInfo.notice.showType	= WemeManager.getString ("showType", notice);
			wemeInfo.notice.noticeID	= WemeManager.getString ("noticeID", notice);
		}
	}
	
	public void WmShowTermsView ()
	{
		wNetws.showTermsView (WmShowTermsViewHandler);
	}
	
	private void WmShowTermsViewHandler (string resultString)
	{
		if (WemeManager.isSuccess (resultString) == false) {
			ShowLoginErrorMessage(resultString, "WmShowTermsView");
			return;
		}
	}
	
	/// <summary>
	/// The payload's nickname is the player's UserID, UTF-8 encoded and then Base64 encoded; for
	/// example a UserID of abc becomes YWJj.
	/// </summary>
	public void WmShowPlatformView (WemeManager.WmPlatformViewType viewType, System.Action callBack = null)
	{
		callbackPlatformView = callBack;

		JSONObject nickname = new JSONObject ();
		byte[] bytes 	= System.Text.Encoding.UTF8.GetBytes( Global.Player.UserID );
		string encText	= Convert.ToBase64String( bytes );
		nickname.Add ("nickname", encText);	
		WemeManager.Instance.showPlatformView (viewType, nickname.ToString (), WmShowPlatformViewHandler);
	}
	
	private void WmShowPlatformViewHandler (string resultString)
	{
		if (WemeManager.isSuccess (resultString) == false) {
			long errorCode	= GetErrorCode( resultString );
			// One specific error code skips the error dialog and falls through to the callback,
			// exactly as a success would.
			if (errorCode != 268435466) {
				ShowLoginErrorMessage(resultString, "WmShowPlatformView", errorCode);
				return;
			}
		}
		if (callbackPlatformView != null) {
			callbackPlatformView ();
		}
	}
	
	/// <summary>
	/// Checks authorization first and stored agreement second, calling callbackAddApplication on
	/// either. Only when both are false does it show the agreement view, whose result goes to
	/// WemeAgreementHandler.
	/// </summary>
	public void WmAgreement()
	{
		if (WemeManager.getBoolean ("authorized", wNetws.isAuthorized ())) { //인증된 사람 중,
			callbackAddApplication();
			return;
		}
		
		if (WemeManager.getBoolean("agreement", wNetws.checkAgreement ())) { //약관 동의 했으면
			callbackAddApplication();
			return;
		}
		
		wNetws.showAgreementView (WemeAgreementHandler);//약관 동의하기			
	}
	
	void WemeAgreementHandler (string resultString)
	{
		if (WemeManager.isSuccess (resultString) == false) {
			ShowLoginErrorMessage(resultString, "WemeAgreement");
			return;
		}
		
		// A successful result that does not report agreement does nothing, so the flow stops here.
		if (WemeManager.getBoolean ("agreement", resultString)) //약관 동의 했으면
		{
			callbackAddApplication ();
		}
	}

	/// <summary>
	/// When the player is already authorized, the SDK player key must contain the current UserID
	/// for the stored auth data to be reused. Otherwise it logs out and, through WmLogin, logs in
	/// again with fresh auth data. An unauthorized player is logged in directly.
	/// </summary>
	public void CheckAuthorized()
	{
		if (WemeManager.getBoolean ("authorized", wNetws.isAuthorized ())) {
			// Contains is a substring test, not an equality check.
			if( PlayerKey().Contains( Global.Player.UserID ) )
			{
				wemeInfo.AuthData = WemeManager.getObject ("authData", wNetws.authData ()).ToString ();
				DidLoginWeme(); 
			}
			else
			{
				wNetws.logout(WmLogin);
				// Clearing AuthData also sets isLoginWeme to false, so pause and resume stop
				// reaching the SDK until a login sets it again.
				wemeInfo.AuthData = string.Empty;
			}
		} else {
			MakeKakaoAuthDataAndWemeLogin();
		}
	}
	
	/// <summary>
	/// Receives the logout result from CheckAuthorized, which is why its error label is WmLogout;
	/// on success it performs the fresh login.
	/// </summary>
	public void WmLogin(string resultString)
	{
		if (WemeManager.isSuccess (resultString) == false) {
			ShowLoginErrorMessage(resultString, "WmLogout");
			return;
		}
		MakeKakaoAuthDataAndWemeLogin();
	}
	
	void MakeKakaoAuthDataAndWemeLogin()
	{
		// Setting AuthData marks isLoginWeme true before the login result is known.
		wemeInfo.AuthData = wemeInfo.GetKakaoAuthData();
		wNetws.login(wemeInfo.AuthData, WmLoginCallback);
	}
	
	private void WmLoginCallback (string resultString)
	{
		if (WemeManager.isSuccess (resultString) == false) {
			// A banned player gets a dedicated message instead of the generic error. Both paths
			// end in ApplicationQuit.
			if (WemeManager.isBanPlayer(resultString))
			{
				WaitNetworkMgr.Ins.HideForce();
				CommonMessageBox.Instance.SendMsg(eMessage.MSG_Ban_User, CommonMessageBox.MessageType.OK_MESSAGE_MODE, ApplicationQuit);
			}
			else
			{
				ShowLoginErrorMessage(resultString, "WmLogin");
			}
			return;
		}
		DidLoginWeme();
	}
	
	void DidLoginWeme()
	{
		GetPromotionData();
	}
	
	/// <summary>
	/// Unity calls this on pause and on resume; the SDK is told only while AuthData is non-empty.
	/// </summary>
	void OnApplicationPause (bool IsPaused)
	{
		if (wemeInfo.isLoginWeme == false) {
			return;
		}
		if (IsPaused) {
			wNetws.suspend (WmSuspendCallback);
		} else {
			wNetws.resume (WmResumeCallback);
		}
	}
	
	void WmSuspendCallback (string resultString)
	{
		if (WemeManager.isSuccess (resultString) == false) {
			ShowLoginErrorMessage(resultString, "WmSuspend");
			return;
		}
	}
	
	void WmResumeCallback (string resultString)
	{
		if (WemeManager.isSuccess (resultString) == false) {
			ShowLoginErrorMessage(resultString, "WmResume");
			return;
		}
	}
	
	void OnApplicationQuit ()
	{
	}
	
	/// <summary>
	/// AuthData is cleared right away rather than in the callback, so isLoginWeme turns false
	/// before logout completes.
	/// </summary>
	public void LogoutWemeSdk()
	{
		wNetws.logout (WmLogoutCallback);
		wemeInfo.AuthData = string.Empty;
	}	
	
	/// <summary>
	/// Returns to the login scene without checking the result, so a failed logout still leaves the
	/// current scene.
	/// </summary>
	public void WmLogoutCallback (string resultString)
	{
		WaitNetworkMgr.Ins.Hide ("LOGOUT");
		
		QUseNetworkHelper.Get.InitLoginScene();
		Application.LoadLevel ("LoginScene");
	}
	
	public void WithdrawWemeSdk()
	{
		wNetws.withdraw (WmWithdrawCallback);
		wemeInfo.AuthData = string.Empty;
	}
	
	/// <summary>
	/// After the SDK withdrawal succeeds, a leave request carrying the user id and access token is
	/// sent to the game server.
	/// </summary>
	private void WmWithdrawCallback(string resultString)
	{
		if (WemeManager.isSuccess (resultString) == false) {
			ShowLoginErrorMessage(resultString, "WmWithdraw");
			return;
		}
		
		REQ_LEAVE kReqQuartzLeave = new REQ_LEAVE();
        kReqQuartzLeave.userid = Global.Player.UserID;
        kReqQuartzLeave.accesstoken = Global.Account.AccessToken;
		QUseNetworkHelper.Get.SendLeave( kReqQuartzLeave );
	}
	
	/// <summary>
	/// Toggles push permission by reading the current allow flag and requesting its opposite; if
	/// the read fails, nothing is sent.
	/// </summary>
	public void ReversePushAllow()
	{
		string result = wNetws.isAllowPushMessage();
		if(WemeManager.isSuccess(result))
		{
			bool isAllow = WmWemeSDK.JSON.JSONObject.Parse( result ).GetBoolean("allow");
			wNetws.requestAllowPushMessage( !isAllow, WmAllowPushCallback );
		}
	}
	
	private void WmAllowPushCallback(string resultString)
	{
		if (WemeManager.isSuccess (resultString) == false) {
			ShowLoginErrorMessage(resultString, "WmAllowPush");
			return;
		}
	}
	
	public void GetPromotionData()
	{
		wNetws.promotion (WemeGetPromotionHandler);
	}
	
	//프로모션 정보 획득
	private void WemeGetPromotionHandler (string resultString)
	{
		if (WemeManager.isSuccess (resultString) == false) {
			ShowLoginErrorMessage(resultString, "WmPromotion");
			return;
		}
		
		// Cached promotion state is reset before parsing, so a response with no promotion object
		// leaves promotionID at 0, which ShowPopupPromotion treats as no promotion.
		wemeInfo.promotionID = 0;
		wemeInfo.promotionImages.Clear ();
		wemeInfo.promotionMarketURLs.Clear ();
		
		JSONObject promotionObject = WemeManager.getObject ("promotion", resultString);
		if (promotionObject == null) {
			return;
		}
		
		string promotion = promotionObject.ToString ();
		// Only one promotion is kept, so each list ends up with exactly one entry.
		wemeInfo.promotionID = (int)promotionObject.GetNumber ("promotionID");
		wemeInfo.promotionImages.Add (WemeManager.getString ("imageURL", promotion));
		wemeInfo.promotionMarketURLs.Add (WemeManager.getString ("marketURL", promotion));
	}
	
	public void ShowBannerPromotion ()
	{
		wNetws.showBannerPromotion (WemeManager.WmPromotionDisplayOrientation.WM_PROMOTION_DISPLAY_ORIENTATION_AUTO, WmBannerCallback);
	}
	
	private void WmBannerCallback (string resultString)
	{
		if (WemeManager.isSuccess (resultString) == false) {
			ShowLoginErrorMessage(resultString, "WmShowBannerPromotion");
			return;
		}
	}
	
	public void ShowPopupPromotion (GameObject panel)
	{
		// Zero means WemeGetPromotionHandler stored no promotion, so no popup is requested.
		if (wemeInfo.promotionID == 0) {
			return;
		}
		
		wNetws.showPopUpPromotion (WemeManager.WmPromotionDisplayOrientation.WM_PROMOTION_DISPLAY_ORIENTATION_AUTO, WemeManager.WmPromotionPopupExposeStyle.WM_PROMOTION_POPUP_EXPOSE_STYLE_NORMAL, WmShowPopupPromotionHandler);
	}
	
	public void WmShowPopupPromotionHandler (string resultString)
	{
		if (WemeManager.isSuccess (resultString) == false) {
			ShowLoginErrorMessage(resultString, "WmShowPopUpPromotion");
			return;
		}
	}
	
	public void ClosePromotion (int promotionID)
	{
		wNetws.closePromotion (promotionID, WmClosePromotionCallback);
	}
	
	private void WmClosePromotionCallback (string resultString)
	{
		if (WemeManager.isSuccess (resultString) == false) {
			ShowLoginErrorMessage(resultString, "WmClosePromotion");
			return;
		}
	}
	
	public void SendPromotionClickedBI ()
	{
		wNetws.sendPromotionClickedBI (wemeInfo.promotionID, WmPromotionBICallback);
	}
	
	public void WmPromotionBICallback (string resultString)
	{
		if (WemeManager.isSuccess (resultString) == false) {
			ShowLoginErrorMessage(resultString, "WmPromotionBI");
			return;
		}
		
		callbackClosePromotion ();
	}
	
	public bool HasMaintenanceInfo ()
	{
		// Presence is judged by beginTime alone; endTime may still be empty.
		if (string.IsNullOrEmpty (wemeInfo.maintenance.beginTime)) {
			return false;
		}
		return true;
	}
	
	public DateTime MaintenanceBeginTime ()
	{
		// Stored times must be exactly fourteen digits: a four-digit year, then two digits each
		// for month, day, hour, minute and second. An empty or differently formatted value makes
		// ParseExact throw, so check HasMaintenanceInfo first.
		return DateTime.ParseExact (wemeInfo.maintenance.beginTime, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
	}
	
	public DateTime MaintenanceEndTime ()
	{
		return DateTime.ParseExact (wemeInfo.maintenance.endTime, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
	}
	
	public string MaintenanceReason ()
	{
		return wemeInfo.maintenance.reason;
	}

	public string MaintenanceStyle ()
	{
		return wemeInfo.maintenance.style;
	}
	
	public bool HasNoticeInfo ()
	{
		if (string.IsNullOrEmpty (wemeInfo.notice.beginTime)) {
			return false;
		}
		return true;
	}
	
	public DateTime NoticeInfoBeginTime ()
	{
		return DateTime.ParseExact (wemeInfo.notice.beginTime, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
	}
	
	public DateTime NoticeInfoEndTime ()
	{
		return DateTime.ParseExact (wemeInfo.notice.endTime, "yyyyMMddHHmmss", CultureInfo.InvariantCulture);
	}
	
	public string NoticeInfoContents ()
	{
		return wemeInfo.notice.contents;
	}
	
	public NoticeShowType NoticeInfoShowtype ()
	{
		string strType = wemeInfo.notice.showType;
		// Only the exact value once maps to DAILY; anything else, including null, maps to ALWAYS.
		if (strType == "once") {
			return NoticeShowType.DAILY;
		}
		return NoticeShowType.ALWAYS;
	}
	
	public string NoticeInfoID ()
	{
		return wemeInfo.notice.noticeID;
	}
	
	public string PlayerKey ()
	{
		return WemeManager.getString ("playerKey", wNetws.playerKey ());
	}
	
	public string ActionList ()
	{
		return JsonMapper.ToJson (wemeInfo.actionList);
	}
	
	public string PromotionImage ()
	{
		if (wemeInfo.promotionImages.Count != 0) {
			return (string)wemeInfo.promotionImages [0];
		}
		return null;
	}
	
	public string PromotionMarketURL ()
	{
		// Both lists are filled together by WemeGetPromotionHandler, so checking the image count
		// covers the URL list as well.
		if (wemeInfo.promotionImages.Count != 0) {
			return (string)wemeInfo.promotionMarketURLs [0];
		}
		return null;
	}	
	
	public long GetErrorCode (string resultString)
	{
		JSONObject resultObject = WmWemeSDK.JSON.JSONObject.Parse (resultString);
		// Expects an error object with a numeric code and casts that number to long.
		return (long)resultObject.GetObject ("error").GetNumber ("code");
	}	
	
	public void ShowLoginErrorMessage (string resultString, string methodName)
	{
		ShowLoginErrorMessage(resultString, methodName, GetErrorCode(resultString));
	}
	
	public void ShowLoginErrorMessage (string resultString, string methodName, long errorCode)
	{
		WaitNetworkMgr.Ins.HideForce();
		QDataMessage message 	= GaldeVioDataMgr.Get.FindMessage(eMessage.MSG_Confirm);
		// The message is the confirm text followed by a tag; for example WmLogin with code 5 gives
		// the confirm text plus  [WmLogin:: 5].
		string msg				= message.Context + "  [" + methodName + ":: " + errorCode + "]";
		CommonMessageBox.Instance.SendMsg(msg, CommonMessageBox.MessageType.OK_MESSAGE_MODE, ApplicationQuit);
	}
	
	/// <summary>
	/// Ignores isOK and opens downloadURL; error, ban and shutdown message boxes all end here.
	/// </summary>
	void ApplicationQuit (bool isOK)
	{
		KakaoManager.Instance.LaunchAppURL( wemeInfo.downloadURL, "null" );
	}
	
	public void ApplicationUpgrade (bool isOK)
	{
		// Declining continues the normal start flow through DidCheckClientStatus, while accepting
		// opens appStoreURL.
		if (isOK == false) {
			DidCheckClientStatus();
			return;
		}
		KakaoManager.Instance.LaunchAppURL( wemeInfo.appStoreURL, "null" );
	}
	
	public void WmShowWebView (string url)
	{
		// The default overload sends the result to WmShowWebViewHandler, which tolerates the same
		// error code as the platform-view handler.
		WmShowWebView (url, WmShowWebViewHandler);
	}
	
	public void WmShowWebView (string url, WmInterfaceBroker.WmInterfaceBrokerDelegate callBack)
	{
		wNetws.showWebView (url, callBack);
	}
	
	private void WmShowWebViewHandler (string resultString)
	{
		if (WemeManager.isSuccess (resultString) == false) {
			long errorCode	= GetErrorCode( resultString );
			if (errorCode != 268435466) {
				ShowLoginErrorMessage(resultString, "WmShowWebView", errorCode);
				return;
			}
		}
	}
}
