/*
 * Holds the SDK configuration and the session data shared through the singleton: fixed ids and
 * store links set in the constructor, a server zone derived from Global.ServerTag, cached
 * maintenance, notice and promotion data, and the auth data whose setter drives isLoginWeme.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using WmWemeSDK.JSON;

public class WemeInfo
{
	public string gameId;
	public string authProvider;
	public string phase;
	public string market;
	public string appStoreURL;
	public string downloadURL;
	/// <summary>
	/// Not assigned directly here; it tracks AuthData, true whenever AuthData is non-empty.
	/// </summary>
	public bool isLoginWeme;
	private string authData;
	private string kakaoClientId;
	private string kakaoSdkVer;
	/// <summary>
	/// Maintenance and Notice are structs, so the handler writes their fields in place through
	/// these fields.
	/// </summary>
	public WemeInfo.Maintenance maintenance;
	public WemeInfo.Notice notice;
	public List<string> actionList;
	/// <summary>
	/// Untyped lists kept in step, holding one image and one market link per promotion.
	/// </summary>
	public ArrayList promotionImages, promotionMarketURLs;
	public int promotionID;
	
	public WemeInfo()
	{
		this.gameId = "YOUR_WEME_GAME_ID";
		this.authProvider = "kakao";
		this.phase = Global.ServerTag;
		this.market = "google";
		this.appStoreURL = "https://play.google.com/store/apps/details?id=com.example.airhunter";
		this.downloadURL = "http://m.community.example/game/game_freeboard.asp?GmCode=27";
		this.authData = string.Empty;
		this.kakaoClientId = "YOUR_KAKAO_CLIENT_ID";
		this.kakaoSdkVer = "1.2.4";
		this.actionList = new List<string>();
		this.promotionImages = new ArrayList();
		this.promotionMarketURLs = new ArrayList();
	}
	
	public string Zone
	{
		get
		{
			// REAL_SERVER and APPLE_SERVER map to kr_real; every other tag, including null, maps
			// to kr_beta.
			if (Global.ServerTag == "REAL_SERVER" || Global.ServerTag == "APPLE_SERVER")
			{
				return "kr_real";
			}
			return "kr_beta";
		}
	}
	
	public string AuthData
	{
		get
		{
			return this.authData;
		}
		set
		{
			this.authData = value;
			// For example, assigning string.Empty or null sets isLoginWeme to false, and any other
			// text sets it to true.
			if (string.IsNullOrEmpty (this.authData) == true) {
				this.isLoginWeme = false;
			} else {
				this.isLoginWeme = true;
			}
		}
	}

	/// <summary>
	/// Builds the login JSON from the provider and client id stored here, plus the player's token
	/// and UserID read from Global.Player at call time.
	/// </summary>
	public string GetKakaoAuthData ()
	{
		JSONObject authObject = new JSONObject ();
		authObject.Add ("authProvider", this.authProvider);
		authObject.Add ("accessToken", Global.Player.KakaoToken);
		authObject.Add ("kakaoUserId", Global.Player.UserID);
		authObject.Add ("kakaoClientId", this.kakaoClientId);
		authObject.Add ("kakaoSdkVer", this.kakaoSdkVer);
		return authObject.ToString ();
	}
	
	public struct Maintenance
	{
		public string beginTime;
		public string endTime;
		public string reason;
		public string style;
	}
	
	public struct Notice
	{
		public string beginTime;
		public string endTime;
		public string contents;
		public string showType;
		public string noticeID;
	}
}
