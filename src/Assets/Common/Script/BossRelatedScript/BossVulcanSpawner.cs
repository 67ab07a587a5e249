/*
 * Fires a fan of bullets one at a time, turning around Y between shots, and destroys itself once
 * the shot count is reached. SetBossSkill loads the skill data, and Init turns the start and end
 * angles, bullet count, summon count and skill time into a start heading, step angle and interval.
 * Update counts the interval down and calls Shot, which spawns each bullet along the current
 * forward direction. The immediate shot from Start does nothing until a skill is set.
 */
using UnityEngine;

public class BossVulcanSpawner : MonoBehaviour
{

	public GameObject	eBullet;
	
	public bool eLeftRotation	= false;
	
	private float 		mVulcanCount 	= 30;	// 시작각도, 2010.11.01 코드블럭과 연결된 보스스킬 스크립터로 데이터화 시킴
	private float 		mVulcanShotAngle = 5f; 	// 중심각(시작각도로부터 몇도차이로 발사할지)
	private int 		mVulcanCreate 	= 10;	// 생성할 총알의 갯수
	private float 		mIntervalTime 	= 0.1f; // 총알 생성 간격
	
	private float 		mTimeCount 		= 0.0f;
	private float 		mAngle 			= 0.0f;
	
	
	private QDataBossSkill mCurBossSkill;	// SetBossSkill 호출로 현재 부품의 스킬속성을 지정해줌
	
	private int 		mCurSkillDamage;
	
	private int			mCount = 0;
	
	private int mForceAngle = 1;
	
	// Use this for initialization
	void Start () {
		OnSpawned();
	}
	
	/// <summary>
	/// BossPartBehavior.ShotBullet calls this right after spawning; it resets the timer and count
	/// and faces the start angle.
	/// </summary>
	public void SetBossSkill(int skillID)
	{
		mCurBossSkill = Global.GameData.FindBossSkillData( skillID );
		
		mCurSkillDamage = mCurBossSkill.Damage;
		Init();
		
		mTimeCount	=	0.0f;
		mAngle		=	mVulcanCount;
		mCount		=	0;
		
		transform.rotation = Quaternion.identity;			
		transform.Rotate(new Vector3(0, 1, 0) * mVulcanCount);
	}
	
	/// <summary>
	/// Example: StartAngle 150, EndAngle 210 and BulletCount 7 give a step of 10, while left
	/// rotation starts at 210 with a step of -10. SummonCount 3 triples the shots to 21, and
	/// SkillTime 300 gives 300/100/21, about 0.143 s per shot.
	/// </summary>
	private void Init()
	{
		if(null == mCurBossSkill)	return;
		
		mVulcanCreate 	= mCurBossSkill.BulletCount;
		mForceAngle 	= mCurBossSkill.SummonCount;
		
		if(eLeftRotation == false)
		{
			mVulcanCount	=	mCurBossSkill.StartAngle;
			mVulcanShotAngle 	= 	(mCurBossSkill.EndAngle - mVulcanCount) / (mVulcanCreate - 1);
		}
		else
		{
			mVulcanCount	= 	360f - mCurBossSkill.StartAngle;
			mVulcanShotAngle	=	-(mCurBossSkill.EndAngle - mCurBossSkill.StartAngle) / (mVulcanCreate - 1);
		}
		
		if(mForceAngle <= 0)	mForceAngle = 1;
		
		if(mForceAngle > 1)
		{			
			mVulcanCreate *= mForceAngle;
		}
		
		mIntervalTime	=	mCurBossSkill.SkillTime / 100f / mVulcanCreate;
	}
	
	// Update is called once per frame
	void Update () {
		
		mTimeCount -= Time.deltaTime;
		
		if(mTimeCount <= 0)
		{
			Shot();
		}
	}
	
	void OnSpawned()
	{
		Init();
		
		mTimeCount	=	0.0f;
		mAngle		=	mVulcanCount;
		mCount		=	0;
		
		transform.rotation = Quaternion.identity;			
		transform.Rotate(new Vector3(0, 1, 0) * mVulcanCount);
		
		Shot();
	}
	
	/// <summary>
	/// With no skill set this does nothing; with no bullet prefab it destroys the spawner.
	/// </summary>
	void Shot()
	{
		if(null == mCurBossSkill)
			return;
		
		if(null == eBullet)
		{
			Destroy(gameObject);
			return;
		}
		
		GameObject bullet = Global.PrefabMgr.EnemySpawn(eBullet.transform);
		
		if(null != bullet)
		{	
			bullet.transform.position = transform.position;
			bullet.transform.rotation = transform.rotation;
			
			MissileBullet mbc = bullet.GetComponent<MissileBullet>();
			if(null != mbc)
			{
				mbc.forwardVec 	= transform.forward;
				mbc.speed 			= mCurBossSkill.BulletSpeed;
			}
			
			DamageInfo di = bullet.GetComponent<DamageInfo>();
			if(null != di)
			{
				di.Damage = mCurSkillDamage;
			}
		}
							
		mCount++;
		
		if(mCount >= mVulcanCreate)
		{
			Destroy(gameObject);
			return;
		}
		
		mTimeCount =	mIntervalTime;
		
		// The heading turns only when the count is a multiple of mForceAngle, so each direction
		// gets mForceAngle bullets.
		int ff = mCount % mForceAngle;
		
		if(ff == 0)
		{
			transform.Rotate(new Vector3(0,1,0) * mVulcanShotAngle);
			mAngle += mVulcanShotAngle;
		}
	}
}
