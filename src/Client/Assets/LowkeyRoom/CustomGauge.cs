/*
 * Stretches this object horizontally as a gauge: the x scale becomes 630 times a fraction, and the
 * int overload takes a percent, so 50 becomes 315.
 */
using UnityEngine;

public class CustomGauge : MonoBehaviour
{
	int gaugeWidth = 630;

	public CustomGauge ()
	{
	}

	void  Start ()
	{
	}
	
	public void  SetValue ( float data  )
	{
		Vector3 scale;
		scale = new Vector3 (this.transform.localScale.x, this.transform.localScale.y, this.transform.localScale.z);
		
		scale.x = gaugeWidth * data;
		
		this.transform.localScale = scale;
	}
	
	public void  SetValue ( int  data  )
	{
		SetValue (data / 100f);
	}

	void  Update ()
	{
	}
}
