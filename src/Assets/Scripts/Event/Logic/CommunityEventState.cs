/// <summary>
/// Community event states, numbered from 0 in declaration order.
/// </summary>
public enum CommunityEventState
{
	OnInvite,
	OnGift,
	OnPartyInviteAccept,
	OnPartyInviteCancle,
	OnAllGiftGet,
	OnAllDeleteParteInvite,
	OnDeleteGMMsg,
	OnAcceptGMMsg,
	OnAcceptCommunityEvent,
}
