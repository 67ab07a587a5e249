/*
 * Ten party states with no set values, from Party = 0 to Result = 9.
 */
using UnityEngine;

public enum PartyStatus
{
    Party,
    MemberInvite,
    MemberInviteList,
    CaptainLoby,
    MemberLoby,
    Recruit,
    Ready,
    Invite,
    Play,
    Result,
}
