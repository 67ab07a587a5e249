using UnityEngine;

public enum KAKAO_SEND_MESSAGE
{
    Invite,
    Boast,
    StarGift,
    StarRequest,
    LegionInvite,
    PartyInvite,
    WakeUp,
}
