/*
 * Nine party events numbered in order, from OnPartyCreate = 0 to OnPartyCreateAccept = 8.
 */
using UnityEngine;

public enum PartyEventState
{
    OnPartyCreate,
    OnInvitePartyMember,
    OnCancleParty,
    OnOutParty,
    OnPartyGameStart,
    OnRefresh,
    OnEditPartyMessage,
    OnOpenIvitePopup,
    OnPartyCreateAccept
}
