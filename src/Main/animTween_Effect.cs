/*
 * Fades a tk2dTextMesh's alpha from startAlpha to endAlpha while keeping its RGB, committing the
 * mesh each frame so the change shows.
 */
using UnityEngine;

[AddComponentMenu("animTween/Fade Out - tk2dTextmesh")]
public class animTweenFadeOutTk2dTextmesh : animTweener
{
	public	float	startAlpha;
	public	float	endAlpha;

	private	tk2dTextMesh	textMesh;

	public override void Init()
	{
		textMesh = GetComponent<tk2dTextMesh>();
	}
	
	public override void Tweening(float factor)
	{
		Color	tempColor = textMesh.color;
		tempColor = new Color(tempColor.r, textMesh.color.g, textMesh.color.b, Sample(factor, startAlpha, endAlpha));
		
		textMesh.color = tempColor;
		textMesh.Commit();
	}
}
