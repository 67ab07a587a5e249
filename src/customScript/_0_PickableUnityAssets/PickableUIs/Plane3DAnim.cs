/*
 * Spins the object around its Y axis at a set speed while IsPreviewPlane is true. Setting the flag
 * false tweens the rotation back to zero.
 */
using UnityEngine;

public class Plane3DAnim : MonoBehaviour {

	bool isPreviewPlane = false;
	public bool IsPreviewPlane
	{
		get{ return isPreviewPlane; }
		set
		{
			isPreviewPlane = value;
			if(!isPreviewPlane)
				Reset();
		}
	}
	
	// Default Value
	public float defaultRotateSpeed = 10.0f;
	public float RotationMinAngle = 90.0f;

	// Use this for initialization
	void Start () {}
	
	// Update is called once per frame
	void Update () {
		if (!IsPreviewPlane)
		{
			return;
		}
		
		ApplyDelta(Time.deltaTime);
	}

	public void ApplyDelta(float delta)
	{
		// Degrees per second: 10 at 60 fps turns about 0.17 degrees a frame.
		float change = delta * defaultRotateSpeed;
		
		transform.Rotate(new Vector3(0,1,0), change);
	}

	void Reset()
	{
		float yAngle = transform.rotation.eulerAngles.y;

		float makeTime = 2.0f;

		if(yAngle > 180.0f)
		{
			yAngle = 360.0f - yAngle;
		}

		// The angle is folded to 0–180, so 270 degrees becomes 90 and takes 1 second.
		makeTime = yAngle / 180.0f * makeTime;
		
		if (transform.rotation != Quaternion.identity)
		{
			iTween.RotateTo(gameObject, new Vector3(0, 0, 0), makeTime);
		}
	}
}
