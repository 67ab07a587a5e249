/*
 * Kinds of message to send; PARTY_INVITE aliases PartyInvite = 5, so WakeUp is 6.
 */
using UnityEngine;

public enum KAKAO_SEND_MESSAGE
{
    Invite,
    Boast,
    StarGift,
    StarRequest,
    LegionInvite,
    PartyInvite,
    PARTY_INVITE = PartyInvite,
    WakeUp,
    PARTY_QUIT_OTHER,
    PARTY_QUIT_DATA,
}
