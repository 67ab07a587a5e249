using UnityEngine;

// 화면 좌우 끝에 닿으면 튕겨 나오는 보스 탄 (BossReflectShotSkill)
public class ReflectBullet : MissileBullet
{
	protected override void Update()
	{
		Bounds bound = Global.Bound.GetBound();
		Vector3 pos = transform.position;

		if((pos.x <= bound.min.x && forwardVec.x < 0f) || (pos.x >= bound.max.x && forwardVec.x > 0f))
		{
			forwardVec.x = -forwardVec.x;
			transform.rotation = Quaternion.LookRotation(-forwardVec);
		}

		base.Update();
	}
}
