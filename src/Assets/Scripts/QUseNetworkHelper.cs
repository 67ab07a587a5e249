/*
 * Bridges game screens and the network layer. Each Send method may show a keyed wait indicator
 * through WaitNetworkMgr.Ins.Show, then passes the request to NetPlayManager.Instance with a
 * success handler and a failure handler from this class. Success handlers copy the response into
 * the shared Global state (Global.Player, Global.Account, Global.Group), refresh whatever lobby,
 * hangar or game UI is present, and hide the indicator under the same key; res_fail and
 * res_fail_Money instead force-hide every indicator and show an error box. Login is a chain in
 * which each response sends the next request: auth, init, parts list, invited list, mailbox, group
 * info when the player has a group, friend scores, and friend status, which shows the notice popup
 * and hides "LOGIN_PROCESS". Several handlers read state that the matching Send method left on
 * this component (the group comment, the push-invite flag, the group-creation flag and the
 * in-flight guards), so each Send call has to come before its handler.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets ;
using QNetComm;
using System.Runtime.Serialization.Json;

public class QUseNetworkHelper : MonoBehaviour {

	// 전역으로 접근 가능하게
	static QUseNetworkHelper Instance ;
	/// <summary>
	/// Lazy accessor. It returns the cached instance, or else the first QUseNetworkHelper found in
	/// the loaded scene, or else a new GameObject named "UseNetworkHelper" with a fresh component.
	/// A freshly created component has null inspector references such as m_GachaPanel,
	/// m_PartsManagePanel and m_WakeUpUserSystemMgr. Handlers that use those references therefore
	/// need the scene copy.
	/// </summary>
	public static QUseNetworkHelper Get {
		get {
			if(null == Instance) {
				Instance = (QUseNetworkHelper) GameObject.FindObjectOfType(typeof(QUseNetworkHelper)) ;
				if(null == Instance) {
					GameObject inst = new GameObject("UseNetworkHelper") ;
					Instance = inst.AddComponent(typeof(QUseNetworkHelper)) as QUseNetworkHelper ;
				}
				
			}
			return Instance ;
		}
	}

	// 네트워킹 기능 초기화
	void  Start (){
		// Most response handlers call CommonMessage.GetComponent without checking CommonMessage
		// for null. This tag lookup therefore has to find the message box object before the first
		// response that opens a message arrives.
		CommonMessage = GameObject.FindWithTag("CommonMessageBox");
	}
	
	void Update(){
	}

	// clean singleton
	void OnApplicationQuit()
	{
		// Clearing the static reference at quit means a later access through Get searches the
		// scene again instead of handing out the component that is being torn down.
		Instance = null;
	}	

	void Init() {
	}

	/// <summary>
	/// Set to true by SendGroupCreate. GroupInfoRefresh reads it and opens the party invite popup
	/// only while it is true and no group existed before the refresh.
	/// </summary>
	public bool CreateWarpGroup = false;
	/// <summary>
	/// Copied from REQ_ACCEPT_MSG.accept by both accept-message Send methods.
	/// res_accept_msg_success reads it for group-invitation messages to decide whether to switch to
	/// the ranking tab and fetch group info.
	/// </summary>
	public bool InvitedByPush = false;
	public GameObject CommonMessage;
	/// <summary>
	/// Holder of the NoticeHelper. res_FriendStatusCheck uses it for the regular notice popup at
	/// the end of login, and res_fail uses it for the version-update notice on code 104.
	/// </summary>
	public GameObject CommonNotice;
	/// <summary>
	/// Holder of the WebNoticeHelper. res_FriendStatusCheck uses it when
	/// Global.Account.WebNoticeList has entries.
	/// </summary>
	public GameObject CommonWebNotice;

	/// <summary>
	/// Static copy of the last comment passed to SendGroupComment. res_group_comment reads only
	/// Result from its response, so it takes the text from here when Result is true.
	/// </summary>
	static public string mGroupComment ;

	// 인증하기
	public void SendAuth(REQ_AUTH data) {
        KakaoManager.Instance.InfoMSG(1);
		// Starts the login chain. The success handler stores the auth data and sends REQ_INIT, and
		// every later handler sends the next request, so one call runs the whole sequence.
		NetPlayManager.Instance.RequestAuth(data, res_auth_success , res_fail);
	}

	// 데이터 초기화
	public void SendInit(REQ_INIT_V31 data) {
        KakaoManager.Instance.InfoMSG(5);
		// Called by res_auth_success with the token already stored. Errors go to res_fail like the
		// rest of the chain.
		NetPlayManager.Instance.RequestInit(data, res_init_success , res_fail);
	}

	// 게임시작
	public void SendStart(REQ_START_V31 data) {
        // Opened under "REQ_START". res_start_success closes it under the same key after it has
        // started the scene change.
        WaitNetworkMgr.Ins.Show("REQ_START");
		NetPlayManager.Instance.RequestStart(data, res_start_success , res_fail);
	}

	// 워프 체크 후 게임시작
	public void SendWarpCheckStart(REQ_START_V31 data) {
        WaitNetworkMgr.Ins.Show("REQ_START");
		// Same request as SendStart, routed to res_warp_check_success. That handler first closes
		// the loading popup and warp-mode panel of the current scene and then runs
		// res_start_success.
		NetPlayManager.Instance.RequestStart(data, res_warp_check_success , res_fail);
	}

	// 체크인
	public void SendCheckIn(REQ_CHECKIN data) {
		// The key here is "RES_CHECKIN", and res_checkIn_success hides exactly that string. Show
		// and Hide must use identical keys for the indicator to close.
		WaitNetworkMgr.Ins.Show("RES_CHECKIN");
		NetPlayManager.Instance.RequestCheckIn(data, res_checkIn_success , res_fail);
	}
	
	// 메인 비행기 풀기
	public void SendUnlockMain(REQ_UNLOCK_MAIN data) {
		WaitNetworkMgr.Ins.Show("REQ_UNLOCK_MAIN");
		// Unlock, upgrade, change and buy requests report errors through res_fail_Money. In the
		// lobby it turns codes 723 and 724 into prompts that offer the core or crystal shop
		// instead of a plain error.
		NetPlayManager.Instance.RequestUnlockMain(data, res_unlock_main_success , res_fail_Money);
	}

	// 서브 비행기 풀기
	public void SendUnlockSub(REQ_UNLOCK_SUB data) {
		WaitNetworkMgr.Ins.Show("REQ_UNLOCK_SUB");
		NetPlayManager.Instance.RequestUnlockSub(data, res_unlock_sub_success , res_fail_Money);
	}
	
	// 메인 비놸기 업그레이드
	public void SendUpgradeMain(REQ_UPGRADE_MAIN data) {
		WaitNetworkMgr.Ins.Show("REQ_UPGRADE_MAIN");
		NetPlayManager.Instance.RequestUpgradeMain(data, res_upgrade_main_success , res_fail_Money);
	}

	// 서브 비행기 업그레이드
	public void SendUpgradeSub(REQ_UPGRADE_SUB data) {
		WaitNetworkMgr.Ins.Show("REQ_UPGRADE_SUB");
		NetPlayManager.Instance.RequestUpgradeSub(data, res_upgrade_sub_success , res_fail_Money);
	}

	// 메인 비행기 변경
	public void SendChangeMain(REQ_CHANGE_MAIN data) {
		WaitNetworkMgr.Ins.Show("REQ_CHANGE_MAIN");
		NetPlayManager.Instance.RequestChangeMain(data, res_change_main_success , res_fail_Money);
	}

	// 서브 비행기 변경
	public void SendChangeSub(REQ_CHANGE_SUB data) {
		WaitNetworkMgr.Ins.Show("REQ_CHANGE_SUB");
		NetPlayManager.Instance.RequestChangeSub(data, res_change_sub_success , res_fail_Money);
	}

	// 코어 아이템 구입
	public void SendBuyCoreItem(REQ_BUY_ITEM data) {
		// No wait indicator is opened for this purchase, and res_buy_core_item_success hides none.
		NetPlayManager.Instance.RequestBuyCoreItem(data, res_buy_core_item_success, res_fail_Money);
	}

	// 스토어 아이템 구입
	public void SendBuyStoreItem(REQ_BUY_ITEM data) {
		// res_buy_store_item_success hides the key "StoreBuy", although this method opens no
		// indicator itself.
		NetPlayManager.Instance.RequestBuyStoreItem(data, res_buy_store_item_success , res_fail_Money);
	}

	// 별 아이템 구입
	public void SendBuyStarItem(REQ_BUY_ITEM data) {
		NetPlayManager.Instance.RequestBuyStarItem(data, res_buy_star_item_success , res_fail_Money);
	}

	// 아이템 기간제 
	public void SendBuyPeriodItem(REQ_BUY_ITEM data) {
		// The handler stores an absolute expiry time computed from the seconds in the response and
		// refreshes the matching shop slots.
		NetPlayManager.Instance.RequestBuyPeriodItem(data, res_buy_period_item_success , res_fail_Money);
	}

	// 초대하기
	public void SendInvite(REQ_INVITE data) {
		WaitNetworkMgr.Ins.Show("REQ_INVITE");
		// Closed by res_invite_success directly, or by res_list_msg_invite_success when an invite
		// milestone triggers a mailbox refresh.
		NetPlayManager.Instance.RequestInvite(data, res_invite_success , res_fail);
	}

	// 우편함 요청
	public void SendListMsg(REQ_LIST_MSG_V31 data) {
		WaitNetworkMgr.Ins.Show("REQ_LIST_MSG");
		// Opened here and closed by res_list_msg_success. RefreshMailingList also sends its
		// request through this method.
		NetPlayManager.Instance.RequestListMsg(data, res_list_msg_success , res_fail);
	}

	// 우편함 요청 프리로딩용
	public void SendListMsg_Login(REQ_LIST_MSG_V31 data) {
        // Login-chain step with no indicator. Its handler continues with group info or friend
        // scores and does not touch the mailbox UI.
        NetPlayManager.Instance.RequestListMsg(data, res_list_msg_login_success , res_fail);
	}
	
	public void SendListMsg_Invite(REQ_LIST_MSG_V31 data) {
		// Used by res_invite_success after a milestone. Its handler closes the "REQ_INVITE"
		// indicator that the invite left open.
		NetPlayManager.Instance.RequestListMsg(data, res_list_msg_invite_success , res_fail);
	}

	// 우편함 메세지 받기
	public void SendAcceptMsg(REQ_ACCEPT_MSG data) {
		WaitNetworkMgr.Ins.Show("REQ_ACCEPT_MSG");
		// Remembered for res_accept_msg_success, which uses it when the accepted message is a
		// group invitation.
		InvitedByPush = data.accept ;
		NetPlayManager.Instance.RequestAcceptMsg(data, res_accept_msg_success , res_fail);
	}
    public void SendAcceptMsgWithWakeupPackage(REQ_ACCEPT_MSG data) {
		InvitedByPush = data.accept ;
		// Same request without an indicator. Its handler runs the normal accept handling and then
		// refetches the mailbox.
		NetPlayManager.Instance.RequestAcceptMsg(data, res_accept_msg_success_wakeup_package , res_fail);
	}

	// 결제
	public void SendPayMent(REQ_PAYMENT data) {
		Debug.Log("Payment Log Send");
		// No indicator is opened here, while res_payment_success hides the key "Payment". The
		// success handler also fires Global.mBillingSuccessEvent.
		NetPlayManager.Instance.RequestPayment(data, res_payment_success , res_fail);
	}

	// 별보내기
	public void SendSendStar(REQ_SEND_STAR data) {
        WaitNetworkMgr.Ins.Show("REQ_SEND_STAR");
		// Closed by res_send_star_success, which also messages the friend and updates the
		// friendly-point and weekly rank data.
		NetPlayManager.Instance.RequestSendStar(data, res_send_star_success , res_fail);
	}

	// 계정 삭제하기
	public void SendLeave(REQ_LEAVE data) {
		// The handler clears the terms flag, notifies group members and, once the player answers
		// the final message, resets login state and loads LoginScene.
		NetPlayManager.Instance.RequestLeave(data, res_leave_success , res_fail);
	}

	// 부스터 사용하기
	public void SendSelect(REQ_SELECT data) {
		// The success handler for this request has an empty body, so only a failure has a visible
		// effect.
		NetPlayManager.Instance.RequestSelect(data, res_select_success , res_fail);
	}

	// 이벤트 보상 받기
	public void SendGiftBox(REQ_GIFTBOX data) {
		NetPlayManager.Instance.RequestGiftbox(data, res_giftbox_success , res_fail);
	}

	// 부품 분해하기
	public void SendDecompose(REQ_DECOMPOSE data) {
		// As with SendSelect, the success handler is empty.
		NetPlayManager.Instance.RequestDecompose(data, res_decompose_success , res_fail);
	}

	// 초대친구 리스트
	public void SendInvitedList(REQ_INVITED_LIST data) {
		// Login-chain step four. The handler marks invited friends and requests the mailbox.
		NetPlayManager.Instance.RequestInvitedList(data, res_invited_list_success , res_fail);
	}

	// 옵션설정
	public void SendOption(REQ_OPTION data) {
        WaitNetworkMgr.Ins.Show("REQ_OPTION");
		// Closed by res_option_success after the two acceptance flags are stored.
		NetPlayManager.Instance.RequestOption(data, res_option_success , res_fail);
	}

	// 편대 생성
	public void SendGroupCreate(REQ_GROUP_CREATE data) {
        WaitNetworkMgr.Ins.Show("REQ_GROUP_CREATE"); 
		// Marks that the next group refresh follows a creation. GroupInfoRefresh can then open the
		// invite popup for the new captain.
		this.CreateWarpGroup = true;
		// On a non-empty GroupID the handler sends a group-info request without its own indicator.
		// "REQ_GROUP_CREATE" stays open until res_group_info_create.
		NetPlayManager.Instance.RequestGroupCreate(data, res_group_create, res_fail);
	}

	// 편대 초대
	public void SendGroupInvite(REQ_GROUP_INVITE data) {
		WaitNetworkMgr.Ins.Show("REQ_GROUP_INVITE"); 
		NetPlayManager.Instance.RequestGroupInvite(data, res_group_invite, res_fail);
	}

	/// <summary>
	/// In-flight guard for SendGroupInfo only. It is set when a request goes out and cleared by
	/// res_group_info or res_group_info_fail, so calls made while one is pending are dropped.
	/// </summary>
	private bool GroupInfoProcessing = false;

	// 편대 정보
	public void SendGroupInfo(REQ_GROUP_INFO data) {
		// A repeated call before the response returns silently, without showing an indicator.
		if(GroupInfoProcessing) return;
		GroupInfoProcessing = true;
        WaitNetworkMgr.Ins.Show("REQ_GROUP_INFO");
		NetPlayManager.Instance.RequestGroupInfo(data, res_group_info, res_group_info_fail);
	}
	public void SendGroupInfo_tapActive(REQ_GROUP_INFO data) {
        // Unguarded variant. Its success and failure handlers both go on to SendGroupResult, whose
        // handlers close this "REQ_GROUP_INFO_TAPACTIVE" indicator.
        WaitNetworkMgr.Ins.Show("REQ_GROUP_INFO_TAPACTIVE");
		NetPlayManager.Instance.RequestGroupInfo(data, res_group_info_tapactive, res_group_info_tapactive_fail);
	}
	public void SendGroupInfo_Game(REQ_GROUP_INFO data) {
		WaitNetworkMgr.Ins.Show("REQ_GROUP_INFO_GAME");
		// Game-scene variant. The handler also stores a PlayGroupRecord, and the failure handler
		// clears the group and closes the indicator without an error message.
		NetPlayManager.Instance.RequestGroupInfo(data, res_group_info_game, res_group_info_game_fail);
	}
	public void SendGroupInfo_Login(REQ_GROUP_INFO data) {
		// Login-chain variant. Success and failure both continue with the friend-score request, so
		// a missing group does not stop login.
		NetPlayManager.Instance.RequestGroupInfo(data, res_group_info_login, res_group_info_login_fail);
	}
	public void SendGroupInfo_create(REQ_GROUP_INFO data) {
		// No indicator of its own. It runs inside the "REQ_GROUP_CREATE" wait, which
		// res_group_info_create closes.
		NetPlayManager.Instance.RequestGroupInfo(data, res_group_info_create, res_fail);
	}
	public void SendGroupInfo_acceptmsg(REQ_GROUP_INFO data) {
		WaitNetworkMgr.Ins.Show("REQ_GROUP_INFO_ACCEPTMSG");
		// Used after accepting a group invitation. res_group_info_acceptmsg refreshes the party
		// panel and closes this key.
		NetPlayManager.Instance.RequestGroupInfo(data, res_group_info_acceptmsg, res_fail);
	}
	

	// 편대 파괴하기
	public void SendGroupDestroy(REQ_GROUP_DESTROY data) {
        WaitNetworkMgr.Ins.Show("REQ_GROUP_DESTROY");
		NetPlayManager.Instance.RequestGroupDestroy(data, res_group_destroy, res_fail);
	}

	// 편대 가입요청
	public void SendGroupRequest(REQ_GROUP_REQUEST data) {
		WaitNetworkMgr.Ins.Show("REQ_GROUP_REQUEST");
		// Failures go to res_group_request_fail, which refetches group info on code "909".
		NetPlayManager.Instance.RequestGroupRequest(data, res_group_request, res_group_request_fail);
	}

	// 편대 탈퇴하기 
	public void SendGroupLeave(REQ_GROUP_LEAVE data) {
		WaitNetworkMgr.Ins.Show("REQ_GROUP_LEAVE");
		NetPlayManager.Instance.RequestGroupLeave(data, res_group_leave, res_fail);
	}

	// 편대 코멘트 
	public void SendGroupComment(REQ_GROUP_COMMENT data) {
		WaitNetworkMgr.Ins.Show("REQ_GROUP_COMMENT");
		// Stored before the request is sent, because res_group_comment applies it only on a
		// successful result.
		mGroupComment = data.comment;
		NetPlayManager.Instance.RequestGroupComment(data, res_group_comment, res_fail);
	}

	// 편대 결과
	public void SendGroupResult(REQ_GROUP_RESULT data) {
		// Opens no indicator. Both handlers hide "REQ_GROUP_INFO_TAPACTIVE", the key opened by
		// SendGroupInfo_tapActive, which leads here.
		NetPlayManager.Instance.RequestGroupResult(data, res_group_result, res_group_result_fail);
	}

	// 쿠폰 등록하기
	public void SendCoupon(REQ_COUPON data) {
		NetPlayManager.Instance.RequestCoupon(data, res_coupon, res_fail);
	}

	// 앱평가 및 친구초대 보상
	public void SendReview(REQ_REVIEW data) {
        WaitNetworkMgr.Ins.Show("REQ_REVIEW");
		NetPlayManager.Instance.RequestReview(data, res_review, res_fail);
	}

	// 별 충전시간
	public void SendStarTick(REQ_STARTICK data) {
		// The handler stores the star count and turns StarNextSecond into an absolute refill time.
		NetPlayManager.Instance.RequestStarTick(data, res_startick, res_fail);
	}

	// 자랑하기
	public void SendProud(REQ_PROUD data) {
		NetPlayManager.Instance.RequestProud(data, res_proud, res_fail);
	}

	// 기능설정
	public void SendConfigInfo(REQ_CONFIG_INFO data) {
		// The handler copies control flags 2 and 4 into the inventory and adds every non-null shop
		// entry.
		NetPlayManager.Instance.RequestConfigInfo(data, res_configinfo, res_fail);
	}

	// 크로스 마케팅 이벤트
	public void SendEventCheck( REQ_EVENTCHECK data )
	{
		// On a positive result the handler creates one cross-marketing popup per event, each one
		// stacked at a different depth.
		NetPlayManager.Instance.RequestEventCheck(data, res_eventcheck_success, res_fail);
	}

	/// <summary>
	/// Guard against repeated event-confirm requests. It is set here and cleared by
	/// res_eventconfirm_success, and by res_fail when that method reaches its final line.
	/// </summary>
	private bool _bProc = false;
	// 크로스 마케팅 연결 확인 버튼
	public void SendEventConfirm( REQ_EVENTCONFIRM data )
	{
		// Drops the call while an earlier confirm is still outstanding.
		if(_bProc)
		{
			return;
		}
		_bProc = true;

        WaitNetworkMgr.Ins.Show("EventConfirm");
		NetPlayManager.Instance.RequestEventConfirm(data, res_eventconfirm_success, res_fail);
	}

	// 사전예약이벤트 비행기 지급
	public void SendGiveFlight( REQ_GIVEFLIGHT data )
	{
		// The handler records the reward according to event_type. When the response grants a main
		// flight it unlocks that ship, then opens the hangar tab and shows the reward message.
		NetPlayManager.Instance.RequestGiveFlight(data, res_giveflight_success, res_fail);
	}

    // 주간 대전 등급 보상
    public void SendGradeReward( REQ_GRADEREWARD data )
    {
        NetPlayManager.Instance.RequestGradeReward(data, res_gradereward_success, res_fail);
    }

	// 특가패키지 
	public void SendPackageItem( REQ_PACKAGEITEM_V31 data )
	{
		// The handler does nothing for an empty condition list. Otherwise it instantiates the
		// package popup.
		NetPlayManager.Instance.RequestPackageItem(data, res_packageitem_success, res_fail);
	}    

	// 사용자 보유 파츠목록
	public void SendPartsList( REQ_PARTSLIST data )
	{
		NetPlayManager.Instance.RequestPartsList(data, res_partslist_success, res_fail);
	}

	// 파츠 장착 
	public void SendEquipParts( REQ_EQUIPPARTS data )
	{
        // Closed by res_equipparts_success, which forwards the response to the parts-manage panel.
        WaitNetworkMgr.Ins.Show("EQUIPPARTS"); 
		NetPlayManager.Instance.RequestEquipParts(data, res_equipparts_success, res_fail);
	}

	// 파츠 조합
	public void SendCombineParts( REQ_COMBINEPARTS data )
	{
        // Closed by res_combineparts_success, which forwards the response to the parts-combine
        // panel.
        WaitNetworkMgr.Ins.Show("COMBINEPARTS"); 
		NetPlayManager.Instance.RequestCombineParts(data, res_combineparts_success, res_fail);
	}    
	
	// 오늘의 미션	
	public void SendMissionCheck( REQ_MISSIONCHECK_V31 data)
	{
		// The handler merges changed missions into Global.Player.MissionList and raises
		// mUpdateDailyMissionEvent.
		NetPlayManager.Instance.RequestMissionCheck(data, res_missioncheck_success, res_fail);
	}    
	

	// GoldContinue
	public void SendGoldContinue(REQ_RELAYGAME data) {
		WaitNetworkMgr.Ins.Show("GOLDCONTINUE");
		// res_GoldContinue closes this key and activates the continue panel in the game scene.
		NetPlayManager.Instance.RequestGoldContinue(data, res_GoldContinue , res_fail);
	}    

	/// <summary>
	/// Panel holding GachaResultBefor. Its m_Tiket and m_bReStart flags decide whether a gacha
	/// request shows an indicator and whether it is sent at all.
	/// </summary>
	public GameObject m_GachaPanel;

	// gachagacha
	public void SendGachaRandomCapsule(REQ_GACHA data) {
		GachaResultBefor GBefor = m_GachaPanel.GetComponent<GachaResultBefor>() ; 

		// Without the GachaResultBefor component the request is not sent.
		if(null == GBefor)
			return ;

		// Ticket draws run without the indicator; res_accept_msg_success sets m_Tiket for wake-up
		// rewards. res_gacharesult_success hides the indicator only when m_Tiket is false, which
		// keeps Show and Hide paired.
		if(GBefor.m_GachaResultData.m_Tiket==false)
		{
			WaitNetworkMgr.Ins.Show("GACHA");
		}
		// m_bReStart works as a one-shot latch. The request goes out only while the flag is false,
		// and the flag is set right after sending, so further calls send nothing until someone
		// clears it again.
		if (!GBefor.m_bReStart) {
			NetPlayManager.Instance.RequestGachaRandomCapSule (data, res_gacharesult_success, res_fail_Money);
			GBefor.m_bReStart = true;
		}
		
	}    

	// WakeUp
	public void SendWakeUp(REQ_WAKEUP data, Action<RES_WAKEUP> res_WakeUp) {
		// The caller supplies the success handler; errors still go to res_fail.
		NetPlayManager.Instance.RequestWakeUp(data, res_WakeUp, res_fail);
	}
	
	// 지인 깨우기 보상 검색
	public void SendWakeUpCheck(REQ_WAKEUPCHECK data) {
		// res_WakeUpCheck shows the welcome, sender and receiver reward popups from the response
		// flags.
		NetPlayManager.Instance.RequestWakeUpCheck(data, res_WakeUpCheck, res_fail);
	}
	
    // 친구 상태 검색
    public void SendFriendStatusCheck(REQ_FRIENDSTATUSCHECK data) {
        // Overload used by the login chain. It routes the response to res_FriendStatusCheck, which
        // ends login.
        SendFriendStatusCheck(data, res_FriendStatusCheck);
    }

    // 친구 상태 검색
    public void SendFriendStatusCheck(REQ_FRIENDSTATUSCHECK data, Action<RES_FRIENDSTATUSCHECK> callBack) {
        // The callback is supplied by the caller, while failures always go to res_fail.
        NetPlayManager.Instance.RequestFriendStatusCheck(data, callBack, res_fail);
    }

	// 사용자 인증 응답  
	// 게임접속 초기화(res_init_success) -> 서버 데이터 요청(res_init_complete)
	public void res_auth_success(RES_AUTH res_auth) {
		// 외부 데이터 위치 설정
		Global.Account.WMGuid = res_auth.WMGuid ;
		// Login step one. It stores the auth identifiers, version and token in Global.Account,
		// rebuilds the notice lists and adds one web notice, then sends REQ_INIT. The token has to
		// be stored before the chain continues, because every later request in it reads
		// Global.Account.AccessToken.
		Global.Account.WMAuth = res_auth.WMAuth ;
        Global.Account.Version = res_auth.Version;

		//////////////////////////////	init 보내기
		REQ_INIT_V31 init = new REQ_INIT_V31();
        // The chained assignment stores the token globally and in the init request in one step.
        init.accesstoken = Global.Account.AccessToken = res_auth.AccessToken;
		init.userid = Global.Player.UserID;
		init.actionlist = Global.PlatformHandler.ActionList();

        // 이벤트 팝업 플래그 세팅
        Global.Player.EventNotice = true;

        // 공지사항 리스트 삭제
        Global.Account.NoticeList = res_auth.Notice;
        // The three local notice lists are emptied on every auth, so a repeated login does not add
        // copies of the platform notice. NoticeList is replaced by the server's list instead.
        Global.Account.NoticeListNormal.Clear();
        Global.Account.formColorBoard.Clear();
        Global.Account.formCircleBoard.Clear();

        if(Global.PlatformHandler.HasNoticeInfo())
        {
            NoticeInfo _noti = new NoticeInfo();
            _noti.StartTime = Global.PlatformHandler.NoticeInfoBeginTime();
            _noti.EndTime = Global.PlatformHandler.NoticeInfoEndTime();
            _noti.Show = Global.PlatformHandler.NoticeInfoShowtype();
            _noti.ID = Global.PlatformHandler.NoticeInfoID();
            _noti.Target = NoticeTarget.ALL;

            String strMessages = Global.PlatformHandler.NoticeInfoContents();
            // The platform text is split on the literal "<>", which is not a regex metacharacter.
            // For "1<>Hello" the parts are "1" and "Hello", so the message is "Hello", and because
            // the whole string starts with "1" the notice becomes DEFAULT in NoticeListNormal. Any
            // other prefix makes it a URL notice in formCircleBoard, and text without exactly one
            // separator is dropped.
            String[] StringArray = System.Text.RegularExpressions.Regex.Split(strMessages, "<>");
            if(StringArray.Count() == 2)
            {
                _noti.Message = StringArray[1];
                if(strMessages.StartsWith("1"))
                {
                    _noti.Type = NoticeType.DEFAULT;
                    Global.Account.NoticeListNormal.Add(_noti);
                }
                else
                {
                    _noti.Type = NoticeType.URL;
                    Global.Account.formCircleBoard.Add(_noti);
                }
            }
        }

        // A BOTTOM-type web notice for all targets is appended on every auth. It runs from now for
        // one day and is shown every game. This entry makes WebNoticeList non-empty, which selects
        // the web notice popup in res_FriendStatusCheck.
        NoticeInfo _noti2 = new NoticeInfo();
        _noti2.StartTime = DateTime.Now;
        _noti2.EndTime = DateTime.Now.AddDays(1);
        _noti2.Message = "m.contents.example/pf/event/airhunter";
        _noti2.Show = NoticeShowType.EveryGame;
        _noti2.ID = "1";
        _noti2.Type = NoticeType.BOTTOM;
        _noti2.Target = NoticeTarget.ALL;
        Global.Account.WebNoticeList.Add(_noti2);

        SendInit(init);
        // Set after the init request has been queued. res_fail code 102 later resets this
        // running-time tracker.
        Global.ClientRunningTime.IsRuningCheck = true;
	}

	// Init성공후 보유 파츠 정보 요청
	public void res_init_success(RES_INIT res_init) {
		// Login step two. It applies the init data, then requests the owned parts list with the
		// stored token.
		Global.Player.OnInit(res_init); 
        REQ_PARTSLIST data = new REQ_PARTSLIST();
        data.accesstoken = Global.Account.AccessToken;
		data.userid = Global.Player.UserID;
        SendPartsList(data);
	}

    // 보유 파츠 정보 응답
    private void res_partslist_success(RES_PARTSLIST data) {
        // Login step three. It stores the parts, then asks which friends were already invited.
        Global.Player.OnPartsList(data); 
        REQ_INVITED_LIST invited = new REQ_INVITED_LIST();
        invited.userid = Global.Player.UserID;
        invited.accesstoken = Global.Account.AccessToken;
        SendInvitedList(invited);
    }
	
	// 비행시작을 하는데 연습모드로만 비행을 할 때
	public void res_warp_check_success(RES_START res_start) {

		// The loaded scene decides which root is searched for the loading view and warp panel. In
		// any other scene neither is touched, but res_start_success still runs.
		if (Application.loadedLevelName == "MainGameScene") {
			
			GameObject loading = Global.Util.GetChild_AtMainGame ("UILoadingView");
			if(null != loading)
			{
				UILoadingView loadingView = loading.GetComponent<UILoadingView>();
				if(null!=loadingView)
					loadingView.LoadingPop ("");
			}

			GameObject InGameWarpModePanel = Global.Util.GetChild_AtMainGame ("InGameWarpModePanel");
			if (InGameWarpModePanel != null)
					NGUITools.SetActive (
					InGameWarpModePanel
					, false);

		} else if (Application.loadedLevelName == "RenewalLobbyScene") {

			GameObject loading = Global.Util.GetChild_AtLobby ("UILoadingView");
			if(null != loading)
			{
				UILoadingView loadingView = loading.GetComponent<UILoadingView>();
				if(null!=loadingView)
					loadingView.LoadingPop ("");
			}

			GameObject LobbyWarpModePanel = Global.Util.GetChild_AtLobby ("LobbyWarpModePanel");
			if (LobbyWarpModePanel != null)
				NGUITools.SetActive (
					LobbyWarpModePanel
				, false);
		}

		res_start_success (res_start);
	}
	
	// 비행시작 응답
	public void res_start_success(RES_START res_start) {
		// Applies a game-start response. It sets up a new GameInfo, the chosen ships, the star
		// count and refill time, boss data and drop lists, an active flag and count for each
		// consumable, the best-record values and warp mode, then stops the BGM and loads
		// MainGameScene. Every failing store-item lookup below logs and returns, which skips
		// everything after it, including the scene load and the Hide of "REQ_START".
		PlayerInfo player = Global.Player;
		player.GameInfo = new GameInfo() ;
		player.GameInfo.StartCode = res_start.HashCode ; // 저장해놓은 다음 비행 종료 시 서버에 보낸다.
		player.mainShipInfo = player.Inventory.FindMainShip(res_start.Main);
		player.subShipInfo = player.Inventory.FindSubShip(res_start.Sub);
		player.GameTicket.TickCount = res_start.Star;
		// The refill moment is stored as an absolute time: NextStarSec 300 gives now plus five
		// minutes.
		player.GameTicket.mRefillTime = DateTime.Now.AddSeconds(res_start.NextStarSec) ;
		player.GameInfo.CurrentMainShipIndex = res_start.Main;
		player.GameInfo.CurrentSubShipIndex = res_start.Sub;
		player.TodayBoss = res_start.TodayBoss;
		player.SeasonBoss = res_start.SeasonBoss;
		player.GameInfo.PartsDropList = res_start.PartsDropList;
		player.GameInfo.GunnerDropList = res_start.GunnerDropList;
		// 상점 아이템 정보 갱신
        int count = 0;
        bool isShopItemActive = false;
        // Score bonus check. The item is active when its period version has not expired, or when
        // the stored count is higher than the count the server reports for this start.
        QDataStoreItem sitem = GaldeVioDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.PeriodItem, STOREITEM_VALUETYPE.ScoreBonus);
        if(sitem == null) {
            Debug.LogError("res_start : QDataStoreItem not found error");
            return;
        }
        ItemInfo info = player.Inventory.FindStoreItem(sitem.ItemID);
        if(info != null){
            DateTime time1 = DateTime.Now;
            // DateTime.CompareTo returns 1 only when now is later than expiredDate, so an expiry
            // equal to now still counts as active.
            if(time1.CompareTo(info.expiredDate) != 1){
                isShopItemActive = true;
            }
        }
        sitem = GaldeVioDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.ScoreBonus);
        if(sitem == null) {
            Debug.LogError("res_start : QDataStoreItem not found error");
            return;
        }
        info = player.Inventory.FindStoreItem(sitem.ItemID);
        if(info != null){
            count = info.Quantity;
        }
        // A positive difference means the server reports fewer than the client held. With 3 held
        // and 2 reported the difference is 1, so the item is marked active. With 0 held the
        // difference is never positive.
        if(0 < (count - res_start.ItemScoreBonus)) {
            isShopItemActive = true;
        }
        player.GameInfo.ActiveItem(STOREITEM_VALUETYPE.ScoreBonus, isShopItemActive);
		// The inventory count is replaced by the server value only after the comparison, because
		// the comparison needs the old count.
		player.Inventory.SetStoreItem(STOREITEM_VALUETYPE.ScoreBonus, res_start.ItemScoreBonus);
        count = 0;
        // Both accumulators are reset before each item, so one item's result cannot carry into the
        // next.
        isShopItemActive = false;

		sitem = GaldeVioDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.PeriodItem, STOREITEM_VALUETYPE.MagneticRange);
		if(sitem == null) {
			Debug.LogError("res_start : QDataStoreItem not found error");
			return;
		}
		info = player.Inventory.FindStoreItem(sitem.ItemID);
		if(info != null){
			DateTime time1 = DateTime.Now;
			if(time1.CompareTo(info.expiredDate) != 1){
                isShopItemActive = true;
			}
		}
		sitem = GaldeVioDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.MagneticRange);
		if(sitem == null) {
			Debug.LogError("res_start : QDataStoreItem not found error");
			return;
		}
		info = player.Inventory.FindStoreItem(sitem.ItemID);
		if(info != null){
            count = info.Quantity;
		}
        // Same pattern for MagneticRange, compared against the server's ItemMagneticShield count.
        if(0 < (count - res_start.ItemMagneticShield)) {
            isShopItemActive = true;
        }
		player.GameInfo.ActiveItem(STOREITEM_VALUETYPE.MagneticRange, isShopItemActive);
		player.Inventory.SetStoreItem(STOREITEM_VALUETYPE.MagneticRange, res_start.ItemMagneticShield);
        count = 0;
        isShopItemActive = false;

		sitem = GaldeVioDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.PeriodItem, STOREITEM_VALUETYPE.SaveShield);
		if(sitem == null) {
			Debug.LogError("res_start : QDataStoreItem not found error");
			return;
		}
		info = player.Inventory.FindStoreItem(sitem.ItemID);
		if(info != null){
			DateTime time1 = DateTime.Now;
			if(time1.CompareTo(info.expiredDate) != 1){
                isShopItemActive = true;
			}
		}
		sitem = GaldeVioDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.SaveShield);
		if(sitem == null) {
			Debug.LogError("res_start : QDataStoreItem not found error");
			return;
		}
		info = player.Inventory.FindStoreItem(sitem.ItemID);
		if(info != null){
            count = info.Quantity;
		}
        // SaveShield is compared against the server's ItemRiskControl count.
        if(0 < (count - res_start.ItemRiskControl)) {
            isShopItemActive = true;
        }
		player.GameInfo.ActiveItem(STOREITEM_VALUETYPE.SaveShield, isShopItemActive);
		player.Inventory.SetStoreItem(STOREITEM_VALUETYPE.SaveShield, res_start.ItemRiskControl);
        
        // Bombs have no period or storage lookup: they are active exactly when the server reports
        // at least one.
        isShopItemActive = (0 < res_start.ItemBomb);
        Debug.Log(string.Format("BombNum:{0}, {1}", res_start.ItemBomb, isShopItemActive));
        player.GameInfo.ActiveItem(STOREITEM_VALUETYPE.BombOn, isShopItemActive);
        player.Inventory.SetStoreItem(STOREITEM_VALUETYPE.BombOn, res_start.ItemBomb);

        count = 0;
        isShopItemActive = false;
		sitem = GaldeVioDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.PeriodItem, STOREITEM_VALUETYPE.HyperBooster);
		if(sitem == null) {
			Debug.LogError("res_start : QDataStoreItem not found error");
			return;
		}
		info = player.Inventory.FindStoreItem(sitem.ItemID);
		if(info != null){
			DateTime time1 = DateTime.Now;
			if(time1.CompareTo(info.expiredDate) != 1){
                isShopItemActive = true;
			}
		}
        sitem = GaldeVioDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.HyperBooster);
        if(sitem == null) {
            Debug.LogError("res_start : QDataStoreItem not found error");
            return;
        }
        info = player.Inventory.FindStoreItem(sitem.ItemID);
        if(info != null){
            count = info.Quantity;
        }
        if(0 < (count - res_start.ItemHyperBooster)) {
            isShopItemActive = true;
        }
        // The GigaBooster quantity replaces the HyperBooster quantity in count before its own
        // comparison.
        sitem = GaldeVioDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.GigaBooster);
        if(sitem == null) {
            Debug.LogError("res_start : QDataStoreItem not found error");
            return;
        }
        info = player.Inventory.FindStoreItem(sitem.ItemID);
        if(info != null){
            count = info.Quantity;
        }
        if(0 < (count - res_start.ItemGigaBooster)) {
            isShopItemActive = true;
        }
        
        // GigaBooster and HyperBooster are switched on from the server counts. HyperBooster is
        // also switched on when ActiveHyperBooster is set. No call in this method switches either
        // of them off.
        if(0 < res_start.ItemGigaBooster)
        {
            player.GameInfo.ActiveItem(STOREITEM_VALUETYPE.GigaBooster, true);
        }
        
        if(0 < res_start.ItemHyperBooster || res_start.ActiveHyperBooster)
        {
            player.GameInfo.ActiveItem(STOREITEM_VALUETYPE.HyperBooster, true);
        }

        // BossStunner is active whenever the inventory holds its storage item, whatever its
        // quantity.
        if(null != player.Inventory.FindStoreItem(GaldeVioDataMgr.Get.FindStoreItemData(STORE_RETURN_TYPE.StorageItem, STOREITEM_VALUETYPE.BossStunner).ItemID))
        {
            player.GameInfo.ActiveItem(STOREITEM_VALUETYPE.BossStunner, true);
        }

        // SlowTime follows the bomb rule: it is active when the server count is above zero.
        isShopItemActive = (0 < res_start.ItemSlowTime);
        Debug.Log(string.Format("SlowItemNum:{0}, {1}", res_start.ItemSlowTime, isShopItemActive));
        player.GameInfo.ActiveItem(STOREITEM_VALUETYPE.SlowTime, isShopItemActive);
		player.Inventory.SetStoreItem(STOREITEM_VALUETYPE.SlowTime,res_start.ItemSlowTime);
		
        // Each m_BestWarpInfo member receives the response field shown on its line.
        // OnResFinishApplyMine writes the same mapping from the finish response.
        player.m_BestWarpInfo.useCoupon.Set(res_start.BossID );
        player.m_BestWarpInfo.haveCoupon.Set(res_start.EnemyID );
        player.m_BestWarpInfo.goldSafeInt.Set(res_start.GetScore ) ;
        player.m_BestWarpInfo.continueCnt.Set(res_start.GetCombo ) ;
        player.m_BestWarpInfo.maxCoupon.Set ( res_start.DestroyBossCount ) ;
        player.m_BestWarpInfo.remainCoupon.Set ( res_start.StageLevel ) ;

		// Warp mode is on only for the exact value 1.
		player.warpMode = res_start.Warp == 1;

		QBgmMgr.Get.Stop(false);
		
		// With a lobby loading view, the scene change goes through its ChangeLoadScene. Otherwise
		// the level is loaded directly. With the view present but no UILoadingView component, no
		// load is started.
		GameObject loading = Global.Util.GetChild_AtLobby("UILoadingView");
		if(null != loading)
		{
			UILoadingView loadingView = loading.GetComponent<UILoadingView>();
			if(null != loadingView)
				loadingView.ChangeLoadScene ("MainGameScene");
		} else {
			Application.LoadLevel("MainGameScene");
		}

        // Closes the indicator opened by SendStart or SendWarpCheckStart, which both use this key.
        WaitNetworkMgr.Ins.Hide("REQ_START");
	}

	// 출석체크 응답
	public void res_checkIn_success(RES_CHECKIN res_checkIn) {
        // Check-in reward. It clears CheckInReward, copies the currencies, GoldCardKing and every
        // consumable count from the response, and lets an open attendance panel show the result.
        // It then refreshes rank and bottom-bar displays.
        PlayerInfo player = Global.Player;
		if (player == null) {
			return;
		}
		player.CheckInReward = false;
		player.Core = res_checkIn.Core;
		player.Crystal = res_checkIn.Crystal;
        player.GoldCardKing = res_checkIn.GoldCardKing;

		// 보물상자 전부처리 : 결과 도착시 에러때문에 수정
        player.Inventory.SetStoreItem(STOREITEM_VALUETYPE.BossStunner, res_checkIn.ItemBossBomb);
		player.Inventory.SetStoreItem(STOREITEM_VALUETYPE.HyperBooster, res_checkIn.ItemHyperBooster);
		player.Inventory.SetStoreItem(STOREITEM_VALUETYPE.MagneticRange, res_checkIn.ItemMagneticShield);
		player.Inventory.SetStoreItem(STOREITEM_VALUETYPE.SaveShield, res_checkIn.ItemRiskControl);
		player.Inventory.SetStoreItem(STOREITEM_VALUETYPE.BombOn, res_checkIn.ItemBomb);
		player.Inventory.SetStoreItem(STOREITEM_VALUETYPE.ScoreBonus, res_checkIn.ItemScoreBonus);
		player.Inventory.SetStoreItem(STOREITEM_VALUETYPE.SlowTime, res_checkIn.ItemSlowTime);
        // The attendance panel is found by tag. When no such object exists, the reward is applied
        // without calling Recv_CheckIn_Success.
        GameObject obj = GameObject.FindWithTag("UIAttendancePanel");
        if (null != obj) {
            AttendancePanel panel = obj.GetComponent<AttendancePanel>();
            panel.Recv_CheckIn_Success(res_checkIn);
        }
        RankScoreMgr.Instance.UpdatePlayerInfo();
		BottomUIUpdate();
        WaitNetworkMgr.Ins.Hide("RES_CHECKIN");
	}

	// 메인 비행기 잠금 해제
	public void res_unlock_main_success(RES_UNLOCK_MAIN res_unlock_main) {
        // Unlocks and marks as bought the main ship named by FlightIDX, makes it current, and puts
        // the hangar in its static view. It then shows message 18 formatted with the plane name.
        PlayerInfo player = Global.Player;
		if(null != player) {
			player.Core = res_unlock_main.Core;
			player.Crystal = res_unlock_main.Crystal;

            MainShipInfo mainShip = player.Inventory.FindMainShip(res_unlock_main.FlightIDX);
            mainShip.IsLocked = false;
            mainShip.IsBuy = true;
            player.mainShipInfo = mainShip;
            HangarUIManager.Get.ViewType = ePlaneViewType.EuiStatic;
            BottomUIUpdate();
            CommonMessageBox msgbox = CommonMessage.GetComponent<CommonMessageBox>();
            if(null != msgbox) {
                QDataMessage qData = GaldeVioDataMgr.Get.FindMessage(18);
                if(qData != null) {
                    msgbox.SendMsg(string.Format(qData.Context, mainShip.FindPlaneAbilityData.PlaneName), CommonMessageBox.MessageType.OK_MODE);
                }
            }
		}

        WaitNetworkMgr.Ins.Hide("REQ_UNLOCK_MAIN");
	}

	// 서브 비행기 잠금 해제
	public void res_unlock_sub_success(RES_UNLOCK_SUB res_unlock_sub) {
        PlayerInfo player = Global.Player;
		if(null != player) {
				
			player.Core = res_unlock_sub.Core;
			player.Crystal = res_unlock_sub.Crystal;
            // The sub ship is unlocked and selected; no IsBuy flag is set, unlike for main ships.
            SubShipInfo subShip = player.Inventory.FindSubShip(res_unlock_sub.FlightIDX);
            subShip.IsLocked = false;
            player.subShipInfo = subShip;
            HangarUIManager.Get.ViewType = ePlaneViewType.EuiStatic;
            BottomUIUpdate();
            CommonMessageBox msgbox = CommonMessage.GetComponent<CommonMessageBox>();
            if(null != msgbox) {
                QDataMessage qData = GaldeVioDataMgr.Get.FindMessage(18);
                if(qData != null) {
                    msgbox.SendMsg(string.Format(qData.Context, subShip.SubData.SubName), CommonMessageBox.MessageType.OK_MODE);
                }
            }
		}
        WaitNetworkMgr.Ins.Hide("REQ_UNLOCK_SUB");
	}

	// 메인 비행기 강화 
	public void res_upgrade_main_success(RES_UPGRADE_MAIN res_upgrade_main) {
        PlayerInfo player = Global.Player;
		if(null != player) {
			
			player.Core = res_upgrade_main.Core;
			MainShipInfo mainShip = player.Inventory.FindMainShip(res_upgrade_main.FlightIDX);
			// UpgradeType is cast to the upgrade-panel enum. The case decides which part gets the
			// new level id, which message reports the level-up and which part level fills it; for
			// example, UPGRADE_BOMB uses message 71 and the bomb part's PartsLevel.
			ListItem_Upgrade.UI_UPGRADE_PARTS parts = (ListItem_Upgrade.UI_UPGRADE_PARTS)res_upgrade_main.UpgradeType;
            int lvlMsg = 0;
            int curLevel = 0;
            switch(parts) {
            case ListItem_Upgrade.UI_UPGRADE_PARTS.UPGRADE_WEAPON:
                mainShip.aeBullet.Id = res_upgrade_main.UpgradeID;
                lvlMsg = 69;
                curLevel = mainShip.aeBullet.WeaponData.PartsLevel;
                break;

            case ListItem_Upgrade.UI_UPGRADE_PARTS.UPGRADE_ABILITY:
                mainShip.aeAbility.Id = res_upgrade_main.UpgradeID;
                lvlMsg = 70;
                curLevel = mainShip.aeAbility.AbilityData.PartsLevel;
                break;

            case ListItem_Upgrade.UI_UPGRADE_PARTS.UPGRADE_BOMB:
                mainShip.aeBomb.Id = res_upgrade_main.UpgradeID;
                lvlMsg = 71;
                curLevel = mainShip.aeBomb.BombData.PartsLevel;
                break;
            }
            CommonMessageBox msgbox = CommonMessage.GetComponent<CommonMessageBox>();
            // Without a message box the method returns here, before BottomUIUpdate, the
            // upgrade-panel refresh and the Hide of "REQ_UPGRADE_MAIN".
            if(null == msgbox) {
                return;
            }

            // At max level the message depends on the plane's step-up data. When both StepUPType
            // entries are 0, message 85 is shown and confirming it turns the main panel off.
            // Otherwise message 64 is shown only when HangarUIManager reports no next plane for
            // this ship.
            if(mainShip.IsMaxLevel) {
                if( mainShip.FindPlaneAbilityData.StepUPType[0] == 0 && mainShip.FindPlaneAbilityData.StepUPType[1] == 0 ) {
                    QDataMessage qMsg = GaldeVioDataMgr.Get.FindMessage(85);
                    msgbox.SendMsg(qMsg.Context , CommonMessageBox.MessageType.OK_MESSAGE_MODE, HangarUIManager.Get.RecvMainPanelOff);
                    HangarUIManager.Get.UpdateUI();
                } else {
                    if(!HangarUIManager.Get.IsNextMainPlane(mainShip)) {
                        QDataMessage qMsg = GaldeVioDataMgr.Get.FindMessage(64);
                        msgbox.SendMsg(qMsg.Context, CommonMessageBox.MessageType.OK_MESSAGE_MODE);
                    }
                    HangarUIManager.Get.UpdateUI();
                }
            } else {
                QDataMessage qMsg = GaldeVioDataMgr.Get.FindMessage(lvlMsg);
                if(qMsg != null) {
                    msgbox.SendMsg(string.Format(qMsg.Context, curLevel), CommonMessageBox.MessageType.OK_MODE);
                }
            }
		}
		BottomUIUpdate();
		HangarUIManager.Get.UpdateUpgradePanel();
        WaitNetworkMgr.Ins.Hide("REQ_UPGRADE_MAIN");
	}

	// 서브 비행기 강화
	public void res_upgrade_sub_success(RES_UPGRADE_SUB res_upgrade_sub) {
        PlayerInfo player = Global.Player;
		if(null != player) {
			player.Core = res_upgrade_sub.Core;
			SubShipInfo subShip = player.Inventory.FindSubShip(res_upgrade_sub.FlightIDX);
			if(null != subShip) {
				// The new level id is applied only when the sub ship is found; the refreshes below
				// run either way.
				subShip.LevelId = res_upgrade_sub.UpgradeID;
			}
			BottomUIUpdate();
			HangarUIManager.Get.UpdateUpgradePanel();

            CommonMessageBox msgbox = CommonMessage.GetComponent<CommonMessageBox>();
            // This early exit hides "REQ_UPGRADE_SUB" itself before returning.
            if(null == msgbox || null == subShip) {
                WaitNetworkMgr.Ins.Hide("REQ_UPGRADE_SUB");
                return;
            }

            // Sub ships have a single StepUPType. Non-zero gives message 64, zero gives message 85
            // with the sub panel closing on confirm, and below max level message 69 reports the
            // new level.
            if(subShip.IsMaxLevel) {
                if(subShip.SubData.StepUPType != 0) {
                    QDataMessage qMsg = GaldeVioDataMgr.Get.FindMessage(64);
                    msgbox.SendMsg(qMsg.Context , CommonMessageBox.MessageType.OK_MESSAGE_MODE);
                    HangarUIManager.Get.UpdateUI();
                } else {
                    QDataMessage qMsg = GaldeVioDataMgr.Get.FindMessage(85);
                    msgbox.SendMsg(qMsg.Context , CommonMessageBox.MessageType.OK_MESSAGE_MODE, HangarUIManager.Get.RecvSubPanelOff);
                    HangarUIManager.Get.UpdateUI();
                }
            } else {
                QDataMessage qMsg = GaldeVioDataMgr.Get.FindMessage(69);
                if(qMsg != null) {
                    msgbox.SendMsg(string.Format(qMsg.Context, subShip.LevelData.Level), CommonMessageBox.MessageType.OK_MODE);
                }
            }
		}

        WaitNetworkMgr.Ins.Hide("REQ_UPGRADE_SUB");
	}

	// 메인 비행기 변경
	public void res_change_main_success(RES_CHANGE_MAIN res_change_main) {
        PlayerInfo player = Global.Player;
		if (player == null) {
			return;
		}

		player.Core = res_change_main.Core;
		player.Crystal = res_change_main.Crystal;

		// setData ends as the last of the lock, delete and reset ships that was found. If several
		// are present the reset ship names the message, then the deleted one, then the locked one.
		MainShipInfo setData = null;
		//나중에 왓을 것을 잠가 줌.
		MainShipInfo LockData = player.Inventory.FindMainShip(res_change_main.LockIDX);
		if (LockData != null) {
            LockData.IsLocked = true;
            LockData.IsBuy = false;
            player.Inventory.RefreshFavor(LockData.Favorite);
            LockData.aeBullet.Id = LockData.FindPlaneAbilityData.UpgradeBase;
            LockData.aeBomb.Id = LockData.FindPlaneAbilityData.UpgradeBase;
            LockData.aeAbility.Id = LockData.FindPlaneAbilityData.UpgradeBase;
            LockData.arSetParts.Clear();
			setData = LockData;
		}

		//삭제될 녀석. : 포인트 비행기의 경우 삭제와 변경이 동시에 일어 나는 것으. 실제로 삭제해줄 리스트를 보내 줘야 함.
		MainShipInfo DelData = player.Inventory.FindMainShip(res_change_main.DelFIDX);
		// The delete target only has its installed parts cleared here; it stays in the inventory.
		if (DelData != null) {
            DelData.arSetParts.Clear();
			setData = DelData;
		}

        // 기체 초기화
        MainShipInfo ResetData = player.Inventory.FindMainShip(res_change_main.ResetIDX);
        // A reset keeps the ship unlocked but clears IsBuy, resets the three part levels to
        // UpgradeBase and clears its parts.
        if(ResetData != null) {
            ResetData.IsBuy = false;
            player.Inventory.RefreshFavor(ResetData.Favorite);
            ResetData.aeBullet.Id = ResetData.FindPlaneAbilityData.UpgradeBase;
            ResetData.aeBomb.Id = ResetData.FindPlaneAbilityData.UpgradeBase;
            ResetData.aeAbility.Id = ResetData.FindPlaneAbilityData.UpgradeBase;
            ResetData.arSetParts.Clear();
            setData = ResetData;
        }

        // new flight 넘어 옴.
		MainFlightInfo newFlight = res_change_main.NewFlight;
		// The new ship is unlocked and bought. It gets its left part in slot 0 and its right part
		// in slot 1 when those ids are positive, and becomes the current main ship.
		if(null != newFlight) {
			MainShipInfo newShip = player.Inventory.FindMainShip(newFlight.IDX);
			newShip.IsLocked = false;
            newShip.IsBuy = true;
            if (newFlight.leftparts > 0)
            {
                PartsAbilityInfo pAbilityInfo = new PartsAbilityInfo(newFlight.leftparts);
                newShip.SetInstalledParts(0, pAbilityInfo);
            }
            if (newFlight.rightparts > 0)
            {
                PartsAbilityInfo pAbilityInfo = new PartsAbilityInfo(newFlight.rightparts);
                newShip.SetInstalledParts(1, pAbilityInfo);
            }
			player.mainShipInfo = newShip;
		}

		BottomUIUpdate();
		HangarUIManager.Get.ViewType = ePlaneViewType.EuiStatic;
		HangarUIManager.Get.MainUpgradePanelOnOff(false);

        CommonMessageBox msgbox = CommonMessage.GetComponent<CommonMessageBox>();
        if( null != msgbox ) {
            QDataMessage qData = GaldeVioDataMgr.Get.FindMessage(16);
            // The confirmation needs both message 16 and one of the lock, delete or reset ships. A
            // response with only a new flight shows no message.
            if(qData != null && setData != null) {
                msgbox.SendMsg(string.Format(qData.Context, setData.FindPlaneAbilityData.PlaneName), CommonMessageBox.MessageType.OK_MODE);
            }
        }
		HangarUIManager.Get.UpdateUI();
        WaitNetworkMgr.Ins.Hide("REQ_CHANGE_MAIN");
	}

	// 서브 비행기 변경 
	public void res_change_sub_success(RES_CHANGE_SUB res_change_sub) {
        PlayerInfo player = Global.Player;
		if (player == null) {
			return;
		}

		player.Core = res_change_sub.Core;
		player.Crystal = res_change_sub.Crystal;

		SubShipInfo setData = null;

		//나중에 왓을 것을 잠가 줌.
		SubShipInfo LockData = player.Inventory.FindSubShip(res_change_sub.LockIDX);
		if (LockData != null) {
            LockData.IsLocked = true;
            // For sub ships, locking also resets the level id to the ship's UpgradeBase.
            LockData.LevelId = LockData.SubData.UpgradeBase;
			setData = LockData;
		}

		//삭제될 녀석. : 포인트 비행기의 경우 삭제와 변경이 동시에 일어 나는 것으. 실제로 삭제해줄 리스트를 보내 줘야 함.
		SubShipInfo DelData = player.Inventory.FindSubShip(res_change_sub.DelFIDX);
		if (DelData != null) {
			// Unlike main ships, the deleted sub ship is removed from the inventory. setData still
			// references it for the message below.
			player.Inventory.RemoveSubShip(DelData.Idx);
			setData = DelData;
		}

        // 초기화.
        SubShipInfo ResetData = player.Inventory.FindSubShip(res_change_sub.ResetIDX);
        if(ResetData != null) {
            ResetData.LevelId = ResetData.SubData.UpgradeBase;
            setData = ResetData;
        }

		SubFlightInfo newFlight = res_change_sub.NewFlight;

		// 새 비행기 처리.
		if (null != newFlight) {
			// The new sub ship is built from NewFlight rather than looked up. It is then added to
			// the inventory and selected.
			SubShipInfo newShip = new SubShipInfo() ;
			newShip.Idx = newFlight.IDX ;
			newShip.Id = newFlight.FlightID ;
			newShip.IsLocked = newFlight.IsLocked ;
			newShip.LevelId = newFlight.LevelID ;
			
			player.Inventory.Add(newShip);
			player.subShipInfo = newShip;
		}
		BottomUIUpdate();

		HangarUIManager.Get.ViewType = ePlaneViewType.EuiStatic;
		HangarUIManager.Get.SubUpgradePanelOnOff(false);

        CommonMessageBox msgbox = CommonMessage.GetComponent<CommonMessageBox>();
        if( null != msgbox ) {
            QDataMessage qData = GaldeVioDataMgr.Get.FindMessage(16);
            if(qData != null && setData != null) {
                msgbox.SendMsg(string.Format(qData.Context, setData.SubData.SubName), CommonMessageBox.MessageType.OK_MODE);
            }
        }
		HangarUIManager.Get.UpdateUI();
        WaitNetworkMgr.Ins.Hide("REQ_CHANGE_SUB");
	}

	// 코어구입 응답
	public void res_buy_core_item_success(RES_BUY_CORE_ITEM res_buy_item) {
        PlayerInfo player = Global.Player;
		if(null != player) {
			// The gain must be computed before Core is overwritten. Holding 100 with a response of
			// 150 gives 50, which fills message 20.
			int addCore = res_buy_item.Core - player.Core;
			player.Core = res_buy_item.Core;
			player.Crystal = res_buy_item.Crystal;
			BottomUIUpdate();
			CommonMessageBox msgbox = CommonMessage.GetComponent<CommonMessageBox>();
            if(null != msgbox) {
                string Msg ;
                QDataMessage qData = null;
				qData = GaldeVioDataMgr.Get.FindMessage(20);
				if(null != qData) {
                    Msg = string.Format(qData.Context, addCore.ToString());
                    msgbox.SendMsg(Msg,CommonMessageBox.MessageType.OK_MODE);
				}
			}
		}
	}

	// 스토어 아이템 구입 응답
	public void res_buy_store_item_success(RES_BUY_STORE_ITEM res_buy_item) {
        WaitNetworkMgr.Ins.Hide("StoreBuy");
        PlayerInfo player = Global.Player;
		if(null != player) {
			player.Core = res_buy_item.Core;
			player.Crystal = res_buy_item.Crystal;
            BottomUIUpdate();
            QDataStore store = GaldeVioDataMgr.Get.FindStoreData(res_buy_item.StoreItem);
            if(null != store) {
                // The store row's m_ItemGroup is cast to the item type whose count is replaced by
                // Count.
                player.Inventory.SetStoreItem((STOREITEM_VALUETYPE)store.m_ItemGroup, res_buy_item.Count);
                if(CommonMessage != null) {
                    CommonMessageBox msgbox = CommonMessage.GetComponent<CommonMessageBox>();
                    if(null != msgbox) {
                        QDataMessage qData = GaldeVioDataMgr.Get.FindMessage(18);
                        if(qData != null) {
                            msgbox.SendMsg(string.Format(qData.Context, store.m_GoodsName), CommonMessageBox.MessageType.OK_MODE);
                        }
                    }
                }
            }
            // The in-game core label, tagged InGameCoreLabel, is also refreshed when present.
            GameObject child = GameObject.FindGameObjectWithTag("InGameCoreLabel");
            if(null != child) {
                StoreCoreView scv = child.GetComponent<StoreCoreView>();
                if(null != scv) {
                    scv.UpdateCore();
                }
            }
		}
	}

	// 별 아이템 구입 응답
	public void res_buy_star_item_success(RES_BUY_STAR_ITEM res_buy_item) {
        PlayerInfo player = Global.Player;
		if(null != player) {
			// Same before-and-after difference as the core purchase: 5 stars held and 8 returned
			// gives 3 for message 22.
			int addStar = res_buy_item.Star - player.GameTicket.TickCount;
			player.GameTicket.TickCount = res_buy_item.Star;
			player.Crystal = res_buy_item.Crystal;
			BottomUIUpdate();
			CommonMessageBox msgbox = CommonMessage.GetComponent<CommonMessageBox>();
            if(null != msgbox) {
                string Msg ;
                QDataMessage qData = null;
				qData = GaldeVioDataMgr.Get.FindMessage(22);
				if(null != qData) {
                    Msg = string.Format(qData.Context, addStar.ToString());
                    msgbox.SendMsg(Msg,CommonMessageBox.MessageType.OK_MODE);
                }
			}
		}
	}

	// 기간제 아이템 구입 응답
	public void res_buy_period_item_success(RES_BUY_PERIOD_ITEM res_buy_item) {
        WaitNetworkMgr.Ins.Hide("StoreBuy");
        PlayerInfo player = Global.Player;
		if(null != player) {

            player.Core = res_buy_item.Core;
            player.Crystal = res_buy_item.Crystal;
            BottomUIUpdate();
		}
        QDataStoreItem sitem = GaldeVioDataMgr.Get.FindStoreItemData(res_buy_item.StoreItem);
        if(sitem != null) {

            // The expiry is stored as an absolute time: ExpireTime 86400 becomes now plus one day.
            DateTime time = DateTime.Now.AddSeconds(res_buy_item.ExpireTime);
            player.Inventory.SetStoreItem(sitem.ValueType,time);
            CommonMessageBox msgbox = CommonMessage.GetComponent<CommonMessageBox>();
            if(null != msgbox) {
                QDataMessage qData = GaldeVioDataMgr.Get.FindMessage(18);
                if(qData != null) {
                    msgbox.SendMsg(string.Format(qData.Context, sitem.ItemName), CommonMessageBox.MessageType.OK_MODE);
                }
            }
        }

        // Every object tagged UIShopItem whose ItemShopBtn shows the bought item id refreshes its
        // slot.
        GameObject[] shopItems = GameObject.FindGameObjectsWithTag("UIShopItem");
        ItemShopBtn itemShop = null;
        foreach(GameObject item in shopItems) {
            itemShop = item.GetComponent<ItemShopBtn>();
            if(null != itemShop && itemShop.ItemID == res_buy_item.StoreItem) {
                itemShop.UpdateItemSlot();
            }
        }
	}

	// 초대하기 응답
	public void res_invite_success(RES_INVITE res_invite) {
        PlayerInfo player = Global.Player;
		
		// Reward stars are the server count minus the local count, taken before TickCount is
		// overwritten below. Message 101 appears only for a positive gain.
		int addStar = res_invite.Star - player.GameTicket.TickCount;
		
		if(addStar > 0){
			CommonMessageBox msgbox = CommonMessage.GetComponent<CommonMessageBox>();
			if(null != msgbox) {
				string Msg = Global.GameData.FindMessage(101).Context ;
				Msg = string.Format(Msg,addStar.ToString());
				msgbox.SendMsg(Msg,CommonMessageBox.MessageType.OK_MODE);
			}
		}

		bool isShowInfo = false;
		player.InviteCount = res_invite.InvitedCount;
		// Invite counts of exactly 10, 20, 30 and 40 show a milestone message and set isShowInfo;
		// reaching 40 also unlocks the Angel1 main ship. Any other count shows nothing extra.
		switch (player.InviteCount) {
			case 10 :
			{
				CommonMessageBox msgbox = CommonMessage.GetComponent<CommonMessageBox>();
				if(null != msgbox) {
					msgbox.SendMsg(eMessage.MSG_JoinEvent1, CommonMessageBox.MessageType.OK_MESSAGE_MODE);
					
				}
				isShowInfo = true;
			}
			break;
			case 20 :
			{
				CommonMessageBox msgbox = CommonMessage.GetComponent<CommonMessageBox>();
				if(null != msgbox) {					
					msgbox.SendMsg(eMessage.MSG_JoinEvent2,CommonMessageBox.MessageType.OK_MESSAGE_MODE);
				}
				isShowInfo = true;
			}
			break;
			case 30 :
			{
				CommonMessageBox msgbox = CommonMessage.GetComponent<CommonMessageBox>();
				if(null != msgbox) {					
					msgbox.SendMsg(eMessage.MSG_JoinEvent3,CommonMessageBox.MessageType.OK_MESSAGE_MODE);
				}
				isShowInfo = true;
			}
			break;
			case 40 :
			{
				MainShipInfo mainShip = player.Inventory.FindMainShipByType(MAIN_PLANE_TYPE.Angel1);
				if(null != mainShip) {
					if(mainShip.IsLocked) {
						mainShip.IsLocked = false;
					}
				}
				CommonMessageBox msgbox = CommonMessage.GetComponent<CommonMessageBox>();
				if(null != msgbox) {
					msgbox.SendMsg(eMessage.MSG_JoinEvent4,CommonMessageBox.MessageType.OK_MESSAGE_MODE);	
				}
				isShowInfo = true;
			}
			break;
		}

		player.GameTicket.TickCount = res_invite.Star;
		player.Core = res_invite.Core;
		player.FriendInfo.FriendlyPoint = res_invite.FriendlyPoint ;
		player.InviteKing = res_invite.InviteKing;
		BottomUIUpdate();
		
		// The invited friend has to have an entry in the friend data. It is marked invited and
		// receives the response's KakaoMsg through KakaoManager.
		FriendData friend = player.GetFriendData(res_invite.FriendID);
		friend.isInvite = true;
		KakaoManager.Instance.SendMessage(friend.m_Key, res_invite.KakaoMsg);
		
		if(res_invite.RewardGift)
		{
			CommonMessageBox.Instance.SendMsg (eMessage.MSG_FriendshipPointGiftText, CommonMessageBox.MessageType.OK_MESSAGE_MODE);
		}
		
		// When refresh, invite count is not updated because you can't see.
		GameObject panelObj = Global.Util.GetChild_AtLobby("CommunityPanelPrefab");
		
		// When the community panel is loaded, it drops the invited friend from its list.
		ComunityPanel panel = (null == panelObj) ? null : panelObj.GetComponent<ComunityPanel>();
		
		if(null != panel)
		{
			panel.DelInvite(res_invite.FriendID);
		}

        RankUiUpdateMgr.Instance.UpdateThisweekInfo(res_invite.FriendID);

		// After a milestone the mailbox is refetched, and that handler closes "REQ_INVITE".
		// Otherwise the indicator is closed here.
		if(isShowInfo) {

			REQ_LIST_MSG_V31 data = new REQ_LIST_MSG_V31();
            data.accesstoken = Global.Account.AccessToken;
			data.userid = player.UserID;
			data.playerkey = Global.PlatformHandler.PlayerKey();
			SendListMsg_Invite(data);

		} else {
            WaitNetworkMgr.Ins.Hide("REQ_INVITE");
		}
	}

	// 우편함 요청 응답 - 인비테이션
	public void res_list_msg_invite_success(RES_LIST_MSG res_list_msg) {
        PlayerInfo player = Global.Player;
		player.MsgList = res_list_msg.MsgList;
		UpdateMsgCount ();

		// The community panel reruns OnControlAwake only when it is active and the top menu shows
		// the community tab, so a hidden panel is not rebuilt.
		GameObject panelObj = Global.Util.GetChild_AtLobby("CommunityPanelPrefab");
		if(null != panelObj) {
            GameObject obj = GameObject.Find ("CommonTopMenuPrefab");
            TopMenuEvent region = obj.GetComponent<TopMenuEvent>();
            if(null != panelObj) {
                if( true == panelObj.active && TopMenuEvent.TopMenuPanelType.MODE_COMMUNITY == region.GetCurrentPanel() ) {
                    panelObj.SendMessage("OnControlAwake");
                }
            }
		}
        WaitNetworkMgr.Ins.Hide("REQ_INVITE");
	}

    // 우편함 요청 응답
    public void res_list_msg_success(RES_LIST_MSG res_list_msg) {
        PlayerInfo player = Global.Player;
		player.MsgList = res_list_msg.MsgList;

		// Messages of undefined type are collected first and removed in a second loop. Removing
		// from a List while a foreach walks it throws InvalidOperationException.
		List<MsgData> undefinedMsgType = new List<MsgData>() ;
		foreach (MsgData data in player.MsgList) {
			if ( Global.Util.IsUndefinedMsgType( (eMessageType)data.MsgType ) ) {
				undefinedMsgType.Add ( data ) ;
			}
		}

		foreach (MsgData data in undefinedMsgType) {
			player.MsgList.Remove( data ) ;
		}
        
        // 메세지 갯수 그룹/개인 분리
        UpdateMsgCount ();
        // 해딩 팝업이 떳으면 갱신을 시켜준다. 
        GameObject panelObj = Global.Util.GetChild_AtLobby("CommunityPanelPrefab");
        if(null != panelObj) {
            GameObject obj = GameObject.Find ("CommonTopMenuPrefab");
            TopMenuEvent region = obj.GetComponent<TopMenuEvent>();
            if(null != panelObj) {
                if( true == panelObj.active && TopMenuEvent.TopMenuPanelType.MODE_COMMUNITY == region.GetCurrentPanel() ) {
                    panelObj.SendMessage("OnControlAwake");
                }
            }
		}
        WaitNetworkMgr.Ins.Hide("REQ_LIST_MSG");
	}

    // 우편함 요청 응답 - 로그인용, 친구 점수 요청을 나중에 해주자.
    public void res_list_msg_login_success(RES_LIST_MSG res_list_msg) {
        // Login step five. It stores the mailbox with undefined types removed and changes no UI.
        PlayerInfo player = Global.Player;
        player.MsgList = res_list_msg.MsgList;
		List<MsgData> undefinedMsgType = new List<MsgData>() ;
		foreach (MsgData data in player.MsgList) {
			if ( Global.Util.IsUndefinedMsgType( (eMessageType)data.MsgType ) ) {
				undefinedMsgType.Add ( data ) ;
			}
		}

		foreach (MsgData data in undefinedMsgType) {
			player.MsgList.Remove( data ) ;
		}
		
        // Players with a non-empty GroupID fetch group info first, and both group-info handlers
        // then request friend scores. Everyone else goes straight to friend scores.
        if(player.GroupID != null && player.GroupID.Length > 0)
        {
            REQ_GROUP_INFO data = new REQ_GROUP_INFO();

            data.accesstoken = Global.Account.AccessToken;
            data.userid = Global.Player.UserID;
            SendGroupInfo_Login(data);
        } else {
			REQ_LIST_FRIEND_SCORE_V31 req_score = new REQ_LIST_FRIEND_SCORE_V31();
			req_score.userid = Global.Player.UserID ;
            req_score.accesstoken = Global.Account.AccessToken;
            NetPlayManager.Instance.RequestListFriendScore(req_score, res_list_friend_score_success, netfail) ;
        }
	}

	// 되감기 응답 data 
	public void res_GoldContinue(RES_RELAYGAME data) {
		// Closes the continue indicator, activates the continue panel and its children so it can
		// request the continue, then stores the returned core balance.
		WaitNetworkMgr.Ins.Hide("GOLDCONTINUE");
		GameObject continuepanel = Global.Util.GetChild_AtMainGame ("ContinuePanel");
		if(continuepanel != null)
		{
			continuepanel.SetActiveRecursively(true);
			// 보상받을수 있는 아이템이 있는지 확인 
			continuepanel.GetComponent<ContinueGameDialog>().OnRequestContinue();
		}

        Global.Player.Core = data.Core;


	}

	/// <summary>
	/// Coroutine that starts an asynchronous scene load and polls it every 0.1 seconds until
	/// isDone. On each poll nProgressStateIndex cycles through 0 to 4.
	/// </summary>
	public IEnumerator LoadScene(string scenename) {
        KakaoManager.Instance.InfoMSG(7);
		int nProgressStateIndex = 0 ;
		AsyncOperation progress = Application.LoadLevelAsync(scenename) ;
		while( progress.isDone == false) {
            nProgressStateIndex = (++nProgressStateIndex)%5;
			yield return new WaitForSeconds(0.1f);
		}
	}

	/// <summary>
	/// Copies lock state and the three part level ids from a flight record onto the matching main
	/// ship. The ship must already exist in the inventory.
	/// </summary>
	void OpenMainShipOfInventory(MainFlightInfo flightInfo) {
		Inventory inv = Global.Player.Inventory;
		MainShipInfo mainShip = inv.FindMainShip(flightInfo.IDX);
		mainShip.IsLocked = flightInfo.IsLocked;
		mainShip.aeBullet.Id		= flightInfo.WeaponLevelID;
		mainShip.aeAbility.Id		= flightInfo.AbilityLevelID;
		mainShip.aeBomb.Id		= flightInfo.BombLevelID;
	}

    /// <summary>
    /// Requests the mailbox through SendListMsg, so the "REQ_LIST_MSG" indicator opens and
    /// res_list_msg_success closes it.
    /// </summary>
    void RefreshMailingList() {
        REQ_LIST_MSG_V31 data = new REQ_LIST_MSG_V31();
        data.accesstoken = Global.Account.AccessToken;
        data.userid = Global.Player.UserID;
        data.playerkey = Global.PlatformHandler.PlayerKey();
        SendListMsg(data);
    }

    // 편지 받기 응답
    public void res_accept_msg_success_wakeup_package(RES_ACCEPT_MSG res_accept_msg) {
        // Runs the normal accept handling first, then refetches the mailbox.
        res_accept_msg_success(res_accept_msg);
        RefreshMailingList();
    }
    public void res_accept_msg_success(RES_ACCEPT_MSG res_accept_msg) {
        // Applies a message reward: stars, currencies, all consumables, and an unlocked ship when
        // FlightData has a positive FlightID. It then runs type-specific follow-ups, deletes the
        // message and refreshes the UI.
        PlayerInfo player = Global.Player;
        player.GameTicket.TickCount = res_accept_msg.Star;
		player.Crystal = res_accept_msg.Crystal;
		player.Core = res_accept_msg.Core;
		// 보물상자 전부처리
		player.Inventory.SetStoreItem(STOREITEM_VALUETYPE.ScoreBonus, res_accept_msg.ItemScoreBonus);
		player.Inventory.SetStoreItem(STOREITEM_VALUETYPE.BossStunner, res_accept_msg.ItemBossBomb);
		player.Inventory.SetStoreItem(STOREITEM_VALUETYPE.HyperBooster, res_accept_msg.ItemHyperBooster);
		player.Inventory.SetStoreItem(STOREITEM_VALUETYPE.MagneticRange, res_accept_msg.ItemMagneticShield);
		player.Inventory.SetStoreItem(STOREITEM_VALUETYPE.BombOn, res_accept_msg.ItemBomb);
		player.Inventory.SetStoreItem(STOREITEM_VALUETYPE.SaveShield, res_accept_msg.ItemRiskControl);
		player.Inventory.SetStoreItem(STOREITEM_VALUETYPE.GigaBooster, res_accept_msg.ItemGigaBooster);
		player.Inventory.SetStoreItem(STOREITEM_VALUETYPE.SlowTime, res_accept_msg.ItemSlowTime);
        if(res_accept_msg.FlightData.FlightID > 0) {
            OpenMainShipOfInventory(res_accept_msg.FlightData);
        }
        BottomUIUpdate();

        GameObject obj = Global.Util.GetChild_AtLobby("AttendancePanel");
        bool StartGroupDenObj = false;
        // The message is read before DeleteMessage below removes it, because its type drives the
        // follow-ups.
        MsgData msg = player.GetMessage(res_accept_msg.MsgID);
        if(null != msg) {
            // Types 1, 5, 6 and 7 show message 172, in addition to any handling in the switch.
            if(msg.MsgType == 1 ||
               msg.MsgType == 5 ||
               msg.MsgType == 6 ||
               msg.MsgType == 7 ) {
                CommonMessageBox Cmsg = CommonMessage.GetComponent<CommonMessageBox>();
                if(null != Cmsg) {
                    QDataMessage qData = Global.GameData.FindMessage(172);
                    if(qData != null) {
                        Cmsg.SendMsg(qData.Context, CommonMessageBox.MessageType.OK_MODE);
                    }
                }
            }

            // Gift types open the attendance panel with a card type and event type. Group
            // invitations record whether to jump to group info. The wake-up reward types start a
            // ticket gacha draw.
            switch ((eMessageType)msg.MsgType) {
                case eMessageType.MESSAGETYPE_BLACK_GIFT:
                    if(null != obj) {
                        AttendancePanel panel1 = obj.GetComponent<AttendancePanel>();
						panel1.SetCard( CardAnimation.CARD_TYPE.JOIN ) ;
						panel1.Open(AttendancePanel.EventType.FriendInvite, res_accept_msg.GiftBoxID );
                    }
                    break;
                case eMessageType.MESSAGETYPE_RED_GIFT:
                    if(null != obj) {
                        AttendancePanel panel2 = obj.GetComponent<AttendancePanel>();
						panel2.SetCard( CardAnimation.CARD_TYPE.FRIEND ) ;
						panel2.Open(AttendancePanel.EventType.FriendInvite, res_accept_msg.GiftBoxID );
                    }
                    break;
                case eMessageType.MESSAGETYPE_BLUE_GIFT:
                    AttendancePanel panel3 = obj.GetComponent<AttendancePanel>();
					panel3.SetCard( CardAnimation.CARD_TYPE.CRYSTAL ) ;
					panel3.Open(AttendancePanel.EventType.Attendance , res_accept_msg.GiftBoxID );
                    break;
                case eMessageType.MESSAGETYPE_GOLD_GIFT:
                    AttendancePanel panel4 = obj.GetComponent<AttendancePanel>();
					panel4.SetCard( CardAnimation.CARD_TYPE.GOLD ) ;
					panel4.Open(AttendancePanel.EventType.Challenge , res_accept_msg.GiftBoxID );
                    break;
                case eMessageType.MESSAGETYPE_INVITED_GROUP:
                    StartGroupDenObj = InvitedByPush ;
                    break;
                case eMessageType.MESSAGETYPE_WAKEUP_REWARD:
                case eMessageType.MESSAGETYPE_WAKEUPME_REWARD:
                case eMessageType.MESSAGETYPE_WAKEUPSOMEONE_REWARD:
				case eMessageType.MESSAGETYPE_WAKEUPACCEPT_REWARD:
				case eMessageType.MESSAGETYPE_WAKEUP_OTHER:
                    // 랜덤 뽑기 패킷 전송
                    GachaResultBefor gacha = m_GachaPanel.GetComponent<GachaResultBefor>();
                    if (gacha != null) {
                        gacha.m_GachaResultData.m_Tiket = true;
                        gacha.m_bReStart = false;
                    }

                    REQ_GACHA data = new REQ_GACHA();
                    data.userid = player.UserID;
                    // The capsule type sent is the message type itself, with one draw and no
                    // continuation.
                    data.capsuletype = msg.MsgType;
                    data.consecutive = 1;
                    data.continuecapsule = false;
                    data.accesstoken = Global.Account.AccessToken;
                    SendGachaRandomCapsule(data);
                    break;
            }
        }

        // 삭제
        player.DeleteMessage(res_accept_msg.MsgID);
        UpdateMsgCount();
        GameObject panelObj = Global.Util.GetChild_AtLobby("CommunityPanelPrefab");
        // Two exits share the same group follow-up. Without the community panel the indicator is
        // closed and the method returns. Otherwise the panel first drops the accepted message.
        if(null == panelObj) {
            WaitNetworkMgr.Ins.Hide("REQ_ACCEPT_MSG");
            // For a group invitation accepted by push, the top menu switches to the ranking tab
            // and group info is fetched; its handler refreshes the party panel.
            if(StartGroupDenObj) {
                GameObject TopObj = Global.Util.GetChild_AtLobby("CommonTopMenuPrefab");
                if(null != TopObj) {
                    TopObj.SendMessage("OnTabChangeRequest", TopMenuEvent.TopMenuPanelType.MODE_RANKING , SendMessageOptions.DontRequireReceiver );
                }

                REQ_GROUP_INFO data = new REQ_GROUP_INFO();
                data.userid = Global.Player.UserID;
                data.accesstoken = Global.Account.AccessToken;
                SendGroupInfo_acceptmsg(data);
            }
            return;
        }
        ComunityPanel panel = panelObj.GetComponent<ComunityPanel>();
        if(null != panel) {
            panel.DelMsg(res_accept_msg.MsgID);
        }

        WaitNetworkMgr.Ins.Hide("REQ_ACCEPT_MSG");
        if(StartGroupDenObj) {
            GameObject TopObj = Global.Util.GetChild_AtLobby("CommonTopMenuPrefab");
            if(null != TopObj) {
                TopObj.SendMessage("OnTabChangeRequest", TopMenuEvent.TopMenuPanelType.MODE_RANKING , SendMessageOptions.DontRequireReceiver );
            }
            REQ_GROUP_INFO data = new REQ_GROUP_INFO();
            data.userid = Global.Player.UserID;
            data.accesstoken = Global.Account.AccessToken;
            SendGroupInfo_acceptmsg(data);
        }
    }

    /// <summary>
    /// Asks the lobby gift and invite counters to redraw. SendMessage with DontRequireReceiver
    /// tolerates objects that have no UpdateString method.
    /// </summary>
    public void UpdateMsgCount() {
        GameObject GiftCountPanel = Global.Util.GetChild_AtLobby("GiftCountPanel");
        if(null != GiftCountPanel) {
            GiftCountPanel.SendMessage ("UpdateString", SendMessageOptions.DontRequireReceiver);
        }
        GameObject InviteCountPanel = Global.Util.GetChild_AtLobby("InviteCountPanel");
        if(null != InviteCountPanel) {
            InviteCountPanel.SendMessage ("UpdateString", SendMessageOptions.DontRequireReceiver);
        }
    }

    // 결재 응답 
    public void res_payment_success(RES_PAYMENT res_payment) {
        WaitNetworkMgr.Ins.Hide("Payment");
        Debug.Log("Payment Success Log Receive");
        // The crystal balance is taken from the response, and the bottom menu is told the same
        // value directly.
        Global.Player.Crystal = res_payment.crystal;
        GameObject CommonBottomMenuPrefab = GameObject.FindWithTag("UI_CommonBottomMenu");

        if(null != CommonBottomMenuPrefab) {
            CommonBottomMenu commonbottommenu = CommonBottomMenuPrefab.GetComponent<CommonBottomMenu>();

            if(null != commonbottommenu) {
                commonbottommenu.UpdateCrystal(res_payment.crystal);
            }
        }

        // Message 41 is filled with the Cash value of the billing row for the purchased store id.
        // No message appears when that row is not found.
        QDataBilling qData = GaldeVioDataMgr.Get.FindBilling(res_payment.storeid);
        if (qData != null) {
            CommonMessageBox msgbox = CommonMessage.GetComponent<CommonMessageBox>();
            if(null != msgbox) {
                string Msg ;
                QDataMessage qDataMsg = null;
                qDataMsg = GaldeVioDataMgr.Get.FindMessage(41);
                if(null != qDataMsg) {
                    Msg = string.Format(qDataMsg.Context, qData.Cash.ToString());
                    msgbox.SendMsg(Msg,CommonMessageBox.MessageType.OK_MODE);
                }
            }
        }

        // Subscribers to mBillingSuccessEvent receive the store id after the UI has been updated.
        if(Global.mBillingSuccessEvent != null)
        {
            Global.mBillingSuccessEvent(res_payment.storeid);
        }
    }

    // 별 보내기
    public void res_send_star_success(RES_SEND_STAR res_send_star) {
        WaitNetworkMgr.Ins.Hide("REQ_SEND_STAR");
        Global.Player.ProudKing = res_send_star.ProudKing;
        Global.Player.FriendInfo.FriendlyPoint = res_send_star.FriendlyPoint;
		// NextStarSec is passed with the friend id, so the friend's score entry holds the wait
		// before the next star.
		Global.Player.SetScoreData(res_send_star.FriendID, res_send_star.NextStarSec );

        // 별 보낼 때 친구 점수 정보 갱신.
        RankUiUpdateMgr.Instance.UpdateThisweekInfo(res_send_star.FriendID);

        // The message is sent only when the friend id is in FriendDataList, and the loop stops at
        // the first match.
        for(int i = 0; i < Global.Player.FriendInfo.FriendDataList.Count; i++) {
            if(String.Compare(Global.Player.FriendInfo.FriendDataList[i].m_Key, res_send_star.FriendID) == 0) {
                KakaoManager.Instance.SendMessage(res_send_star.FriendID, res_send_star.KakaoMsg);
                break;
            }
        }

        if(res_send_star.RewardGift) {
            CommonMessageBox.Instance.SendMsg (eMessage.MSG_FriendshipPointGiftText, CommonMessageBox.MessageType.OK_MESSAGE_MODE);
        }
    }

    // 계정 탈퇴 후 진행해야할 초기화들. (아직 로그인 해 보지 않았을 때)
    public void InitLoginScene() {
        // Resets local player, friend, mailbox, group and rank data and reinitialises KakaoManager
        // so a new login starts from empty state. It is used after account deletion, network
        // failure and a join failure.
        if(Global.Player != null) {
			if(Global.Player.FriendInfo != null)
			{
				Global.Player.FriendInfo.InviteFriendDataList.Clear ();
				Global.Player.FriendInfo.FriendDataList.Clear();
			}
            Global.Player.MsgList.Clear();
			Global.Player.Reset();
            Global.Group.SetGroupData(null);
        }
		
		// 계정 삭제시 점수 정보 초기화.
		RankScoreMgr.Instance.Clear () ;

        // 카카오 재정보
        KakaoManager.Instance.InitKakaoInfo();
    }

    /// <summary>
    /// Callback for the deletion notice. It resets state through the singleton and loads LoginScene
    /// whatever the answer.
    /// </summary>
    private void ReceiveUnregister(bool isOK) {
        Get.InitLoginScene();
        Application.LoadLevel("LoginScene");
    }

	// 계정 말소 응답
	public void res_leave_success(RES_LEAVE res_leave) {
        WaitNetworkMgr.Ins.Hide("REQ_LEAVE");
        DataSerializeMgr.SetBool("TermsAndConditions", false);
		// 방에 속한 인원들에게 내보내기
        GroupData data = Global.Group.groupData;
        // A captain messages every member index other than its own, up to MAX_GROUP_MEMBER. A
        // non-captain messages only the member at index 0.
        if(null != data) {
			if(data.IsCaptain()) {
                int Index = data.GetMyIndex();
	            for(int i = 0; i < Global.MAX_GROUP_MEMBER; i++)
	            {
	                if (i == Index)     continue;
	                string platformId = data.GetMemberID(i);
					KakaoManager.Instance.SendMessage(platformId, Global.Player.GetFriendName(platformId) , KAKAO_SEND_MESSAGE.PARTY_QUIT_OTHER);
	            }
            }
            else
            {
                string platformId = data.GetMemberID(0);
                KakaoManager.Instance.SendMessage(platformId, Global.Player.GetFriendName(platformId), KAKAO_SEND_MESSAGE.PARTY_QUIT_DATA);
            }
        }

		// Login state is reset only from the message callback, so the notice appears before the
		// scene change.
		CommonMessageBox.Instance.SendMsg(eMessage.MSG_GameQuitSucess, CommonMessageBox.MessageType.OK_MESSAGE_MODE, ReceiveUnregister);
	}

	// 부스터 사용 응답
	public void res_select_success(RES_SELECT res_select) {
		
	}

    /// <summary>
    /// Applies an event gift box: currencies and the seven consumable counts, then the bottom bar
    /// and an open attendance panel. A null player stops before any change.
    /// </summary>
    public void res_giftbox_success(RES_GIFTBOX res_gifbox) {
		PlayerInfo player = Global.Player;
		if(player == null) {
			return;
		}
		
		// Reward UI
		player.Core = res_gifbox.Core;
		player.Crystal = res_gifbox.Crystal;
		
		player.Inventory.SetStoreItem(STOREITEM_VALUETYPE.ScoreBonus, res_gifbox.ItemScoreBonus);
		player.Inventory.SetStoreItem(STOREITEM_VALUETYPE.MagneticRange, res_gifbox.ItemMagneticShield);
		player.Inventory.SetStoreItem(STOREITEM_VALUETYPE.SaveShield, res_gifbox.ItemRiskControl);
		player.Inventory.SetStoreItem(STOREITEM_VALUETYPE.BossStunner, res_gifbox.ItemBossBomb);
		player.Inventory.SetStoreItem(STOREITEM_VALUETYPE.HyperBooster, res_gifbox.ItemHyperBooster);
		player.Inventory.SetStoreItem(STOREITEM_VALUETYPE.BombOn, res_gifbox.ItemBomb);
		player.Inventory.SetStoreItem(STOREITEM_VALUETYPE.SlowTime, res_gifbox.ItemSlowTime);
		
		BottomUIUpdate();

        GameObject obj = GameObject.FindWithTag("UIAttendancePanel");
        if (null != obj) {
            AttendancePanel panel = obj.GetComponent<AttendancePanel>();
            panel.Recv_Gift_Success(res_gifbox);
        }
    }

	// 부품 분해 응답
	public void res_decompose_success(RES_DECOMPOSE res_decompose) {
		
	}

    public void res_invited_list_success(RES_INVITED_LIST res_invited_list) {
        // Login step four. Each listed friend is flagged as invited, ids without a friend entry
        // are skipped, and then the login mailbox is requested.
        foreach(string s in res_invited_list.InvitedList) {
            FriendData data = Global.Player.GetFriendData(s);
            if(null != data) {
                data.isInvite = true;
            }
        }

        REQ_LIST_MSG_V31 data1 = new REQ_LIST_MSG_V31();
        data1.accesstoken = Global.Account.AccessToken;
        data1.userid = Global.Player.UserID;
        data1.playerkey = Global.PlatformHandler.PlayerKey();
        SendListMsg_Login(data1);
    }


    // 친구 점수 요청 & 응답  
    public void res_list_friend_score_success(RES_LIST_FRIEND_SCORE res_list_friend_score) {

        // Login step six. It stores friend scores and requests friend status;
        // res_FriendStatusCheck merges the two lists.
        Global.Player.ScoreDataList = res_list_friend_score.FriendScore ;		

		REQ_FRIENDSTATUSCHECK req = new REQ_FRIENDSTATUSCHECK() ;
		req.userid = Global.Player.UserID ;
		req.accesstoken = Global.Account.AccessToken ;

		Get.SendFriendStatusCheck(req) ;
    }
    
    // 친구상태체크 
    void res_FriendStatusCheck(RES_FRIENDSTATUSCHECK data) {

        // Final login step. It merges scores and status into the friend data, then shows the web
        // notice popup when WebNoticeList has entries, or otherwise the regular notice popup, and
        // closes "LOGIN_PROCESS".
        Global.Player.FriendStatusList = data.FriendStatusList;
        Global.Player.UpdateFriendData(Global.Player.ScoreDataList, Global.Player.FriendStatusList);

        if(Global.Account.WebNoticeList.Count > 0) {
            if(null != CommonWebNotice) {
                WebNoticeHelper helper = CommonWebNotice.GetComponent<WebNoticeHelper>();
                if(null != helper) {
                    helper.ShowWebNoticePopup();
                }
            }
		} else if(null != CommonNotice) {
			NoticeHelper helper = CommonNotice.GetComponent<NoticeHelper>();
			if(null != helper) {
				helper.ShowNoticePopup();
			}
		}
        WaitNetworkMgr.Ins.Hide("LOGIN_PROCESS");
    }

    // 옵션설정
    public void res_option_success(RES_OPTION res_option) {
        WaitNetworkMgr.Ins.Hide("REQ_OPTION");
        // Both acceptance flags come from the server, and the player's own weekly rank entry is
        // redrawn to show them.
        Global.Player.AcceptableMsg = res_option.AcceptableMsg;
        Global.Player.AcceptableGroup = res_option.AcceptableGroup;
        RankUiUpdateMgr.Instance.UpdateThisweekInfo(Global.Player.UserID);
    }

    // 편대 생성
    public void res_group_create(RES_GROUP_CREATE res_group_create) {
        // A returned group id means the group exists. The info fetch keeps "REQ_GROUP_CREATE" open
        // until res_group_info_create; an empty id closes it here.
        if(!String.IsNullOrEmpty(res_group_create.GroupID)) {
			REQ_GROUP_INFO data = new REQ_GROUP_INFO();
            data.accesstoken = Global.Account.AccessToken;
			data.userid = Global.Player.UserID ;
			SendGroupInfo_create(data);
        } else {
			WaitNetworkMgr.Ins.Hide("REQ_GROUP_CREATE");
		}
    }    

    // 편대 초대
    public void res_group_invite(RES_GROUP_INVITE res_group_invite) {
        FriendData data = Global.Player.GetFriendData(res_group_invite.FriendID);
        
        // The invite message goes to the friend through KakaoManager, then message 30 is shown
        // with the friend's name.
        KakaoManager.Instance.SendMessage(res_group_invite.FriendID, Global.Player.GetFriendName(res_group_invite.FriendID),KAKAO_SEND_MESSAGE.PARTY_INVITE);
        
        CommonMessageBox msgbox = CommonMessage.GetComponent<CommonMessageBox>();
        if(null != msgbox) {
            
            string Msg = Global.GameData.FindMessage(30).Context ;
            Msg = string.Format(Msg,Global.Player.GetFriendName(res_group_invite.FriendID));
            msgbox.SendMsg(Msg,CommonMessageBox.MessageType.OK_MODE);
        }
        WaitNetworkMgr.Ins.Hide("REQ_GROUP_INVITE");
        
    }

    // 편대 정보
	public void res_group_info_login(RES_GROUP_INFO res_group_info) {
		// A group found at login is stored without any UI refresh before the friend-score step.
		Global.Group.SetGroupData (res_group_info);
		REQ_LIST_FRIEND_SCORE_V31 req_score = new REQ_LIST_FRIEND_SCORE_V31();
        req_score.userid = Global.Player.UserID ;
        req_score.accesstoken = Global.Account.AccessToken;
		NetPlayManager.Instance.RequestListFriendScore(req_score, res_list_friend_score_success, netfail) ;
	}

    // 편대 정보
    public void res_group_info_create(RES_GROUP_INFO res_group_info) {
        GroupInfoRefresh(res_group_info);
        WaitNetworkMgr.Ins.Hide("REQ_GROUP_CREATE");
    }

    // 편대 정보
    public void res_group_info(RES_GROUP_INFO res_group_info) {
        GroupInfoRefresh(res_group_info);
        WaitNetworkMgr.Ins.Hide("REQ_GROUP_INFO");
		// Releases the SendGroupInfo guard after the refresh.
		GroupInfoProcessing = false;
    }

	// 편대 정보
	public void res_group_info_tapactive(RES_GROUP_INFO res_group_info) {
		// Refreshes the group, then asks for the group result popup.
		GroupInfoRefresh(res_group_info);

        REQ_GROUP_RESULT data = new REQ_GROUP_RESULT();
		data.accesstoken = Global.Account.AccessToken;
        data.userid = Global.Player.UserID;
        SendGroupResult(data);
	}
	
    // 편대 정보
    public void res_group_info_tapactive_fail(string code, string error) {
        // A failure clears the local group but still asks for the group result, so the tab flow
        // continues.
        Global.Group.SetGroupData(null);   

        REQ_GROUP_RESULT data = new REQ_GROUP_RESULT();
		data.accesstoken = Global.Account.AccessToken;
        data.userid = Global.Player.UserID;
        SendGroupResult(data);
    }

    // 편대 정보
	public void res_group_info_game(RES_GROUP_INFO res_group_info) {
		Global.Group.SetGroupData (res_group_info);
		// The game-scene variant also keeps a PlayGroupRecord snapshot of the group in
		// Global.Instance.
		Global.Instance.RecentPlayGroupRecord = new PlayGroupRecord(res_group_info);
        WaitNetworkMgr.Ins.Hide("REQ_GROUP_INFO_GAME");
	}

    // 편대 정보
    public void res_group_info_acceptmsg(RES_GROUP_INFO res_group_info) {
        GroupInfoRefresh(res_group_info);
        WaitNetworkMgr.Ins.Hide("REQ_GROUP_INFO_ACCEPTMSG");
    }

    public void GroupInfoRefresh(RES_GROUP_INFO res_group_info) {
		
        GameObject curPanel = Global.Util.GetChild_AtLobby("PartyPanelPrefab");
		// Whether a group existed must be read before SetGroupData replaces it. This separates a
		// first group after creation from a refresh of an existing one.
		bool bPrevWarpGroup = (Global.Group.groupData != null);

		Global.Group.SetGroupData (res_group_info);
        if(null != curPanel) {
            if(curPanel.active) {
                PartyPanel panel = curPanel.GetComponent<PartyPanel>();
                if(null != panel)
                    panel.UpdatePartyState();
            }
        }
		
		// Runs only for the captain of a group that did not exist before this refresh, after
		// SendGroupCreate. It opens and resets the party invite popup and shows message 29 with
		// the group name.
		if (CreateWarpGroup && !bPrevWarpGroup)
		{
			if (Global.Group.groupData != null)
			{
				if (Global.Group.groupData.IsCaptain ())
				{
					GameObject party_invite_popup = Global.Util.GetChild_AtLobby("PartyInvitePopupPanel");
					if(null != party_invite_popup)
					{
						NGUITools.SetActive(party_invite_popup, true);

						PartyInvitePopup invite_popup = party_invite_popup.GetComponent<PartyInvitePopup>();
						if(null != invite_popup)
						{
							invite_popup.Init();
						}

						InviteScrollMng scroll_friend_list = party_invite_popup.GetComponentInChildren<InviteScrollMng>();
						if(null != scroll_friend_list)
						{
							scroll_friend_list.InitDrawHeight();
						}

						// The popup is activated again with all its children after Init and
						// InitDrawHeight have run.
						party_invite_popup.SetActiveRecursively(true);
					}



					if (null != CommonMessage)
					{
						CommonMessageBox kCommonMessage = CommonMessage.GetComponent<CommonMessageBox>();
						if (null != kCommonMessage)
						{
							QDataMessage kData = Global.GameData.FindMessage(29);
							if (null != kData)
							{
								string Msg = kData.Context; 
								Msg = string.Format(Msg, Global.Group.groupData.Name);
								kCommonMessage.SendMsg(Msg, CommonMessageBox.MessageType.OK_MESSAGE_MODE);
							}
						}
					}
				}
			}
		}
    }

    public void res_group_info_login_fail(string code, string error) {
        // A failed group lookup at login counts as having no group, and login continues with
        // friend scores.
        Global.Group.SetGroupData(null);
        REQ_LIST_FRIEND_SCORE_V31 req_score = new REQ_LIST_FRIEND_SCORE_V31();
        req_score.userid = Global.Player.UserID ;
        req_score.accesstoken = Global.Account.AccessToken;
        NetPlayManager.Instance.RequestListFriendScore(req_score, res_list_friend_score_success, netfail) ;
    }
    
    // 편대 정보
    public void res_group_info_fail(string code, string error) {
        // Cleared first so the SendGroupInfo guard is released whichever way this ends. Code "903"
        // then closes the indicator without a message, while any other code goes through res_fail.
        GroupInfoProcessing = false;
        Global.Group.SetGroupData(null);


        GameObject curPanel = Global.Util.GetChild_AtLobby("PartyPanelPrefab");
        if(null != curPanel) {
            PartyPanel panel = curPanel.GetComponent<PartyPanel>();
            panel.UpdatePartyState();
        }

        if(code == "903") {
            WaitNetworkMgr.Ins.Hide("REQ_GROUP_INFO");
            return;
        }
        res_fail(code, error);
    }
	
	// 편대 정보
	public void res_group_info_game_fail(string code, string error) {

		Global.Group.SetGroupData(null);

		WaitNetworkMgr.Ins.Hide("REQ_GROUP_INFO_GAME");
	}

    // 편대 요청
    public void res_group_request(RES_GROUP_REQUEST res_group_request) {
        // Stores the applied state, refreshes the party panel and confirms with message 98.
        Global.Group.groupData.Applied = res_group_request.Applied;
        GameObject curPanel = Global.Util.GetChild_AtLobby("PartyPanelPrefab");
        if(null != curPanel) {
            PartyPanel panel = curPanel.GetComponent<PartyPanel>();
            panel.UpdatePartyState();
        }
        CommonMessageBox msgbox = CommonMessage.GetComponent<CommonMessageBox>();
        if(null != msgbox ) {
            
            QDataMessage qData = Global.GameData.FindMessage(98);
            if(qData != null) {
                msgbox.SendMsg(qData.Context, CommonMessageBox.MessageType.OK_MESSAGE_MODE);
            }
        }
        WaitNetworkMgr.Ins.Hide("REQ_GROUP_REQUEST");
    }
    public void res_group_request_fail(string code, string error) {
        WaitNetworkMgr.Ins.Hide("REQ_GROUP_REQUEST");
        // The refetch goes through SendGroupInfo, so it is skipped when another group-info request
        // is already pending.
        res_fail(code, error);

        // 편대를 찾을 수 없거나 만석일 때 편대 정보 다시 갱신해 주자.
        if(code == "909") {
        	REQ_GROUP_INFO data = new REQ_GROUP_INFO();
            data.userid = Global.Player.UserID;
            data.accesstoken = Global.Account.AccessToken;
			SendGroupInfo(data);

        }
    }   

    // 편대 방 폭파 
    public void res_group_destroy(RES_GROUP_DESTROY res_group_destroy) {
		// The captain notifies every other member with a non-empty id. This has to happen before
		// SetGroupData clears the member list below.
		GroupData GroupData = Global.Group.groupData;
		if (GroupData != null)
		{
			if (GroupData.IsCaptain ())
			{
	            int Index = GroupData.GetMyIndex();
	            for(int i = 0; i < Global.MAX_GROUP_MEMBER; i++)
	            {
	                if (i == Index)     continue;
	                string platformId = GroupData.GetMemberID(i);
	                if (String.IsNullOrEmpty(platformId))    continue;
					KakaoManager.Instance.SendMessage(platformId, Global.Player.GetFriendName(platformId) , KAKAO_SEND_MESSAGE.PARTY_QUIT_OTHER);
	            }
			}
		}

        Global.Group.SetGroupData(null);
        Global.Group.GroupPenalty = res_group_destroy.GroupPenalty;
        // Emptying GroupID makes the login chain skip the group-info request next time.
        Global.Player.GroupID = String.Empty;
        GameObject curPanel = Global.Util.GetChild_AtLobby("PartyPanelPrefab");
        if(null != curPanel) {
            PartyPanel panel = curPanel.GetComponent<PartyPanel>();
            panel.UpdatePartyState();
        }
        WaitNetworkMgr.Ins.Hide("REQ_GROUP_DESTROY");
    }

    // 편대 탈퇴하기 
    public void res_group_leave(RES_GROUP_LEAVE res_group_leave) {

        GroupData GroupData = Global.Group.groupData;
        if(null != GroupData) {
            // The leaving member notifies only the member at index 0, and only when that id is not
            // empty.
            String platformId = GroupData.GetMemberID(0);
            if(!String.IsNullOrEmpty(platformId)) {
                KakaoManager.Instance.SendMessage(platformId, Global.Player.GetFriendName(platformId),KAKAO_SEND_MESSAGE.PARTY_QUIT_DATA);
            }
        }

        Global.Group.SetGroupData(null);
        Global.Group.GroupPenalty = res_group_leave.GroupPenalty;
        Global.Player.GroupID = String.Empty;
        GameObject curPanel = Global.Util.GetChild_AtLobby("PartyPanelPrefab");
        if(null != curPanel) {
            PartyPanel panel = curPanel.GetComponent<PartyPanel>();
            panel.UpdatePartyState();
        }
        WaitNetworkMgr.Ins.Hide("REQ_GROUP_LEAVE");
    }

    // 편대 코멘트 
    public void res_group_comment(RES_GROUP_COMMENT res_group_comment) {
        // The stored comment is applied only on success; the panel redraws its comment either way.
        if(res_group_comment.Result) {
            Global.Group.groupData.Comment = mGroupComment;
        }
        GameObject curPanel = Global.Util.GetChild_AtLobby("PartyPanelPrefab");
        if(null != curPanel) {
            PartyPanel panel = curPanel.GetComponent<PartyPanel>();
            panel.UpdateComment();
        }
        WaitNetworkMgr.Ins.Hide("REQ_GROUP_COMMENT");
    }

    // 편대 결과
    public void res_group_result(RES_GROUP_RESULT res_group_result) {
		WaitNetworkMgr.Ins.Hide("REQ_GROUP_INFO_TAPACTIVE");

        // An empty group name means there is no result to show. The popup also needs its object
        // and PartyResultPopup component.
        if(String.IsNullOrEmpty(res_group_result.Name)) return;

        GameObject obj = Global.Util.GetChild_AtLobby("PartyResultPopupPanel");
        if( null == obj ) return;

        PartyResultPopup panel = obj.GetComponent<PartyResultPopup>();
        if( null == panel ) return;

        NGUITools.SetActive(obj, true);
        panel.SetData(res_group_result);

		// The reward notice appears after the result popup has been filled.
		if(res_group_result.RewardNotify)
		{
			CommonMessageBox.Instance.SendMsg (eMessage.MSG_FormationReward, CommonMessageBox.MessageType.OK_MESSAGE_MODE);
		}
    }

    void res_group_result_fail(string code, string errormsg) {
       WaitNetworkMgr.Ins.Hide("REQ_GROUP_INFO_TAPACTIVE");
        res_fail(code, errormsg);
    }

    // 쿠폰 등록하기 
    public void res_coupon(RES_COUPON res_coupon) {
        PlayerInfo player = Global.Player;
        if(player != null) {
            // Only the crystal balance comes from the coupon response.
            player.Crystal = res_coupon.Crystal;
            BottomUIUpdate();
        }
    }

    // 별 충전 시간
    public void res_startick(RES_STARTICK res_startick) {
        PlayerInfo player = Global.Player;
        if(null != player) {
            player.GameTicket.TickCount = res_startick.Star;
            // The refill time becomes absolute: StarNextSecond 120 gives now plus two minutes.
            player.GameTicket.mRefillTime = DateTime.Now.AddSeconds(res_startick.StarNextSecond);
            BottomUIUpdate();
        }
    }
    
    // 앱 평가 및 친구 초대 보상
	public void res_review(RES_REVIEW review) {
		// Review and invite rewards replace both currency balances, then the bottom bar is
		// redrawn.
		Global.Player.Core = review.Core;
		Global.Player.Crystal = review.Crystal;
		BottomUIUpdate();
        WaitNetworkMgr.Ins.Hide("REQ_REVIEW");
	}
    
    // 칭찬하기 응답
    public void res_proud(RES_PROUD res_proud) {
        Global.Player.ProudKing = res_proud.ProudKing;
        // The message is sent only to ids found in FriendDataList.
        if(Global.Player.FriendInfo.FriendDataList.Exists(d => d.m_Key == res_proud.FriendID)) {
            KakaoManager.Instance.SendMessage(res_proud.FriendID, res_proud.KakaoMsg);
        }
    }

    // 기능 설정
    public void res_configinfo(RES_CONFIG_INFO res_config) {
        // Only control types 2 and 4 are read, into coupon_enable and direct_billing_enable. Other
        // types are ignored, and null entries are skipped.
        foreach(ControlInfo info in res_config.Control) {
            if(null != info) {
                switch(info.Type) {
                    case 2:
                        Global.Player.Inventory.coupon_enable = info.Value;
                        break;
                    case 4:
                        Global.Player.Inventory.direct_billing_enable = info.Value;
                        break;
                }
            }
        }
        
        foreach(ShopInfo info in res_config.Shop) {
            if(null != info) {
                Global.Player.Inventory.AddConfigInfo(info);
            }
        }
    }
    
    // 이벤트 줌 응답 
    public void res_eventcheck_success(RES_EVENTCHECK res_eventcheck) {
        Global.Player.EventInfo = res_eventcheck.EventList;
        // tag numbers the popups. The event at index n, counting from 0, gets z = -10 - n and the
        // index n in Open, so the third popup sits at z -12, one unit below the second.
        int tag = 0;
        if(res_eventcheck.IsEvent) {
            foreach( EventInfo e in Global.Player.EventInfo) {
                
                string prefabpath = "Prefabs/UI/Event/CrossMarketingEvent";
                
                GameObject NewMarketingObj = (GameObject)GameObject.Instantiate(Resources.Load(prefabpath,typeof(GameObject)));
                if(null != NewMarketingObj){
                    
                    GameObject parentPanel = GameObject.FindWithTag("CommonPanel");
                    
                    if(null != parentPanel) {
                        NewMarketingObj.transform.parent = parentPanel.transform;
                    }
                    
                    NewMarketingObj.transform.localScale =  new Vector3(1f,1f,1f);
                    NewMarketingObj.transform.localPosition = new Vector3(0f, 0f, -10f - tag);
                    CrossMarketing cMk = NewMarketingObj.GetComponent<CrossMarketing>();
                    
                    if(null != cMk) {
                        cMk.Open(e, tag);
                    }
                }
                // tag grows even when instantiation yields null, so each position stays tied to
                // its event's index.
                tag ++ ;
            }
        }
    }
    
    // 이벤트 줌 이동
    public void res_eventconfirm_success(RES_EVENTCONFIRM res_eventconfirm) {
        
        if(null == Global.Player.EventInfo) return;
        
        bool ret = false;
        string aosurl = string.Empty;
        string weburl = string.Empty;
        // The first event with a matching id supplies the store and game URLs. When nothing
        // matches, no app is launched, but the guard and the indicator are still cleared.
        foreach(EventInfo info in Global.Player.EventInfo) {
            if(info.EventID == res_eventconfirm.EventID) {
                ret = true;
                aosurl = info.AosMarketURL;
                weburl = info.GameURL;
                break;
            }
        }
        if(ret) {
            KakaoManager.Instance.LaunchAppURL(aosurl, weburl);
        }

        _bProc = false;

        WaitNetworkMgr.Ins.Hide("EventConfirm");
    }

    // 사전예약이벤트 비행기 지급
    public void res_giveflight_success( RES_GIVEFLIGHT res_giveflight )
    {
        // event_type 0 records the flight reward and 1 copies IsEasyModeReward; other values
        // change neither.
        if( 0 == res_giveflight.event_type )
        {
            Global.Player.GiveFlightReward = 1;
        }
        else if( 1 == res_giveflight.event_type )
        {
            Global.Player.IsEasyModeReward = res_giveflight.IsEasyModeReward;
        }

        if( 0 != res_giveflight.RewardType )
        {
            // A non-zero RewardType without MainFlight returns here, before the gift panel closes,
            // the hangar tab opens and the message appears.
            if( null == res_giveflight.MainFlight )
            {
                return;
            }

            MainShipInfo mainShip = Global.Player.Inventory.FindMainShip(res_giveflight.MainFlight.IDX);
            if( null != mainShip )
            {
                mainShip.IsLocked = false;
                mainShip.aeBullet.Id		= res_giveflight.MainFlight.WeaponLevelID;
                mainShip.aeBomb.Id		= res_giveflight.MainFlight.BombLevelID;
                mainShip.aeAbility.Id		= res_giveflight.MainFlight.AbilityLevelID;
                Global.Player.mainShipInfo = mainShip;
            }
        }

        GameObject obj = GameObject.FindWithTag("PlaneGift");
        if(null != obj) {
            PlaneGift panel = obj.GetComponent<PlaneGift>();
            if(null != panel) {
                panel.AllActive(false);
            }
        }

        MoveHanger();

        CommonMessageBox.Instance.SendMsg (eMessage.MSG_CareEventText2, CommonMessageBox.MessageType.OK_MESSAGE_MODE, GiveFlightReceive);
    }
    
    /// <summary>
    /// Callback for the reward message. It selects the main-plane view and sends OnGiveFlight to
    /// the EventNoticeChecker object when present.
    /// </summary>
    void GiveFlightReceive(bool isOK){
        HangarUIManager.Get._PlaneType = HangarUIManager.UI_PLANETYPE.PLANE_MAIN;
        GameObject obj = GameObject.Find("EventNoticeChecker");
        if(null != obj) {
            obj.SendMessage("OnGiveFlight");
        }
    }
    
    // 주간대전 등급보상 
    public void res_gradereward_success( RES_GRADEREWARD res_gradereward )
    {
        Global.Player.IsGradeReward = res_gradereward.result;

        GameObject obj = GameObject.FindWithTag("WeekRankRewardPopup");
        if(null != obj) {
            WeekRankRewardPopup panel = obj.GetComponent<WeekRankRewardPopup>();
            if(null != panel) {
				// GradeReward is cleared only when the popup and its component are found.
				Global.Player.GradeReward = false;
                panel.AllActive(true);
                panel.ChangeInfo();
            }
        }
    }    

    // 특가패키지 
    public void res_packageitem_success( RES_PACKAGEITEM data )
    {
        // An empty condition list opens no popup. Otherwise the popup is created and placed under
        // the object tagged CommonPanel at z -400 with unit scale.
        int cnt = data.ConditionList.Count;
        if( cnt <= 0 ) return;
        
        Global.Player.listPackageItemCondition = data.ConditionList;
        
        string prefab = "Prefabs/UI/PackageItem/PackageItemPopupPrefab";
        GameObject PopupObj = (GameObject)GameObject.Instantiate(Resources.Load(prefab,typeof(GameObject)));
        if( null == PopupObj ) return;
        
        GameObject obj = GameObject.FindWithTag("CommonPanel");
        if( null == obj ) return;
        
        PopupObj.transform.parent = obj.transform;
        PopupObj.transform.localPosition = new Vector3( 0, 0, -400 );
        PopupObj.transform.localScale = new Vector3( 1, 1, 1 );
	}    

    public GameObject m_PartsManagePanel;
    public GameObject m_PartsCombinePanel;

    void res_equipparts_success( RES_EQUIPPARTS data )
    {
        WaitNetworkMgr.Ins.Hide("EQUIPPARTS");
        m_PartsManagePanel.GetComponent<PanelPartsManage>().ResponseInstallParts(data);
    }
    void res_combineparts_success( RES_COMBINEPARTS data )
    {
        WaitNetworkMgr.Ins.Hide("COMBINEPARTS");
        m_PartsCombinePanel.GetComponent<PanelPartsCombine>().ResponseCombine(data);
    }    

    void res_missioncheck_success( RES_MISSIONCHECK data )
    {
        // MissionListCopy runs before the merge. Each local mission is replaced by the server
        // entry with the same MissionID when its Status or Count differs; for example, local count
        // 2 and server count 3 swaps in the server object. Missions without a server entry stay as
        // they are.
        Global.Player.MissionListCopy();

        for(int i = 0, Count = Global.Player.MissionList.Count; i < Count; i++)
        {
            foreach(MissionData md in data.MissionList)
            {
                if(Global.Player.MissionList[i].MissionID == md.MissionID)
                {
                    if(Global.Player.MissionList[i].Status != md.Status || Global.Player.MissionList[i].Count != md.Count)
                    {
                        Global.Player.MissionList[i] = md;
                    }
                }
            }
        }

        if(Global.mUpdateDailyMissionEvent != null)
        {
            // Listeners are notified even when no mission changed.
            Global.mUpdateDailyMissionEvent();
        }
    }    

    // gachagacha
    public void res_gacharesult_success(RES_GACHA data) {
        if (data == null) {
            WaitNetworkMgr.Ins.Hide("GACHA");
            return;
        }
        Global.Player.Core = data.Core;
        Global.Player.Crystal = data.Crystal;
		GachaResultBefor GBefor = m_GachaPanel.GetComponent<GachaResultBefor>();
		// An inactive panel is activated with its children, and its progress is initialised before
		// the result is applied.
		if (!m_GachaPanel.active ) {
			m_GachaPanel.SetActiveRecursively(true);
			GBefor.InitProgress();
		}
		if (GBefor != null) {
			// Hidden only for non-ticket draws, the same condition under which
			// SendGachaRandomCapsule showed it.
			if (GBefor.m_GachaResultData.m_Tiket == false) {
							WaitNetworkMgr.Ins.Hide ("GACHA");
			}
			// A restart count of 0 or less fully reinitialises the panel and hides the previous
			// result. A positive count only clears the data for another round.
			if (GBefor.m_iGachaRestartCount <= 0) {
				GBefor.init ();
				GBefor.GachaResult.SetActiveRecursively (false);
			} else {
				GBefor.ClearData();
			}
			GBefor.PlaySound ();
			GBefor.m_GachaResultData.m_GachaResultConvert = data;
			// The panel receives the whole response and the number of capsule rewards in it.
			GBefor.m_GachaResultData.m_ItemListCount = data.CapsuleRewardList.Count;
		}
        GBefor.ResetButton (false);
        BottomUIUpdate();
    }

    public GameObject m_WakeUpUserSystemMgr;
    private WakeUpUserSystemMgr CmpWakeUpUserSystemMgr;

    /// <summary>
    /// Caches the WakeUpUserSystemMgr component of m_WakeUpUserSystemMgr on first use.
    /// </summary>
    public WakeUpUserSystemMgr WakeUpUserSystemMgr() {
        if(null == CmpWakeUpUserSystemMgr) {
            CmpWakeUpUserSystemMgr = m_WakeUpUserSystemMgr.GetComponent<WakeUpUserSystemMgr>();
        }
        return CmpWakeUpUserSystemMgr;
    }

    /// <summary>
    /// These flags make the welcome and receiver reward popups appear at most once per lifetime of
    /// this component. The sender popup has no such flag and appears for every sender other than
    /// UNKNOWN.
    /// </summary>
    bool mReceipt1 = false;
    bool mReceipt2 = false;
    // 지인 깨우기 보상 검색 
    void res_WakeUpCheck(RES_WAKEUPCHECK data) {

        WakeUpUserSystemMgr mgr = this.WakeUpUserSystemMgr();
        if(data.WakeUpInvited) {
            if(false == mReceipt1) {
                mgr.ShowWelcomePopup();
                mReceipt1 = true;
            }

        }
        // Enum.Parse matches names case-sensitively here. It throws ArgumentException when
        // WakeUpSender is not a WAKE_UP_SENDER name and ArgumentNullException when it is null.
        WAKE_UP_SENDER sender = (WAKE_UP_SENDER)Enum.Parse(typeof(WAKE_UP_SENDER), data.WakeUpSender);
        if(sender != WAKE_UP_SENDER.UNKNOWN) {
            mgr.ShowSenderRewardPopup( sender );
        }
        if(data.WakeUpReciver) {
            if(false == mReceipt2) {
                mgr.ShowReceiverRewardPopup();
                mReceipt2 = true;
            }
            
        }

    }

    // 격납고 탭으로 이동
    void MoveHanger() {
        // Switches to the hangar tab by checking the 01_Hanger checkbox under
        // TopMenuPanel/ControlGrid. A missing link anywhere in that path leaves the tab unchanged.
        GameObject HangerObj = GameObject.FindWithTag("TopMenuPanel");
        if(null != HangerObj) {
            Transform objchild = HangerObj.transform.FindChild("ControlGrid");
            if(null != objchild) {
                Transform panel2 = objchild.FindChild("01_Hanger");
                if(null != panel2) {
                    UICheckbox Check = panel2.GetComponent<UICheckbox>();
                    if( null != Check ) {
                        Check.isChecked = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Failure callback for codes 103 and 163. It resets login state and loads LoginScene whatever
    /// the answer.
    /// </summary>
    public void OnNetFailRev(bool isOK)
    {
        InitLoginScene();
        Application.LoadLevel("LoginScene");
    }

    public void OnMaintence(bool isOk)
    {
        // Callback for code 99. It passes a custom URI built from WMGameCode and a fixed app code
        // to AOSSubSystemManager, then quits the application.
        string kAppCode = "7" ;
        string strCustomURIScheme = string.Format("weme://excute?uri=wemeui%3A//game.home%3FgameCode%3D{0}%26platformCode%3D{1}%26userId%3D{2}", Global.Account.WMGameCode, kAppCode, 0) ;
        AOSSubSystemManager.Instance.LaunchCyronexApp(strCustomURIScheme);
        Application.Quit();
    }

    // 오류 처리 
    public void res_fail_Money(string code, string errormsg) {
        // In the game scene purchase errors get the general handling; the shop prompts exist only
        // outside it.
        if (Application.loadedLevelName == "MainGameScene") {
            res_fail(code, errormsg);
            return;
        }

        WaitNetworkMgr.Ins.HideForce();
        CommonMessageBox msgbox = CommonMessage.GetComponent<CommonMessageBox>();
        try {
            // A non-numeric code makes Convert.ToInt32 throw FormatException. The catch then shows
            // the generic sync-failed text.
            int codenumber = Convert.ToInt32(code);

            // Codes 723 and 724 show messages 12 and 13 in cancel mode, and confirming opens the
            // core or crystal shop. They also refresh the hangar upgrade panel when the hangar is
            // the current lobby tab. If the message row is not found, they fall through to the
            // system-message path.
            if (codenumber == 723) {
                QDataMessage qData = GaldeVioDataMgr.Get.FindMessage(12);
                if (qData != null) {
                    msgbox.SendMsg(qData.Context, CommonMessageBox.MessageType.CANCLE_MODE, RecvGoCorePanel);
                    if(Global.LobbyPanelType == TopMenuEvent.TopMenuPanelType.MODE_HANGER) {
                        HangarUIManager.Get.UpdateUpgradePanel();
                    }
                    return;
                }

            } else if (codenumber == 724) {
                QDataMessage qData = GaldeVioDataMgr.Get.FindMessage(13);
                if (qData != null) {
                    msgbox.SendMsg(qData.Context, CommonMessageBox.MessageType.CANCLE_MODE, RecvGoCrystalPanel);
                    if(Global.LobbyPanelType == TopMenuEvent.TopMenuPanelType.MODE_HANGER) {
                        HangarUIManager.Get.UpdateUpgradePanel();
                    }
                    return;
                }
            }

            // Other codes show the system message text with the code appended; code 701 gives
            // "<text> [701]". A missing system message makes the dereference throw, and the catch
            // turns that into the generic text.
            QDataSysMessage qSysData = GaldeVioDataMgr.Get.FindSysMessage(codenumber);
            if (null != msgbox) {
                string Msg = qSysData.Context + " [" + codenumber + "]";
                msgbox.SendMsg(Msg, CommonMessageBox.MessageType.OK_MODE);
            } else {
                Debug.Log ("Not found msgbox") ;
            }
        } catch (Exception e) {
            Debug.LogWarning("Exception:" + e.Message);
            if (CommonMessage != null) {
                if (null != msgbox) {
                    msgbox.SendMsg(eMessage.MSG_ResultSyncFailedText, CommonMessageBox.MessageType.OK_MODE);
                } else {
                    Debug.Log ("Not found msgbox") ;
                }
            }
        }
    }

    void RecvGoCorePanel(bool isOk) {
        if(isOk) {
            OpenBuyPanel(CommonBottomMenu.EventType.CORE);
        }
    }

    void RecvGoCrystalPanel(bool isOk) {
        if(isOk){
            OpenBuyPanel(CommonBottomMenu.EventType.CRISTAL);
        }
    }

    /// <summary>
    /// Opens the shop through the lobby bottom menu's click handler, as if the player had pressed
    /// that button.
    /// </summary>
    void OpenBuyPanel(CommonBottomMenu.EventType type) {
        GameObject childObj = Global.Util.GetChild_AtLobby("CommonBottomMenuPrefab");
        if(null != childObj) {
            CommonBottomMenu BMenu = childObj.GetComponent<CommonBottomMenu>();
            BMenu.OnClickEvent(type);
        }
    }

    public void res_fail(string code, string errormsg) {
        // General error handler. It force-hides every indicator, re-enables the login button, logs
        // the failure and maps the numeric code to a reaction. Codes that are not special-cased
        // show the system message, or the raw server text when there is none.
        WaitNetworkMgr.Ins.HideForce();
		KakaoManager.Instance.ActiveLoginButton (true) ;
        Debug.LogWarning(string.Format("res_fail({0}):{1}",code, errormsg));
        try {
            int nCode = Convert.ToInt32(code);
            switch(nCode) {
                // Do not show any msg
                case 910: // Auth Error
                case 5007: // 편대 나가고, 편대 원래 삭제할때
					return ;

                case 1000: // 공개 서버 접속
                    CommonMessageBox.Instance.SendMsg (eMessage.MSG_WarpDisable, CommonMessageBox.MessageType.OK_MESSAGE_MODE);
                    return;
                    
                // 113 logs out first, then shows message 104 with the user id. Confirming resets
                // login state through OnRecvJoinFail.
                case 113: // 조인에러
                    KakaoManager.Instance.Logout();
                    QDataMessage qData113 = GaldeVioDataMgr.Get.FindMessage(104);
                    if(qData113 != null) {
                        string Msg = string.Format(qData113.Context, Global.Player.UserID);
                        CommonMessageBox.Instance.SendMsg(Msg, CommonMessageBox.MessageType.OK_MESSAGE_MODE, OnRecvJoinFail);
                    }
                    return;

                case 102: // 게임 시간 초과
                    // 102 resets the running-time tracker before the message; the message's
                    // callback belongs to that tracker.
                    Global.ClientRunningTime.Reset();
                    CommonMessageBox.Instance.SendMsg (eMessage.MSG_LongTimeGamePlayOverText, CommonMessageBox.MessageType.OK_MESSAGE_MODE, Global.ClientRunningTime.OnMsgRev);
                    return;

                case 103: // 결과 처리 실패
                    // 103 and 163 both send the player back to LoginScene after confirmation,
                    // through OnNetFailRev.
                    CommonMessageBox.Instance.SendMsg (eMessage.MSG_ResultSyncFailedText, CommonMessageBox.MessageType.OK_MESSAGE_MODE, OnNetFailRev);
                    return;
                    
                case 163:
                    CommonMessageBox.Instance.SendMsg (eMessage.MSG_DuplicateLogin, CommonMessageBox.MessageType.OK_MESSAGE_MODE, OnNetFailRev);
                    return;
			case 99:
				// 99 shows the server's own text and leaves through OnMaintence after
				// confirmation.
				Debug.Log(CommonMessageBox.Instance) ;
				CommonMessageBox.Instance.SendMsg(errormsg, CommonMessageBox.MessageType.OK_MESSAGE_MODE, OnMaintence) ;
				return ;
                default:
                    // Unlisted codes use the system message text with the code appended when one
                    // exists, and otherwise the server's errormsg. 104 instead goes to the
                    // version-update notice and returns.
                    QDataSysMessage qSysData = GaldeVioDataMgr.Get.FindSysMessage(nCode);
                    if(null != qSysData) {   
						errormsg = qSysData.Context + " [" + nCode + "]";
						if (nCode == 104) {
						
											NoticeHelper _Notice = CommonNotice.GetComponent<NoticeHelper> ();
											if (null != _Notice) {
												_Notice.ShowServerVersionUpdate (errormsg);
											}
						

                            return;
                        }
                    }
                    CommonMessageBox msgbox = CommonMessage.GetComponent<CommonMessageBox>();
                    if( null != msgbox ) {
                        msgbox.SendMsg(errormsg, CommonMessageBox.MessageType.OK_MODE);
                    } else {
                        Debug.Log("Not found msgbox") ;
                    }
                    break;
            }
        } catch (Exception e) {
            Debug.LogWarning("Exception:" + e.Message);
            if (null != CommonMessage) {
                CommonMessageBox msgbox = CommonMessage.GetComponent<CommonMessageBox>();
                if(msgbox) {
                    msgbox.SendMsg(eMessage.MSG_ResultSyncFailedText, CommonMessageBox.MessageType.OK_MODE);
                } else {
                    Debug.Log("Not found msgbox") ;
                }
            }
            
        }
        
        // Only the default path and the catch reach this line. Every case that returns earlier
        // leaves _bProc unchanged.
        _bProc = false;
    }

    /// <summary>
    /// Only an OK answer resets login state; the scene is not changed here.
    /// </summary>
    private void OnRecvJoinFail(bool isOk) {
        if(isOk) {
            InitLoginScene();
        }
    }

    /// <summary>
    /// Pushes the player's core, crystal and star counts to the bottom menu tagged
    /// UI_CommonBottomMenu. Handlers call this after changing any of those values.
    /// </summary>
    public void BottomUIUpdate() {
        PlayerInfo player = Global.Player;
        if(player != null) {

            GameObject bottomMenu = GameObject.FindWithTag("UI_CommonBottomMenu");
            if(null != bottomMenu) {
                CommonBottomMenu menu = bottomMenu.GetComponent<CommonBottomMenu>();
                if(null != menu) {
                    menu.UpdateCore( player.Core );
                    menu.UpdateCrystal( player.Crystal );
                    menu.UpdateStar( player.GameTicket.TickCount );
                }
            }
        }
    }


	/// <summary>
	/// Static wrapper for callbacks that need no instance. It routes to the singleton's res_fail.
	/// </summary>
	public static void netfail (string errorcode, string error) {
		Get.res_fail(errorcode, error) ;
	}

    // 프로필 이미지 다운로드
    IEnumerator getPlayerPhoto() {
        // The state becomes Downloading at once and reaches Complete only on success. An empty URL
        // or a download error leaves it at Downloading, and because LoadPlayerPhoto starts only
        // from NotDownload, no new download follows.
        Global.Player.Photo = null;
        Global.Player.m_eImageDownloadState = eImageDownloadState.Downloading;
        if (Global.Player.ProfileImageUrl != null && Global.Player.ProfileImageUrl.Length > 0) {
            var www = new WWW(Global.Player.ProfileImageUrl);
            yield return www;
            if (string.IsNullOrEmpty(www.error)) {
                Global.Player.Photo = www.texture;
                Global.Player.m_eImageDownloadState = eImageDownloadState.Complete;
            }
        }
    }

    IEnumerator getFriendPhoto(FriendData info) {
        // Same state rule for a friend's image, tracked on the FriendData entry.
        info.Image = null;
        info.ImageDownloadStatus = eImageDownloadState.Downloading;
        if (info.ProfileImageUrl != null && info.ProfileImageUrl.Length > 0) {
            var www = new WWW(info.ProfileImageUrl);
            yield return www;
            if (string.IsNullOrEmpty(www.error)) {
                info.Image = www.texture;
                info.ImageDownloadStatus = eImageDownloadState.Complete;
            }
        }
    }

    public void LoadPlayerPhoto() {
        // Starts a download only from NotDownload, so repeated calls while one runs start nothing.
        if (Global.Player.m_eImageDownloadState == eImageDownloadState.NotDownload)
            StartCoroutine(getPlayerPhoto());
    }

    public void LoadFriendPhoto(FriendData info) {
        if (info.ImageDownloadStatus == eImageDownloadState.NotDownload)
            StartCoroutine(getFriendPhoto(info));
    }

    public void OnResFinishApplyFriend (RES_FINISHWARP res_finish) {
        // A null FriendScore skips the score update, but IsCrossMarketingPlay is set either way.
        if (res_finish.FriendScore != null) {
            Global.Player.UpdateScoreData (res_finish.FriendScore);
        }
        Global.Player.IsCrossMarketingPlay = true ;
    }

    public void OnResFinishApplyMine (RES_FINISHWARP res_finish) {
        Debug.Log ("OnResFinishApplyMine >> Global.PlayerInfo.GameInfo.CalculateTotalScore() : " + Global.Player.GameInfo.CalculateTotalScore()) ;
        if (Global.Player.GameInfo.LastResult != null) {
            Debug.Log ("OnResFinishApplyMine >> BasePlaneServerScore : " + Global.Player.GameInfo.LastResult.BasePlaneServerScore + ", res_finish.Score : " + res_finish.Score ) ;
        } else {
            Debug.Log ("GameResult is null, res_finish.Score : " + res_finish.Score ) ;
        }
        // Builds LastResult from the client's score and core counters and the server's finish
        // response, then applies the finish. After that it updates the weekly and best records,
        // the result panel's new-record flag, and the hell-mode level.
        GameInfo gameinfo = Global.Player.GameInfo;
        
        gameinfo.LastResult = new GameInfo.Result();
        
        gameinfo.LastResult.Bouns_Score_Percent = res_finish.ScorePct;
        gameinfo.LastResult.Bouns_Core_Percent = res_finish.CorePct;
        
        gameinfo.LastResult.BasePlaneClientScore = Global.Player.GameInfo.noMainScore;
        gameinfo.LastResult.SubPlaneClientScore = Global.Player.GameInfo.noSubScore;
        gameinfo.LastResult.BasePlaneClientCore = Global.Player.GameInfo.noMainCore;
        gameinfo.LastResult.SubPlaneClientCore = Global.Player.GameInfo.noSubCore;
        gameinfo.LastResult.TotalClientScore = Global.Player.GameInfo.CalculateTotalScore();
        gameinfo.LastResult.TotalClientCore = Global.Player.GameInfo.CalculateTotalCore();
		// 서버의 연산 결과
		gameinfo.LastResult.BasePlaneServerScore = res_finish.Score;
		// The server's core gain is the response total minus the player's current core, read
		// before GameFinishUpdate runs. Holding 1000 with a response of 1250 gives 250.
		gameinfo.LastResult.BasePlaneServerCore = (int)(res_finish.Core - Global.Player.Core);
		// The bonus is derived from the server score, not the client total.
		gameinfo.LastResult.BonusScore = Global.Player.GameInfo.CalculateBonusScore( (int)res_finish.Score );
		
        Global.Player.GameFinishUpdate (res_finish);

		Global.Player.FirstLoginInWeek = res_finish.RefreshWeekRecord;
		Global.Player.GradeReward = res_finish.GradeReward;
		Global.Player.IsGradeChange = res_finish.IsGradeChange;
		Global.Player.LastRecentScore = res_finish.LastRecentScore;

		// 주간 최고 기록 
		if(res_finish.RefreshWeekRecord)
		{
			Global.Player.m_BestWarpInfo.useCoupon.Set(res_finish.BossID );
			Global.Player.m_BestWarpInfo.haveCoupon.Set(res_finish.EnemyID );
			Global.Player.m_BestWarpInfo.goldSafeInt.Set(res_finish.GetScore) ;
			Global.Player.m_BestWarpInfo.continueCnt.Set(res_finish.GetCombo ) ;
			Global.Player.m_BestWarpInfo.maxCoupon.Set ( res_finish.DestroyBossCount ) ;
			Global.Player.m_BestWarpInfo.remainCoupon.Set ( res_finish.StageLevel ) ;

            GameObject Object = Global.Util.GetChild_AtMainGame("IngameResultPanel");
            if(null != Object) {
                ResultPanelHandler handler = Object.GetComponent<ResultPanelHandler>();
                if(null != handler) {
                    // With a weekly refresh, a non-zero BossID marks a new record.
                    if(res_finish.BossID != 0) handler.m_bNewRecord = true;
                    else handler.m_bNewRecord = false;
		            // After the current mode's record is saved, zeroed records are written into
		            // slot 1 for EASY, slot 0 for HARD, and both slots for HELL.
		            Global.Player.UpdateBestWarpInfo(res_finish, SetupDataInfo.Get.i_ModeLevel);

                    RES_FINISHWARP emptyRecord = new RES_FINISHWARP();
                    emptyRecord.BossID = 0;
                    emptyRecord.EnemyID = 0;
                    emptyRecord.GetScore = 0;
                    emptyRecord.GetCombo = 0;
                    emptyRecord.DestroyBossCount = 0;
                    emptyRecord.StageLevel = 0;
                    switch((MODE_LEVEL_TYPE)SetupDataInfo.Get.m_eModeLevelType) {
                        case MODE_LEVEL_TYPE.EASY:
                            emptyRecord.StageLevel = 1;
                            Global.Player.UpdateBestWarpInfo(emptyRecord, 1);
                            break;
                        case MODE_LEVEL_TYPE.HARD:
                            emptyRecord.StageLevel = 0;
                            Global.Player.UpdateBestWarpInfo(emptyRecord, 0);
                            break;
                        case MODE_LEVEL_TYPE.HELL:
                            emptyRecord.StageLevel = 0;
                            Global.Player.UpdateBestWarpInfo(emptyRecord, 0);
                            emptyRecord.StageLevel = 1;
                            Global.Player.UpdateBestWarpInfo(emptyRecord, 1);
                            break;
                    }
                }
            }
		}
        else
		if(Global.Player.m_BestWarpInfo.goldSafeInt.GetSafty() < res_finish.GetScore )
		{
            // Without a weekly refresh, a GetScore above the stored goldSafeInt value replaces the
            // whole best record and marks it new. An equal or lower score leaves the record
            // unchanged and clears the flag.
            Global.Player.m_BestWarpInfo.useCoupon.Set ( res_finish.BossID ) ;
            Global.Player.m_BestWarpInfo.haveCoupon.Set ( res_finish.EnemyID ) ;
            Global.Player.m_BestWarpInfo.goldSafeInt.Set(res_finish.GetScore) ;
            Global.Player.m_BestWarpInfo.continueCnt.Set ( res_finish.GetCombo ) ;
            Global.Player.m_BestWarpInfo.maxCoupon.Set ( res_finish.DestroyBossCount ) ;
	        Global.Player.m_BestWarpInfo.remainCoupon.Set ( res_finish.StageLevel ) ;

            GameObject Object = Global.Util.GetChild_AtMainGame("IngameResultPanel");
            if(null != Object) {
                ResultPanelHandler handler = Object.GetComponent<ResultPanelHandler>();
                if(null != handler) {
                    handler.m_bNewRecord = true;
		            Global.Player.UpdateBestWarpInfo(res_finish, SetupDataInfo.Get.i_ModeLevel);
                }
            }
		}
	    else 
	    {	
			GameObject Object = Global.Util.GetChild_AtMainGame("IngameResultPanel");
			if(null != Object) {
                ResultPanelHandler handler = Object.GetComponent<ResultPanelHandler>();
                if(null != handler) {
                    handler.m_bNewRecord = false;
                }
            }
	    }

        string scoreinfo = string.Format( "bossindex={0},enemyIndex={1},score={2},bosscount={3},combo={4}", res_finish.BossID.ToString(), res_finish.EnemyID.ToString(), res_finish.GetScore.ToString(), res_finish.DestroyBossCount.ToString(), res_finish.GetCombo.ToString() )  ;
        Debug.Log ( scoreinfo ) ;

		RankScoreMgr.Instance.UpdatePlayerInfo () ;
        Global.Player.IsCrossMarketingPlay = true ;

		// HellModeMaxLevel only rises. When the finished level equals it, IsHellModeNewLevel is
		// cleared.
		if (Global.Player.HellModeMaxLevel < res_finish.HellModeLevel) {
			Global.Player.HellModeMaxLevel = res_finish.HellModeLevel;
		} else if (Global.Player.HellModeMaxLevel == res_finish.HellModeLevel) {
			// 클리어 중이라면 NewLevel은 날아감
			if (Global.Player.IsHellModeNewLevel)
				Global.Player.IsHellModeNewLevel = false;
		}

    }
}
