using UnityEngine;

// 포물선을 그리며 목표 지점에 떨어져 터지는 보스 탄 (BossFireExplosionSkill)
public class ExplosionBullet : BulletBase
{
	public GameObject	ExplosionObject;		// 착탄 폭발 이펙트
	public float		mFlyTime = 1f;			// 목표 지점까지 날아가는 시간

	public Vector3		target_position;		// 떨어질 지점
	public float		mMaxHeight;				// 포물선 최고 높이

	private Vector3		mStartPos;
	private float		mTime = 0f;

	// For pooling
	void OnSpawned()
	{
		mTime = 0f;
	}

	protected override void Update()
	{
		if(mTime <= 0f)
		{
			mStartPos = transform.position;
		}
		mTime += Time.smoothDeltaTime;

		float rate = (mFlyTime > 0f) ? Mathf.Clamp01(mTime / mFlyTime) : 1f;
		Vector3 pos = Vector3.Lerp(mStartPos, target_position, rate);
		pos.y = mStartPos.y + 4f * mMaxHeight * rate * (1f - rate);
		transform.position = pos;

		if(rate >= 1f)
		{
			Explosion();
		}
	}

	void Explosion()
	{
		if(null != ExplosionObject)
		{
			GameObject effect = Global.PrefabMgr.ParticleSpawn(ExplosionObject.transform);
			if(null != effect)
			{
				effect.transform.position = transform.position;
			}
		}

		Global.PrefabMgr.EnemyDespawn(gameObject);
	}
}
