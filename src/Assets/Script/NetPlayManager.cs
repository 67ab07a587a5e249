/*
 * Sends the game's server requests and turns the replies into typed response objects. Each public
 * Request method wraps the caller's success callback in a lambda that maps the reply with
 * toPacking. It then builds a form from the request object with toPostParams and starts the
 * SendPostData coroutine against Global's BaseUrl or HashUrl, with a cmd query value. toPostParams
 * reflects over the request's public fields: QHash fields feed an MD5 code, QCrypt fields are
 * bundled and encrypted, and the rest become plain form fields. Failures reach the caller's failed
 * callback from three places: transport errors, replies that do not start with a brace, and
 * replies that carry ERRCODE. The Instance property creates the single tagged GameObject on first
 * use and registers LitJson importers for int-to-long values and for Base64, BZip2-packed list
 * strings.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Cryptography;
using NetModule;
using LitJson;
using QUATEBEX_User_Net_Info;
using ICSharpCode.SharpZipLib.BZip2;

//사용법. NetPlayManager.Instance.RequestInit(new REQ_INIT_V31(), OnRes_INIT);
public partial class NetPlayManager : MonoBehaviour
{
	//	---	---	---	---	---	---	---	---
	#region Variables

	//Singleton Instance
	private static NetPlayManager _instance = null;
	/// <summary>
	/// Lazily resolves the singleton. It first looks for a GameObject tagged NetworkMgr and builds
	/// one only if none exists. The tag has to be defined in the project's tag list, because Unity
	/// throws when an unknown tag is assigned. If a tagged object exists but has no NetPlayManager
	/// component, GetComponent gives null, _instance stays null, and the whole lookup runs again on
	/// the next access.
	/// </summary>
	public static NetPlayManager Instance
	{
		get
		{
			if(_instance == null)
			{
				// The lookup is by tag, so an object placed in a scene with this tag and the
				// component is reused instead of creating a second manager.
				var _this = GameObject.FindGameObjectWithTag("NetworkMgr");
				if(_this == null)
				{
					_this = new GameObject("NetPlayMgr");				
					var np = _this.AddComponent<NetPlayManager>();
					_this.tag = "NetworkMgr";

					// Keeps the manager alive across scene loads, so a scene change does not
					// destroy the object and stop pending request coroutines.
					GameObject.DontDestroyOnLoad(_this);

					// Json Import를 쩐한 정의부

					JsonMapper.RegisterImporter<int, long>(int32imp);
					// When a JSON string value is mapped onto a List<ScoreData> field, LitJson
					// calls unzippedList to decode it; a list sent as a real JSON array is mapped
					// normally. The five lines below do the same for their list types.
					JsonMapper.RegisterImporter<string,List<ScoreData>>(unzippedList<List<ScoreData>>);
					JsonMapper.RegisterImporter<string,List<MainFlightInfo>>(unzippedList<List<MainFlightInfo>>);
					JsonMapper.RegisterImporter<string,List<SubFlightInfo>>(unzippedList<List<SubFlightInfo>>);
					JsonMapper.RegisterImporter<string,List<MsgData>>(unzippedList<List<MsgData>>);
					JsonMapper.RegisterImporter<string,List<MissionData>>(unzippedList<List<MissionData>>);
					JsonMapper.RegisterImporter<string,List<ConditionData>>(unzippedList<List<ConditionData>>);
				}

				if(_this == null)
				{
					Debug.LogError("Not found NetPlayMgr");
					return null;
				}

				// Caches the component, so later accesses return it without searching by tag.
				_instance = _this.GetComponent<NetPlayManager>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Read on every call, so a change to Global.BaseUrl applies to the next request that is
	/// started.
	/// </summary>
	string BaseUrl
	{
		get
		{
			return Global.BaseUrl;
		}
	}

	/// <summary>
	/// Same pass-through for Global.HashUrl; which of the two bases a request uses is fixed in each
	/// Request method below.
	/// </summary>
	string HashUrl
	{
		get
		{
			return Global.HashUrl;
		}
	}
	#endregion


	/// <summary>
	/// Every Request method has this shape. The lambda turns the reply text into the response type
	/// via toPacking and calls the success callback only when that gives a non-null object. A
	/// server error or unparsable reply therefore reaches failed, and res_auth is not called. The
	/// method returns at once; the callbacks run later on Unity's main thread from the coroutine.
	/// failed may be null because each place that calls it uses ?.Invoke.
	/// </summary>
	public void RequestAuth(REQ_AUTH req_auth, Action<RES_AUTH> res_auth, Action<string, string> failed = null)
    {
        Action<string> myAction = (s) =>
        {
            RES_AUTH _res = toPacking<RES_AUTH>(s, failed);
            if(_res != null) res_auth(_res);
        };
	    
		// AUTH is posted to BaseUrl. The form built by toPostParams always ends with the code hash
		// field.
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", BaseUrl, "AUTH"), toPostParams(req_auth), myAction, failed));
	}

	/// <summary>
	/// The request type is the V31 variant, while RES_INIT has no version suffix. Extra reply
	/// members are skipped by toPacking's reader, so RES_INIT only needs fields for what callers
	/// read.
	/// </summary>
	public void RequestInit(REQ_INIT_V31 req_init, Action<RES_INIT> res_init, Action<string, string> failed = null)
    {
        Action<string> myAction = (s) =>
        {
            RES_INIT _res = toPacking<RES_INIT>(s, failed);
            if(_res != null) res_init(_res);
        };
	    
		// Requests are not queued. Two calls made back to back run as independent coroutines, and
		// their replies may arrive in either order, so a caller that needs an order must start the
		// next request from the previous success callback.
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "INIT_V31"), toPostParams(req_init), myAction, failed));
	}

	public void RequestStart(REQ_START_V31 req_start, Action<RES_START> res_start, Action<string, string> failed = null)
    {
        Action<string> myAction = (s) =>
        {
            RES_START _res = toPacking<RES_START>(s, failed);
            if(_res != null) res_start(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "START_V31"), toPostParams(req_start), myAction, failed));
	}

	/// <summary>
	/// Before sending, renders the same request as a query string with toUriParams and hands it to
	/// QFinishPacketUtil.SetFinishInfo. It then posts the request as a form to FINISH_V31 like the
	/// other methods.
	/// </summary>
	public void RequestFinishWarp(REQ_FINISH_V31 req_finish, Action<RES_FINISHWARP> res_finish, Action<string, string> failed = null)
	{
		// toUriParams and toPostParams walk the same fields in the same order and skip the same
		// null fields, so the query string and the posted form carry the same code value for one
		// request object.
		string url = toUriParams(req_finish);
		bool test = QFinishPacketUtil.Instance.SetFinishInfo(url);

        Action<string> myAction = (s) =>
        {
            RES_FINISHWARP _res = toPacking<RES_FINISHWARP>(s, failed);
            if(_res != null) res_finish(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "FINISH_V31"), toPostParams(req_finish), myAction, failed));	
	}
	
	// 클리어 재전송 실패 했을때 패킷 다시 보내기.
	public void RequestFinishWarpRetry(REQ_FINISH_V31 req_finish, Action<RES_FINISHWARP> res_finish, Action<string, string> failed = null)
	{
        // Unlike RequestFinishWarp, this path does not call QFinishPacketUtil.SetFinishInfo; it
        // posts the given request straight to the same FINISH_V31 command.
        Action<string> myAction = (s) =>
        {
            RES_FINISHWARP _res = toPacking<RES_FINISHWARP>(s, failed);
            if(_res != null) res_finish(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "FINISH_V31"), toPostParams(req_finish), myAction, failed));	
	}	
	
		public void RequestSendStar(REQ_SEND_STAR req_send_star, Action<RES_SEND_STAR> res_send_star, Action<string, string> failed = null)
    {
        Action<string> myAction = (s) =>
        {
            RES_SEND_STAR _res = toPacking<RES_SEND_STAR>(s, failed);
            if(_res != null) res_send_star(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "SENDSTAR"), toPostParams(req_send_star), myAction, failed));
	}

	public void RequestInvite(REQ_INVITE req_invite, Action<RES_INVITE> res_invite, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_INVITE _res = toPacking<RES_INVITE>(s, failed);
            if(_res != null) res_invite(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "INVITE"), toPostParams(req_invite), myAction, failed));	
	}	
	
		/// <summary>
		/// Nothing from the list reply is stored in this class, so a caller that later accepts a
		/// message has to keep the data it needs for RequestAcceptMsg itself.
		/// </summary>
		public void RequestListMsg(REQ_LIST_MSG_V31 req_list_msg, Action<RES_LIST_MSG> res_list_msg, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_LIST_MSG _res = toPacking<RES_LIST_MSG>(s, failed);
            if(_res != null) res_list_msg(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "LISTMSG_V31"), toPostParams(req_list_msg), myAction, failed));	
	}		
		public void RequestAcceptMsg(REQ_ACCEPT_MSG req_accept_msg, Action<RES_ACCEPT_MSG> res_accept_msg, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_ACCEPT_MSG _res = toPacking<RES_ACCEPT_MSG>(s, failed);
            if(_res != null) res_accept_msg(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "ACCEPTMSG"), toPostParams(req_accept_msg), myAction, failed));	
	}		

		/// <summary>
		/// RequestBuyCoreItem, RequestBuyStoreItem, RequestBuyStarItem and RequestBuyPeriodItem all
		/// take REQ_BUY_ITEM. Only the cmd value (BUY_CORE, BUY_STOREITEM, BUY_STAR, BUY_EXPIRE)
		/// and the response type differ, so one request object yields the same form and code hash
		/// for each.
		/// </summary>
		public void RequestBuyCoreItem(REQ_BUY_ITEM req_buy_item, Action<RES_BUY_CORE_ITEM> res_buy_item, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_BUY_CORE_ITEM _res = toPacking<RES_BUY_CORE_ITEM>(s, failed);
            if(_res != null) res_buy_item(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "BUY_CORE"), toPostParams(req_buy_item), myAction, failed));	
	}	

		public void RequestBuyStoreItem(REQ_BUY_ITEM req_buy_item, Action<RES_BUY_STORE_ITEM> res_buy_item, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_BUY_STORE_ITEM _res = toPacking<RES_BUY_STORE_ITEM>(s, failed);
            if(_res != null) res_buy_item(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "BUY_STOREITEM"), toPostParams(req_buy_item), myAction, failed));	
	}		
		public void RequestBuyStarItem(REQ_BUY_ITEM req_buy_item, Action<RES_BUY_STAR_ITEM> res_buy_item, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_BUY_STAR_ITEM _res = toPacking<RES_BUY_STAR_ITEM>(s, failed);
            if(_res != null) res_buy_item(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "BUY_STAR"), toPostParams(req_buy_item), myAction, failed));	
	}		
		public void RequestBuyPeriodItem(REQ_BUY_ITEM req_buy_item, Action<RES_BUY_PERIOD_ITEM> res_buy_item, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_BUY_PERIOD_ITEM _res = toPacking<RES_BUY_PERIOD_ITEM>(s, failed);
            if(_res != null) res_buy_item(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "BUY_EXPIRE"), toPostParams(req_buy_item), myAction, failed));	
	}		
		public void RequestPayment(REQ_PAYMENT req_payment, Action<RES_PAYMENT> res_payment, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_PAYMENT _res = toPacking<RES_PAYMENT>(s, failed);
            if(_res != null) res_payment(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "PAYMENT"), toPostParams(req_payment), myAction, failed));	
	}		

		public void RequestLeave(REQ_LEAVE req_leave, Action<RES_LEAVE> res_leave, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_LEAVE _res = toPacking<RES_LEAVE>(s, failed);
            if(_res != null) res_leave(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "LEAVE"), toPostParams(req_leave), myAction, failed));	
	}		

		public void RequestSelect(REQ_SELECT req_select, Action<RES_SELECT> res_select, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_SELECT _res = toPacking<RES_SELECT>(s, failed);
            if(_res != null) res_select(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "SELECT"), toPostParams(req_select), myAction, failed));	
	}
	public void RequestGiftbox(REQ_GIFTBOX req_giftbox, Action<RES_GIFTBOX> res_giftbox, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_GIFTBOX _res = toPacking<RES_GIFTBOX>(s, failed);
            if(_res != null) res_giftbox(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "GIFTBOX"), toPostParams(req_giftbox), myAction, failed));	
	}		
		
		

		public void RequestDecompose(REQ_DECOMPOSE req_decompose, Action<RES_DECOMPOSE> res_decompose, Action<string, string> failed = null)

	{
        Action<string> myAction = (s) =>
        {
            RES_DECOMPOSE _res = toPacking<RES_DECOMPOSE>(s, failed);
            if(_res != null) res_decompose(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "DECOMPOS"), toPostParams(req_decompose), myAction, failed));	
	}	
	
		public void RequestInvitedList(REQ_INVITED_LIST req_invited_list, Action<RES_INVITED_LIST> res_invited_list, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_INVITED_LIST _res = toPacking<RES_INVITED_LIST>(s, failed);
            if(_res != null) res_invited_list(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "INVITEDLIST"), toPostParams(req_invited_list), myAction, failed));	
	}	

	/// <summary>
	/// Although it is a V31 command, LIST_FRIEND_SCORE_V31 goes to BaseUrl rather than HashUrl.
	/// </summary>
	public void RequestListFriendScore(REQ_LIST_FRIEND_SCORE_V31 req_list_friend_score, Action<RES_LIST_FRIEND_SCORE> res_list_friend_score, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_LIST_FRIEND_SCORE _res = toPacking<RES_LIST_FRIEND_SCORE>(s, failed);
            if(_res != null) res_list_friend_score(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", BaseUrl, "LIST_FRIEND_SCORE_V31"), toPostParams(req_list_friend_score), myAction, failed));	
	}	

	public void RequestOption(REQ_OPTION req_option, Action<RES_OPTION> res_option, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_OPTION _res = toPacking<RES_OPTION>(s, failed);
            if(_res != null) res_option(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", BaseUrl, "OPTION"), toPostParams(req_option), myAction, failed));	
	}

	/// <summary>
	/// CONTINUE goes to BaseUrl. RequestGoldContinue further down sends a different request type to
	/// RELAYGAME_V32 on HashUrl.
	/// </summary>
	public void RequestContinue(REQ_CONTINUE req_continue, Action<RES_CONTINUE> res_continue, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_CONTINUE _res = toPacking<RES_CONTINUE>(s, failed);
            if(_res != null) res_continue(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", BaseUrl, "CONTINUE"), toPostParams(req_continue), myAction, failed));
	}
	
		/// <summary>
		/// From here through RequestChangeSubForce, the Main and Sub methods form parallel pairs
		/// (unlock, upgrade, change, forced change), and all of them post to BaseUrl.
		/// </summary>
		public void RequestUnlockMain(REQ_UNLOCK_MAIN req_unlockMain, Action<RES_UNLOCK_MAIN> res_unlockMain, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_UNLOCK_MAIN _res = toPacking<RES_UNLOCK_MAIN>(s, failed);
            if(_res != null) res_unlockMain(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", BaseUrl, "UNLOCK_MAIN"), toPostParams(req_unlockMain), myAction, failed));	
	}	

		public void RequestUnlockSub(REQ_UNLOCK_SUB req_unlockSub, Action<RES_UNLOCK_SUB> res_unlockSub, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_UNLOCK_SUB _res = toPacking<RES_UNLOCK_SUB>(s, failed);
            if(_res != null) res_unlockSub(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", BaseUrl, "UNLOCK_SUB"), toPostParams(req_unlockSub), myAction, failed));	
	}	

		public void RequestUpgradeMain(REQ_UPGRADE_MAIN req_upgrade_main, Action<RES_UPGRADE_MAIN> res_upgrade_main, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_UPGRADE_MAIN _res = toPacking<RES_UPGRADE_MAIN>(s, failed);
            if(_res != null) res_upgrade_main(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", BaseUrl, "UPGRADE_MAIN"), toPostParams(req_upgrade_main), myAction, failed));	
	}	
		public void RequestUpgradeSub(REQ_UPGRADE_SUB req_upgrade_sub, Action<RES_UPGRADE_SUB> res_upgrade_sub, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_UPGRADE_SUB _res = toPacking<RES_UPGRADE_SUB>(s, failed);
            if(_res != null) res_upgrade_sub(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", BaseUrl, "UPGRADE_SUB"), toPostParams(req_upgrade_sub), myAction, failed));	
	}

		public void RequestChangeMain(REQ_CHANGE_MAIN req_change_main, Action<RES_CHANGE_MAIN> res_change_main, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_CHANGE_MAIN _res = toPacking<RES_CHANGE_MAIN>(s, failed);
            if(_res != null) res_change_main(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", BaseUrl, "CHANGE_MAIN"), toPostParams(req_change_main), myAction, failed));	
	}	

	public void RequestChangeSub(REQ_CHANGE_SUB req_change_sub, Action<RES_CHANGE_SUB> res_change_sub, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_CHANGE_SUB _res = toPacking<RES_CHANGE_SUB>(s, failed);
            if(_res != null) res_change_sub(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", BaseUrl, "CHANGE_SUB"), toPostParams(req_change_sub), myAction, failed));	
	}		
	
		public void RequestChangeMainForce(REQ_CHANGE_MAIN_FORCE req_change_main_force, Action<RES_CHANGE_MAIN_FORCE> res_change_main_force, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_CHANGE_MAIN_FORCE _res = toPacking<RES_CHANGE_MAIN_FORCE>(s, failed);
            if(_res != null) res_change_main_force(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", BaseUrl, "CHANGE_MAIN_FORCE"), toPostParams(req_change_main_force), myAction, failed));	
	}		
	public void RequestChangeSubForce(REQ_CHANGE_SUB_FORCE req_change_sub_force, Action<RES_CHANGE_SUB_FORCE> res_change_sub_force, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_CHANGE_SUB_FORCE _res = toPacking<RES_CHANGE_SUB_FORCE>(s, failed); 
            if(_res != null) res_change_sub_force(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", BaseUrl, "CHANGE_SUB_FORCE"), toPostParams(req_change_sub_force), myAction, failed));	
	}			
	
	
	
		/// <summary>
		/// GROUP_CREATE is the only group command sent to HashUrl; every other GROUP_ command below
		/// uses BaseUrl.
		/// </summary>
		public void RequestGroupCreate(REQ_GROUP_CREATE req_group_create, Action<RES_GROUP_CREATE> res_group_create, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_GROUP_CREATE _res = toPacking<RES_GROUP_CREATE>(s, failed);
            if(_res != null) res_group_create(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "GROUP_CREATE"), toPostParams(req_group_create), myAction, failed));	
	}	
		public void RequestGroupInvite(REQ_GROUP_INVITE req_group_invite, Action<RES_GROUP_INVITE> res_group_invite, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_GROUP_INVITE _res = toPacking<RES_GROUP_INVITE>(s, failed);
            if(_res != null) res_group_invite(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", BaseUrl, "GROUP_INVITE"), toPostParams(req_group_invite), myAction, failed));	
	}		
		public void RequestGroupInfo(REQ_GROUP_INFO req_group_info, Action<RES_GROUP_INFO> res_group_info, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_GROUP_INFO _res = toPacking<RES_GROUP_INFO>(s, failed);
            if(_res != null) res_group_info(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", BaseUrl, "GROUP_INFO"), toPostParams(req_group_info), myAction, failed));	
	}		
		public void RequestGroupRequest(REQ_GROUP_REQUEST req_group_request, Action<RES_GROUP_REQUEST> res_group_request, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_GROUP_REQUEST _res = toPacking<RES_GROUP_REQUEST>(s, failed);
            if(_res != null) res_group_request(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", BaseUrl, "GROUP_REQUEST"), toPostParams(req_group_request), myAction, failed));	
	}	
		public void RequestGroupLeave(REQ_GROUP_LEAVE req_group_leave, Action<RES_GROUP_LEAVE> res_group_leave, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_GROUP_LEAVE _res = toPacking<RES_GROUP_LEAVE>(s, failed);
            if(_res != null) res_group_leave(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", BaseUrl, "GROUP_LEAVE"), toPostParams(req_group_leave), myAction, failed));	
	}

		public void RequestGroupDestroy(REQ_GROUP_DESTROY req_group_destroy, Action<RES_GROUP_DESTROY> res_group_destroy, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_GROUP_DESTROY _res = toPacking<RES_GROUP_DESTROY>(s, failed);
            if(_res != null) res_group_destroy(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", BaseUrl, "GROUP_DESTROY"), toPostParams(req_group_destroy), myAction, failed));	
	}	
		public void RequestGroupComment(REQ_GROUP_COMMENT req_group_comment, Action<RES_GROUP_COMMENT> res_group_comment, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_GROUP_COMMENT _res = toPacking<RES_GROUP_COMMENT>(s, failed);
            if(_res != null) res_group_comment(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", BaseUrl, "GROUP_COMMENT"), toPostParams(req_group_comment), myAction, failed));	
	}	
		public void RequestGroupResult(REQ_GROUP_RESULT req_group_result, Action<RES_GROUP_RESULT> res_group_result, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_GROUP_RESULT _res = toPacking<RES_GROUP_RESULT>(s, failed);
            if(_res != null) res_group_result(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", BaseUrl, "GROUP_RESULT"), toPostParams(req_group_result), myAction, failed));	
	}	
	
		/// <summary>
		/// CHECKIN is the last BaseUrl command in this file. Every Request method from
		/// RequestCoupon onward posts to HashUrl.
		/// </summary>
		public void RequestCheckIn(REQ_CHECKIN req_checkIn, Action<RES_CHECKIN> res_checkIn, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_CHECKIN _res = toPacking<RES_CHECKIN>(s, failed);
            if(_res != null) res_checkIn(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", BaseUrl, "CHECKIN"), toPostParams(req_checkIn), myAction, failed));	
	}	

		public void RequestCoupon(REQ_COUPON req_coupon, Action<RES_COUPON> res_coupon, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_COUPON _res = toPacking<RES_COUPON>(s, failed);
            if(_res != null) res_coupon(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "COUPON"), toPostParams(req_coupon), myAction, failed));	
	}	

		public void RequestStarTick(REQ_STARTICK req_startick, Action<RES_STARTICK> res_startick, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_STARTICK _res = toPacking<RES_STARTICK>(s, failed);
            if(_res != null) res_startick(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "STARTICK"), toPostParams(req_startick), myAction, failed));	
	}	
		
		public void RequestReview(REQ_REVIEW req_review, Action<RES_REVIEW> res_review, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_REVIEW _res = toPacking<RES_REVIEW>(s, failed);
            if(_res != null) res_review(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "REVIEW"), toPostParams(req_review), myAction, failed));	
	}	
	
		public void RequestUPFriend(REQ_UPFRIEND_V31 req_upfriend, Action<RES_UPFRIEND> res_upfriend, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_UPFRIEND _res = toPacking<RES_UPFRIEND>(s, failed);
            if(_res != null) res_upfriend(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "UPFRIEND_V31"), toPostParams(req_upfriend), myAction, failed));	
	}	

		public void RequestProud(REQ_PROUD req_proud, Action<RES_PROUD> res_proud, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_PROUD _res = toPacking<RES_PROUD>(s, failed);
            if(_res != null) res_proud(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "PROUD"), toPostParams(req_proud), myAction, failed));	
	}	


		public void RequestConfigInfo(REQ_CONFIG_INFO req_config, Action<RES_CONFIG_INFO> res_config, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_CONFIG_INFO _res = toPacking<RES_CONFIG_INFO>(s, failed);
            if(_res != null) res_config(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "CONFIG_INFO"), toPostParams(req_config), myAction, failed));	
	}	


		/// <summary>
		/// EVENTCHECK and EVENTCONFIRM are separate round trips with separate callbacks. Nothing
		/// here links a confirm to an earlier check.
		/// </summary>
		public void RequestEventCheck(REQ_EVENTCHECK req_eventcheck, Action<RES_EVENTCHECK> res_eventcheck, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_EVENTCHECK _res = toPacking<RES_EVENTCHECK>(s, failed);
            if(_res != null) res_eventcheck(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "EVENTCHECK"), toPostParams(req_eventcheck), myAction, failed));	
	}
		public void RequestEventConfirm(REQ_EVENTCONFIRM req_eventconfirm, Action<RES_EVENTCONFIRM> res_eventconfirm, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_EVENTCONFIRM _res = toPacking<RES_EVENTCONFIRM>(s, failed);
            if(_res != null) res_eventconfirm(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "EVENTCONFIRM"), toPostParams(req_eventconfirm), myAction, failed));	
	}
		public void RequestGiveFlight(REQ_GIVEFLIGHT req_giveflight, Action<RES_GIVEFLIGHT> res_giveflight, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_GIVEFLIGHT _res = toPacking<RES_GIVEFLIGHT>(s, failed);
            if(_res != null) res_giveflight(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "GIVEFLIGHT"), toPostParams(req_giveflight), myAction, failed));	
	}
	public void RequestGradeReward(REQ_GRADEREWARD req_gradereward, Action<RES_GRADEREWARD> res_gradereward, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_GRADEREWARD _res = toPacking<RES_GRADEREWARD>(s, failed);
            if(_res != null) res_gradereward(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "GRADEREWARD"), toPostParams(req_gradereward), myAction, failed));	
	}	
	public void RequestLobbyTutorial(REQ_LOBBYTUTORIAL req_LobbyTutorial, Action<RES_LOBBYTUTORIAL> res_LobbyTutorial, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_LOBBYTUTORIAL _res = toPacking<RES_LOBBYTUTORIAL>(s, failed);
            if(_res != null) res_LobbyTutorial(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "LOBBYTUTORIAL"), toPostParams(req_LobbyTutorial), myAction, failed));	
	}		
	
	/// <summary>
	/// PACKAGEITEM_V31 and BUYPACKAGEITEM_V31 both post to HashUrl. The buy call uses its own
	/// request type rather than the REQ_BUY_ITEM shared by the other buy methods.
	/// </summary>
	public void RequestPackageItem(REQ_PACKAGEITEM_V31 req_PackageItem, Action<RES_PACKAGEITEM> res_PackageItem, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_PACKAGEITEM _res = toPacking<RES_PACKAGEITEM>(s, failed);
            if(_res != null) res_PackageItem(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "PACKAGEITEM_V31"), toPostParams(req_PackageItem), myAction, failed));	
	}	
	public void RequestBuyPackageItem(REQ_BUYPACKAGEITEM_V31 req_BuyPackageItem, Action<RES_BUYPACKAGEITEM> res_BuyPackageItem, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_BUYPACKAGEITEM _res = toPacking<RES_BUYPACKAGEITEM>(s, failed);
            if(_res != null) res_BuyPackageItem(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "BUYPACKAGEITEM_V31"), toPostParams(req_BuyPackageItem), myAction, failed));	
	}		
	
	public void RequestPartsList(REQ_PARTSLIST req_PartsList, Action<RES_PARTSLIST> res_PartsList, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_PARTSLIST _res = toPacking<RES_PARTSLIST>(s, failed);
            if(_res != null) res_PartsList(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "PARTSLIST"), toPostParams(req_PartsList), myAction, failed));	
	}		
	public void RequestEquipParts(REQ_EQUIPPARTS req_EquipParts, Action<RES_EQUIPPARTS> res_EquipParts, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_EQUIPPARTS _res = toPacking<RES_EQUIPPARTS>(s, failed);
            if(_res != null) res_EquipParts(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "EQUIPPARTS"), toPostParams(req_EquipParts), myAction, failed));	
	}		
	public void RequestCombineParts(REQ_COMBINEPARTS req_CombineParts, Action<RES_COMBINEPARTS> res_CombineParts, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_COMBINEPARTS _res = toPacking<RES_COMBINEPARTS>(s, failed);
            if(_res != null) res_CombineParts(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "COMBINEPARTS"), toPostParams(req_CombineParts), myAction, failed));	
	}	
	
	/// <summary>
	/// MISSIONCHECK_V31 and MISSIONCONFIRM_V31 each start their own coroutine. To confirm only
	/// after a check succeeded, call RequestMissionConfirm from the check's success callback.
	/// </summary>
	public void RequestMissionCheck(REQ_MISSIONCHECK_V31 req_MissionCheck, Action<RES_MISSIONCHECK> res_MissionCheck, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_MISSIONCHECK _res = toPacking<RES_MISSIONCHECK>(s, failed);
            if(_res != null) res_MissionCheck(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "MISSIONCHECK_V31"), toPostParams(req_MissionCheck), myAction, failed));	
	}	
	
	public void RequestMissionConfirm(REQ_MISSIONCONFIRM_V31 req_MissionConfirm, Action<RES_MISSIONCONFIRM> res_MissionConfirm, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_MISSIONCONFIRM _res = toPacking<RES_MISSIONCONFIRM>(s, failed);
            if(_res != null) res_MissionConfirm(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "MISSIONCONFIRM_V31"), toPostParams(req_MissionConfirm), myAction, failed));	
	}		
	
	public void RequestGachaRandomCapSule(REQ_GACHA req_RandomCapSule, Action<RES_GACHA> res_RandomCapSule, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_GACHA _res = toPacking<RES_GACHA>(s, failed);
            if(_res != null) res_RandomCapSule(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "RANDOMCAPSULE_V31"), toPostParams(req_RandomCapSule), myAction, failed));	
	}	
	
	
	/// <summary>
	/// Sends REQ_RELAYGAME under RELAYGAME_V32, the only V32 command in this file; the success
	/// callback receives RES_RELAYGAME.
	/// </summary>
	public void RequestGoldContinue(REQ_RELAYGAME req_RELAYGAME, Action<RES_RELAYGAME> res_GoldContinue, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_RELAYGAME _res = toPacking<RES_RELAYGAME>(s, failed);
            if(_res != null) res_GoldContinue(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "RELAYGAME_V32"), toPostParams(req_RELAYGAME), myAction, failed));	
	}
	public void RequestWakeUp(REQ_WAKEUP req_WakeUp, Action<RES_WAKEUP> res_WakeUp, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_WAKEUP _res = toPacking<RES_WAKEUP>(s, failed);
            if(_res != null) res_WakeUp(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "WAKEUP"), toPostParams(req_WakeUp), myAction, failed));	
	}	
	
	public void RequestWakeUpCheck(REQ_WAKEUPCHECK req_WakeUpCheck, Action<RES_WAKEUPCHECK> res_WakeUpCheck, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_WAKEUPCHECK _res = toPacking<RES_WAKEUPCHECK>(s, failed);
            if(_res != null) res_WakeUpCheck(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "WAKEUPCHECK"), toPostParams(req_WakeUpCheck), myAction, failed));	
	}		
	
	/// <summary>
	/// Like every Request method, this returns before the server answers, so results are available
	/// only inside the callbacks.
	/// </summary>
	public void RequestFriendStatusCheck(REQ_FRIENDSTATUSCHECK req_FriendStatusCheck, Action<RES_FRIENDSTATUSCHECK> res_FriendStatusCheck, Action<string, string> failed = null)
	{
        Action<string> myAction = (s) =>
        {
            RES_FRIENDSTATUSCHECK _res = toPacking<RES_FRIENDSTATUSCHECK>(s, failed);
            if(_res != null) res_FriendStatusCheck(_res);
        };
	    
		Coroutine h = StartCoroutine(SendPostData(String.Format("{0}?cmd={1}", HashUrl, "FRIENDSTATUSCHECK"), toPostParams(req_FriendStatusCheck), myAction, failed));	
	}



	/// <summary>
	/// Exception type that carries the name of a target type in targettype. It is private and
	/// nested, so only code inside NetPlayManager can refer to it by type.
	/// </summary>
	private sealed class PacketParserNotFound : Exception
    {
        public string targettype;

        public PacketParserNotFound(string targettype)
        {
            this.targettype = targettype;
        }
    }


	//	---	---	---	---	---	---	---	---
	#region Methods

	//Send Data
	IEnumerator SendData(string url, Action<string> successFunc, Action<string, string> failedFunc)
    {
        // Issues a GET to url with Unity's WWW and waits frame by frame until it is done. A
        // non-empty error string sends ("error", message) to failedFunc and ends the coroutine;
        // otherwise the body text goes to successFunc.
        using (WWW _www = new WWW(url))
        {
            float timer = 0.0f;
            float timeout = 15.0f;

            while (false == _www.isDone && timeout > timer)
            {
                timer += Time.deltaTime;
                yield return null;
            }

            while (false == _www.isDone) yield return null;

            // Any non-empty error takes precedence over the body, so successFunc is not called
            // even when some text was received.
            if (false == string.IsNullOrEmpty(_www.error))
            {
                Debug.LogError($"error : {_www.error}");
                failedFunc?.Invoke("error", _www.error);
                yield break;
            }

            // Runs inside the using block, before the WWW is disposed; with a null successFunc the
            // reply is simply dropped.
            successFunc?.Invoke(_www.text);
        }
    }
	
	//Send Post Data
	IEnumerator SendPostData(string url, WWWForm postData, Action<string> successFunc, Action<string, string> failedFunc)
    {
        // Same flow as SendData, but the form turns the request into a POST carrying the fields
        // built by toPostParams. Every Request method above goes through here.
        using (WWW _www = new WWW(url, postData))
        {
            float timer = 0.0f;
            float timeout = 10.0f;

            while (false == _www.isDone && timeout > timer)
            {
                timer += Time.deltaTime;
                yield return null;
            }

            while (false == _www.isDone) yield return null;

            if (false == string.IsNullOrEmpty(_www.error))
            {
                Debug.LogError($"error : {_www.error}");
                // Transport failures always report the first argument as "error", the same as
                // toPacking's parse failure. Callers tell them apart only by the second string;
                // server errors pass ERRCODE instead.
                failedFunc?.Invoke("error", _www.error);
                yield break;
            }

            // Every successful reply body is written to the Unity log before it is handed to the
            // mapping lambda.
            Debug.Log($"Res: {_www.text}");
            successFunc?.Invoke(_www.text);
        }
    }
	
	/// <summary>
	/// Builds the POST form from the public fields of T. Plain fields become form entries by name,
	/// QHash values are concatenated into a hash input, and QCrypt fields are collected,
	/// JSON-encoded, encrypted and sent as one ahcd field. Example: id="7" [QHash], key="k9"
	/// [QHash, Hide], memo="hi", gem="30" [QCrypt]. The form gets id=7, memo=hi, then ahcd from
	/// {"gem":"30"}, then code=MD5("7k9").
	/// </summary>
	WWWForm toPostParams<T>(T protocol)
	{
		Type type = typeof(T);
		WWWForm retForm = new WWWForm();
		StringBuilder sb = new StringBuilder();
		Dictionary<string, string> retDic = new Dictionary<string, string>();

		// Type.GetFields() returns public fields only, so private fields are never sent. The hash
		// input follows the order in which GetFields returns them.
		FieldInfo[] fields = type.GetFields();
		foreach(FieldInfo fi in fields)
		{
			try
			{
				// A null field throws here. The catch below then skips that field entirely, so it
				// is neither sent nor part of the hash.
				string value = fi.GetValue(protocol).ToString();
				bool isHide = false;
				bool isCrypt = false;

				object[] attributes = fi.GetCustomAttributes(typeof(QHashAttribute), true);
				foreach(object att in attributes)
				{
					QHashAttribute qHash = att as QHashAttribute;
					if(qHash != null)
					{
						// Values are concatenated without separators in field order; for example
						// "12" followed by "abc" gives the hash input "12abc".
						sb.Append(value);
						// Hide keeps the value out of the plain form, but the value has already
						// been added to the hash input.
						isHide = qHash.Hide;
						break;
					}
				}
				
				attributes = fi.GetCustomAttributes(typeof(QCryptAttribute), true);
				foreach(object att in attributes)
				{
					if(att is QCryptAttribute)
					{
						isCrypt = true;
						break;
					}
				}

				// Each field ends up in exactly one of three places. It is a plain form entry
				// unless it is hidden or QCrypt; QCrypt fields go only into retDic, whether hidden
				// or not; hidden fields that are not QCrypt appear only in the hash.
				if(!isHide && !isCrypt) retForm.AddField(fi.Name, value);
				if(isCrypt) retDic.Add(fi.Name, value);
			}
			catch(NullReferenceException nre)
			{
				// Only NullReferenceException is caught. Any other exception from GetValue,
				// ToString or Add leaves toPostParams and the Request method that called it, so no
				// coroutine is started.
				Debug.LogError( String.Format("필드({1})의 값이 null이다.{0}", nre.Message, fi.Name) );
			}
		}

		// The encrypted bundle is added only when at least one QCrypt field had a value, so
		// requests without such fields carry no ahcd entry.
		if(0 < retDic.Count) retForm.AddField("ahcd", EnCryptParams(retDic));
		// code is always added, after all other fields, even when no field is marked QHash.
		retForm.AddField("code", GetMd5Hash(sb.ToString()));
		return retForm;
	}

	/// <summary>
	/// Builds a query string from the same fields as toPostParams, for example
	/// "id=7&amp;memo=hi&amp;code=" followed by MD5("7k9") for the sample request described there.
	/// QHash values feed the hash, and Hide keeps a field out of the pairs.
	/// </summary>
	string toUriParams<T>(T protocol)
	{
		Type type = typeof(T);
		StringBuilder sb = new StringBuilder();
		StringBuilder sbHash = new StringBuilder();

		FieldInfo[] fields = type.GetFields();
		foreach(FieldInfo fi in fields)
		{
			try
			{
				string value = fi.GetValue(protocol).ToString();
				bool isHide = false;

				// Reads all attributes, inherited ones included, and stops at the first QHash.
				// QCrypt marks are not checked here, so those fields are written as ordinary
				// pairs.
				var cs = fi.GetCustomAttributes(true);
				foreach(Attribute att in cs)
				{
					QHashAttribute qHash = att as QHashAttribute;
					if(qHash != null)
					{
						sbHash.Append(value);
						isHide = qHash.Hide;
						break;
					}
				}

				if(!isHide)
				{
					// Only fields declared as string are URL-escaped; numbers and other types are
					// written using ToString as is.
					if(typeof(string).Equals(fi.FieldType)) 
						value = WWW.EscapeURL(value);
					// Every pair ends with '&'; the code pair appended after the loop closes the
					// string without a trailing separator.
					sb.AppendFormat("{0}={1}&", fi.Name, value);
				}
			}
			catch(NullReferenceException nre)
			{
				Debug.LogError( String.Format("필드({1})의 값이 null이다.{0}", nre.Message, fi.Name) );
			}
		}
		sb.AppendFormat("code={0}", GetMd5Hash(sbHash.ToString()));

		return sb.ToString();
	}

	//Crypt : QCrypt 필드(이름, 값)를 JSON으로 묶어 게임 보안키로 암호화
	string EnCryptParams(Dictionary<string, string> cryptParams)
	{
		// The map is serialised by LitJson, for example {"gem":"30"}, and the resulting text is
		// passed to QCameraUtil.Instance.EncryptString. The encrypted string becomes the single
		// ahcd form field.
		return QCameraUtil.Instance.EncryptString(JsonMapper.ToJson(cryptParams));
	}

	//Encode
	string encode(string source) {
		// Uses Encoding.Default, the platform's default encoding, unlike the UTF-8 used by
		// GetMd5Hash and unzippedList, and returns those bytes as Base64 text.
		Byte[] bytes			= System.Text.Encoding.Default.GetBytes(source);
		return Convert.ToBase64String(bytes);
	}

	//responseString을 클래스로 packing
    T toPacking<T>(string protocol, Action<string, string> failed) where T : new()
    {
		var ret = new T();

        // Only replies whose first character is '{' are mapped. A leading space, a JSON array or
        // an HTML error page goes to failed as a parse error, and default(T), null for these
        // response classes, is returned.
        if (false == protocol.StartsWith("{"))
        {
            failed?.Invoke("error", "response parse error");
            return default(T);
        }

        // SimpleJSON is used only to look for the error member; the typed mapping below is done by
        // LitJson on the original text.
        var res = SimpleJSON.JSON.Parse(protocol);
        Debug.Log($"Res: {protocol}");

        // Any reply containing ERRCODE counts as a failure, even if it also holds normal data.
        // failed receives the ERRCODE and ERRMSG nodes converted to strings.
        if (res.IsContain("ERRCODE"))
        {
            var attribute = res["ERRCODE"];
            failed?.Invoke(attribute, res["ERRMSG"]);
            return default(T);
        }

        var reader = new JsonReader(protocol);
        // SkipNonMembers makes LitJson ignore reply members that have no matching field in T
        // instead of throwing.
        reader.SkipNonMembers = true;

        // A type mismatch that no registered importer covers throws here. The exception leaves the
        // success lambda and the coroutine, so neither the caller's success callback nor failed
        // runs.
        ret = JsonMapper.ToObject<T>(reader);

        return ret;
    }

	/// <summary>
	/// Hashes the UTF-8 bytes of the input with MD5 and returns the 16-byte digest as lowercase
	/// hexadecimal text. toPostParams and toUriParams send this value as the code field.
	/// </summary>
	static string GetMd5Hash(string strToEncrypt)
    {
        //입력받은 문자열을 바이트 배열로 변환
        var ue = new UTF8Encoding();
        var bytes = ue.GetBytes(strToEncrypt);

        //바이트 배열을 해싱한 후 그결과를 다시 바이트 배열로 저장
        var md5 = new MD5CryptoServiceProvider();
        var hashBytes = md5.ComputeHash(bytes);

        //해싱된 바이트 배열을 문자열 형식으로 변환
        var hashString = string.Empty;
        // Each byte is formatted in base 16 and left-padded to two digits, e.g. 0x0A gives "a" and
        // then "0a", so 16 bytes give 32 characters.
        for(var i = 0; i < hashBytes.Length; i++) hashString += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        return hashString.PadLeft(32, '0');
	}

	/// <summary>
	/// Registered as a LitJson importer in Instance. It widens a JSON integer read as int so it can
	/// fill a long field; every int value fits in a long.
	/// </summary>
	public static long int32imp(int value)
	{
		return (long)value;
	}

	// json
	public static T unzippedList<T>(string value) {
		// Decodes a list that the server sent as a string. The string is Base64 holding a 4-byte
		// length prefix followed by BZip2 data. The decompressed bytes are read as UTF-8 JSON and
		// mapped to T, for example List<MsgData>, by LitJson.
		string value_decode;
		MemoryStream src = null;
		BZip2InputStream bZip2Input = null;
		byte[] result;
		// Convert.FromBase64String throws FormatException on text that is not valid Base64, which
		// aborts mapping of the whole reply.
		src = new MemoryStream( Convert.FromBase64String(value) );
		using(BinaryReader reader = new BinaryReader(src, Encoding.UTF8)) {
			// The first four bytes, read little-endian by BinaryReader, give the decompressed byte
			// count; a prefix of 120 makes a 120-byte buffer. A negative count makes the array
			// allocation throw.
			Int32 size = reader.ReadInt32();
			// The BZip2 stream reads from src, which now sits just past the prefix, so the
			// compressed data starts at the fifth byte of the decoded Base64.
			bZip2Input = new BZip2InputStream( src );
			result = new byte[size];
			int n = bZip2Input.Read(result, 0, result.Length);
			bZip2Input.Close();
			src.Close();
			// The whole buffer is decoded as UTF-8, so the JSON text spans exactly the number of
			// bytes given by the prefix.
			value_decode = Encoding.UTF8.GetString(result);
			reader.Close();
		}
		return JsonMapper.ToObject<T>(value_decode);
	}

	/// <summary>
	/// Copies src into dest in 4096-byte chunks until Read returns 0. Neither stream is closed or
	/// rewound here, so dest's position ends just after the copied bytes.
	/// </summary>
	public static void CopyTo(Stream src, Stream dest) {
		byte[] bytes = new byte[4096];
		int cnt;
		while ((cnt = src.Read(bytes, 0, bytes.Length)) != 0) 
		dest.Write(bytes, 0, cnt);
	}

	public static byte[] Zip(string value) {
		byte[] data = Encoding.UTF8.GetBytes(value);
		return data;
	}
	#endregion
	
}
