using UnityEngine;

public class BGMover : MonoBehaviour
{
	public float speed = 1.0f;

	Vector2 fixPoint;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		Transform _transform = this.gameObject.transform;
		// Moves toward negative z at speed units per second.
		_transform.position += new Vector3( 0,  0.0f, -speed * Time.smoothDeltaTime);
	}
}
