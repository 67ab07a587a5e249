/*
 * Pulses the alpha of this object's UIWidget up and down between 0 and maxAlpahTime while playing,
 * starting fully transparent. SetPlay pauses or resumes the pulse and resets alpha to 0.
 */
using UnityEngine;

public class AlphaTween : MonoBehaviour {

	private bool oscstate = false;
	private bool isPlay = true;
	private UIWidget uiDepth;
	public float maxAlpahTime = 0.4f;
	public float delayTime = 1.0f;
	private float curTime = 0.0f;
	
	// Use this for initialization
	void Start () {
		uiDepth = gameObject.GetComponent<UIWidget>();
		if(null == uiDepth)
			Debug.LogError("Error");
		else
			uiDepth.alpha = 0.0f;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(null == uiDepth)
			return;
		
		if(false == isPlay)
			return;		
		
		// Each frame's step makes one ramp between 0 and maxAlpahTime last delayTime seconds; with
		// the defaults, alpha moves 0.4 per second, so a ramp takes one second.
		float gap = Time.deltaTime / delayTime * maxAlpahTime;

		if(oscstate)
		{	
			curTime += gap;
			if(curTime >= maxAlpahTime)
			{
				oscstate = false;
			}
		}
		else
		{
			curTime -= gap;
			if(curTime <= 0.0f)
			{
				oscstate = true;
			}
		}
		
		uiDepth.alpha = curTime;
	}
	
	public void SetPlay(bool isPlay)
	{
		this.isPlay = isPlay;
		if(null != uiDepth)
			uiDepth.alpha = 0;
	}
	
}
