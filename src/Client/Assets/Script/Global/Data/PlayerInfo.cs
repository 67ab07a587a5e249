/*
 * Holds the local player's state: currencies, ship and item inventory, scores and statistics,
 * messages, friend score data, event and tutorial flags, and per-difficulty warp records. OnInit
 * fills most of it from the login response. GameFinishUpdate then overwrites currencies, scores
 * and item counts and adds to the running totals from a finish response. The constructor calls
 * Reset, which creates the inventory, friend info, rank list, ticket and best-warp record but
 * leaves the message and score lists null until a caller assigns them. Friend-facing updates flow
 * from UpdateScoreData through UpdateFriendData, which merges score rows, derives rank icons for
 * matching friends and refreshes RankScoreMgr.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class PlayerInfo
{

	/// <summary>
	/// Index of the selected main ship. mainShipInfo looks it up in Inventory on every read, so it
	/// resolves only while a ship with this Idx is held. OnInit writes it directly from the login
	/// response without an ownership check.
	/// </summary>
	int currentMainShipIdx; // 선택한 메인비행기 IDX 
	/// <summary>
	/// Selected sub ship index. The subShipInfo setter stores 0 when given null, and OnInit writes
	/// the server value unchecked.
	/// </summary>
	int currentSubShipIdx; // 선택한 서브비행기 IDX
    
   
    /// <summary>
    /// Working copy of one entry of m_aryWarpInfo, filled field by field by SetBestWarpInfo. Reset
    /// creates it, so it already exists before OnInit runs.
    /// </summary>
    internal PlayerContinueInfo m_BestWarpInfo;
    /// <summary>
    /// Three warp records indexed by the integer value of MODE_LEVEL_TYPE. It stays null until
    /// OnInit allocates it, so InitWarpInfo, SetBestWarpInfo and UpdateBestWarpInfo must not run
    /// before OnInit.
    /// </summary>
    internal PlayerContinueInfo[] m_aryWarpInfo;
	/// <summary>
	/// Read by isImageDownloadComplete, where only Load_RPC_Complete counts as done.
	/// </summary>
	public eImageDownloadState m_eImageDownloadState;
	private int core; // 코어
	private int crystal; // 크리스탈
	
	private Inventory inventory; // 인벤토리
    private GameTicket gameTicket; // 스타
    private GameInfo gameInfo; // 게임정보 (게임시작 파라메터 transfer 하기위한 용도의 인스턴스)
	private FriendInfo friendInfo; // 친구정보
    private bool warp; // 워프 사용 여부
    private bool starReceiveState; // 친구에게 받은 스타 상태
	

	private string userID; //  유저ID 
	private string kakaoToken; // 카카오 토큰
	private string userName; // 유저명
	private string profileImageUrl; // 이미지URL
	private Texture2D photo; // 사진객체
	private bool downloadPhoto; // 다운여부
	private DateTime joinDate; // 가입일
	private long highScore; // 최고점수
	/// <summary>
	/// OnInit sets this equal to highScore. GameFinishUpdate copies the previous HighScore into it
	/// before overwriting HighScore, so it holds the best score from before the latest game.
	/// </summary>
	private long oldHighScore; // 기존 최고점수
	private long recentScore; // 최근점수
	private int msgCount; // 메시지카운트
	private int checkInCount; // 출석일
	private bool checkInReward; // 출석보상 받을수있는지여부
	private int inviteCount; // 초대카운트
    /// <summary>
    /// Null until a caller assigns it. SetScoreData, GetScoreData and UpdateScoreData enumerate it
    /// without a null check.
    /// </summary>
    private List<ScoreData> scoreDataList; // 스코어데이터리스트 (닉네임 등 캐싱처리)
	private List<ActiveStatusData> friendStatusList; // 친구의 깨우기 상태 데이터 
    private List<RankData> rankDataList; // 랭킹데이터리스트
    /// <summary>
    /// Null until assigned. Only the three Get*Count methods guard against null, so DeleteMessage
    /// and GetMessage need it set.
    /// </summary>
    private List<MsgData> msgList; // 메세지리스트

    private int rank; // 랭킹 
	private string groupID; // 그룹ID
	private int totalPlaytime; // 토탈 플레이 시간(초)
	private int totalPlayCount; // 토탈 플레이 회수
	private int totalCore; // 토탈 코어
	private int totalBossKill; // 토탈 보스 킬
	private int totalKill; // 토탈 몹 킬
	private int highScoreFlight; // 최고 점수 기체
	private int highBossKill; // 최고 보스 킬
	private int highKill; // 최고 몹 킬
	private int coreKing; // 코어왕 횟수
	private int inviteKing; // 친구초대왕 횟수
	private int proudKing; // 콩글왕가우더
	private int goldCardKing; // 골드카드왕 횟수
	private int groupKing; // 그룹왕 횟수

	private bool firstLoginInWeek; // 이번주 첫로그인 여부
	private bool gradeReward; // 콩글레이션 보상대상 여부
	private long lastRecentScore; // 지난주 주말 리절트 보드 랭킹에 표시되는 주간 점수
	private int lastWeekHighScoreFlight; // 지난주 주간 하이스코어 기체
	private int weekHighScoreFlight; // 이번주 주간 하이스코어 기체
	private DateTime resetDate; // 일일회차, 출석정보, 뉴비기간 리셋 기준 데이트
	
	private bool acceptableMsg; // 메세지 수신 여부
	private bool acceptableGroup; // 그룹초대 수신 여부
	
	private bool eventNotice; // 최초1회성 이벤트 공지 팝업 
	private bool review; // 리뷰팝업 받을수있는지여부
	private bool isCrossMarketingPlay; // 크로스마케팅 수신 여부
	
	private int windRunnerReward; // 윈드러너 업적 보상
	private int giveFlightReward; // 플라잉서클 업적 보상
	
	private List<EventInfo> eventInfo; // 이벤트정보.
	
	private bool isGradeReward; // 시즌컨텐츠, 콩글레이션 보상대상
	private bool isGradeChange; // 시즌컨텐츠, 콩글레이션 레벨 올라갔는가?
	
	private List<EventPopupInfo> inProgressEvent; // 진행중인 이벤트
	private List<EventPopupInfo> completeEvent; // 달성한 이벤트

	private bool isTutorialReward; // 튜토리얼 보상 여부
	private bool isLobbyTutorial; // 초기 로비 튜토리얼 여부
	private bool isGamePlayLobbyTutorial; // 게임 로비 튜토리얼 여부
	private bool isInGameTutorial; // 인게임 튜토리얼 여부
	private bool isTutorialPlay; //튜토리얼에서 플레이한 결과인지 여부. 

	private bool isEasyModeClear; // 이지 모드 클리어 여부. 게임 스타트시 한번만 확인해주면됨.
	private bool isNormalModeClear; // 노멀 모드 클리어 여부. 게임 스타트시 한번만 확인해주면됨.
	private bool isEasyModeReward; 	// 이지모드 스타터 기체 잠금해제 여부

	private List<ConditionData> packageItemConditionList; // 패키지아이템 컨디션리스트
    /// <summary>
    /// OnInit assigns the same list object to both this and oldMissionList. MissionListCopy shares
    /// the reference again rather than copying items.
    /// </summary>
    private List<MissionData> missionList; // 일일미션리스트
	private List<MissionData> oldMissionList; // 이전 일일미션리스트

    private string todayBoss;
    private string seasonBoss;

    private int hellModeMaxLevel; // 지옥 최대 보유 단계
    private int hellModeCurrentLevel; // 지옥 현재 출력 단계
    private bool isHellModeNewLevel; // 지옥 단계 승급
    private bool isHellStageClear; // 지옥 스테이지 클리어

    private bool showWemePromotion;//  위메프 프로모션 배너를 보여줬는지 여부

    /// <summary>
    /// Reset supplies the inventory, friend info, rank list, ticket and best-warp record that the
    /// methods below use without null checks.
    /// </summary>
    public PlayerInfo()
    {
        Reset();
    }

    /// <summary>
    /// Plain storage with no range check. OnInit and GameFinishUpdate overwrite it with server
    /// values.
    /// </summary>
    public int Core
    {
        get
        {
            return this.core;
        }
        set
        {
            this.core = value;
        }
    }


    public int Crystal
    {
        get
        {
            return this.crystal;
        }
        set
        {
            this.crystal = value;
        }
    }




    // 격납고가 가득 참: 기체 테이블의 종류만큼 가지고 있으면 (잠긴 기체는 빼고) 더 살 수 없다
    public bool MainInventoryFull
    {
        // Counts unlocked main ships and compares that count with the number of rows in the
        // ePlaneAbility table. For example, 10 rows and 10 unlocked ships gives true, and any
        // locked ships held in addition are ignored because they are filtered out first.
        get { return this.Inventory.MainShipList.FindAll(ship => !ship.IsLocked).Count >= GaldeVioDataMgr.Get.GetDataTable(GAME_DATA_TYPE.ePlaneAbility).Count; }
    }

    public bool SubInventoryFull
    {
        // Same rule as MainInventoryFull, using sub ships and the eSubAbility table.
        get { return this.Inventory.SubShipList.FindAll(ship => !ship.IsLocked).Count >= GaldeVioDataMgr.Get.GetDataTable(GAME_DATA_TYPE.eSubAbility).Count; }
    }

    public Inventory Inventory
    {
        get { return this.inventory; }
        set { this.inventory = value; }
    }


    public GameTicket GameTicket
    {
        get { return this.gameTicket; }
        set { this.gameTicket = value; }
    }

    // 게임정보 transfer 용도의 인스턴스
    public GameInfo GameInfo
    {
        get { return this.gameInfo; }
        set { this.gameInfo = value; }
    }

    public FriendInfo FriendInfo
    {
        get { return friendInfo; }
        set { friendInfo  = value; }
    }

    // 워프 사용 여부
    public bool warpMode
    {
        get { return warp; }
        set { warp = value; }
    }

    /// <summary>
    /// Replaces the inventory, friend info, rank list and ticket with new objects and creates a new
    /// best-warp record. Scores, currencies, the message and score lists and m_aryWarpInfo are not
    /// touched, so they keep their values.
    /// </summary>
    public void Reset()
    {
        this.Inventory = new Inventory();
        this.FriendInfo = new FriendInfo();
        this.RankDataList = new List<RankData>();
        this.GameTicket = new GameTicket();

        m_BestWarpInfo = new PlayerContinueInfo();

        warp = false;
        starReceiveState = true;
        this.IsCrossMarketingPlay = false;
        this.DidShowWemePromotion = false;
    }

    //친구에게 받은 스타 상태.
    public bool StarReceiveState
    {
        get { return starReceiveState; }
        set { starReceiveState = value; }
    }

	//  유저ID 
    public string UserID
    {
        get { return userID; }
        set { userID = value; }
    }

	// 카카오 토큰
    public string KakaoToken
    {
        set { kakaoToken = value; }
        get { return kakaoToken; }
    }

	// 유저명
    public string UserName
    {
        get { return userName; }
        set { userName = value; }
    }

	// 이미지 URL
    public string ProfileImageUrl
    {
        get { return profileImageUrl; }
        set { profileImageUrl = value; }
    }
	// photo Texture
    public Texture2D Photo
    {
        get { return photo; }
        set { photo = value; }
    }

    // 다운 여부
    public bool DownloadPhoto
    {
        get { return downloadPhoto; }
        set { downloadPhoto = value; }
    }
	// 가입일
    public DateTime JoinDate
    {
        get { return joinDate; }
        set { joinDate = value; }
    }
	// 최고 점수
    public long HighScore
    {
        get { return highScore; }
        set { highScore = value; }
    }
	// 구 최고점수
    public long OldHighScore
    {
        get { return oldHighScore; }
        set { oldHighScore = value; }
    }
	// 최근 점수
    public long RecentScore
    {
        get { return recentScore; }
        set { recentScore = value; }
    }
	// 메세지 카운트 
    public int MsgCount
    {
        get { return msgCount; }
        set { msgCount = value; }
    }

	// 출석일
    public int CheckInCount
    {
        get { return checkInCount; }
        set { checkInCount = value; }
    }
	// 출석 보상 받을 수 있는지 여부
    public bool CheckInReward
    {
        get { return checkInReward; }
        set { checkInReward = value; }
    }
	// 초대 카운트
    public int InviteCount
    {
        get { return inviteCount; }
        set { inviteCount = value; }
    }
	// 스코어 데이터 리스트
    // 닉네임 등
    public List<ScoreData> ScoreDataList
    {
        get { return scoreDataList; }
        set { scoreDataList = value; }
    }

	// 친구의 깨우기 상태
	public List<ActiveStatusData> FriendStatusList {
		get { return friendStatusList; }
		set { friendStatusList = value; }
	}

	// 랭킹 데이터리스트
    public List<RankData> RankDataList
    {
        get { return rankDataList; }
        set { rankDataList = value; }
    }

	// 메시지 리스트
    public List<MsgData> MsgList
    {
        get { return msgList; }
        set { msgList = value; }
    }

	// 랭킹
    public int Rank
    {
        get { return rank; }
        set { rank = value; }
    }
	// 그룹ID
    public string GroupID
    {
        get { return groupID; }
        set { groupID = value; }
    }
	// 토탈 플레이 타임
    public int TotalPlaytime
    {
        get { return totalPlaytime; }
        set { totalPlaytime = value; }
    }

	// 토탈 플레이 회수
    public int TotalPlayCount
    {
        get { return totalPlayCount; }
        set { totalPlayCount = value; }
    }
	// 토탈 코어 
    public int TotalCore
    {
        get { return totalCore; }
        set { totalCore = value; }
    }

	// 토탈 보스 킬수
    public int TotalBossKill
    {
        get { return totalBossKill; }
        set { totalBossKill = value; }
    }
	// 토탈 몹 킬수
    public int TotalKill
    {
        get { return totalKill; }
        set { totalKill = value; }
    }
	// 최고 점수 기체 
    public int HighScoreFlight
    {
        get { return highScoreFlight; }
        set { highScoreFlight = value; }
    }

	// 최고 보스 킬 수
    public int HighBossKill
    {
        get { return highBossKill; }
        set { highBossKill = value; }
    }
	// 최고 몹 킬수 
    public int HighKill
    {
        get { return highKill; }
        set { highKill = value; }
    }

	// 코어왕 횟수 
    public int CoreKing
    {
        get { return coreKing; }
        set { coreKing = value; }
    }
	// 친구초대왕 횟수
    public int InviteKing
    {
        get { return inviteKing; }
        set { inviteKing = value; }
    }
	// 콩글왕가우더
    public int ProudKing
    {
        get { return proudKing; }
        set { proudKing = value; }
    }

	// 골드카드왕 횟수
    public int GoldCardKing
    {
        get { return goldCardKing; }
        set { goldCardKing = value; }
    }
	// 그룹왕 횟수
    public int GroupKing
    {
        get { return groupKing; }
        set { groupKing = value; }
    }

	// 이번주 첫 로그인 여부
    public bool FirstLoginInWeek
    {
        get { return firstLoginInWeek; }
        set { firstLoginInWeek = value; }
    }

	// 콩글레이션 보상대상 여부
    public bool GradeReward
    {
        get { return gradeReward; }
        set { gradeReward = value; }
    }

	// 지난 주 랭킹에 표시되던 점수
    public long LastRecentScore
    {
        get { return lastRecentScore; }
        set { lastRecentScore = value; }
    }

	// 지난 주 최고 얼마나 날았에요 에 등록한 비행기
    public int LastWeekHighScoreFlight
    {
        get { return lastWeekHighScoreFlight; }
        set { lastWeekHighScoreFlight = value; }
    }

	// 이번주 하이스코어에 등록한 비행기
    public int WeekHighScoreFlight
    {
        get { return weekHighScoreFlight; }
        set { weekHighScoreFlight = value; }
    }

	// 리셋기준 데이트
    public DateTime ResetDate
    {
        get { return resetDate; }
        set { resetDate = value; }
    }

	// 메세지 수신 여부
    public bool AcceptableMsg
    {
        get { return acceptableMsg; }
        set { acceptableMsg = value; }
    }
	// 그룹초대 수신 여부 
    public bool AcceptableGroup
    {
        get { return acceptableGroup; } 
        set { acceptableGroup = value; }
    }
    // 이벤트 공지 팝업 여부
    public bool EventNotice
    {
        get { return eventNotice; } 
        set { eventNotice = value; }
    }
	// 리뷰 보상대상 여부
    public bool Review
    {
        get { return review; }
        set { review = value; }
    }
	// 크로스마케팅 수신 여부
    public bool IsCrossMarketingPlay
    {
        get { return isCrossMarketingPlay; }
        set { isCrossMarketingPlay = value; }
    }

	// 윈드러너 업적 보상
    public int WindRunnerReward
    {
        get { return windRunnerReward; }
        set { windRunnerReward = value; }
    }

	// 플라잉서클 업적 보상
    public int GiveFlightReward
    {
        get { return giveFlightReward; }
        set { giveFlightReward = value; }
    }

	// 이벤트 정보
    public List<EventInfo> EventInfo
    {
        get { return eventInfo; }
        set { eventInfo = value; }
    }
    // 시즌컨텐츠 보상대상
    public bool IsGradeReward
    {
        get { return isGradeReward; }
        set { isGradeReward = value; }
    }
	// 시즌컨텐츠 레벨 승급여부
    public bool IsGradeChange
    {
        get { return isGradeChange; }
        set { isGradeChange = value; }
    }

	// 진행중인 이벤트 정보
    public List<EventPopupInfo> InProgressEvent
    {
        get { return inProgressEvent;}
        set { inProgressEvent = value;}
    }
	// 달성 이벤트 정보 
    public List<EventPopupInfo> CompleteEvent
    {
        get { return completeEvent;}
        set { completeEvent = value;}
    }

    // 튜토리얼 팝업 보여줬는지? 
    public bool IsTutorialReward
    {
        get { return isTutorialReward;}
        set { isTutorialReward = value;}
    }
	// 로비 튜토리얼 여부 
    public bool IsLobbyTutorial
    {
        get { return isLobbyTutorial ; }
        set { isLobbyTutorial = value ;}
    }
	// 게임 로비 튜토리얼 여부
    public bool IsGamePlayLobbyTutorial
    {
        get { return isGamePlayLobbyTutorial ; }
        set { isGamePlayLobbyTutorial = value ;}
    }
	// 인게임 튜토리얼 여부
    public bool IsInGameTutorial
    {
        get { return isInGameTutorial ; }
        set { isInGameTutorial = value ;}
    }
	// 튜토리얼에서 플레이한 결과인지 여부 
    public bool IsTutorialPlay
    {
        get { return isTutorialPlay ; }
        set { isTutorialPlay = value ;}
    }

	// 이지 모드 클리어 여부
    public bool IsEasyModeClear
    {
        get { return isEasyModeClear ; }
        set { isEasyModeClear = value ;}
    }
	// 노멀 모드 클리어 여부
    public bool IsNormalModeClear
    {
        get { return isNormalModeClear ; }
        set { isNormalModeClear = value ;}
    }
	// 이지모드 스타터 기체 잠금해제 여부
    public bool IsEasyModeReward
    {
        get { return isEasyModeReward ; }
        set { isEasyModeReward = value ;}
    }

	// 패키지아이템 컨디션 리스트
    public List<ConditionData> listPackageItemCondition
    {
		get { return packageItemConditionList; }
		set { packageItemConditionList = value; }
    }

	// 일일미션
    public List<MissionData> MissionList
    {
        get { return missionList; }
        set { missionList = value; }
    }

	// 이전 일일미션 정보, 결과창에 보상팝업 띄우기 위해 계속 보관 
    public List<MissionData> OldMissionList
    {
        get { return oldMissionList; }
        set { oldMissionList = value; }
    }
	// 오늘의 보스
    public string TodayBoss
    {
        get { return todayBoss;}
        set { todayBoss = value;}
    }
	// 현재 시즌보스
    public string SeasonBoss
    {
        get { return seasonBoss;}
        set { seasonBoss = value;}
    }

	// 지옥모드 한도 레벨
    public int HellModeMaxLevel
    {
		get { return hellModeMaxLevel; }
		set { hellModeMaxLevel = value; }
    }
	// 지옥모드 선택 레벨
    public int HellModeCurrentLevel
    {
        get { return hellModeCurrentLevel;}
        set { hellModeCurrentLevel = value;}
    }

	// 지옥모드 첫도전여부 
    public bool IsHellModeNewLevel
    {
        get { return isHellModeNewLevel;}
        set { isHellModeNewLevel = value;}
    }
	// 지옥모드 보스 격파여부 
    public bool IsHellStageClear
    {
        get { return isHellStageClear;}
        set { isHellStageClear = value;}
    }

	// 위메프 프로모션 배너를 보여줬는지 여부
    public bool DidShowWemePromotion
    {
        get { return showWemePromotion;}
        set { showWemePromotion = value;}
    }

    // 일일미션 리스트 카피
    public void MissionListCopy()
    {
        // Assigns the reference, not a copy. Afterwards both properties point at one list, so
        // in-place edits to MissionList show in OldMissionList until MissionList is given a
        // different list.
        OldMissionList = MissionList;
    }


    public MainShipInfo mainShipInfo
    {
        get
        {
            // Resolves the stored index against the inventory on each read. When the ship is
            // missing it logs an error and returns null, so callers must handle null.
            var find = this.Inventory.FindMainShip(currentMainShipIdx);
            if (null == find)
            {
                Debug.LogError(string.Format("메인 기체를 가지고 있지 않다. idx({0})", currentMainShipIdx));
            }

            return find;
        }
        set
        {
            // value is dereferenced without a null check, so passing null throws
            // NullReferenceException. An unknown ship is logged and added to the inventory before
            // it is selected, so the getter finds it afterwards.
            if (null == this.Inventory.FindMainShip(value.Idx))
            {
                Debug.LogError(string.Format("메인 기체를 가지고 있지 않다. idx({0}, id({1})", value.Idx, value.Id));
                this.Inventory.Add(value);
            }

            currentMainShipIdx = value.Idx;
        }
    }


    public SubShipInfo subShipInfo
    {
        // Returns whatever FindSubShip gives for the index, with no error log, including for index
        // 0 after the setter received null.
        get { return this.Inventory.FindSubShip(currentSubShipIdx); }
        set
        {
            // Null clears the selection by storing 0. A ship not in the inventory is logged but
            // still selected without being added, unlike in the main-ship setter.
            if(null != value)
            {
                if (null == this.Inventory.FindSubShip(value.Idx))
                {
                    Debug.LogError(string.Format("서브 기체를 가지고 있지 않다. idx({0}, id({1})", value.Idx, value.Id));
                }

                currentSubShipIdx = value.Idx;
            }
            else
            {
                currentSubShipIdx = 0;
            }
        }
    }

	// 메시지 삭제
    public void DeleteMessage(string messageID)
    {
        // The literal "ALL" removes every message of the four gift types (Gift, ItemHyperBooster,
        // Coup, ItemSelect) and keeps all others. Any other value removes the single message with
        // that MsgID.
        if (messageID == "ALL")
        {
            // Matches are gathered first and removed in a second loop, because removing from a
            // List inside its own foreach makes the enumerator throw InvalidOperationException.
            List<MsgData> deleteList = new List<MsgData>();
            foreach (MsgData data in MsgList)
            {
                if (data.MsgType == (int)eMessageType.Gift ||
                    data.MsgType == (int)eMessageType.ItemHyperBooster || // 선물 아이템
                    data.MsgType == (int)eMessageType.Coup ||
                    data.MsgType == (int)eMessageType.ItemSelect) // 선물상자 리뉴얼 
                {
                    deleteList.Add(data);
                }
            }

            foreach (MsgData data in deleteList)
            {
                MsgList.Remove(data);
            }
        }
        else
        {
            foreach (MsgData data in MsgList)
            {
                if (data.MsgID == messageID)
                {
                    // Only the first message with this MsgID is removed. The break right after
                    // Remove ends the loop before the changed list is enumerated again. No match
                    // leaves the list unchanged.
                    MsgList.Remove(data);
                    break;
                }
            }
        }
    }

	// 선물 카운트 반환
    public int GetGiftCount()
    {
        // Counts messages that are neither an undefined type nor a PartyInvite, and a null list
        // counts as 0. For example, a Gift, a PartyInvite and one undefined type gives 1.
        if (MsgList == null)
        {
            return 0;
        }

        int count = 0;
        foreach (MsgData data in MsgList)
        {
            if (Global.Util.IsUndefinedMsgType((eMessageType)data.MsgType))
            {
                continue;
            }

            if (data.MsgType == (int)eMessageType.PartyInvite)
            {
                continue;
            }

            count++;
        }

        return count;
    }

	// 메세지 카운트 반환
    public int GetMsgCount()
    {
        // Same as GetGiftCount except that party invites are counted too; only undefined types are
        // skipped.
        if (MsgList == null)
        {
            return 0;
        }

        int count = 0;
        foreach (MsgData data in MsgList)
        {
            if (Global.Util.IsUndefinedMsgType((eMessageType)data.MsgType))
            {
                continue;
            }

            count++;
        }

        return count;
    }

	// 그룹초대 요청 수 반환 
    public int GetPartyInviteCount()
    {
        // Counts only PartyInvite messages; the undefined-type filter does not apply here.
        if (MsgList == null)
        {
            return 0;
        }

        int count = 0;
        foreach (MsgData data in MsgList)
        {
            if (data.MsgType != (int)eMessageType.PartyInvite)
            {
                continue;
            }

            count++;
        }

        return count;
    }

	// 메시지 겟
    public MsgData GetMessage(string messageID)
    {
        // Linear search that returns the first message with this MsgID, or null. MsgList must be
        // non-null.
        foreach (MsgData data in MsgList)
        {
            if (data.MsgID == messageID)
            {
                return data;
            }
        }

        return null;
    }

	// 스코어 데이터 셋팅 
    public void SetScoreData(string UserID, int NextStarSec)
    {
        // Sets NextSendSecond on the first entry whose Id matches (string.Compare returns 0). An
        // unknown UserID is ignored and no entry is added.
        foreach (ScoreData data in ScoreDataList)
        {
            if (string.Compare(UserID, data.Id) == 0)
            {
                data.NextSendSecond = NextStarSec;
                return;
            }
        }
    }

	// 스코어 데이터 겟
    public ScoreData GetScoreData(string UserID)
    {
        // Same match rule as SetScoreData; returns null when the id is not in ScoreDataList.
        foreach (ScoreData data in ScoreDataList)
        {
            if (string.Compare(UserID, data.Id) == 0)
            {
                return data;
            }
        }

        return null;
    }

	// 친구 이름 
    public string GetFriendName(string friendID)
    {
        // The player's own id is answered first with UserName. Then the regular friend list is
        // searched, then the invite list. An id found in neither gives an empty string, not null.
        if (UserID == friendID)
        {
            return UserName;
        }

        foreach (FriendData data in FriendInfo.FriendDataList)
        {
            if (string.Compare(data.m_Key, friendID) == 0)
            {
                return data.m_Name;
            }
        }

        foreach (FriendData data in FriendInfo.InviteFriendDataList)
        {
            if (string.Compare(data.m_Key, friendID) == 0)
            {
                return data.m_Name;
            }
        }

        return string.Empty;
    }

    // 친구데이터 업뎃
    public void UpdateFriendData(List<ScoreData> listScore)
    {
        // Only score rows whose id matches a FriendData in either friend list are applied; other
        // rows are skipped. RankScoreMgr is refreshed once after the whole batch, even when
        // nothing matched.
        foreach (ScoreData scoreData in listScore)
        {
            FriendData friendData = GetFriendData(scoreData.Id); // 닉네임 ID 기반으로 비교해서 
            if (friendData == null)
            {
                continue;
            }
            // A friend is blocked when either KakaoMessageBlock is set or the row's SendMgs is
            // false. The three icons that follow are computed from friendData.ScoreData, not from
            // the incoming scoreData row, and each long score is cast to int before the lookup.
            friendData.IsBlocked = isMessageBlocked(friendData.KakaoMessageBlock, scoreData.SendMgs); // 카카오메세지 차단 vs 데이터상 메세지 보내기 여부


            // 아이콘 리소스
            friendData.RankScoreIconRes = GetRankIconRes((int)friendData.ScoreData.RecentScore);

            // 아이콘 리소스
            friendData.LastRankScoreIconRes = GetRankIconRes((int)friendData.ScoreData.LastRecentScore);

            // 아이콘 리소스
            friendData.HighestScoreIconRes = GetRankIconRes((int)friendData.ScoreData.HighScore);
        }

        // Runs once per call, after every row has been applied.
        RankScoreMgr.Instance.RefreshData();
    }

    /// <summary>
    /// Applies wake-up state to each friend found by id in either list; unknown ids are skipped.
    /// </summary>
    public void UpdateFriendStatusList(List<ActiveStatusData> friendStatusList)
    {
		foreach (ActiveStatusData statusData in friendStatusList) {
	
			FriendData friendData = GetFriendData (statusData.Id);
			if (friendData == null) {
				continue;
			}

			// Enum.Parse is case-sensitive here and throws ArgumentException when the string is
			// not a WAKE_UP_STATUS name or number, which stops the rest of the loop.
			friendData.WakeUpStatus = (WAKE_UP_STATUS)Enum.Parse(typeof(WAKE_UP_STATUS), statusData.WakeUpStatus);
			friendData.RemainTime = statusData.WakeUpSecond;
			// The local time of receipt is stored next to RemainTime as the moment that
			// WakeUpSecond value arrived.
			friendData.mRemainTimeStart = System.DateTime.Now;
			friendData.RewardItem = statusData.RewardItem;
		}
    }
    // 일반 스코어와 깨우기 스코어 함께처리 
    public void UpdateFriendData(List<ScoreData> listScore, List<ActiveStatusData> friendStatusList)
    {
		// Does the same per-row work as the single-list UpdateFriendData, then the wake-up update.
		// The RankScoreMgr refresh comes last, so it runs after both kinds of data are applied.
		foreach (ScoreData scoreData in listScore) 
		{
			FriendData friendData = GetFriendData (scoreData.Id);

			if (friendData == null) {
				continue;
			}

			friendData.IsBlocked = isMessageBlocked (friendData.KakaoMessageBlock, scoreData.SendMgs);
			// Each long score is cast to int before the lookup. In C#'s default unchecked context,
			// a score above int.MaxValue wraps to a negative number.
			friendData.RankScoreIconRes = GetRankIconRes ((int)friendData.ScoreData.RecentScore);
			friendData.LastRankScoreIconRes = GetRankIconRes ((int)friendData.ScoreData.LastRecentScore);
			friendData.HighestScoreIconRes = GetRankIconRes ((int)friendData.ScoreData.HighScore);
		}

		UpdateFriendStatusList (friendStatusList);
        RankScoreMgr.Instance.RefreshData();
    }

    /// <summary>
    /// Walks the ePlayerRank table in the order of its Values and returns the icon of the first row
    /// that passes either test below. Row order therefore decides the result. Example: with rows
    /// (0–1000, 1000–5000), score 500 returns the first row by range, while score -1 passes neither
    /// test on any row and gives an empty string.
    /// </summary>
    public string GetRankIconRes(int score)
    {
        var table = GaldeVioDataMgr.Get.GetDataTable(GAME_DATA_TYPE.ePlayerRank);

        foreach (QDataPlayerRank data in table.Values)
        {
			// Range test: MinScore is inclusive and MaxScore is exclusive, so score 1000 does not
			// match a row running 0–1000 through this branch.
			if (score >= data.MinScore) {
				if (score < data.MaxScore) {
					return data.Icon_Resource;
				}
			}

			// Reached when the range test fails. A score strictly above MinScore still returns
			// this row, without MaxScore being checked.
			if (score > data.MinScore) {
				return data.Icon_Resource;
			}

            
        }
        return string.Empty;
    }

    // 비차단 고려
    public bool isMessageBlocked(bool kakaoMessageBlock, bool src)
    {
        if (kakaoMessageBlock) // 실제 카카오 메세지 차단이면 그냥 차단함. 
        {
            return true;
        }

        if (!src) // 우리 데이터상에서 차단이면 차단 리턴. 
        {
            return true;
        }

        // False only when KakaoMessageBlock is false and src is true; every other combination
        // returns true.
        return false;
    }

	// 친구 데이터 겟
    public FriendData GetFriendData(string friendID)
    {
        // Searches FriendDataList before InviteFriendDataList, so an id present in both returns
        // the regular friend entry. Returns null when the id is in neither.
        foreach (FriendData data in FriendInfo.FriendDataList)
        {
            if (string.Compare(data.m_Key, friendID) == 0)
            {
                return data;
            }
        }

        foreach (FriendData data in FriendInfo.InviteFriendDataList)
        {
            if (string.Compare(data.m_Key, friendID) == 0)
            {
                return data;
            }
        }

        return null;
    }

	// 스코어 데이터 업뎃 
	public void UpdateScoreData(List<ScoreData> updateScoreData)
	{
		bool isScoreDataUpdate = false;
		// Merges the batch by Id. An existing entry receives the new values through DataCopy and
		// keeps its object identity, while an unseen Id is appended as the incoming object itself.
		// A repeated Id within one batch therefore updates the entry appended earlier in the same
		// call.
		foreach (ScoreData data in updateScoreData)
		{
			isScoreDataUpdate = false; // 업데이트 하려는 스코어 데이터가 없으면 스코어 데이터에 추가
			foreach (ScoreData preData in ScoreDataList)
			{
				if (preData.Id == data.Id)
				{
					isScoreDataUpdate = true;
					preData.DataCopy(data);
					break;
				}
			}

			if (!isScoreDataUpdate)  
			{
				ScoreDataList.Add(data);
			}
		}

		// Friend data is refreshed from the incoming batch only, not from the whole merged
		// ScoreDataList.
		UpdateFriendData(updateScoreData);
	}

    public void OnPartsList(RES_PARTSLIST data)
    {
        // Combine costs for the four grades are stored before the parts themselves are added.
        this.Inventory.SetPartsCombineCost(PARTS_GRADE.B, data.CombineCostB);
        this.Inventory.SetPartsCombineCost(PARTS_GRADE.A, data.CombineCostA);
        this.Inventory.SetPartsCombineCost(PARTS_GRADE.S, data.CombineCostS);
        this.Inventory.SetPartsCombineCost(PARTS_GRADE.R, data.CombineCostR);


        Dictionary<string, int> dic = new Dictionary<string, int>();
        // PartsList is a JSON object, deserialized with LitJson, whose keys are ability indexes
        // written as strings and whose values are counts.
        dic = JsonMapper.ToObject<Dictionary<string, int>>(data.PartsList);

        foreach (KeyValuePair<string, int> item in dic)
        {
            // int.Parse throws FormatException on a non-numeric key, which ends the whole update.
            // Keys with no matching parts ability data are skipped rather than added.
            int abIdx = int.Parse(item.Key);
            if (null == GaldeVioDataMgr.Get.FindPartsAbilityItem(abIdx))
            {
                continue;
            }

            this.Inventory.AddParts(abIdx, item.Value);            
        }

        // Sorting runs once, after all additions, and goes through Global.Player rather than this
        // instance's Inventory.
        Global.Player.Inventory.SortPartsList();
    }

    /// <summary>
    /// Loads the login response into this object, and order matters. m_aryWarpInfo is allocated
    /// before InitWarpInfo fills it, the mode level is saved to SetupDataInfo before
    /// SetBestWarpInfo reads it, and the inventory is cleared before the ships are rebuilt.
    /// </summary>
    public void OnInit(RES_INIT res_init)
    {
        // 난이도별 워프정보 초기화
        m_aryWarpInfo = new PlayerContinueInfo[3];
        for (int i = 0; i < 3; i++)
        {
            m_aryWarpInfo[i] = new PlayerContinueInfo();            
        }

        
        Global.Client.GameOption = res_init.GameOption;
        UserID = res_init.UserID;
       
        this.GameTicket.TickCount = res_init.Star;
        // The refill time becomes local now plus the server's seconds. For StarNextSecond 300 read
        // at 12:00:00, it is 12:05:00.
        this.GameTicket.mRefillTime = DateTime.Now.AddSeconds(res_init.StarNextSecond);
        JoinDate = res_init.JoinDate;
        Global.Account.InitCode = res_init.Code;
        Global.Account.LastLogin = res_init.LastLogin;

        Core = res_init.Core;
        Crystal = res_init.Crystal;

        // The selected ship indexes are written directly, not through the setters, so no ownership
        // check or logging happens here.
        this.currentMainShipIdx = res_init.MainFlightIDX;
        this.currentSubShipIdx = res_init.SubFlightIDX;

        long HighScore_res_init = res_init.HighScore;
        // Both high-score fields start equal, so OldHighScore and HighScore can differ only after
        // a later GameFinishUpdate.
        highScore = HighScore_res_init;
        oldHighScore = HighScore_res_init;
        recentScore = res_init.RecentScore;
        inviteCount = res_init.TotalInviteCount;
    
        // Ship lists are rebuilt from the response after this Clear.
        Inventory.Clear();  

        foreach (var info in res_init.MainFlightInfoList)                
        {
            MainShipInfo main = new MainShipInfo()
            {
                Idx = info.IDX,
                Id = info.FlightID,
                aeBullet = new WeaponInfo() { Id = info.WeaponLevelID },
                aeAbility = new AbilityInfo() { Id = info.AbilityLevelID},// 움직임이나 왼쪽 중앙 1개
                aeBomb = new BombInfo() { Id = info.BombLevelID},
                IsLocked = info.IsLocked,
                Favorite = Global.FavorData.IsFavorData(info.IDX),
            };
    
            var mainShip = main;

            // A main ship is added only when its plane ability data exists; other entries are
            // dropped without a log. Parts go into slot 0 (left) and slot 1 (right) only when the
            // id is positive, so 0 means an empty slot.
            if (null != mainShip.FindPlaneAbilityData)
            {
                if (0 < info.leftparts)
                {
                    ((MainShipInfo)mainShip).SetInstalledParts(0, new PartsAbilityInfo(info.leftparts));
                }

                if (0 < info.rightparts)
                {
                    ((MainShipInfo)mainShip).SetInstalledParts(1, new PartsAbilityInfo(info.rightparts));
                }

                this.Inventory.Add((MainShipInfo)mainShip);
            }

        }

        foreach (var info in res_init.SubFlightInfoList)
        {
            SubShipInfo sub = new SubShipInfo()
            {
                Idx = info.IDX,
                Id = info.FlightID,
                LevelId = info.LevelID,
                IsLocked = info.IsLocked
            };
            
            var subShip = sub;

            // Sub ships with no SubData are likewise skipped.
            if (null != subShip.SubData)
            {
                this.Inventory.Add((SubShipInfo)subShip);
            }
        }

        MsgCount = res_init.MsgCount;
        CheckInCount = res_init.CheckInCount;
        CheckInReward = res_init.CheckInReward;

        AcceptableMsg = res_init.AcceptableMsg;
        AcceptableGroup = res_init.AcceptableGroup;

        this.FriendInfo.FriendlyPoint = res_init.FriendlyPoint;        
        GroupID = res_init.GroupID;
        TotalPlaytime = res_init.TotalPlayTime;
        TotalPlayCount = res_init.TotalPlayCount;
        TotalCore = res_init.TotalCore;
        TotalBossKill = res_init.TotalBossKill;
        TotalKill = res_init.TotalKill;
        HighScoreFlight = res_init.HighScoreFlight;
        HighBossKill = res_init.HighBossKill;
        HighKill = res_init.HighKill;
        CoreKing = res_init.CoreKing;
        InviteKing = res_init.InviteKing;
        ProudKing = res_init.ProudKing;
        GoldCardKing = res_init.GoldCardKing;
        GroupKing = res_init.GroupKing;
        FirstLoginInWeek = res_init.FirstLoginInWeek;
        GradeReward = res_init.GradeReward;
        LastRecentScore = res_init.LastRecentScore;
        ResetDate = res_init.ResetDate;
        Review = res_init.Review;

        WeekHighScoreFlight = res_init.WeekHighScoreFlight;
        LastWeekHighScoreFlight = res_init.LastWeekHighScoreFlight;

        // The grade reward and grade change flags start false on every login, whatever the server
        // sent.
        IsGradeReward = false;
        IsGradeChange = false;

        // Item counts are set here. Expiry times are set below as local now plus each
        // remaining-seconds value, and only four items get an expiry.
        Inventory.SetStoreItem(STOREITEM_VALUETYPE.ScoreBonus, res_init.ItemScoreBonus);
        Inventory.SetStoreItem(STOREITEM_VALUETYPE.MagneticRange, res_init.ItemMagneticShield);
        Inventory.SetStoreItem(STOREITEM_VALUETYPE.SaveShield, res_init.ItemRiskControl);
        Inventory.SetStoreItem(STOREITEM_VALUETYPE.BossStunner, res_init.ItemBossBomb);
        Inventory.SetStoreItem(STOREITEM_VALUETYPE.HyperBooster, res_init.ItemHyperBooster);
		Inventory.SetStoreItem(STOREITEM_VALUETYPE.BombOn, res_init.ItemBomb);
        Inventory.SetStoreItem(STOREITEM_VALUETYPE.GigaBooster, res_init.ItemGigaBooster);
        Inventory.SetStoreItem(STOREITEM_VALUETYPE.SlowTime, res_init.ItemSlowTime);

        // 아이템 만료 시간
        Inventory.SetStoreItem(STOREITEM_VALUETYPE.ScoreBonus, DateTime.Now.AddSeconds(res_init.ItemScoreBonusExpire));
        Inventory.SetStoreItem(STOREITEM_VALUETYPE.MagneticRange, DateTime.Now.AddSeconds(res_init.ItemMagneticShieldExpire));
        Inventory.SetStoreItem(STOREITEM_VALUETYPE.SaveShield, DateTime.Now.AddSeconds(res_init.ItemRiskControlExpire));
        Inventory.SetStoreItem(STOREITEM_VALUETYPE.HyperBooster, DateTime.Now.AddSeconds(res_init.ItemHyperBoosterExpire));

        // config 정보 셋팅 
        this.Inventory.init_config_info();

        IsEasyModeClear = res_init.EasyModeClear;
        IsNormalModeClear = res_init.NormalModeClear;

        // 노말이지 한번 확인하면 됨.	
        if (res_init.NormalModeClear == true)
        {
            // A normal-mode clear selects NORMAL, otherwise EASY. The choice is saved to
            // SetupDataInfo, which SetBestWarpInfo reads a few lines later.
            MODE_LEVEL_TYPE modeLevel = MODE_LEVEL_TYPE.NORMAL;
            SetupDataInfo.Get.i_ModeLevel = (int)modeLevel;

            bool saveInfo = SetupDataInfo.Get.SaveInfo();
        }
        else
        {
            MODE_LEVEL_TYPE modeLevel = MODE_LEVEL_TYPE.EASY;
            SetupDataInfo.Get.i_ModeLevel = (int)modeLevel;

            bool saveInfo = SetupDataInfo.Get.SaveInfo();
        }

        // InitWarpInfo needs the array allocated at the top of this method. SetBestWarpInfo then
        // copies the record for the mode chosen above.
        InitWarpInfo(res_init);
        SetBestWarpInfo((MODE_LEVEL_TYPE)SetupDataInfo.Get.i_ModeLevel);
        
        WindRunnerReward = res_init.WindRunnerReward;
        GiveFlightReward = res_init.GiveFlightReward;

        InProgressEvent = new List<EventPopupInfo>();
        InProgressEvent = res_init.InProgressEvent;
        CompleteEvent = new List<EventPopupInfo>();
        CompleteEvent = res_init.CompleteEvent;

        // The tutorial-stage flags reset to false on each login, while IsTutorialReward and
        // IsEasyModeReward come from the server.
        IsLobbyTutorial = false;
        IsGamePlayLobbyTutorial = false;
        IsInGameTutorial = false;
        IsTutorialPlay = false;

        IsTutorialReward = res_init.IsTutorialReward; // 튜토결과창에서 팝업 뜨는 칸.
        IsEasyModeReward = res_init.IsEasyModeReward; // 이지모드 스타터 기체 잠금해제 여부

        listPackageItemCondition = new List<ConditionData>();

        MissionList = new List<MissionData>();
        OldMissionList = new List<MissionData>();

        var missionInfo = res_init.MissionList;
        // Both properties receive the same list reference from the response.
        MissionList = missionInfo;
        OldMissionList = missionInfo;

		// 오늘의 보스 셋팅 
        TodayBoss = res_init.TodayBoss;
        SeasonBoss = res_init.SeasonBoss;

        HellModeMaxLevel = res_init.HellModeLevel;
        // The current hell level starts at the highest level held, and the new-level flag is
        // cleared.
        HellModeCurrentLevel = HellModeMaxLevel;
        IsHellModeNewLevel = false;

        string log;
        // Writes the unprefixed warp fields of the response to the Unity log.
        log = string.Format("bossindex= {0},enemyIndex= {1},score= {2},bosscount= {3},combo= {4}", 
                                                                                        res_init.BossID.ToString(),
                                                                                        res_init.EnemyID.ToString(),
                                                                                        res_init.GetScore.ToString(),
                                                                                        res_init.DestroyBossCount.ToString(),
                                                                                        res_init.GetCombo.ToString());

        Debug.Log(log);




        // Once the player state is loaded, a config request is sent using the UserID set above and
        // the account access token.
        REQ_CONFIG_INFO ccc = new REQ_CONFIG_INFO();

        ccc.userid = Global.Player.UserID;
        ccc.accesstoken = Global.Account.AccessToken;

        QUseNetworkHelper.Get.SendConfigInfo(ccc);
    }

    /// <summary>
    /// Slot 0 takes the Easy_ prefixed fields, while slots 1 and 2 both take the same unprefixed
    /// fields, so after login they hold equal values until UpdateBestWarpInfo changes one. Each
    /// response field goes to a fixed record field, for example BossID to useCoupon and StageLevel
    /// to remainCoupon.
    /// </summary>
    public void InitWarpInfo(RES_INIT res_init)
    {
        int nIndex = 0;
        m_aryWarpInfo[nIndex].useCoupon.Set(res_init.Easy_BossID);
        m_aryWarpInfo[nIndex].haveCoupon.Set(res_init.Easy_EnemyID);
        m_aryWarpInfo[nIndex].goldSafeInt.Set(res_init.Easy_GetScore);
        m_aryWarpInfo[nIndex].maxCoupon.Set(res_init.Easy_DestroyBossCount);
        m_aryWarpInfo[nIndex].continueCnt.Set(res_init.Easy_GetCombo);
        m_aryWarpInfo[nIndex].remainCoupon.Set(res_init.Easy_StageLevel);

        nIndex = 1;
        m_aryWarpInfo[nIndex].useCoupon.Set(res_init.BossID);
        m_aryWarpInfo[nIndex].haveCoupon.Set(res_init.EnemyID);
        m_aryWarpInfo[nIndex].goldSafeInt.Set(res_init.GetScore);
        m_aryWarpInfo[nIndex].maxCoupon.Set(res_init.DestroyBossCount);
        m_aryWarpInfo[nIndex].continueCnt.Set(res_init.GetCombo);
        m_aryWarpInfo[nIndex].remainCoupon.Set(res_init.StageLevel);

        nIndex = 2;
        m_aryWarpInfo[nIndex].useCoupon.Set(res_init.BossID);
        m_aryWarpInfo[nIndex].haveCoupon.Set(res_init.EnemyID);
        m_aryWarpInfo[nIndex].goldSafeInt.Set(res_init.GetScore);
        m_aryWarpInfo[nIndex].maxCoupon.Set(res_init.DestroyBossCount);
        m_aryWarpInfo[nIndex].continueCnt.Set(res_init.GetCombo);
        m_aryWarpInfo[nIndex].remainCoupon.Set(res_init.StageLevel);
    }

    public void SetBestWarpInfo(MODE_LEVEL_TYPE modeType)
    {
        // The enum value is used directly as the array index, so it must be 0, 1 or 2; any other
        // value throws IndexOutOfRangeException. Each field is read with GetSafty and written with
        // Set, one by one.
        int nIndex = (int)modeType;
        m_BestWarpInfo.useCoupon.Set(m_aryWarpInfo[nIndex].useCoupon.GetSafty());
        m_BestWarpInfo.haveCoupon.Set(m_aryWarpInfo[nIndex].haveCoupon.GetSafty());
        m_BestWarpInfo.goldSafeInt.Set(m_aryWarpInfo[nIndex].goldSafeInt.GetSafty());
        m_BestWarpInfo.maxCoupon.Set(m_aryWarpInfo[nIndex].maxCoupon.GetSafty());
        m_BestWarpInfo.continueCnt.Set(m_aryWarpInfo[nIndex].continueCnt.GetSafty());
        m_BestWarpInfo.remainCoupon.Set(m_aryWarpInfo[nIndex].remainCoupon.GetSafty());
    }

    public void UpdateBestWarpInfo(RES_FINISHWARP res_finish, int modeLevel)
    {
        // Writes the finish result into the per-mode array only. m_BestWarpInfo keeps its old
        // values until SetBestWarpInfo is called for that mode. A modeLevel outside 0..2 throws
        // IndexOutOfRangeException.
        int nIndex = modeLevel;
        m_aryWarpInfo[nIndex].useCoupon.Set(res_finish.BossID);
        m_aryWarpInfo[nIndex].haveCoupon.Set(res_finish.EnemyID);
        m_aryWarpInfo[nIndex].goldSafeInt.Set(res_finish.GetScore);
        m_aryWarpInfo[nIndex].maxCoupon.Set(res_finish.DestroyBossCount);
        m_aryWarpInfo[nIndex].continueCnt.Set(res_finish.GetCombo);
        m_aryWarpInfo[nIndex].remainCoupon.Set(res_finish.StageLevel);
    }

	// 이미지 다운로드 컴플리트 체크 
    public bool isImageDownloadComplete()
    {
        if (m_eImageDownloadState == eImageDownloadState.Load_RPC_Complete)
        {
            return true;
        }
        return false;
    }
    public void GameFinishUpdate(RES_FINISHWARP res_finish)
    {
        // Core is captured before it is overwritten, so the fallback TotalCore update below can
        // add the difference.
        int oldCore = Core;

        this.GameTicket.TickCount = res_finish.Star;
        this.GameTicket.mRefillTime = DateTime.Now.AddSeconds(res_finish.NextStarSecond);
        Core = res_finish.Core;
        Crystal = res_finish.Crystal;

        // 기존 값 저장 
        OldHighScore = HighScore;

        // OldHighScore has to be assigned before this line, so it keeps the pre-game best.
        HighScore = res_finish.HighScore;
        RecentScore = res_finish.RecentScore;
    
        MsgCount = res_finish.MessageCount;

        // The running totals are updated only when GameInfo exists. The per-game numbers inside
        // are read through Global.Player.GameInfo.
        if (GameInfo != null)
        {
            GameInfo.BestScore = res_finish.HighScore;
            TotalBossKill += Global.Player.GameInfo.BossKill;
            TotalPlaytime += (int)Global.Player.GameInfo.GameTime;
            if (Global.Player.GameInfo.LastResult != null)
            {
                // With a last result, its BasePlaneServerCore is added. Otherwise the core
                // difference is used: oldCore 500 and a returned Core of 800 adds 300, and a
                // negative difference reduces TotalCore.
                TotalCore += Global.Player.GameInfo.LastResult.BasePlaneServerCore;
            }
            else
            {
                Debug.Log("GameFinishUpdate 837 line GameResult Null>>>>TotalCore : " + TotalCore + " += res_finish.Core" + res_finish.Core + " - oldCore" + oldCore);
                TotalCore += (res_finish.Core - oldCore); // 서버에서 온 값으로 locally 저장된 core를 대체할 수 없기때문에 원래 updateBuyResult에서는 서버에서 온 core가 전체 획득 코어값이었음. 
            }
            TotalKill += Global.Player.GameInfo.Kill;
            // 이번 게임에서 쓴 아이템은 아래 FINISH 수량에 이미 빠져 있다 (Iphone5TopMenuItem 이 다시 빼지 않게)
            GameInfo.UseBombCount = GameInfo.BombCount = 0;
            GameInfo.UseBooster = GameInfo.UseGigaBooster = false;
        }

        HighScoreFlight = res_finish.HighScoreFlightID; 
        WeekHighScoreFlight = res_finish.WeekHighScoreFlightID;

        // 아이템 만료 시간은 setshopinfo에서 받아옴.

        Inventory.SetStoreItem(STOREITEM_VALUETYPE.BossStunner, res_finish.ItemBossBomb);
        // Only counts are refreshed here. Unlike OnInit, no expiry times are set, and the
        // ScoreBonus, MagneticRange and SaveShield counts are left as they were.
        Inventory.SetStoreItem(STOREITEM_VALUETYPE.BombOn, res_finish.ItemBomb);
        Inventory.SetStoreItem(STOREITEM_VALUETYPE.HyperBooster, res_finish.ItemHyperBooster);
        Inventory.SetStoreItem(STOREITEM_VALUETYPE.GigaBooster, res_finish.ItemGigaBooster);
        Inventory.SetStoreItem(STOREITEM_VALUETYPE.SlowTime, res_finish.ItemSlowTime);
        
        // The play count goes up locally by one per call, while CoreKing and GroupKing are
        // replaced with server values.
        TotalPlayCount += 1;
        CoreKing = res_finish.CoreKing;
        GroupKing = res_finish.GroupKing;

        Global.Player.IsCrossMarketingPlay = true;
        
        // CompleteEvent and the package condition list are replaced with the response lists;
        // InProgressEvent is not touched.
        CompleteEvent = res_finish.CompleteEvent;

        listPackageItemCondition = res_finish.ConditionList; // action popup에서 messageEvent.instance.OnPackageItemCondition 
    }
}
