/*
 * Provides the game's global access point: a lazily built Singleton<T> holder and a static Global
 * class with shared managers, event delegates, tuning values and server address builders. Most
 * manager properties return Singleton instances, so all callers share one object per type. Bound
 * also re-points the WorldBound at the current main camera on each access. Variables<T> keeps one
 * string-keyed dictionary per value type.
 */
using UnityEngine;
using System;
using System.Collections;

using System.Collections.Generic;

// Common
internal sealed class Singleton<T> where T : new() 
{
	private static T instance;

	public static T Instance
	{
		get
		{	
			// Created with new T() on first read and reused afterwards; this class never replaces
			// or clears it.
			if (null == instance) 	instance = new T();
			return instance;
		}
	}
}

public class Global
{
	public static System.Action gameInfoPanelInitAction;
	public static System.Action bossReadyAction;
	public static System.Action<int> resourceStatusEnd;
	public static System.Action bossBeginAction;
	public static System.Action OnEventReceive;
	public static System.Action opNoti;
	public static System.Action OnDisableMessageBoxForGifta;
	public static System.Action<int> mBillingSuccessEvent;
	public static System.Action mUpdateDailyMissionEvent;
	public static System.Action m_TutorialButtonEvent;

	// 변수산정
	public static bool isTestGame = false;
	public static int startAngle = 1;
	public static readonly float limitAngle = -0.98f;
	public static readonly float persentAngle = 0.8f;
	public static readonly int defaultZOrder = 3;
	public static float OutOfAreaLimitY = 20.0f;
	public static int BossLevel = 0;
	public static bool isLastBoss = false;
	public const int MAX_GROUP_MEMBER = 3;		// 파티 인원 (GroupData.Member01~03)
	#region for test
	/// <summary>
	/// Dividing by 255 maps 0-255 channel values to Unity's 0-1 range, e.g. 70/255 ≈ 0.27.
	/// </summary>
	public static Color complateColor = new Color(255/255.0f, 70/255.0f, 70/255.0f);
	#endregion
	public static Color EffectColor_PartsUnique = new Color(255/255.0f, 150/255.0f, 0/255.0f);	// 유니크 파츠 이름 외곽선
	
	// 떨어진 아이템의 움직임
	public static float ItemGravity = -9.8f;
	public static float ItemXRessitanceRatio = 1.0f;	// 속도 감쇠 비율 (초당)
	
	public static int m_iSelectStage = 0;		// 선택해서 들어간 스테이지 (0 : 선택 안 함)
	public static int MatchingStreamDir = 0;
	public static bool GServer_CreateEndFlag = false;
	private static GameMode sGameMode;
	private static OperationMode sOperationMode;
	public static GameMode GetGameMode()
	{
		return sGameMode;
	}
	public static OperationMode GetOperationMode()
	{
		return sOperationMode;
	}
	/// <summary>
	/// Built once when Global's static fields initialise, unlike the singletons that are created on
	/// first access.
	/// </summary>
	public static IAPManager m_iapManager = new IAPManager();
	
	// 한 판에 하나
	public static Global Instance
	{
		get
		{
			// Global is itself a singleton for its instance members m_GameRule and
			// RecentPlayGroupRecord, apart from its static members.
			return Singleton<Global>.Instance;
		}
	}
	public GameRule m_GameRule = new GameRule();
	public PlayGroupRecord RecentPlayGroupRecord;	// 최근 플레이한 파티 기록 (없으면 null)
	
	// 각 분야별로 변수들 저장시키기
	private static Dictionary<System.Type, System.Collections.IDictionary> varTypeMap =
		new Dictionary<System.Type, System.Collections.IDictionary>();
	
	/// <summary>
	/// Returns the dictionary for T, creating it on first request. Later calls for the same T
	/// return that same dictionary, so entries persist. The cast holds because each map entry is
	/// created here under its own key type.
	/// </summary>
	public static Dictionary<string, T> Variables<T>()
	{
		System.Type type = typeof(T);
		if (!varTypeMap.ContainsKey(type))
		{
			varTypeMap[type] = new Dictionary<string, T>();
		}
		return (Dictionary<string, T>) varTypeMap[type];
	}
	
	
	// 태그로 찾기
	public const string TAG_PLAYER = "Player";
	public const string TAG_SPAWNER = "BossSpawner";
	public const string NAME_BOSSSPAWNER = "BossSpawner";
	
	/// <summary>
	/// Returns the T component of the first tagged object (with the exact name, if given) that has
	/// one, or null; order follows FindGameObjectsWithTag.
	/// </summary>
	public static T FindObjectWithTag<T>(string tag, string name = null) where T : Component
	{
		GameObject[] objs = GameObject.FindGameObjectsWithTag(tag);
		foreach (GameObject obj in objs)
		{
			if (null != name && obj.name != name)
				continue;
			
			T comp = obj.GetComponent<T>();
			if (null != comp)
				return comp;
		}
		return null;
	}
	
	public static WorldBound Bound
	{
		get
		{
			// Keeps the shared WorldBound tied to whichever camera is main now, so a camera change
			// is picked up on the next access.
			if (UnityEngine.Camera.mainCamera != Singleton<WorldBound>.Instance.camera)
			{
				Singleton<WorldBound>.Instance.camera = UnityEngine.Camera.mainCamera;
			}
			return Singleton<WorldBound>.Instance;
		}
	}
	
	/// <summary>
	/// 게임 실행후 시작시 처음 호출 되는 것을 기준으로 Resource를 정리해 놓는다.
	/// 스폰 및 디스폰은 오브젝트품을 통해서 소환 및 해제 해주도록 방어
	/// </summary>
	public static ObjectPool Pool
	{
		get
		{
			return Singleton<ObjectPool>.Instance;
		}
	}
	
	public static PlayerInfo Player
	{
		get
		{
			return Singleton<PlayerInfo>.Instance;
		}
	}
	
	public static GroupInfo Group
	{
		get
		{
			return Singleton<GroupInfo>.Instance;
		}
	}
	
	public static ClientInfo Client
	{
		get
		{
			return Singleton<ClientInfo>.Instance;
		}
	}
	
	public static AccountInfo Account
	{
		get
		{
			return Singleton<AccountInfo>.Instance;
		}
	}
	
	
	private static float sFlyDistance;		//플레이어가 날아간 거리
	public static float FlyDistance
	{
		get
		{
			return sFlyDistance;
		} 		
		set
		{
			sFlyDistance = value;
		}
	}
	
	public static QPrefabMgr PrefabMgr
	{
		get
		{
			return Singleton<QPrefabMgr>.Instance;
		}
	}
	
	/// <summary>
	/// Unlike the Singleton-backed properties, these delegate to the managers' own static
	/// accessors.
	/// </summary>
	public static GaldeVioDataMgr GameData
	{
		get
		{
			return GaldeVioDataMgr.Get;
		}
	}
	
	// 인/구매 확인 메시지
	public static ShopBuyMsg ShopBuy 
	{
		get
		{
			return Singleton<ShopBuyMsg>.Instance;
		}
	}
	
	//----------------------------------
	// Stage 스트림
	//----------------------------------
	public static SpawnEnemyMgr SpawnEnemy
	{
		get
		{
			return SpawnEnemyMgr.Instance;
		}
	}
	
	public static SpawnStreamEnemyMgr SpawnStreamEnemy
	{
		get
		{
			return SpawnStreamEnemyMgr.Get;
		}
	}
	
	// Tutirials 스트림
	public static SpawnTutorialEnemyMgr SpawnTutorialEnemy
	{
		get
		{
			return SpawnTutorialEnemyMgr.Get;
		}
	}

	public static UtilFunc Util
	{
		get
		{
			return Singleton<UtilFunc>.Instance;
		}
	}
	
	#region 망령구현 추가
	public static FavorDataMng FavorData
	{
		get
		{
			return Singleton<FavorDataMng>.Instance;
		} 
	}
	#endregion
	
	#region 로비 이벤트 panel State
	private static TopMenuEvent.TopMenuPanelType myPanelType;
	public static TopMenuEvent.TopMenuPanelType LobbyPanelType
	{
		get
		{
			return myPanelType;
		} 		
		set
		{
			myPanelType = value;
		}
	}
	#endregion
	
	// client 구동시간체크
	public static ObleVoRuningTime ClientRunningTime
	{
		get
		{
			return ObleVoRuningTime.Get;
		}
	}
	
	// Cyronex Handler
	public static CyronexHandler PlatformHandler
	{
		get
		{
			return Singleton<CyronexHandler>.Instance;
		}
	}
	
	#region URL
	// WebViewCoupon에 String으로 Url주소 넘기기
	public static string CouponUrl
	{
		get
		{
			// UserID bytes under Encoding.Default are Base64-encoded and sent as the key query
			// value.
			System.Text.Encoding utf8 = System.Text.Encoding.Default;
            Byte[] byteUserID = utf8.GetBytes( Player.UserID );
            string userIDenCode = System.Convert.ToBase64String(byteUserID);
			
			string url = string.Empty;
			url = "http://contents.example/pf/coupon/airhunter/form?key=" + userIDenCode;
			return url;	
		}
	}
	
	// Notice XMLParser
	public static string	NoticeUrl
	{
		get 
		{
			string url = string.Empty;
			url = "http://notice.example/xml/"+Account.WMGameCode+".xml";
			return url;
		}
	}

	
	// Web PlateForm 연결 URL
	// 게임로드시 로그인 인증 웹 URL
	public static string PayLoginUrl
	{
		get
		{
			 string url = string.Empty;
			 url = "https://billing.example/login/mem_inGamepaylogin.asp?p=";
			 return url;
		}
	}
	// 투명 웹뷰 URL
	public static string	WebViewUrl
	{
		get
		{
			string osID = "20";
			string MACAddress = AOSSubSystemManager.Instance.GetMacAddress();
			string url = string.Empty;
			string requestType = "1"; // 게임 인증 : 1
			string platformCode = "7"; // 게임 코드 : 7
			// Builds the query from account, player and device values; UserID fills both appID and
			// nick.
			url = string.Format("http://platform.example/?gameCode={0}&requestType={1}&authToken={2}&userNo={3}&appID={4}&deviceID={5}&osID={6}&platformCode={7}&nick={8}",Global.Account.WMGameCode,requestType,Global.Account.WMAuth,Global.Account.WMGuid, Global.Player.UserID,MACAddress,osID,platformCode,Global.Player.UserID);
			
			return url;
		}
	}

	
	// 테스트서버
	public static string DevAuthUrl
	{
		get
		{
			string url = string.Empty;
			url = "http://172.20.52.78:81/raiders/auth.aspx";
			return url;
		}
	}
	public static string DevGameUrl
	{
		get
		{
			string url = string.Empty;
			url = "http://172.20.52.78:81/raiders/game.aspx";
			return url;
		}
	}
	
	public static string AuthUrl
	{
		get
		{
			string url = string.Empty;
			url = "http://air-game.example:80/raiders/auth.aspx";
			return url;
		}
	}
	
	public static string GameUrl
	{
		get
		{
			string url = string.Empty;
			url = "http://air-game.example:80/raiders/game.aspx";
			return url;
		}
	}
	
	
	// 게임 서버 : 주소는 설정(환경 변수 GAME_SERVER_URL)에서 읽는다
	static string GameServerUrl()
	{
		// The server base comes from the GAME_SERVER_URL environment variable, with a fixed local
		// default when it is unset or empty.
		string url = System.Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		if (string.IsNullOrEmpty(url))
			url = "http://127.0.0.1:8080/";
		// A trailing slash is enforced so that BaseUrl and HashUrl join correctly, e.g. a value
		// ending in "/game" gains "/" before "raiders/auth.aspx".
		if (!url.EndsWith("/"))
			url += "/";
		return url;
	}
	
	// 인증
	public static string BaseUrl
	{
		get
		{
			return GameServerUrl() + "raiders/auth.aspx";
		}
	}
	
	// 게임
	public static string HashUrl
	{
		get
		{
			return GameServerUrl() + "raiders/game.aspx";
		}
	}
	
	#endregion
	
	#region 인웹갈때 서버 구분자
	public static string	ServerTag
	{
		get
		{
			// Always reports the same live-server tag; no other value is produced.
			string serverTag = "REAL_SERVER";
			return serverTag;
		}
	}
	#endregion
}
