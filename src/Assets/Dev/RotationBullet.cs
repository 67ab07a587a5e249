/*
 * Spins the object about rotationVec by rotationSpeed degrees per second, frame-rate independent.
 */
using UnityEngine;

public class RotationBullet : MonoBehaviour
{
	public float rotationSpeed = 360;
	public Vector3 rotationVec = new Vector3(0, 1, 0);
	
	void Start ()
	{
	}
	
	void Update ()
	{
		// 회전 시키기
		gameObject.transform.Rotate(rotationVec, rotationSpeed * Time.smoothDeltaTime); 
	}
}
