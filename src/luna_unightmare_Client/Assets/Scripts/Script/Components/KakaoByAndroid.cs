using UnityEngine;

// Android 의 카카오 activity 를 부르는 창구. Android 가 아니면 데스크탑처럼 답한다.
public class KakaoByAndroid {

	AndroidJavaObject android_plugin;

	public static KakaoByAndroid Get {
		get { return Singleton<KakaoByAndroid>.Instance; }
	}

	void plugin_null_check () {
		if (android_plugin == null) {
			using (AndroidJavaClass UnityProcess = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				android_plugin = UnityProcess.GetStatic<AndroidJavaObject>("currentActivity");
			}
		}
	}

	// 구글 계정의 이메일 (데스크탑에는 계정이 없다)
	public string GetAccountEmail () {
		if (Application.platform != RuntimePlatform.Android)
			return string.Empty;

		plugin_null_check ();
		return android_plugin.Call<string> ("getAccountEmail");
	}

	// 전면 광고 (데스크탑에는 광고가 없다)
	public void ShowDisplayAd () {
		if (Application.platform != RuntimePlatform.Android)
			return;

		plugin_null_check ();
		android_plugin.Call ("showDisplayAd");
	}
}
