/*
 * Stands in for the Kakao login flow using local data. Each Send method raises one event, and
 * Awake attaches every event to a private handler in this class. Start raises the login event; its
 * handler marks the player logged in, sets a token and chains to the local-user event. The
 * friend-info handler fills the player's friend and invite lists from the friend-list data table,
 * and the log-out handler reloads the login scene. The static isLogin flag is shared by all
 * instances.
 */
using UnityEngine;

public class QKakaoDummyMgr : MonoBehaviour
{
	public delegate void LoginEventHandler();
	public event LoginEventHandler LoginEvent;
	
	public delegate void LocalUserEventHandler();
	public event LocalUserEventHandler LocalUserEvent;
	
	public delegate void LogOutEventHandler();
	public event LogOutEventHandler LogOutEvent;
	
	public delegate void FriendInfoEventHandler();
	public event FriendInfoEventHandler FriendInfoEvent;
	
	public delegate void FriendSendMessageHandler();
	public event FriendSendMessageHandler FriendSendMessageEvent;
	
	public delegate void UnRegisterEventHandler();
	public event UnRegisterEventHandler UnRegisterEvent;

	private static QKakaoDummyMgr		mInstance = null;	
	public static bool isLogin			= false;
	
    /// <summary>
    /// Returns the cached instance if there is one. Otherwise it uses the first one found in the
    /// scene, and failing that it creates a new GameObject carrying a fresh component.
    /// </summary>
    public static QKakaoDummyMgr Instance
	{
    	get
		{
	        if ( mInstance == null )
			{
    	    	mInstance = FindObjectOfType( typeof(QKakaoDummyMgr) ) as QKakaoDummyMgr;
	            if ( mInstance == null )
				{
    	            GameObject go = new GameObject( "QKakaoDummyMgr" );
        	        mInstance = go.AddComponent( typeof(QKakaoDummyMgr) ) as QKakaoDummyMgr;
            	}
        	}
	        return mInstance;
    	}
	}

	public void SendLogin()
	{
		LoginEvent();
	}

	public void SendLocalUser()
	{
		LocalUserEvent();
	}
	
	public void SendLogOut()
	{
		LogOutEvent();
	}	

	public void SendFriendInfo()
	{
		FriendInfoEvent();
	}		
	
	public void SendFriendSendMessage()
	{
		FriendSendMessageEvent();
	}	
	
	public void SendUnRegister()
	{
		UnRegisterEvent();
	}
	
	private void eventLogin()
	{
		// isLogin is static and is not reset in this class, so a later login event from any
		// instance does nothing.
		if ( isLogin )
			return;
		
		isLogin = true;
		
		// 用於 dummy 接收登入成功通知，因dummy無 kakao token 所以給個值
		Global.Player.KakaoToken = "1";
		// Chains straight into the local-user event, whose handler here does nothing.
		SendLocalUser();
	}
	
	private void eventLocalUser()
	{
	}
	
	private void eventLogOut()
	{
		Application.LoadLevel("LoginScene");
	}
	
	private void eventFriendInfo()
	{
		Global.Player.Photo = KakaoManager.Instance.GetKakaoNoneImage();
		Global.Player.DownloadPhoto = true;			
		DataTableType aSourceDT = GaldeVioDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eFriendList);

		// Each row either names the player, when AccountID equals UserID and string.Compare
		// returns 0, or becomes a FriendData entry with the placeholder image.
		foreach( QDataFriendList aFriendData in aSourceDT.Values )
		{
			if ( 0 == string.Compare(aFriendData.AccountID, Global.Player.UserID) )
			{
				Global.Player.UserName = aFriendData.FriendProfile;
			}
			else
			{
				FriendData aNewFriendData		= new FriendData();
	
				aNewFriendData.m_Key		= aFriendData.AccountID;
				aNewFriendData.m_Name	= aFriendData.FriendProfile;
				aNewFriendData.bPhoto			= 0;
				aNewFriendData.bPhotoWeb		= false;
				aNewFriendData.Image			= KakaoManager.Instance.GetKakaoNoneImage();
				aNewFriendData.HasDownloadImage	= true;
				
				// 친구 데이터 처리
				if ( 1 == aFriendData.IsFriend )
				{
					// A row with IsFriend equal to 1 becomes a friend; any other value, such as 0,
					// puts it on the invite list.
					Global.Player.FriendInfo.FriendDataList.Add( aNewFriendData );
				}
				else
				{
					Global.Player.FriendInfo.InviteFriendDataList.Add( aNewFriendData );
				}
			}
		}
	}
	
	private void eventFriendSendMessage()
	{
	}	

	private void eventUnRegister()
	{
	}
	
	void Awake()
	{
		// Awake runs before Start, so every handler is attached by the time Start raises
		// LoginEvent.
		LoginEvent			+= new LoginEventHandler(eventLogin);
		LocalUserEvent		+= new LocalUserEventHandler(eventLocalUser);
		LogOutEvent 		+= new LogOutEventHandler(eventLogOut);
		FriendInfoEvent		+= new FriendInfoEventHandler(eventFriendInfo);
		FriendSendMessageEvent += new FriendSendMessageHandler(eventFriendSendMessage);
		UnRegisterEvent		+= new UnRegisterEventHandler(eventUnRegister);
	}

	void Start()
	{
		SendLogin();	
	}
	
	void Update()
	{
	
	}
}
