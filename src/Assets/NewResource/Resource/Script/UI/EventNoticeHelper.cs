/*
 * Opens the web-view popup on the assigned object when this object is clicked, and does nothing if
 * that object or its popup component is missing.
 */
using LitJson;

using UnityEngine;

/// 공지를 출력하기 위한 핸들러 스크립트
public class EventHandlerCyronex : MonoBehaviour
{	
	public GameObject goUI_wemenoticepopup;
	
	void Start()
	{
	}
	#region event callback
	void Update()
	{
    }
	
	private	void	OnClick()
	{
		if ( goUI_wemenoticepopup != null )
		{
			CyronexNoticePopup eh = goUI_wemenoticepopup.GetComponent<CyronexNoticePopup>();
			if ( eh != null )
			{
				eh.ShowPopup();
			}
		}
	}
	#endregion
}
