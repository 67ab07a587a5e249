using UnityEngine;

/// <summary>
/// Numbering starts at 1, so zero names no message type.
/// </summary>
public enum eMessageType
{
    REQ_ASK = 1,
    REP_ASK,
    REQ_INVITE,
    REP_INVITE,
    REQ_REQUEST,
    REP_REQUEST_YES,
    REP_REQUEST_NO,
    REQ_SEND_GIFT,
    REP_SEND_GIFT_ASK,
    REP_SEND_GIFT_NO,
    REQ_BUY_BACK,
    REP_BUY_BACK_ASK,
    REP_BUY_BACK_NO,
    REP_PUSH_DEFAULT,
    REP_PUSH_MGS,
    INF_VERSION,
    // The wire has the sixteen types above; the names the message code uses stand for them.
    // 1, 5, 6, 7 give items ("You received the items") and are what "receive all" takes.
    Gift = 1,
    /// <summary>
    /// Each name here shares a number with a wire type. Enum.ToString on a shared value may return
    /// either name.
    /// </summary>
    MESSAGETYPE_BLACK_GIFT = 2,
    MESSAGETYPE_RED_GIFT = 3,
    MESSAGETYPE_BLUE_GIFT = 4,
    SendHeart = 5,
    ItemHyperBooster = SendHeart,
    RequestHeart = 6,
    Coup = RequestHeart,
    Event = 7,
    ItemSelect = Event,
    // 8: the GM message (CommunityEventHandler.OnGift)
    MESSAGETYPE_GOLD_GIFT = 9,
    // a party invitation lists apart from the gifts (GetGiftCount, GiftGrid)
    PartyInvite = 10,
    Chat = PartyInvite,
    MESSAGETYPE_INVITED_GROUP = PartyInvite,
    /// <summary>
    /// Values 11 to 14 equal REQ_BUY_BACK through REP_PUSH_DEFAULT. A switch with case labels for
    /// both names of one value will not compile.
    /// </summary>
    MESSAGETYPE_WAKEUPME_REWARD = 11,
    MESSAGETYPE_WAKEUPSOMEONE_REWARD = 12,
    MESSAGETYPE_WAKEUPACCEPT_REWARD = 13,
    MESSAGETYPE_WAKEUP_OTHER = 14,
    // 16: opened in the message box (CommunityEventHandler.OnGift)
    MESSAGETYPE_WAKEUP_REWARD = 16,
}
