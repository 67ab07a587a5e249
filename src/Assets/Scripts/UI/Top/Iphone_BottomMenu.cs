/*
 * Each frame shows the time since app startup in the m_Hour label, using the UI_BOTTOM_TIME
 * format.
 */
using UnityEngine;

public class Iphone5BottomMenu : MonoBehaviour
{
	public UILabel m_Hour; 

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if( m_Hour != null)
		{
			int nTimer = (int) Time.realtimeSinceStartup;
			System.DateTime calcTime = System.DateTime.Now;
			calcTime = calcTime.AddSeconds(nTimer);
			// Now plus the whole seconds, minus now, leaves those seconds: 3725 s shows 01, 02,
			// 05.
			System.TimeSpan diff	 = calcTime - System.DateTime.Now;
			m_Hour.text = string.Format(GaldeVioDataMgr.Get.FindUIText(eUIText.UI_BOTTOM_TIME).Context
				, diff.Hours.ToString("00")
				, diff.Minutes.ToString("00")
				, diff.Seconds.ToString("00"));
		}
	}
}
