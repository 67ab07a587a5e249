/*
 * Sends the game's account, plane, item and game-start requests to a web server, then hands each
 * raw response text to static event subscribers. Every public request method fills one request
 * object. It passes that object, an endpoint page name, an encrypt flag and the matching private
 * delegate to RequestRemoteAPI. RequestRemoteAPI serializes the object, encrypts it when asked,
 * posts it as the form field Data and starts a coroutine that waits for the reply. UserLogin and
 * UserCreate send plain text and the other requests are encrypted. The component survives scene
 * loads and is reached through a lazily created singleton.
 */
using System;
using System.Collections;
using UnityEngine;
using NetModule;
using NetModule.Protocol;

public class NetModuleMgr : MonoBehaviour
{
	/// <summary>
	/// Each event exposes only add and remove. The request methods pass the backing static delegate
	/// along, so subscribers are shared by every instance.
	/// </summary>
	private static Action<string> onLogin;
	public static event Action<string> LoginEvent
	{
		add { onLogin += value; }
		remove { onLogin -= value; }
	}
	
	private static Action<string> onLogout;
	public static event Action<string> LogoutEvent
	{
		add { onLogout += value; }
		remove { onLogout -= value; }
	}

	private static Action<string> onUserCreate;
	public static event Action<string> UserCreateEvent
	{
		add { onUserCreate += value; }
		remove { onUserCreate -= value; }
	}

	private static Action<string> onUserLoad;
	public static event Action<string> UserLoadEvent
	{
		add { onUserLoad += value; }
		remove { onUserLoad -= value; }
	}
	
	private static Action<string> onUserSave;
	public static event Action<string> UserSaveEvent
	{
		add { onUserSave += value; }
		remove { onUserSave -= value; }
	}
	
	private static Action<string> onUserBuyItem;
	public static event Action<string> UserBuyItemEvent
	{
		add { onUserBuyItem += value; }
		remove { onUserBuyItem -= value; }
	}
	
	private static Action<string> onPlaneCreate;
	public static event Action<string> PlaneCreateEvent
	{
		add { onPlaneCreate += value; }
		remove { onPlaneCreate -= value; }
	}

	private static Action<string> onPlaneDelete;
	public static event Action<string> PlaneDeleteEvent
	{
		add { onPlaneDelete += value; }
		remove { onPlaneDelete -= value; }
	}

	private static Action<string> onPlaneList;
	public static event Action<string> PlaneListEvent
	{
		add { onPlaneList += value; }
		remove { onPlaneList -= value; }
	}
	
	private static Action<string> onPlaneSave;
	public static event Action<string> PlaneSaveEvent
	{
		add { onPlaneSave += value; }
		remove { onPlaneSave -= value; }
	}
	
	private static Action<string> onGameStart;
	public static event Action<string> GameStartEvent
	{
		add { onGameStart += value; }
		remove { onGameStart -= value; }
	}
	
	/// <summary>
	/// Keeps BaseUrl up to and including its last slash, so a/b/page becomes a/b/ and endpoint
	/// names are appended to it. If BaseUrl has no slash, the prefix is empty.
	/// </summary>
	private static string mHostName		= Global.BaseUrl.Substring( 0, Global.BaseUrl.LastIndexOf( '/' ) + 1 ); 
	private static NetModuleMgr mInstance = null;
	/// <summary>
	/// One cryptor shared by every encrypted request.
	/// </summary>
	private static DataCryptor mCryptor = new DataCryptor();
	/// <summary>
	/// Returns the cached instance, else one found in the scene, else a new component on a new
	/// GameObject.
	/// </summary>
	public static NetModuleMgr Instance
	{
		get
		{
	        if ( mInstance == null )
			{
    	    	mInstance = FindObjectOfType( typeof(NetModuleMgr) ) as NetModuleMgr;
	            if ( mInstance == null )
				{
    	            GameObject go = new GameObject( "NetModuleMgr" );
        	        mInstance = go.AddComponent( typeof(NetModuleMgr) ) as NetModuleMgr;
            	}
        	}
	        return mInstance;
    	}
	}
	
	void OnApplicationQuit()
	{
		// Clears the cached reference when the application quits.
		mInstance = null;
	}

	// Use this for initialization
	void Awake()
	{
		// Keeps the manager's GameObject across scene loads, so coroutines waiting on replies are
		// not stopped by a scene change.
		DontDestroyOnLoad(this);
	}
	
	public void UserLogin( string uuid )
	{
		UserLoginRequest aSendData = new UserLoginRequest();
		aSendData.UUID = uuid;
		
		// Sent unencrypted. onLogin is passed as it stands at this moment, so handlers added after
		// this call do not receive this reply.
		RequestRemoteAPI<UserLoginRequest>( "user_login.aspx", aSendData, false, onLogin );
	}
	
	public void UserLogout( UInt64 user_idx )
	{
		UserLogoutRequest aSendData = new UserLogoutRequest();
		aSendData.UserIdx = user_idx;
		
		// Logout, like every request except login and create, is encrypted.
		RequestRemoteAPI<UserLogoutRequest>( "user_logout.aspx", aSendData, true, onLogout );
	}
	
	public void UserCreate( string uuid )
	{
		UserCreateRequest aSendData = new UserCreateRequest();
		aSendData.UUID = uuid;
		
		// Account creation is sent unencrypted, like login.
		RequestRemoteAPI<UserCreateRequest>( "user_create.aspx", aSendData, false, onUserCreate );
	}
	
	public void UserLoad( UInt64 user_idx )
	{
		UserLoadRequest aSendData = new UserLoadRequest();
		aSendData.UserIdx = user_idx;
		
		RequestRemoteAPI<UserLoadRequest>( "user_load.aspx", aSendData, true, onUserLoad );
	}
	
	public void UserSave( UInt64 user_idx, int lv, int exp, int score, int gold, int cristal )
	{
		UserSaveRequest aSendData = new UserSaveRequest();
		aSendData.UserIdx = user_idx;
		aSendData.Lv = lv;
		aSendData.Exp = exp;
		aSendData.Score = score;
		aSendData.Gold = gold;
		aSendData.Cristal = cristal;

		RequestRemoteAPI<UserSaveRequest>( "user_save.aspx", aSendData, true, onUserSave );
	}
	
	/// <summary>
	/// Each argument is copied into the request field of the same role; cl goes to Class.
	/// </summary>
	public void PlaneCreate( UInt64 user_idx, int plane_id, int cl, int bullet, int bomb_guage, int engine, int amor, int weapon, int serve, 
		int bonus_gold, int plazma, int magnetic, int charge, int guided, int laser )
	{
		PlaneCreateRequest aSendData = new PlaneCreateRequest();
		aSendData.UserIdx = user_idx;
		aSendData.PlaneID = plane_id;
		aSendData.Class = cl;
		aSendData.Bullet = bullet;
		aSendData.BombGuage = bomb_guage;
		aSendData.Engine = engine;
		aSendData.Amor = amor;
		aSendData.Weapon = weapon;
		aSendData.Serve = serve;
		aSendData.BonusGold = bonus_gold;
		aSendData.Plazma = plazma;
		aSendData.Magnetic = magnetic;
		aSendData.Charge = charge;
		aSendData.Guided = guided;
		aSendData.Laser = laser;
		
		RequestRemoteAPI<PlaneCreateRequest>( "plane_create.aspx", aSendData, true, onPlaneCreate );
	}
	
	public void PlaneDelete( UInt64 user_idx, UInt64 plane_idx )
	{
		PlaneDeleteRequest aSendData = new PlaneDeleteRequest();
		aSendData.UserIdx = user_idx;
		aSendData.PlaneIdx = plane_idx;

		RequestRemoteAPI<PlaneDeleteRequest>( "plane_delete.aspx", aSendData, true, onPlaneDelete );
	}
	
	public void PlaneList( UInt64 user_idx )
	{
		PlaneListRequest aSendData = new PlaneListRequest();
		aSendData.UserIdx = user_idx;
		
		RequestRemoteAPI<PlaneListRequest>( "plane_list.aspx", aSendData, true, onPlaneList );
	}
	
	public void PlaneSave( UInt64 user_idx, UInt64 plane_idx, int bullet, int bomb_guage, int engine, int amor, int weapon, int serve, 
		int bonus_gold, int plazma, int magnetic, int charge, int guided, int laser )
	{
		// Same fields as PlaneCreate, without plane id and class but with the plane index.
		PlaneSaveRequest aSendData = new PlaneSaveRequest();
		aSendData.UserIdx = user_idx;
		aSendData.PlaneIdx = plane_idx;
		aSendData.Bullet = bullet;
		aSendData.BombGuage = bomb_guage;
		aSendData.Engine = engine;
		aSendData.Amor = amor;
		aSendData.Weapon = weapon;
		aSendData.Serve = serve;
		aSendData.BonusGold = bonus_gold;
		aSendData.Plazma = plazma;
		aSendData.Magnetic = magnetic;
		aSendData.Charge = charge;
		aSendData.Guided = guided;
		aSendData.Laser = laser;
		
		RequestRemoteAPI<PlaneSaveRequest>( "plane_save.aspx", aSendData, true, onPlaneSave );
	}
	
	public void UserBuyItem( UInt64 user_idx, int slot, int buy_count, int buy_gold )
	{
		UserItemBuyRequest aSendData = new UserItemBuyRequest();
		aSendData.UserIdx = user_idx;
		aSendData.ItemSlot = slot;
		aSendData.ItemCount = buy_count;
		aSendData.TotalGold = buy_gold;
		
		// buy_gold is sent as the total price and is not computed from buy_count here.
		RequestRemoteAPI<UserItemBuyRequest>( "user_item_buy.aspx", aSendData, true, onUserBuyItem );
	}
	
	public void GameStart( UInt64 user_idx, int item1, int item2, int item3, int item4, int item5 )
	{
		GameStartRequest aSendData = new GameStartRequest();
		aSendData.UserIdx = user_idx;
		aSendData.ItemSlot1 = item1;
		aSendData.ItemSlot2 = item2;
		aSendData.ItemSlot3 = item3;
		aSendData.ItemSlot4 = item4;
		aSendData.ItemSlot5 = item5;
		
		// The five item slots are sent as given, in argument order.
		RequestRemoteAPI<GameStartRequest>( "game_start.aspx", aSendData, true, onGameStart );
	}
	
	private string BuildPostDataByCrypt<T>( T obj_data )
	{
		// Serializes first and then encrypts that text, so the payload is the cipher of exactly
		// what BuildPostData would send.
		string plain_data = DataSerializator.Serialize<T>( obj_data );
		return mCryptor.EnCryptData(plain_data);
	}
	
	private string BuildPostData<T>( T obj_data )
	{
		string plain_data = DataSerializator.Serialize<T>( obj_data );
		return plain_data;
	}

	private void RequestRemoteAPI<T>( string cmd, T obj_data, bool use_crypt, Action<string> ac )
	{
		Debug.Log( "call url :" + mHostName + cmd );
		// A use_crypt of false sends the serialized text as is.
		string post_data = use_crypt == false ? BuildPostData<T>( obj_data ) : BuildPostDataByCrypt<T>( obj_data );
		string url = mHostName + cmd;

		Debug.Log ( "post_data :" + post_data);
		WWWForm form = new WWWForm();
		form.AddField( "Data", post_data );

		// Passing form data makes WWW issue a POST; the request starts now and the coroutine only
		// waits for it.
		WWW www = new WWW( url, form.data, form.headers );
		// The coroutine runs on this component, so reply handling needs this component to stay
		// alive.
		StartCoroutine( AsyncRemoteAPI( www, ac ) );
	}

	IEnumerator AsyncRemoteAPI( WWW www, Action<string> ac )
	{
		yield return www;
		
		// On a transport error only the error is logged. The callback is not called, so
		// subscribers get no notice of failed requests.
		if ( www.error != null )
		{
			Debug.Log ( "err:" + www.error );
		}
		else
		{
			Debug.Log ( www.text );
			// ac is null when nobody had subscribed before the request was sent.
			if ( ac != null )
				ac( www.text );
			
		}

		// Releases the request after handling, on both the error and success paths.
		www.Dispose();
	}
}
