/*
 * Three confirm kinds, from ConfirmPartyCreate = 0 to ConFirmCancelInvite = 2.
 */
using UnityEngine;

public enum PartyMessageBoxType
{
    ConfirmPartyCreate,
    ConfirmInviteMember,
    ConFirmCancelInvite
}
