using UnityEngine;

public enum ePlaneViewType
{
	Lobby =  0, 
	Hangar ,
	Shop ,
	Upgrade ,
	Result ,
	/// <summary>
	/// Basic through Look are 5 to 8. The TYP_, VIEW_ and EuiStatic names only alias them.
	/// </summary>
	Basic,
	TYP_ALL = Basic,
	Buy,
	TYP_FIT = Buy,
	Sale,
	TYP_SALE = Sale,
	Look,
	TYP_UPGRADE = Look,
	// the hangar's view button (HangarUIManager) steps through the same kinds in this order
	VIEW_HOLD = Basic,
	VIEW_BUY = Buy,
	VIEW_EVENT = Sale,
	VIEW_ALL = Look,
	// after a buy, an upgrade or a change the hangar lists the held planes again
	EuiStatic = Basic,
}
