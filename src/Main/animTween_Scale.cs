/*
 * Scales the object uniformly on all three axes from startScale to endScale over the tween.
 */
using UnityEngine;

[AddComponentMenu("animTween/Scale")]
public class animTweenScale : animTweener
{
	public	float	startScale;
	public	float	endScale;
	public override void	Init()
	{
	}
	
	public override void	Tweening(float factor)
	{
		float	v = Sample(factor, startScale, endScale);
		gameObject.transform.localScale = new Vector3(v, v, v);
	}
}
