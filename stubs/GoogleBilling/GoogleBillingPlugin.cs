// Stand-in for the Java side of Google Play in-app billing that the game's Google_Billing reaches
// through the Android activity (AndroidJavaObject.Call: check_google_init, enable_billing_log,
// purchase_product, query_inventory) and that answers the GoogleListener object by UnitySendMessage.
// Written for this project. There is no store here: every purchase answers failed (cancelled by the
// user), the inventory holds nothing, and only a test's own SetPurchaseResultForTest(true) makes the
// next purchase answer paid. Answers arrive on a later frame, as UnitySendMessage's do.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class GoogleBillingPlugin
{
	internal const string ListenerName = "GoogleListener";
	internal const int ResultUserCancelled = -1005;

	static bool nextPurchasePaid;
	static string nextSignature = "";
	static int orders;
	static readonly List<string[]> pending = new List<string[]>();
	static Messenger messenger;

	// The next purchase_product answers paid (once), with this signature; false takes it back.
	public static void SetPurchaseResultForTest(bool paid, string signature = "")
	{
		nextPurchasePaid = paid;
		nextSignature = signature ?? "";
	}

	public static void Call(string methodName, params object[] args)
	{
		switch (methodName)
		{
			case "check_google_init": Send("init_success", "TURE"); break; // the listener checks for "TURE"
			case "enable_billing_log": break;
			case "query_inventory": Send("query_inventory_success", ""); break;
			case "purchase_product": Purchase(args.Length > 0 ? Convert.ToString(args[0]) : ""); break;
			default: Debug.LogWarning("GoogleBillingPlugin: no method " + methodName); break;
		}
	}

	static void Purchase(string sku)
	{
		if (!nextPurchasePaid)
		{
			Send("purchase_failed_respone", ResultUserCancelled.ToString());
			Send("purchase_failed_message", "User cancelled.");
			Send("purchase_failed", "User cancelled.");
			return;
		}
		nextPurchasePaid = false;
		orders++;
		var json = "{\"orderId\":\"TEST." + orders + "\",\"packageName\":\"\",\"productId\":" + Newtonsoft.Json.JsonConvert.ToString(sku)
			+ ",\"purchaseTime\":" + DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + ",\"purchaseState\":0,\"developerPayload\":\"\",\"purchaseToken\":\"test-token-" + orders + "\"}";
		Send("purchase_success_signature", nextSignature);
		Send("purchase_success", json);
	}

	static void Send(string method, string message)
	{
		if (messenger == null)
		{
			pending.Clear(); // what a destroyed messenger never delivered belongs to a world that is gone
			var go = new GameObject("GoogleBillingPlugin");
			UnityEngine.Object.DontDestroyOnLoad(go);
			messenger = go.AddComponent<Messenger>();
		}
		pending.Add(new[] { method, message });
	}

	// Delivers the waiting messages to the listener object, as UnitySendMessage does.
	sealed class Messenger : MonoBehaviour
	{
		void Update()
		{
			for (int n = pending.Count; n > 0 && pending.Count > 0; n--)
			{
				var m = pending[0];
				pending.RemoveAt(0);
				var target = GameObject.Find(ListenerName);
				if (target == null) Debug.LogWarning("GoogleBillingPlugin: no " + ListenerName + " object for " + m[0]);
				else target.SendMessage(m[0], m[1], SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
