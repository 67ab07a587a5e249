using UnityEngine;
using System.Collections;
using System.Text;

/// <summary>
/// Login screen: shows the stored user ID in the guest panel, and builds and sends the auth
/// request.
/// </summary>
public class LoginSendEventHandler : MonoBehaviour {
	
	public GameObject pnlSystemInfo;
	public GameObject pnlGuestPanel;
	public GameObject pnlVersionInfo;
	public UILabel labelLog;

	void Awake()
	{
	}
	
	void Start()
	{
		if(null == pnlGuestPanel)
			return;

		Transform labelTransform = pnlGuestPanel.transform.FindChild("UILabel");
		if(null != labelTransform)
		{
			UILabel labelIDValue = labelTransform.GetComponent<UILabel>();
			if(null != labelIDValue)
			{
				// Shows the ID that LoginPC saved locally on an earlier run.
				string retID = LocalUserID.Get.m_szUserID;
				labelIDValue.text = retID;
			}
		}
	}
	
	void Update()
	{
	}
	
	/// <summary>
	/// Builds the auth request from the ID in the guest panel label. Needs pnlGuestPanel to be set,
	/// because Start's null check does not guard this method.
	/// </summary>
	void LoginPC()
	{
		Transform labelTransform = pnlGuestPanel.transform.FindChild("UILabel");

		if(null != labelTransform)
		{
			labelLog.text = "인증을 시도합니다.";
			UILabel labelIDValue = labelTransform.GetComponent<UILabel>();
			if(null != labelIDValue)
			{
				REQ_AUTH req = new REQ_AUTH ();

				string strTemp;
				strTemp = labelIDValue.text;
				// The ID is saved locally and set as the player ID before the request goes out, so
				// it is kept whatever the reply.
				LocalUserID.Get.m_szUserID = strTemp;
				LocalUserID.Get.SaveInfo();
				Global.Player.UserID = strTemp;
				req.userid = strTemp;
				req.kakaotoken = Global.Player.KakaoToken;
				req.clientversion = Global.Client.ClientVersion;

				QKakaoDummyMgr.Instance.SendFriendInfo();
				StringBuilder friends = new StringBuilder();
				string userID = Global.Player.UserID;
				// Keys from both lists are joined with commas, skipping the player's own key, for
				// example "a,b,c". A key present in both lists appears twice.
				foreach(FriendData friendData in Global.Player.FriendInfo.FriendDataList)
				{
					if(string.Compare(userID, friendData.m_Key) == 0)
						continue;

					friends.AppendFormat("{0},", friendData.m_Key);
				}
				
				foreach(FriendData friendData in Global.Player.FriendInfo.InviteFriendDataList)
				{
					if(string.Compare(userID, friendData.m_Key) == 0)
						continue;

					friends.AppendFormat("{0},", friendData.m_Key);
				}
				
				// Drops the trailing comma. Empty lists give an empty string.
				if (friends.Length > 0) {
					friends.Length = friends.Length - 1;
				}
				
				req.friends = friends.ToString();
				
				req.devicename = SystemInfo.deviceModel;
				req.osinfo = SystemInfo.operatingSystem;
				req.appid = AOSSubSystemManager.Instance.GetGCMRegId ();
				// appid is google cloud messaging id
				
				req.macaddr = string.Empty;
				// macaddr and playerKey are always sent empty.
				req.playerKey = string.Empty;
				
				QUseNetworkHelper.Get.SendAuth(req);
			}
		}
	}
	
	void OnClick()
	{
		KakaoManager.Instance.InfoMSG(KAKAOERROR.LOGOUT);
		KakaoManager.Instance.Connect();
	}
	
	/// <summary>
	/// While loading, the label shows the loading text with 1, 2, 3, 4, then 0 dots, since i cycles
	/// through i % 5, each step 0.1 s apart.
	/// </summary>
	IEnumerator LoadScene(string scenename)
	{
		int i = 0;
		AsyncOperation aoper = Application.LoadLevelAsync(scenename);
		while(!aoper.isDone)
		{
			labelLog.text = "로딩 중";
			i += 1;
			
			i %= 5;

			for(int k = 0; k < i; ++k)
				labelLog.text += ".";
			yield return new WaitForSeconds(0.1f);
		}
		
		Debug.Log("Loading complete");
	}

	/// <summary>
	/// Each named child must exist under pnlSystemInfo and carry a UILabel, otherwise that line
	/// throws.
	/// </summary>
	void SystemInfoInit()
	{
		Transform _infoLabel;
		
		_infoLabel = pnlSystemInfo.transform.FindChild("operatingSystem");
		_infoLabel.gameObject.GetComponent<UILabel>().text = "operatingSystem : " + SystemInfo.operatingSystem;
		
		_infoLabel = pnlSystemInfo.transform.FindChild("processorType");
		_infoLabel.gameObject.GetComponent<UILabel>().text = "processorType : " + SystemInfo.processorType;
		
		_infoLabel = pnlSystemInfo.transform.FindChild("processorCount");
		_infoLabel.gameObject.GetComponent<UILabel>().text = "processorCount : " + SystemInfo.processorCount.ToString();
		
		_infoLabel = pnlSystemInfo.transform.FindChild("systemMemorySize");
		_infoLabel.gameObject.GetComponent<UILabel>().text = "systemMemorySize : " + SystemInfo.systemMemorySize.ToString();
		
		_infoLabel = pnlSystemInfo.transform.FindChild("graphicsMemorySize");
		_infoLabel.gameObject.GetComponent<UILabel>().text = "graphicsMemorySize : " + SystemInfo.graphicsMemorySize.ToString();
		
		_infoLabel = pnlSystemInfo.transform.FindChild("graphicsDeviceName");
		_infoLabel.gameObject.GetComponent<UILabel>().text = "graphicsDeviceName : " + SystemInfo.graphicsDeviceName;
		
		_infoLabel = pnlSystemInfo.transform.FindChild("graphicsDeviceVendor");
		_infoLabel.gameObject.GetComponent<UILabel>().text = "graphicsDeviceVendor : " + SystemInfo.graphicsDeviceVendor;
		
		_infoLabel = pnlSystemInfo.transform.FindChild("graphicsDeviceID");
		_infoLabel.gameObject.GetComponent<UILabel>().text = "graphicsDeviceID : " + SystemInfo.graphicsDeviceID.ToString();
		
		_infoLabel = pnlSystemInfo.transform.FindChild("graphicsDeviceVendorID");
		_infoLabel.gameObject.GetComponent<UILabel>().text = "graphicsDeviceVendorID : " + SystemInfo.graphicsDeviceVendorID.ToString();
		
		_infoLabel = pnlSystemInfo.transform.FindChild("graphicsDeviceVersion");
		_infoLabel.gameObject.GetComponent<UILabel>().text = "graphicsDeviceVersion : " + SystemInfo.graphicsDeviceVersion;
		
		_infoLabel = pnlSystemInfo.transform.FindChild("graphicsShaderLevel");
		_infoLabel.gameObject.GetComponent<UILabel>().text = "graphicsShaderLevel : " + SystemInfo.graphicsShaderLevel.ToString();
		
		_infoLabel = pnlSystemInfo.transform.FindChild("graphicsPixelFillrate");
		_infoLabel.gameObject.GetComponent<UILabel>().text = "graphicsPixelFillrate : " + SystemInfo.graphicsPixelFillrate.ToString();
		
		_infoLabel = pnlSystemInfo.transform.FindChild("supportsShadows");
		_infoLabel.gameObject.GetComponent<UILabel>().text = "supportsShadows : " + SystemInfo.supportsShadows.ToString();
		
		_infoLabel = pnlSystemInfo.transform.FindChild("supportsRenderTextures");
		_infoLabel.gameObject.GetComponent<UILabel>().text = "supportsRenderTextures : " + SystemInfo.supportsRenderTextures.ToString();
		
		_infoLabel = pnlSystemInfo.transform.FindChild("supportsImageEffects");
		_infoLabel.gameObject.GetComponent<UILabel>().text = "supportsImageEffects : " + SystemInfo.supportsImageEffects.ToString();
		
		_infoLabel = pnlSystemInfo.transform.FindChild("supportedRenderTargetCount");
		_infoLabel.gameObject.GetComponent<UILabel>().text = "supportedRenderTargetCount : " + SystemInfo.supportedRenderTargetCount.ToString();
		
		_infoLabel = pnlSystemInfo.transform.FindChild("deviceUniqueIdentifier");
		_infoLabel.gameObject.GetComponent<UILabel>().text = "deviceUniqueIdentifier : " + SystemInfo.deviceUniqueIdentifier;				
		
		_infoLabel = pnlSystemInfo.transform.FindChild("deviceName");
		_infoLabel.gameObject.GetComponent<UILabel>().text = "deviceName : " + SystemInfo.deviceName;				
		
		_infoLabel = pnlSystemInfo.transform.FindChild("deviceModel");
		_infoLabel.gameObject.GetComponent<UILabel>().text = "deviceModel : " + SystemInfo.deviceModel;				
		
		_infoLabel = pnlSystemInfo.transform.FindChild("supportsAccelerometer");
		_infoLabel.gameObject.GetComponent<UILabel>().text = "supportsAccelerometer : " + SystemInfo.supportsAccelerometer.ToString();				

		_infoLabel = pnlSystemInfo.transform.FindChild("supportsGyroscope");
		_infoLabel.gameObject.GetComponent<UILabel>().text = "supportsGyroscope : " + SystemInfo.supportsGyroscope.ToString();				

		_infoLabel = pnlSystemInfo.transform.FindChild("supportsLocationService");
		_infoLabel.gameObject.GetComponent<UILabel>().text = "supportsLocationService : " + SystemInfo.supportsLocationService.ToString();				

		_infoLabel = pnlSystemInfo.transform.FindChild("supportsVibration");
		_infoLabel.gameObject.GetComponent<UILabel>().text = "supportsVibration : " + SystemInfo.supportsVibration.ToString();				
		
		_infoLabel = pnlSystemInfo.transform.FindChild("deviceType");
		_infoLabel.gameObject.GetComponent<UILabel>().text = "deviceType : " + SystemInfo.deviceType.ToString();				

	}
}
