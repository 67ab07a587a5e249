/*
 * Defines the data records the client sends to and receives from the game server, plus one score
 * record with behaviour. Classes come in REQ_/RES_ pairs: the REQ_ class holds one request's
 * parameters and the RES_ class the fields of its reply. Nested records such as flight info,
 * messages, items, missions and package conditions are reused across several replies. ScoreData is
 * the only class with logic. It either takes a snapshot of the local player and group from the
 * Global state, or copies another ScoreData, and stamps its receive time when created and when
 * copied.
 */
using System.Collections.Generic;
using System;
using LitJson;

#region Data Class

/// <summary>
/// One score entry, the element type of the FriendScore lists in RES_LIST_FRIEND_SCORE and
/// RES_UPFRIEND. It can also be filled from the local player through UpdatePlayerInfo. Scores are
/// long while counters and flight ids are int.
/// </summary>
[System.Serializable]
public class ScoreData
{
    public string Id;
    public long HighScore;
    public long RecentScore;
    public int NextSendSecond;
    public int NextGroupInvite;
    public long LastRecentScore;
    public int CoreKing;
    public int InviteKing;
    public int ProudKing;
    public int GoldCardKing;
    public int GroupKing;
    public int HighScoreFlightID;
    public int WeekHighScoreFlightID;
    public int LastWeekHighScoreFlightID;
    public string GroupName;
    public long GroupWeekHighScore;
    public bool SendMgs;
    public bool SendGroup;
    public int WeekKeepWin;
    /// <summary>
    /// Local wall-clock time from DateTime.Now, not UTC. The constructor and every DataCopy set it;
    /// UpdatePlayerInfo leaves it alone.
    /// </summary>
    public DateTime m_recvTime;

    public ScoreData()
    {
        // Stamps the time at construction, so even an object never passed through DataCopy carries
        // a receive time.
        UpdateRecvTime();
    }

    void UpdateRecvTime()
    {
        m_recvTime = DateTime.Now;
    }

    /// <summary>
    /// Overwrites this record with the current player's values read from Global.Player.
    /// NextSendSecond is forced to 0 rather than copied. NextGroupInvite and m_recvTime are not
    /// touched, so they keep whatever they held before the call.
    /// </summary>
    public void UpdatePlayerInfo()
    {
        this.Id = Global.Player.UserID;
        this.HighScore = Global.Player.HighScore;
        this.RecentScore = Global.Player.RecentScore;
        this.NextSendSecond = 0;
        this.LastRecentScore = Global.Player.LastRecentScore;
        this.CoreKing = Global.Player.CoreKing;
        this.InviteKing = Global.Player.InviteKing;
        this.ProudKing = Global.Player.ProudKing;
        this.GoldCardKing = Global.Player.GoldCardKing;
        this.GroupKing = Global.Player.GroupKing;
        this.HighScoreFlightID = Global.Player.HighScoreFlight;
        this.WeekHighScoreFlightID = Global.Player.WeekHighScoreFlight;
        this.LastWeekHighScoreFlightID = Global.Player.LastWeekHighScoreFlight;
        this.SendMgs = Global.Player.AcceptableMsg;
        this.SendGroup = Global.Player.AcceptableGroup;

        // With no group loaded, GroupName, GroupWeekHighScore and WeekKeepWin are skipped, not
        // cleared. On a fresh object they stay null and 0, but on a reused one they keep the
        // previous group's values.
        if (Global.Group.groupData != null)
        {
            this.GroupName = Global.Group.groupData.Name;
            this.GroupWeekHighScore = Global.Group.groupData.WeekHighScore;
            this.WeekKeepWin = Global.Group.groupData.WeekKeepWin;
        }
    }

    /// <summary>
    /// Copies every field of data except Id, so the target keeps its own identity. The receive time
    /// is restamped first. If data is null, the stamp still updates before the first read of data
    /// throws NullReferenceException, leaving the other fields unchanged. Unlike UpdatePlayerInfo,
    /// this does copy NextGroupInvite and NextSendSecond.
    /// </summary>
    public void DataCopy(ScoreData data)
    {
        UpdateRecvTime();
        this.HighScore = data.HighScore;
        this.RecentScore = data.RecentScore;
        this.NextSendSecond = data.NextSendSecond;
        this.NextGroupInvite = data.NextGroupInvite;
        this.LastRecentScore = data.LastRecentScore;
        this.WeekHighScoreFlightID = data.WeekHighScoreFlightID;
        this.LastWeekHighScoreFlightID = data.LastWeekHighScoreFlightID;
        this.CoreKing = data.CoreKing;
        this.InviteKing = data.InviteKing;
        this.ProudKing = data.ProudKing;
        this.GoldCardKing = data.GoldCardKing;
        this.GroupKing = data.GroupKing;
        this.HighScoreFlightID = data.HighScoreFlightID;
        this.GroupName = data.GroupName;
        this.GroupWeekHighScore = data.GroupWeekHighScore;
        this.WeekKeepWin = data.WeekKeepWin;
        this.SendMgs = data.SendMgs;
        this.SendGroup = data.SendGroup;
    }
}

/// <summary>
/// Request half of a pair. Lower-case field names are the parameters sent; the matching RES_ class
/// uses mostly PascalCase reply fields. Some request fields carry the QHash attribute and others do
/// not, so the tag is set field by field, not per class.
/// </summary>
[System.Serializable]
public class REQ_FRIENDSTATUSCHECK
{
    [QHash]
    public string userid;
    [QHash]
    public string accesstoken;

    public REQ_FRIENDSTATUSCHECK() { }
}
[System.Serializable]
public class RES_FRIENDSTATUSCHECK
{
    public List<ActiveStatusData> FriendStatusList;
    public RES_FRIENDSTATUSCHECK() { }
}
/// <summary>
/// Element of RES_FRIENDSTATUSCHECK.FriendStatusList. It carries a single RewardItem, whereas
/// MsgData carries a list of ItemData.
/// </summary>
[System.Serializable]
public class ActiveStatusData
{
    public string Id;
    public string WakeUpStatus;
    public int WakeUpSecond;
    public ItemData RewardItem;

    public ActiveStatusData() { }
}

/// <summary>
/// No field here carries QHash, unlike most other requests in this file.
/// </summary>
[System.Serializable]
public class REQ_GIFTBOX
{
    public string userid;
    public string accesstoken;

    public REQ_GIFTBOX() { }
}
[System.Serializable]
public class RES_GIFTBOX
{
    public int GiftID;
    public int Core;
    public int Crystal;
    public int ItemScoreBonus;
    public int ItemMagneticShield;
    public int ItemRiskControl;
    public int ItemBossBomb;
    public int ItemHyperBooster;
    public int ItemBomb;
    public int ItemSlowTime;

    public RES_GIFTBOX() { }
}

[System.Serializable]
public class REQ_GIVEFLIGHT
{
    [QHash]
    public string userid;
    /// <summary>
    /// event_type is the one untagged parameter of this request; the reply echoes it back under the
    /// same lower-case name.
    /// </summary>
    public int event_type;
    [QHash]
    public int reward_type;
    [QHash]
    public string accesstoken;

    public REQ_GIVEFLIGHT() { }
}
[System.Serializable]
public class RES_GIVEFLIGHT
{
    public int RewardType;
    public int RewardCore;
    public int event_type;
    public bool IsEasyModeReward;
    /// <summary>
    /// Full flight record in the same shape as the entries of RES_INIT.MainFlightInfoList and
    /// RES_INVITE.MainFlight.
    /// </summary>
    public MainFlightInfo MainFlight;

    public RES_GIVEFLIGHT() { }
}

[System.Serializable]
public class REQ_RELAYGAME
{
    [QHash]
    public string userid;
    [QHash]
    public int Core;
    /// <summary>
    /// mode is sent as an int and without QHash, while Core next to it is tagged.
    /// </summary>
    public int mode;
    [QHash]
    public string accesstoken;

    public REQ_RELAYGAME() { }
}
[System.Serializable]
public class RES_RELAYGAME
{
    public int Core;

    public RES_RELAYGAME() { }
}

[System.Serializable]
public class REQ_GRADEREWARD
{
    [QHash]
    public string userid;
    [QHash]
    public int highscore;
    [QHash]
    public string accesstoken;

    public REQ_GRADEREWARD() { }
}
[System.Serializable]
public class RES_GRADEREWARD
{
    public bool result;

    public RES_GRADEREWARD() { }
}

[System.Serializable]
public class REQ_GROUP_COMMENT
{
    [QHash]
    public string userid;
    [QHash]
    public string accesstoken;
    [QHash]
    public string comment;

    public REQ_GROUP_COMMENT() { }
}
[System.Serializable]
public class RES_GROUP_COMMENT
{
    public bool Result;

    public RES_GROUP_COMMENT() { }
}

[System.Serializable]
public class REQ_GROUP_CREATE
{
    [QHash]
    public string userid;
    [QHash]
    public string accesstoken;
    [QHash]
    public string groupname;
    [QHash]
    public string comment;

    public REQ_GROUP_CREATE() { }
}
[System.Serializable]
public class RES_GROUP_CREATE
{
    public string GroupID;

    public RES_GROUP_CREATE() { }
}


[System.Serializable]
public class REQ_GROUP_DESTROY
{
    [QHash]
    public string userid;
    [QHash]
    public string accesstoken;

    public REQ_GROUP_DESTROY() { }
}
[System.Serializable]
public class RES_GROUP_DESTROY
{
    /// <summary>
    /// Returned as a DateTime, the same field and type found in RES_GROUP_LEAVE and RES_INIT.
    /// </summary>
    public DateTime GroupPenalty;

    public RES_GROUP_DESTROY() { }
}

[System.Serializable]
public class REQ_GROUP_INFO
{
    [QHash]
    public string userid;
    [QHash]
    public string accesstoken;

    public REQ_GROUP_INFO() { }
}
[System.Serializable]
public class RES_GROUP_INFO
{
    public string GroupID;
    public string Name;
    public string Comment;
    public DateTime CreateDate;
    /// <summary>
    /// Typed int, while CreateDate is a DateTime, so the two cannot be compared without converting
    /// one of them.
    /// </summary>
    public int EndDate;
    public long HighScore;
    public int BossKillCount;
    public int KillCount;
    public long WeekHighScore;
    public int WinScore;
    public int PlayCount;
    public long Score;
    public int HighKeepWin;
    public int WeekKeepWin;
    public int WeekHighKeepWin;
    public int MemberPlayCount;
    public long MemberScore;
    /// <summary>
    /// Three fixed numbered slots for scores, members and flights instead of a list. This reply
    /// shape can hold at most three such entries.
    /// </summary>
    public long MemberScore01;
    public long MemberScore02;
    public long MemberScore03;
    public string Member01;
    public string Member02;
    public string Member03;
    public int Flight01;
    public int Flight02;
    public int Flight03;
    public long EnemyScore;
    public string EnemyName;
    public int EnemyKeepWin;
    public bool Applied;

    public RES_GROUP_INFO() { }
}

[System.Serializable]
public class REQ_GROUP_INVITE
{
    [QHash]
    public string userid;
    [QHash]
    public string accesstoken;
    [QHash]
    public string friendid;

    public REQ_GROUP_INVITE() { }
}
[System.Serializable]
public class RES_GROUP_INVITE
{
    public int NextInviteTime;
    public string FriendID;

    public RES_GROUP_INVITE() { }
}

[System.Serializable]
public class REQ_GROUP_LEAVE
{
    [QHash]
    public string userid;
    [QHash]
    public string accesstoken;

    public REQ_GROUP_LEAVE() { }
}
[System.Serializable]
public class RES_GROUP_LEAVE
{
    public DateTime GroupPenalty;

    public RES_GROUP_LEAVE() { }
}

[System.Serializable]
public class REQ_GROUP_REQUEST
{
    [QHash]
    public string userid;
    [QHash]
    public string accesstoken;

    public REQ_GROUP_REQUEST() { }
}
[System.Serializable]
public class RES_GROUP_REQUEST
{
    public bool Applied;

    public RES_GROUP_REQUEST() { }
}

[System.Serializable]
public class REQ_GROUP_RESULT
{
    [QHash]
    public string userid;
    [QHash]
    public string accesstoken;

    public REQ_GROUP_RESULT() { }
}
[System.Serializable]
public class RES_GROUP_RESULT
{
    public string Name;
    public long Score;
    public long MyScore;
    public long HighScore;
    public string EnemyName;
    public long EnemyScore;
    public int EnemyKeepWin;
    public string AceUserID;
    public int WinScore;
    public int WeekKeepWin;
    public int WeekHighKeepWin;
    public bool RewardNotify;

    public RES_GROUP_RESULT() { }
}

/// <summary>
/// IDX and FlightID are separate values. Requests address a flight by flight_idx, and
/// RES_UNLOCK_SUB returns both FlightID and FlightIDX. A main flight has three level ids plus left
/// and right parts counts; a sub flight has a single LevelID.
/// </summary>
[System.Serializable]
public class MainFlightInfo
{
    public int IDX;
    public int FlightID;
    public int WeaponLevelID;
    public int AbilityLevelID;
    public int BombLevelID;
    public bool IsLocked;
    public DateTime CreateTime;
    public int leftparts;
    public int rightparts;

    public MainFlightInfo() { }
}

[System.Serializable]
public class SubFlightInfo
{
    public int IDX;
    public int FlightID;
    public int LevelID;
    public bool IsLocked;
    public DateTime CreateTime;

    public SubFlightInfo() { }
}

/// <summary>
/// Uses auto-properties where the other classes use public fields, so any mapper given this type
/// must read and write properties, not just fields.
/// </summary>
[System.Serializable]
public class EventPopupInfo
{
    public EventPopupInfo() { }
    public string EventTitle { get; set; }
    public string EventContent1 { get; set; }
    public string EventContent2 { get; set; }
    public int RewardType { get; set; }
    public int RewardValue { get; set; }
    public int RewardCount { get; set; }
}

[System.Serializable]
public class REQ_INIT_V31
{
    public string userid;
    public string actionlist;
    public string accesstoken;

    public REQ_INIT_V31() { }
}
/// <summary>
/// The largest reply, carrying the account state in one record: currencies, item stocks, lifetime
/// statistics, flight lists, events and missions.
/// </summary>
[System.Serializable]
public class RES_INIT
{
    public string UserID;
    public int StarNextSecond;
    public DateTime JoinDate;
    public DateTime LastLogin;
    public DateTime HighScoreDate;
    public int Star;
    public int Core;
    public int Crystal;
    public int MainFlightIDX;
    public int SubFlightIDX;
    public int FriendlyPoint;
    public string GroupID;
    public DateTime GroupPenalty;
    public int ItemScoreBonus;
    public int ItemMagneticShield;
    public int ItemRiskControl;
    public int ItemBossBomb;
    public int ItemHyperBooster;
    public int ItemBomb;
    public int ItemGigaBooster;
    public int ItemSlowTime;

    /// <summary>
    /// Expire values exist for only four of the item counts above. BossBomb, Bomb, GigaBooster and
    /// SlowTime have none.
    /// </summary>
    public int ItemScoreBonusExpire;
    public int ItemMagneticShieldExpire;
    public int ItemRiskControlExpire;
    public int ItemHyperBoosterExpire;

    public int TotalPlayTime;
    public int TotalPlayCount;
    public int TotalCore;
    public int TotalBossKill;
    public int TotalKill;
    public int TotalInviteCount;
    public long HighScore;
    public int HighScoreFlight;
    public int HighBossKill;
    public int HighKill;
    public int CoreKing;
    public int InviteKing;
    public int ProudKing;
    public int GoldCardKing;
    public int GroupKing;
    public long RecentScore;
    public DateTime RecentDate;
    public List<MainFlightInfo> MainFlightInfoList;
    public List<SubFlightInfo> SubFlightInfoList;
    public int MsgCount;
    public DateTime ResetDate;
    public bool FirstLoginInWeek;
    public bool GradeReward;
    public long LastRecentScore;
    public string GameOption;
    public int CheckInCount;
    public bool CheckInReward;
    public bool AcceptableMsg;
    public bool AcceptableGroup;
    public bool Mission;
    public bool Review;
    public int LastWeekHighScoreFlight;
    public int WeekHighScoreFlight;
    public int BossID;
    public int EnemyID;
    public long GetScore;
    public int GetCombo;
    public int DestroyBossCount;
    public int StageLevel;
    
    /// <summary>
    /// Easy_ block repeats BossID through StageLevel above with identical types; Easy_GetScore is
    /// long like GetScore.
    /// </summary>
    public int Easy_BossID;
    public int Easy_EnemyID;
    public long Easy_GetScore;
    public int Easy_GetCombo;
    public int Easy_DestroyBossCount;
    public int Easy_StageLevel;

    public int WindRunnerReward;
    public int GiveFlightReward;
    public bool IsTutorialReward;
    public bool EasyModeClear;
    public bool NormalModeClear;
    public bool IsEasyModeReward;
    /// <summary>
    /// In-progress and completed events share the EventPopupInfo shape and are kept in two separate
    /// lists.
    /// </summary>
    public List<EventPopupInfo> InProgressEvent;
    public List<EventPopupInfo> CompleteEvent;

    /// <summary>
    /// Same MissionData element used by RES_MISSIONCHECK and by
    /// RES_MISSIONCONFIRM.RewardedMissionList.
    /// </summary>
    public List<MissionData> MissionList;
    public string TodayBoss;
    public string SeasonBoss;
    public int HellModeLevel;

    public string Code;
    
    public RES_INIT() { }
}

[System.Serializable]
public class REQ_INVITE
{
    [QHash]
    public string userid;
    [QHash]
    public string friendid;
    [QHash]
    public string accesstoken;

    public REQ_INVITE() { }
}
[System.Serializable]
public class RES_INVITE
{
    public int Star;
    public int Core;
    public int InvitedCount;
    public string InviteMsg;
    public int NextStarSec;
    public string HashCode;
    public string FriendID;
    public int InviteKing;
    public bool RewardGift;
    public int FriendlyPoint;
    public MainFlightInfo MainFlight;
    public string KakaoMsg;

    public RES_INVITE() { }
}

[System.Serializable]
public class REQ_INVITED_LIST
{
    public string userid;
    public string accesstoken;

    public REQ_INVITED_LIST() { }
}
[System.Serializable]
public class RES_INVITED_LIST
{
    public List<string> InvitedList;

    public RES_INVITED_LIST() { }
}

[System.Serializable]
public class REQ_LEAVE
{
    public string userid;
    public string accesstoken;

    public REQ_LEAVE() { }
}
[System.Serializable]
public class RES_LEAVE
{
    public bool Success;

    public RES_LEAVE() { }
}

[System.Serializable]
public class REQ_LIST_FRIEND_SCORE_V31
{
    [QHash]
    public string userid;
    [QHash]
    public string accesstoken;

    public REQ_LIST_FRIEND_SCORE_V31() { }
}
[System.Serializable]
public class RES_LIST_FRIEND_SCORE
{
    public List<ScoreData> FriendScore;

    public RES_LIST_FRIEND_SCORE() { }
}

[System.Serializable]
public class REQ_LIST_MSG_V31
{
    public string userid;
    public string accesstoken;
    public string playerkey;

    public REQ_LIST_MSG_V31() { }
}
[System.Serializable]
public class RES_LIST_MSG
{
    public List<MsgData> MsgList;

    public RES_LIST_MSG() { }
}
[System.Serializable]
public class MsgData
{
    public string MsgID;
    public string FromUserID;
    public int MsgType;
    public int MsgValue;
    public int Count;
    public string Message;
    public DateTime SendTime;
    public List<ItemData> RewardItem;
    /// <summary>
    /// Because the reply may leave this empty, it is nullable; callers reach it through EndDateTime
    /// below.
    /// </summary>
    public DateTime? EndDate;   // 만료 일시 (초대 메시지 등, 없으면 null)

    /// <summary>
    /// Returns DateTime.MinValue when EndDate is null. A check such as EndDateTime &lt;
    /// DateTime.Now is then true, so a message without an end date looks expired. Test
    /// EndDate.HasValue first when that case must differ.
    /// </summary>
    public DateTime EndDateTime
    {
        get { return EndDate.GetValueOrDefault(); }
    }

    public MsgData() { }
}
[System.Serializable]
public class ItemData
{
    public string ItemType;
    public int ItemNumber;
    public int ItemCount;

    public ItemData() { }
}

[System.Serializable]
public class REQ_LOBBYTUTORIAL
{
    [QHash]
    public string userid;
    [QHash]
    public string accesstoken;
    
    public REQ_LOBBYTUTORIAL() { }
}
[System.Serializable]
public class RES_LOBBYTUTORIAL
{
    public bool result;

    public RES_LOBBYTUTORIAL() { }
}

[System.Serializable]
public class REQ_MISSIONCHECK_V31
{
    [QHash]
    public string userid;
    [QHash]
    public string accesstoken;

    public REQ_MISSIONCHECK_V31() { }
}
[System.Serializable]
public class RES_MISSIONCHECK
{
    public List<MissionData> MissionList;
    public RES_MISSIONCHECK() { }
}
/// <summary>
/// Shared mission progress record; Count and Status are plain ints with no range enforced here.
/// </summary>
[System.Serializable]
public class MissionData
{
    public int MissionID;
    public int Count;
    public int Status;
    public MissionData() { }
}


[System.Serializable]
public class REQ_MISSIONCONFIRM_V31
{
    [QHash]
    public string userid;
    [QHash]
    public int missionid;
    /// <summary>
    /// mode and type are strings in this request, whereas REQ_RELAYGAME and REQ_START_V31 send mode
    /// as an int.
    /// </summary>
    [QHash]
    public string mode;
    [QHash]
    public string type;
    [QHash]
    public string accesstoken;
    
    public REQ_MISSIONCONFIRM_V31() { }
}
[System.Serializable]
public class RES_MISSIONCONFIRM
{
    public int Core;
    public int Crystal;
    public int Star;
    public List<MissionItemData> MissionItemList;
    public List<MissionData> RewardedMissionList;

    public RES_MISSIONCONFIRM() { }
}
[System.Serializable]
public class MissionItemData
{
    public int ItemNumber;
    public int Count;

    public MissionItemData() { }
}

[System.Serializable]
public class REQ_OPTION
{
    [QHash]
    public string userid;
    [QHash]
    public bool acceptmsg;
    [QHash]
    public bool acceptgroup;
    [QHash]
    public string accesstoken;
    
    public REQ_OPTION() { }
}
[System.Serializable]
public class RES_OPTION
{
    public bool AcceptableMsg;
    public bool AcceptableGroup;

    public RES_OPTION() { }
}

[System.Serializable]
public class REQ_PACKAGEITEM_V31
{
    [QHash]
    public string userid;
    [QHash]
    public string scene_type;
    [QHash]
    public string accesstoken;
    
    public REQ_PACKAGEITEM_V31() { }
}
[System.Serializable]
public class RES_PACKAGEITEM
{
    public bool Package;
    public List<ConditionData> ConditionList;
    public RES_PACKAGEITEM() { }
}
/// <summary>
/// BeforePrice, Price and DiscountRate are independent ints. Nothing here derives one from the
/// others, so each holds exactly what the reply supplied.
/// </summary>
[System.Serializable]
public class ConditionData
{
    public string ConditionID;
    public int PackageID;
    public string PackageTitle;
    public string PackageName;
    public string OutStoreScript;
    public string PriceCategory;
    public int BeforePrice;
    public int Price;
    public int DiscountRate;
    public int InAppID;
    public List<PackageItemData> ItemList;
    public ConditionData() { }
}
[System.Serializable]
public class PackageItemData
{
    public string PlanType;
    public int PlanTypeNumber;
    public int PlanTypeQuantity;
    public string PlanTypeAtlase;
    public string PlanTypeName;

    public PackageItemData() { }
}

[System.Serializable]
public class REQ_PARTSLIST
{
    [QHash]
    public string userid;
    [QHash]
    public string accesstoken;
    
    public REQ_PARTSLIST() { }
}
[System.Serializable]
public class RES_PARTSLIST
{
    public int CombineCostB;
    public int CombineCostA;
    public int CombineCostS;
    public int CombineCostR;
    /// <summary>
    /// Arrives as one string, unlike the typed lists other replies use for collections.
    /// </summary>
    public string PartsList;

    public RES_PARTSLIST() { }
}

[System.Serializable]
public class REQ_PAYMENT
{
    [QHash]
    public string userid;
    [QHash]
    public string store_item_id;
    [QHash]
    public string client_ver;
    [QHash]
    public string email;
    [QHash]
    public string signature;     
    [QHash]
    public string signdata;   
    [QHash]
    public string accesstoken;
    
    public REQ_PAYMENT() { }
}
[System.Serializable]
public class RES_PAYMENT
{
    public string orderid;
    public int storeid;
    public int crystal;

    public RES_PAYMENT() { }
}

[System.Serializable]
public class REQ_PROUD
{
    [QHash]
    public string userid;
    [QHash]
    public string friendid;
    [QHash]
    public string accesstoken;
    
    public REQ_PROUD() { }
}
[System.Serializable]
public class RES_PROUD
{
    public string KakaoMsg;
    public string HashCode;
    public string FriendID;
    public int ProudKing;

    public RES_PROUD() { }
}

[System.Serializable]
public class REQ_REVIEW
{
    [QHash]
    public string userid;
    [QHash]
    public string accesstoken;
    
    public REQ_REVIEW() { }
}
[System.Serializable]
public class RES_REVIEW
{
    public int Core;
    public int Crystal;

    public RES_REVIEW() { }
}

/// <summary>
/// Sends the main flight and two sub slots separately, while REQ_START_V31 sends a single sub. The
/// reply echoes all three as Main, RSub and LSub.
/// </summary>
[System.Serializable]
public class REQ_SELECT
{
    [QHash]
    public string userid;
    [QHash]
    public int main;
    [QHash]
    public int rsub;
    [QHash]
    public int lsub;
    [QHash]
    public string accesstoken;
    
    public REQ_SELECT() { }
}
[System.Serializable]
public class RES_SELECT
{
    public int Main;
    public int RSub;
    public int LSub;
    public int Crystal;
    public int Core;
    public int Star;
    public int NextStarSec;

    public RES_SELECT() { }
}

[System.Serializable]
public class REQ_SEND_STAR
{
    [QHash]
    public string userid;
    [QHash]
    public string friendid;
    [QHash]
    public bool proud;
    [QHash]
    public string accesstoken;
    
    public REQ_SEND_STAR() { }
}
[System.Serializable]
public class RES_SEND_STAR
{
    public int NextStarSec;
    public int MessageCount;
    public string HashCode;
    public string FriendID;
    public bool RewardGift;
    public int FriendlyPoint;
    public int ProudKing;
    public string KakaoMsg;

    public RES_SEND_STAR() { }
}

[System.Serializable]
public class REQ_STARTICK
{
    [QHash]
    public string userid;
    [QHash]
    public string accesstoken;
    
    public REQ_STARTICK() { }
}
[System.Serializable]
public class RES_STARTICK
{
    public int StarNextSecond;
    public int Star;

    public RES_STARTICK() { }
}

[System.Serializable]
public class REQ_START_V31
{
    [QHash]
    public string userid;
    [QHash]
    public int main;
    [QHash]
    public int sub;
    /// <summary>
    /// warp, warpstage, mode and modelevel are the untagged parameters of this request; the other
    /// fields carry QHash.
    /// </summary>
    public int warp;
    public int warpstage;
    [QHash]
    public string accesstoken;
    public int mode;
    public int modelevel;
    
    public REQ_START_V31() { }
}
[System.Serializable]
public class RES_START
{
    public int Crystal;
    public int Core;
    public int Star;
    public int NextStarSec;
    public int Main;
    public int Sub;
    public int ItemScoreBonus;
    public int ItemMagneticShield;
    public int ItemRiskControl;
    public int ItemHyperBooster;
    public int ItemBomb;
    public int ItemGigaBooster;
    public int ItemSlowTime;
    public bool ActiveScoreBonus;
    public bool ActiveMagneticShield;
    public bool ActiveRiskControl;
    public bool ActiveHyperBooster;
    public bool ActiveRiskSensor;
    public int RandNum;
    public int Warp;
    public int BossID;
    public int EnemyID;
    public long GetScore;
    public int GetCombo;
    public int DestroyBossCount;
    public int StageLevel;
    public string HashCode;
    /// <summary>
    /// Nested per-stage lists of parts ids, while GunnerDropList is a flat list of ints.
    /// </summary>
    public List<PartsDropList> PartsDropList;
    public List<int> GunnerDropList;
    public string TodayBoss;
    public string SeasonBoss;

    public RES_START() { }
}

/// <summary>
/// Like EventPopupInfo, it holds its values in auto-properties rather than fields.
/// </summary>
[System.Serializable]
public class PartsDropList
{
    public PartsDropList() { }
    public int StageID { get; set; }
    public List<int> PartsIDs { get; set; }
}

[System.Serializable]
public class REQ_UPFRIEND_V31
{
    [QHash]
    public string userid;
    /// <summary>
    /// addfriend and delfriend are single strings, yet the reply returns the full FriendScore list
    /// of ScoreData.
    /// </summary>
    [QHash]
    public string addfriend;
    [QHash]
    public string delfriend;
    [QHash]
    public string accesstoken;
    
    public REQ_UPFRIEND_V31() { }
}
[System.Serializable]
public class RES_UPFRIEND
{
    public List<ScoreData> FriendScore;

    public RES_UPFRIEND() { }
}

[System.Serializable]
public class REQ_UNLOCK_MAIN
{
    [QHash]
    public string userid;
    [QHash]
    public int flight_idx;
    [QHash]
    public string accesstoken;
    
    public REQ_UNLOCK_MAIN() { }
}
[System.Serializable]
public class RES_UNLOCK_MAIN
{
    public int Core;
    public int Crystal;
    public int FlightIDX;

    public RES_UNLOCK_MAIN() { }
}

[System.Serializable]
public class REQ_UNLOCK_SUB
{
    [QHash]
    public string userid;
    [QHash]
    public int flight_idx;
    [QHash]
    public string accesstoken;
    
    public REQ_UNLOCK_SUB() { }
}
[System.Serializable]
public class RES_UNLOCK_SUB
{
    public int Core;
    public int Crystal;
    public int FlightID;
    public int FlightIDX;

    public RES_UNLOCK_SUB() { }
}

[System.Serializable]
public class REQ_UPGRADE_MAIN
{
    [QHash]
    public string userid;
    [QHash]
    public int flight_idx;
    [QHash]
    public int upgrade_type;
    [QHash]
    public int upgrade_id;
    [QHash]
    public string accesstoken;
    
    public REQ_UPGRADE_MAIN() { }
}
[System.Serializable]
public class RES_UPGRADE_MAIN
{
    public int Core;
    public int FlightIDX;
    public int UpgradeType;
    public int UpgradeID;

    public RES_UPGRADE_MAIN() { }
}

[System.Serializable]
public class REQ_UPGRADE_SUB
{
    [QHash]
    public string userid;
    [QHash]
    public int flight_idx;
    [QHash]
    public int upgrade_id;
    [QHash]
    public string accesstoken;
    
    public REQ_UPGRADE_SUB() { }
}
[System.Serializable]
public class RES_UPGRADE_SUB
{
    public int Core;
    public int FlightIDX;
    public int UpgradeID;

    public RES_UPGRADE_SUB() { }
}

[System.Serializable]
public class REQ_WAKEUPCHECK
{
    [QHash]
    public string userid;
    [QHash]
    public string accesstoken;

    public REQ_WAKEUPCHECK() { }
}
[System.Serializable]
public class RES_WAKEUPCHECK
{
    public bool WakeUpInvited;
    public string WakeUpSender;
    public bool WakeUpReciver;

    public RES_WAKEUPCHECK() { }
}

[System.Serializable]
public class REQ_WAKEUP
{
    [QHash]
    public string userid;
    [QHash]
    public string friendid;
    [QHash]
    public string accesstoken;

    public REQ_WAKEUP() { }
}
[System.Serializable]
public class RES_WAKEUP
{
    public bool WakeUpResult;
    public int NextWakeUpSec;
    public string FriendID;
    public string KakaoMsg;

    public RES_WAKEUP() { }
}

#endregion
