/*
 * Store panel component: AllActive shows or hides its whole hierarchy, and any click message,
 * whatever its sender, asks the CommonTopMenuPrefab object, when found, to switch to the store tab
 * through OnTabChangeRequest.
 */
using UnityEngine;

public class StoreControl : MonoBehaviour 
{
	void Start()
	{
		GameObject title = Global.Util.GetChild(gameObject,"Title");
		
		if(null != title)
		{
			UILabel text = title.GetComponent<UILabel>();
			if(null != text)
			{
			}
		}
	}
	
	void Update()
	{
	}
	
	//모두활성화
	public void AllActive(bool bActive)
	{
		gameObject.SetActiveRecursively(bActive);
	}
	//---이벤트------------------------------------------------------	
	private void OnEventClick(GameObject sendObj)
	{
		GameObject obj = GameObject.Find( "CommonTopMenuPrefab" );
		if(null != obj)
		{
			obj.SendMessage("OnTabChangeRequest",TopMenuEvent.TopMenuPanelType.MODE_STORE);
		}
	}
}
