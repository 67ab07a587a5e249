/*
 * Each frame, renders RenderCamera into an ARGB32 texture with 24-bit depth, created at start, and
 * shows it on RenderTextureUsed.
 */
using UnityEngine;

public class QRenderToTexture : MonoBehaviour
{
	public UITexture RenderTextureUsed;
	public Camera RenderCamera;

	public int RenderTextureSize_Width = 128;
	public int RenderTextureSize_Height = 128;

	void Start ()
	{
		RenderCamera.targetTexture = new RenderTexture(RenderTextureSize_Width, RenderTextureSize_Height, 24, RenderTextureFormat.ARGB32);

		RenderTextureUsed.mainTexture = RenderCamera.targetTexture;
	}

	// Update is called once per frame
	void Update ()
	{
		RenderCamera.Render();
	}
	
}
