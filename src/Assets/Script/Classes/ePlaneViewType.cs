using UnityEngine;

public enum ePlaneViewType
{
	Lobby =  0, 
	Hangar ,
	Shop ,
	Upgrade ,
	Result ,
	Basic,
	TYP_ALL = Basic,
	Buy,
	TYP_FIT = Buy,
	Look,
	TYP_UPGRADE = Look,
	Sale,
	TYP_SALE = Sale,
	VIEW_HOLD,
	VIEW_BUY,
	VIEW_EVENT,
	VIEW_ALL,
	EuiStatic,
}
