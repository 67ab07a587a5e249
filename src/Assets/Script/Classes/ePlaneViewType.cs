using UnityEngine;

public enum ePlaneViewType
{
	Lobby =  0, 
	Hangar ,
	Shop ,
	Upgrade ,
	Result ,
}
