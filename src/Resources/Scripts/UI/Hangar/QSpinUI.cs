/*
 * Swings this object back and forth around the vertical axis until the user drags it, then lets
 * the drag turn it within limits. The sign of _LimitAngle gives the direction: when positive, the
 * angle grows until it passes the limit and the sign flips, and it then shrinks until it reaches
 * the negative limit. Automatic steps run in FixedUpdate when a Rigidbody is present and in Update
 * otherwise. A drag locks the automatic swing until the press is released.
 */
using UnityEngine;

public class QSpinUI : MonoBehaviour {
	// Rigidbody
	private Rigidbody _Rigidbody;
	// 각도
	private float _Angle = 0f;
	// 잠금 상태인가
	private bool _IsLocked;
	// 회전축
	public Vector3 _Axis = new Vector3(0f, 0.1f, 0f);
	// 제한 각도
	public float _LimitAngle = 60f;
	// 속도 배율
	public float _Speed = 30f;

	void Start () 
	{
		_Rigidbody = rigidbody;
	}


	void Update () 
	{
		if(null == _Rigidbody)
		{
			ApplyDelta(Time.deltaTime);
		}
	}

	void FixedUpdate()
	{
		// 처리 시간
		if(null != _Rigidbody)
		{
			ApplyDelta(Time.deltaTime);
		}

	}

	public void ApplyDelta(float delta)
	{
		if(_IsLocked)
			return;
		
		// For example, with _Speed at 30 and a step of 0.02 s, the angle moves 0.6 degrees, so a
		// full swing from -60 to 60 takes about 200 steps.
		delta *= _Speed;
		
		if(0 < _LimitAngle)
		{
			_Angle += delta;
			
			// 각도 회전 제한
			if(_Angle > _LimitAngle)
			{
				_LimitAngle = -_LimitAngle;
			}
		}
		else
		{
			_Angle -= delta;
			
			// 각도 회전 제한
			if(_Angle <= _LimitAngle)
			{
				_LimitAngle = -_LimitAngle;
			}
		}
		
		// The rotation is reset and then set from the absolute angle, so it never accumulates
		// between frames.
		transform.rotation = Quaternion.identity;
		transform.Rotate(new Vector3(0f, 1f, 0f) * _Angle);
	}

	void OnDrag(Vector2 delta)
	{
		// Setting the click notification to None keeps a drag from also counting as a click.
		UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;
		_IsLocked = true;

		// 드래그 좌, 우
		_Angle -= delta.x;

		// Clamping against both signs keeps the angle in [-60, 60] whether _LimitAngle is
		// currently 60 or -60.
		float reverse = -_LimitAngle;
		if(0 < _LimitAngle)
		{
			// 각도 회전 제한
			if(_Angle > _LimitAngle)
				_Angle = _LimitAngle;
		}
		else if(_Angle <= _LimitAngle)
		{
			_Angle = _LimitAngle;
		}

		if(0 < reverse)
		{
			// 각도 회전 제한
			if(_Angle > reverse)
				_Angle = reverse;
		}
		else if(_Angle <= reverse)
		{
			_Angle = reverse;
		}

		// 0으로 리셋
		transform.rotation = Quaternion.identity;
		transform.Rotate(new Vector3(0f, 1f, 0f) * _Angle);
	}

	void OnPress(bool isPress)
	{
		if(false == isPress)
		{
			// On release the automatic swing resumes from the angle the drag left.
			_IsLocked = false;
		}
	}
}
