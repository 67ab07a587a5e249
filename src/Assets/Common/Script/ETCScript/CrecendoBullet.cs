/*
 * Moves a bullet along InitMoveDirection for mWaveTime seconds, then weaves forward along +Z with
 * a sine-driven sideways drift while its speed keeps growing. It is despawned past camera-relative
 * X and Z limits. Each trigger hit turns its collider off, and Update turns the collider back on
 * after mDamageInterval. Damage is scaled by how many intervals passed since the last hit, and the
 * bullet despawns after mDamageCount hits.
 */
using UnityEngine;
using System.Collections.Generic;

public class CrecendoBullet : BulletBase
{
	override protected void Start () {
		forwardVec = new Vector3(0f, 0f, 1f);
		mTurnValue = 0;
		
		DamageInfo newDamage = gameObject.GetComponent<DamageInfo>();
		if(null != newDamage)
		{
			mOriDamage = newDamage.Damage;
		}
	}
	
	public float mSpeed = 10f;
	public float mTotalTurnCount = 50f;
	public float mTurnSpeed = 0.002f;
	public float mMaxTurnAngle = 5f;
	public float mWaveTime = 0.5f;
	
	private float ZPositionLimit = 1600f;
	private float XPositionLimit = 1000f;

	public float 	mDamageCount = 5f;
	public float 	mDamageInterval = 0.2f;	// delay
	
	public Vector3 InitMoveDirection = new Vector3(-1f, 0f, 0f);
	
	private float mLife = 0f;
	private float mTurnValue = 0f;
	public bool mRight = false;
	public bool mFlip;
	
	public bool isLeft
	{
		get { return !mRight; }
		set { mRight = !value; }
	}
	
	private float mCurDamageCount = 0f;
	private float mPrevLife	=	0f;
	private float mLastDamaged = 0f;
	
	public List<string> ExcludeTagList;
	
	private int mOriDamage = 0;
	
	// Update is called once per frame
	override protected void Update () {
		
		mLife += Time.smoothDeltaTime;
		
		// When smoothDeltaTime is zero the life does not change, so the frame is skipped.
		if(mLife == mPrevLife) return;
		
		mPrevLife = mLife;
		
		Vector3 pos = transform.position;
		// Speed grows by mTotalTurnCount times the current life each frame, so acceleration rises
		// over time; with 50 at a life of 1 s, the bullet gains 50 per frame.
		mSpeed += mTotalTurnCount * mLife;
		
		if(mLife > mWaveTime)
		{
			mTurnValue += mTurnSpeed;
			
			// mTurnValue rises by mTurnSpeed per frame, so one full sine cycle takes 2 /
			// mTurnSpeed frames, which is 1000 at 0.002. When mRight is false the sideways sign
			// flips.
			float sinValue = Mathf.Sin(Mathf.PI * mTurnValue);
			
			if(!mRight) sinValue = -sinValue;
			forwardVec = new Vector3((sinValue * mMaxTurnAngle), 0f, 1f);
			
			// The rotation is cumulative, by forwardVec.x degrees each frame; forwardVec is not
			// normalised, so the drift also adds to the distance moved.
			transform.Rotate(new Vector3(0, 1, 0) * forwardVec.x);
		
			pos += forwardVec * mSpeed * Time.smoothDeltaTime;
		}
		else
		{
			pos += InitMoveDirection * mSpeed * Time.smoothDeltaTime;
		}
		
		transform.position = pos;
		
		if(pos.z > (ZPositionLimit + Camera.mainCamera.transform.position.z))
		{
			Global.PrefabMgr.EnemyDespawn(gameObject);
		}
		else if(pos.x > (XPositionLimit + Camera.mainCamera.transform.position.x) || pos.x < (-XPositionLimit + Camera.mainCamera.transform.position.x))
		{
			Global.PrefabMgr.EnemyDespawn(gameObject);
		}

		
		if(mLastDamaged + mDamageInterval < Time.time)
		{
			SphereCollider newSC = gameObject.GetComponent<SphereCollider>();
			if(null != newSC)
			{
				if(!newSC.enabled)
				{
					newSC.enabled = true;
				}
			}
		}
	}


	override protected void OnTriggerEnter(Collider other) {
		
		foreach(string tempString in ExcludeTagList)
		{
			if(other.gameObject.CompareTag(tempString))
			{
				return;
			}
		}
		
		mCurDamageCount++;
		
		// Example: with a 0.2 interval and a 0.5 s gap, count is 2 and the hit deals double the
		// original damage. The first hit is forced to 1.
		float gap = Time.time - mLastDamaged;
		int count = (int)(gap / mDamageInterval);
		
		if(mLastDamaged == 0f)
		{
			count = 1;
		}
		
		mLastDamaged = Time.time;
				
		// The collider stays off until Update sees that mDamageInterval has passed, which spaces
		// hits at least one interval apart.
		SphereCollider sc = gameObject.GetComponent<SphereCollider>();
		if(null != sc)
		{
			sc.enabled = false;
		}
		
		DamageInfo di = gameObject.GetComponent<DamageInfo>();
		if(null != di)
		{
			di.Damage = mOriDamage * count;	
		}
		
		// Excluded tags are not counted, since the method returned before the increment.
		if(mCurDamageCount >= mDamageCount)
		{
			Global.PrefabMgr.EnemyDespawn(gameObject);
		}
	}
}
