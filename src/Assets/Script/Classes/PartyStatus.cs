using UnityEngine;

public enum PartyStatus
{
    Party,
    MemberInvite,
    MemberInviteList,
    CaptainLoby,
    MemberLoby,
}
