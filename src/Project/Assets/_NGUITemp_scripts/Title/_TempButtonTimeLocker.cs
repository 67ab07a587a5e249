using UnityEngine;
///
/// class ButtonTimeLocker
/// locks a button for a while after it is clicked
///
public class ButtonTimeLocker : MonoBehaviour {
	
	public float time = 60f;
	float fChk = 0f;
	bool bChk = false;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	#region Delegate
	/// <summary>
	/// OnClick
	/// Timer set to lock the button. 
	/// When the button is pressed, it stays locked until the timer runs out.
	/// </summary>
	void OnClick()
	{
		UIButton uiButton = GetComponent<UIButton>();
		if( null != uiButton )
		{
			uiButton.isEnabled	= false;
			
			// The lock lasts time seconds, 60 by default.
			fChk = time;
		}
	}
	#endregion //Delegate
	
	// Update is called once per frame
	void Update () 
	{
		UIButton uiButton = GetComponent<UIButton>();
		if( null == uiButton ) return;
		
		// The countdown runs only while the button is disabled. A disable from elsewhere after the
		// timer has run out is undone on the next frame.
		if ( uiButton.isEnabled == false )
		{
			fChk -= Time.deltaTime;
			if( fChk <= 0f )
			{
				uiButton.isEnabled = true;
			}
		}
	}
}
