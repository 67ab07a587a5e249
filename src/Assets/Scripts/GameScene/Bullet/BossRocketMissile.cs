/*
 * Moves along forwardVec with speed growing by acceleration per second, so from 10 it reaches
 * about 1010 after one second.
 */
using UnityEngine;

public class BossRocketMissile : BulletBase
{
	private Transform target;

	public float mSpeed = 10;
	public float acceleration = 1000;

	protected override void Start()
	{
		Init();
	}

	protected override void Update()
	{
		Vector3 pos = transform.position;
		mSpeed += acceleration * Time.smoothDeltaTime;
		pos += forwardVec * mSpeed * Time.smoothDeltaTime;
		
		transform.position = pos;

		base.Update();
	}
}
