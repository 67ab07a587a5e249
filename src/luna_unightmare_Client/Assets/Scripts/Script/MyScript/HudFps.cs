using UnityEngine;

public class HudFps : MonoBehaviour
{
	public float updateInterval = 0.5f;
 
	private float accum = 0; // FPS accumulated over the interval
	private int frames = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	
	void Start()
	{
		if( !guiText )
		{
			Debug.Log("UtilityFramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
	
		timeleft = updateInterval;  
	}
	
	void Update()
	{
		timeleft -= Time.deltaTime;
		// deltaTime is scaled by timeScale, so this adds 1/real frame time. Example: at 60 real
		// fps and timeScale 0.5, 0.5/(1/120) = 60.
		accum += Time.timeScale/Time.deltaTime;
		++frames;

		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			// display two fractional digits (f2 format)
			float fps = accum/frames;
			string format = string.Format("{0:F2} FPS",fps);
			guiText.text = format;
 
			// Red below 10 fps, yellow below 30, green otherwise.
			if( fps < 10)
			{
				guiText.material.color = Color.red;
			}
			else if( fps < 30)
			{
				guiText.material.color = Color.yellow;
			}
			else
			{
				guiText.material.color = Color.green;
			}
			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}
	}
}
