/*
 * While the object is active and ActiveTime is positive, counts it down by frame time.
 */
using UnityEngine;

public class AnimationComplete : MonoBehaviour
{
	private float ActiveTime = 0.0f;

	void Update()
	{
		if( false == this.gameObject.active )
			return;

		if( ActiveTime <= 0.0f )
			return;

		ActiveTime -= Time.deltaTime;
	}

	void AfterSpawned()
	{

	}

}
