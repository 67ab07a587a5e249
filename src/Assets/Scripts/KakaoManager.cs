using UnityEngine;

// 카카오 연동 창구 : 로그인, 로그아웃, 탈퇴, 친구 목록, 메시지 보내기, 앱/웹 열기.
// 카카오 쪽 응답(로그인, 친구 정보, 메시지)은 QKakaoDummyMgr 가 받고,
// 플랫폼(Weme) 쪽 로그아웃/탈퇴는 Global.PlatformHandler 가 처리한다.
public class KakaoManager
{
	public bool bIsStartLogin	= false;	// 카카오 로그인을 시작했는지 여부
	public bool reLogin			= false;	// 로그인 씬으로 돌아가 다시 로그인하는지 여부
	public bool gameIsStart		= false;	// 게임이 시작되었는지 여부 (롱타임 로그인시 false)

	private string		m_strInfoMsg		= string.Empty;	// 마지막 진행/오류 메시지
	private Texture2D	m_KakaoNoneImage	= null;			// 프로필 이미지가 없을 때의 이미지

	public static KakaoManager Instance
	{
		get
		{
			return Singleton<KakaoManager>.Instance;
		}
	}

	// 카카오 정보 초기화 : 다음 번에 로그인을 다시 하도록 한다.
	public void InitKakaoInfo()
	{
		bIsStartLogin			= false;
		QKakaoDummyMgr.isLogin	= false;
	}

	// 카카오 로그인 시작 : 이 기기에 저장된 아이디가 있을 때만 바로 로그인하고,
	// 처음이면 로그인 버튼(LoginSendEventHandler.OnClick)을 기다린다.
	public void InitLogin()
	{
		InitKakaoInfo();
		if (!string.IsNullOrEmpty(LocalUserID.Get.m_szUserID))
		{
			Connect();
		}
	}

	// 카카오 로그인 : 카카오 토큰을 받고 (Global.Player.KakaoToken),
	// 로그인 버튼의 PC 로그인(LoginSendEventHandler.LoginPC)으로 서버 인증을 보낸 뒤,
	// 그 토큰과 아이디로 Weme 에 로그인한다 (Global.PlatformHandler.PlayerKey).
	public void Connect()
	{
		bIsStartLogin = true;
		QKakaoDummyMgr.Instance.SendLogin();

		LoginSendEventHandler loginButton = FindLoginButton();
		if (null != loginButton)
		{
			SignInGuest(loginButton);
			loginButton.SendMessage("LoginPC");
			Global.PlatformHandler.CheckAuthorized();
		}
	}

	// 이 기기에서 처음 로그인 : 게스트 아이디를 만들어 로그인 버튼의 아이디 칸에 넣는다
	void SignInGuest(LoginSendEventHandler loginButton)
	{
		if (!string.IsNullOrEmpty(LocalUserID.Get.m_szUserID) || null == loginButton.pnlGuestPanel)
			return;

		LocalUserID.Get.m_szUserID = "guest" + System.Guid.NewGuid().ToString("N").Substring(0, 12);
		LocalUserID.Get.SaveInfo();
		Transform label = loginButton.pnlGuestPanel.transform.FindChild("UILabel");
		if (null != label)
		{
			label.GetComponent<UILabel>().text = LocalUserID.Get.m_szUserID;
		}
	}

	LoginSendEventHandler FindLoginButton()
	{
		return GameObject.FindObjectOfType(typeof(LoginSendEventHandler)) as LoginSendEventHandler;
	}

	// 진행 단계 알림 (1:인증, 5:데이터 초기화, 7:씬 로딩)
	public void InfoMSG(int step)
	{
		m_strInfoMsg = step.ToString();
		Debug.Log("Kakao InfoMSG : " + m_strInfoMsg);
	}

	// 오류 알림 : 로그아웃 되었으면 다시 로그인 할 수 있도록 카카오 정보를 초기화한다.
	public void InfoMSG(KAKAOERROR error)
	{
		m_strInfoMsg = error.ToString();
		Debug.Log("Kakao InfoMSG : " + m_strInfoMsg);

		if (error == KAKAOERROR.LOGOUT)
		{
			InitKakaoInfo();
		}
	}

	// 로그인 버튼 사용 가능 여부
	public void ActiveLoginButton(bool isActive)
	{
		LoginSendEventHandler loginButton = FindLoginButton();
		if (null == loginButton)
			return;

		UIButton button = loginButton.GetComponent<UIButton>();
		if (null != button)
		{
			button.isEnabled = isActive;
		}
	}

	// 로그아웃 : 플랫폼 로그아웃 후 로그인 씬으로 간다.
	public void Logout()
	{
		InitKakaoInfo();
		Global.PlatformHandler.LogoutWemeSdk();
	}

	// 탈퇴 : 플랫폼 탈퇴 후 서버에 REQ_LEAVE 를 보낸다.
	public void Unregister()
	{
		InitKakaoInfo();
		Global.PlatformHandler.WithdrawWemeSdk();
	}

	// 친구 목록 다시 받기
	public void ReflashFriendList()
	{
		if (Global.Player.FriendInfo != null)
		{
			Global.Player.FriendInfo.FriendDataList.Clear();
			Global.Player.FriendInfo.InviteFriendDataList.Clear();
		}
		QKakaoDummyMgr.Instance.SendFriendInfo();
	}

	// 카카오 메시지 수신을 차단한 친구인지 여부
	public bool IsMsgBlock(string friendID)
	{
		FriendData friend = Global.Player.GetFriendData(friendID);
		if (null == friend)
			return false;

		return friend.KakaoMessageBlock;
	}

	// 친구에게 카카오 메시지 보내기 (초대, 자랑, 별, 깨우기)
	public void SendMessage(string friendID, string kakaoMsg)
	{
		if (string.IsNullOrEmpty(friendID) || IsMsgBlock(friendID))
			return;

		Debug.Log(string.Format("Kakao SendMessage {0} : {1}", friendID, kakaoMsg));
		QKakaoDummyMgr.Instance.SendFriendSendMessage();
	}

	// 친구에게 카카오 메시지 보내기 (편대 초대, 편대 탈퇴)
	public void SendMessage(string friendID, string friendName, KAKAO_SEND_MESSAGE msgType)
	{
		SendMessage(friendID, string.Format("{0} : {1}", msgType, friendName));
	}

	// 앱 열기 : Android 는 마켓 주소, 그 밖에는 웹 주소 ("null" 이면 마켓 주소)
	public void LaunchAppURL(string aosURL, string webURL)
	{
		string url = aosURL;
		if (Application.platform != RuntimePlatform.Android && !string.IsNullOrEmpty(webURL) && webURL != "null")
		{
			url = webURL;
		}

		if (string.IsNullOrEmpty(url))
			return;

		Application.OpenURL(url);
	}

	// 전면 광고 보이기
	public void show_DispayAd()
	{
		KakaoByAndroid.Get.ShowDisplayAd();
	}

	// 프로필 이미지가 없을 때 쓰는 빈 이미지
	public Texture2D GetKakaoNoneImage()
	{
		if (null == m_KakaoNoneImage)
		{
			m_KakaoNoneImage		= new Texture2D(1, 1);
			m_KakaoNoneImage.name	= "KakaoNoneImage";
		}
		return m_KakaoNoneImage;
	}
}
