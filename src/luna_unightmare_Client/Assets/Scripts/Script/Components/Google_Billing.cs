/*
 * Wraps calls into the current Android activity, fetched through UnityPlayer.currentActivity. The
 * static constructor fetches it on Android, and plugin_null_check fetches it again while it is
 * still null. Each public method returns at once in the editor; otherwise it invokes a Java method
 * of that name on the activity.
 */
using UnityEngine;

public class Google_Billing {

	static AndroidJavaObject android_plugin;

	// static constructor
	static Google_Billing () {
		if (Application.platform == RuntimePlatform.Android) {
			using (AndroidJavaClass UnityProcess = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				android_plugin = UnityProcess.GetStatic<AndroidJavaObject>("currentActivity");
			}
		}
	}

	/// <summary>
	/// Runs before every Call, so the activity is fetched even if the static constructor left it
	/// null.
	/// </summary>
	public static void plugin_null_check () {
		if (Application.isEditor)
			return;
		if (android_plugin == null) {
			using (AndroidJavaClass UnityProcess = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				android_plugin = UnityProcess.GetStatic<AndroidJavaObject>("currentActivity");
			}
		}
	}

	public static void Init () {
		if (Application.isEditor)
			return;

		plugin_null_check ();
		android_plugin.Call("check_google_init");
	}

	public static void enable_logging (bool enable) {
		if (Application.isEditor)
			return;

		plugin_null_check ();
		android_plugin.Call ("enable_billing_log", enable);
	}

	public static void purchaseProduct (string sku) {
		if (Application.isEditor)
			return;

		plugin_null_check ();
		android_plugin.Call ("purchase_product", sku);
	}

	public static void queryInventory () {
		if (Application.isEditor)
			return;

		plugin_null_check ();
		android_plugin.Call ("query_inventory");
	}
}
