/*
 * Fires along the heading targetAngle, and after seekTargetStartTime starts homing on the
 * Player-tagged object. While homing it turns the heading at most mRotSpeed degrees per second
 * toward the target and accelerates by mAcceleration. It is destroyed after mLifeTime seconds
 * counted by mCount.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossGuidedBullet : BulletBase
{
	override protected void Start () {
		
		Init();

		// This runs between Init and InitAngle, so InitAngle copies 200 into mSpeed and replaces
		// any inspector value.
		mBulletSpeed = 200f;
		
		InitAngle();
	}
	
	private float mLife = 0f;
	private GameObject mTarget = null;
	private GameObject mPlayer = null;
	private float mCount = 0;
	private bool mStartTrace = false;

	public List<string> TargetTagList;
	public List<string> DamageTagList;
	public float targetAngle;
	public float mLifeTime = 2f;

	public float seekTargetStartTime = 0.5f;
	private float mBulletSpeed;
	public float mRotSpeed = 90f;

	public float mSpeed = 10f;
	public float mMaxSpeed = 100f;
	public float mAcceleration = 10f;

	private void SeekTarget()
	{
		mTarget = mPlayer;
	}

	public void InitAngle()
	{
		mPlayer = 	GameObject.FindWithTag("Player");

		mLife = 0f;
		mTarget = null;
		mStartTrace = false;
		mCount = 0;
		
		mSpeed = mBulletSpeed;
		
		if(seekTargetStartTime <= 0f)
			SeekTarget();
	}

	/// <summary>
	/// Wraps by one turn only; for example, 370 becomes 10 and -30 becomes 330.
	/// </summary>
	private float GetRealAngle(float angle)
	{
		float realangle = angle;
		if(realangle > 360f) 		realangle -= 360f;
		else if(realangle < 0f) 	realangle += 360f;
		
		return realangle;
	}
	
	override protected void Update () {
	
		mLife += Time.smoothDeltaTime;
		
		if(mStartTrace == false)
		{
			if(seekTargetStartTime < mLife)
			{
				mLife = 0f;
				mStartTrace = true;
				SeekTarget();
			}
		}
		
		if(mStartTrace)
		{
			mSpeed += mAcceleration * Time.smoothDeltaTime;
		}
		
		if(null != mTarget)
		{
			forwardVec = mTarget.transform.position - transform.position;
			
			float bulletangle = StreamModePlane.GetAngle(new Vector2(forwardVec.x, forwardVec.z));
			
			// Example: a heading of 30 and a bullet-to-target angle of 350 give 40, which is
			// positive, so the heading turns down toward 350 by the shorter way.
			float nowangle = GetRealAngle(targetAngle - bulletangle);
			
			if(nowangle > 180f)
			{
				nowangle = -(360f - nowangle);
			}
			
			if(nowangle > 0f)
				targetAngle += -mRotSpeed * Time.smoothDeltaTime;
			else
				targetAngle += mRotSpeed * Time.smoothDeltaTime;
			// The forward vector is rebuilt from the heading: 0 degrees is +Z and 90 degrees is
			// +X, so movement follows the turned heading rather than pointing straight at the
			// target.
			float rot = Mathf.Deg2Rad * targetAngle;
			forwardVec.x = Mathf.Sin (rot);
			forwardVec.y = 0f;
			forwardVec.z = Mathf.Cos (rot);
			
			forwardVec.Normalize ();
		}
		
		transform.rotation = Quaternion.identity;			
		transform.Rotate(new Vector3(0, 1, 0) * targetAngle);
		
		Vector3 pos = transform.position;
		pos += forwardVec * mSpeed * Time.smoothDeltaTime;
		transform.position = pos;

		mCount += Time.smoothDeltaTime;
		
		// A separate counter is used because mLife is reset to 0 when homing starts.
		if(mCount >= mLifeTime)
		{
			Destroy (gameObject);
		}
		
	}
}
