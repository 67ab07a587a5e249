/*
 * When the app resumes (flag false), resets the manager's info and force-hides the network wait
 * display.
 */
using UnityEngine;

public class ApplicationPauseEvent : MonoBehaviour
{
	void OnApplicationPause(bool focus) 
	{
		if( !focus )
		{
			KakaoManager.Instance.InitKakaoInfo();
			WaitNetworkMgr.Ins.HideForce();
		}
	}
}
