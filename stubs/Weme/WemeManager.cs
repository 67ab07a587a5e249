// Stand-in for the Weme SDK's Unity front (WemeManager, WmInterfaceBroker and their delegate and enum
// types), written for this project. There is no Weme service here: start answers success with a
// client in normal service, login signs the player in (as the provider's user, or as a guest with a
// generated id), the terms and agreement views answer done, web and platform views answer as closed
// by the user, promotions answer shown and closed. The gate info holds a maintenance that a caller schedules
// and the day's notice of the setting WEME_NOTICE. Like the native SDK, answers come back to the
// callback on a later frame (WemeManager's Update delivers them), never inside the call itself.
// The answers are the stand-in's own JSON: {"error":{"code":0,"message":"success"}, ...fields}.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using WmWemeSDK.JSON;

public class WmInterfaceBroker
{
	public delegate void WmInterfaceBrokerDelegate(string resultString);
}

public class WemeManager : MonoBehaviour
{
	public enum WmPlatformViewType { Notice, Community }
	public enum WmPromotionDisplayOrientation { WM_PROMOTION_DISPLAY_ORIENTATION_AUTO }
	public enum WmPromotionPopupExposeStyle { WM_PROMOTION_POPUP_EXPOSE_STYLE_NORMAL }

	internal const long ErrorCanceledByUser = 268435466L;

	static WemeManager instance;

	readonly List<KeyValuePair<WmInterfaceBroker.WmInterfaceBrokerDelegate, string>> pending = new List<KeyValuePair<WmInterfaceBroker.WmInterfaceBrokerDelegate, string>>();
	GameObject callbackObject;
	bool started, authorized, agreement, allowPush = true;
	string authDataJson = "{}", playerKeyValue = "";

	public static WemeManager Instance
	{
		get
		{
			if (instance == null) instance = (WemeManager)FindObjectOfType(typeof(WemeManager));
			if (instance == null)
			{
				var go = new GameObject("WemeManager");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<WemeManager>();
			}
			return instance;
		}
	}

	void Awake() { if (instance == null) instance = this; }

	void Update()
	{
		// Only the answers already waiting; one that throws leaves the rest for the next frame.
		for (int n = pending.Count; n > 0 && pending.Count > 0; n--)
		{
			var p = pending[0];
			pending.RemoveAt(0);
			p.Key(p.Value);
		}
	}

	void Answer(WmInterfaceBroker.WmInterfaceBrokerDelegate callback, string resultString)
	{
		if (callback != null) pending.Add(new KeyValuePair<WmInterfaceBroker.WmInterfaceBrokerDelegate, string>(callback, resultString));
	}

	// ---- results

	static string Result(long code, string message, JObject data)
	{
		var o = data ?? new JObject();
		o["error"] = new JObject { ["code"] = code, ["message"] = message };
		return o.ToString(Newtonsoft.Json.Formatting.None);
	}

	static string Success(JObject data) { return Result(0, "success", data); }

	public static bool isSuccess(string resultString)
	{
		var o = JSONObject.Parse(resultString);
		if (o == null) return false;
		var error = o.obj["error"] as JObject;
		if (error == null) return true;
		var code = error["code"];
		return code != null && (code.Type == JTokenType.Integer || code.Type == JTokenType.Float) && (double)code == 0;
	}

	// The stand-in never bans a player: a result is a ban only if its error says so ("banned": true).
	public static bool isBanPlayer(string resultString)
	{
		var o = JSONObject.Parse(resultString);
		var error = o == null ? null : o.obj["error"] as JObject;
		var banned = error == null ? null : error["banned"];
		return banned != null && banned.Type == JTokenType.Boolean && (bool)banned;
	}

	static JToken Field(string key, string resultString)
	{
		var o = JSONObject.Parse(resultString);
		return o == null ? null : o.obj[key];
	}

	public static JSONObject getObject(string key, string resultString)
	{
		var t = Field(key, resultString) as JObject;
		return t == null ? null : new JSONObject(t);
	}

	public static string getString(string key, string resultString)
	{
		var t = Field(key, resultString);
		return t == null || t.Type == JTokenType.Null ? null : t.Type == JTokenType.String ? (string)t : t.ToString(Newtonsoft.Json.Formatting.None);
	}

	public static bool getBoolean(string key, string resultString)
	{
		var t = Field(key, resultString);
		return t != null && t.Type == JTokenType.Boolean && (bool)t;
	}

	// ---- service

	public void initWemeManager(GameObject gameObject) { callbackObject = gameObject; }

	public void start(string zone, string gameId, string authProvider, string phase, string market, WmInterfaceBroker.WmInterfaceBrokerDelegate callback)
	{
		started = true;
		Answer(callback, Success(null));
	}

	static JObject maintenance = new JObject();

	/// <summary>A maintenance the service announces in its gate info from now on; a null reason cancels it.</summary>
	public static void ScheduleMaintenance(DateTime begin, DateTime end, string reason)
	{
		maintenance = reason == null ? new JObject() : new JObject { ["beginTime"] = begin.ToString("yyyyMMddHHmmss"), ["endTime"] = end.ToString("yyyyMMddHHmmss"), ["reason"] = reason, ["style"] = "notice" };
	}

	// the notice of the day, from the setting WEME_NOTICE (its text); none when unset
	static JObject Notice()
	{
		var text = Environment.GetEnvironmentVariable("WEME_NOTICE");
		if (string.IsNullOrEmpty(text)) return new JObject();
		return new JObject { ["beginTime"] = DateTime.Today.ToString("yyyyMMddHHmmss"), ["endTime"] = DateTime.Today.AddDays(1).ToString("yyyyMMddHHmmss"), ["contents"] = "1<>" + text, ["showType"] = "always", ["noticeID"] = "1" };
	}

	public string gateInfo()
	{
		if (!started) return Result(1, "not started", null);
		var gate = new JObject
		{
			["client"] = new JObject { ["clientStatus"] = "normal" },
			["maintenance"] = maintenance,
			["notice"] = Notice()
		};
		return Success(new JObject { ["gateInfo"] = gate });
	}

	public void suspend(WmInterfaceBroker.WmInterfaceBrokerDelegate callback) { Answer(callback, Success(null)); }
	public void resume(WmInterfaceBroker.WmInterfaceBrokerDelegate callback) { Answer(callback, Success(null)); }

	// ---- terms and agreement

	public void showTermsView(WmInterfaceBroker.WmInterfaceBrokerDelegate callback) { Answer(callback, Success(null)); }

	public string checkAgreement() { return Success(new JObject { ["agreement"] = agreement }); }

	public void showAgreementView(WmInterfaceBroker.WmInterfaceBrokerDelegate callback)
	{
		agreement = true;
		Answer(callback, Success(new JObject { ["agreement"] = true }));
	}

	// ---- sign-in

	public string isAuthorized() { return Success(new JObject { ["authorized"] = authorized }); }

	public string authData() { return Success(new JObject { ["authData"] = JObject.Parse(authDataJson) }); }

	public string playerKey() { return Success(new JObject { ["playerKey"] = playerKeyValue }); }

	public void login(string authData, WmInterfaceBroker.WmInterfaceBrokerDelegate callback)
	{
		var auth = JSONObject.Parse(authData);
		var data = auth == null ? new JObject() : auth.obj;
		var provider = data["authProvider"] as JValue;
		var user = data["kakaoUserId"] as JValue;
		string id = user == null || string.IsNullOrEmpty((string)user) ? null : (string)user;
		if (id == null) id = "guest" + Guid.NewGuid().ToString("N").Substring(0, 16);
		playerKeyValue = (provider == null || string.IsNullOrEmpty((string)provider) ? "guest" : (string)provider) + "_" + id;
		authDataJson = data.ToString(Newtonsoft.Json.Formatting.None);
		authorized = true;
		Answer(callback, Success(new JObject { ["playerKey"] = playerKeyValue }));
	}

	void SignOut()
	{
		authorized = false;
		authDataJson = "{}";
		playerKeyValue = "";
	}

	public void logout(WmInterfaceBroker.WmInterfaceBrokerDelegate callback)
	{
		SignOut();
		Answer(callback, Success(null));
	}

	public void withdraw(WmInterfaceBroker.WmInterfaceBrokerDelegate callback)
	{
		SignOut();
		agreement = false;
		Answer(callback, Success(null));
	}

	// ---- push

	public string isAllowPushMessage() { return Success(new JObject { ["allow"] = allowPush }); }

	public void requestAllowPushMessage(bool allow, WmInterfaceBroker.WmInterfaceBrokerDelegate callback)
	{
		allowPush = allow;
		Answer(callback, Success(new JObject { ["allow"] = allow }));
	}

	// ---- views and promotions

	public void showPlatformView(WmPlatformViewType viewType, string jsonString, WmInterfaceBroker.WmInterfaceBrokerDelegate callback)
	{
		Answer(callback, Result(ErrorCanceledByUser, "closed by user", null));
	}

	public void showWebView(string url, WmInterfaceBroker.WmInterfaceBrokerDelegate callback)
	{
		Debug.Log("[WebView] " + url);
		Answer(callback, Result(ErrorCanceledByUser, "closed by user", null));
	}

	public void promotion(WmInterfaceBroker.WmInterfaceBrokerDelegate callback) { Answer(callback, Success(null)); }

	public void showBannerPromotion(WmPromotionDisplayOrientation orientation, WmInterfaceBroker.WmInterfaceBrokerDelegate callback)
	{
		Answer(callback, Success(null));
	}

	public void showPopUpPromotion(WmPromotionDisplayOrientation orientation, WmPromotionPopupExposeStyle exposeStyle, WmInterfaceBroker.WmInterfaceBrokerDelegate callback)
	{
		Answer(callback, Success(null));
	}

	public void closePromotion(int promotionId, WmInterfaceBroker.WmInterfaceBrokerDelegate callback) { Answer(callback, Success(null)); }

	public void sendPromotionClickedBI(int promotionId, WmInterfaceBroker.WmInterfaceBrokerDelegate callback) { Answer(callback, Success(null)); }
}
