/*
 * Moves the object on a circle of radius 80 in its parent's local xz plane. The starting side of x
 * sets the direction, and z is offset by FixStartAngle.
 */
using UnityEngine;

public class RotateParentsObject : MonoBehaviour
{
	public float FixStartAngle = 0.0f;

	private Vector3 startPoint = new Vector3( 0, 1, 0);
	private float m_speed = 30.0f;
	private float m_Range = 80.0f;

	private float m_r = 0.0f;

	// Use this for initialization
	void Start ()
	{
		if( transform.localPosition.x < 0.0f )
		{
			// A negative range mirrors the circle, which reverses the direction of travel.
			m_Range = -80.0f;	// right to left
		}
		else
		{
			m_Range = 80.0f;	// left to right
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		MoveHold();
	}

	void MoveHold()
	{
		if( null != transform.parent )
		{
			// The angle grows by m_speed/(2π) radians per second, about 30/6.283 = 4.77, and wraps
			// after each full turn.
			m_r += Time.smoothDeltaTime * m_speed / ( Mathf.PI * 2.0f );
			var x = m_Range * Mathf.Cos( m_r );
			var z = -m_Range * Mathf.Sin (  m_r );

			transform.localPosition = new Vector3( x, 0.0f, z + FixStartAngle );
			if( m_r >= Mathf.PI * 2.0f )
				m_r -= Mathf.PI * 2.0f;
		}
	}
	
	void MoveAround()
	{
		if( null != transform.parent )
		{
			Vector3 _angle = transform.parent.gameObject.transform.position;
			float _speed = m_speed * Time.smoothDeltaTime;
			transform.RotateAround( transform.parent.gameObject.transform.position, startPoint, _speed );
		}
	}

}
