using UnityEngine;

public class SupplyShipBehavior : EnemyBaseBehavior
{
	public override void Start()
	{
		base.Start();
	}

	public override void Update()
	{
		base.Update();
		gameObject.transform.rotation = Quaternion.AngleAxis(180f, new Vector3(0f, 1f, 0f));
	}

	public override void AfterSpawned()
	{
		base.AfterSpawned();
	}

	public override void TransformAttackReady()
	{
		Invoke("FireReady", 0f);
	}

	public override void FireReady()
	{
		Invoke("FireRocket", 0f);
	}

	public override void FireRocket()
	{
		MissileTargetToFixed();
	}

	public override void MoveToDisappearPos()
	{
		base.MoveToDisappearPos();
	}

	public override void MissileTargetToFixed()
	{
		float num = 30f;
		missilegen.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
		for (int i = -attackCount / 2; i <= attackCount / 2; i++)
		{
			GameObject gameObject = Global.PrefabMgr.EnemySpawn(this.transforms[0].transform);
			gameObject.transform.position = new Vector3(missilegen.transform.position.x, 0f, missilegen.transform.position.z);
			if (i != 0)
			{
				num = 30f * (float)i;
				missilegen.transform.Rotate(new Vector3(0f, 1f, 0f) * num);
			}
			Vector3 direction = -missilegen.transform.forward;
			missilegen.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
			gameObject.transform.rotation = Quaternion.AngleAxis(180f, Vector3.up);
			gameObject.GetComponent<DamageInfo>().ChangeModeNum = 1;
			gameObject.GetComponent<SupplyShipMissileBehavior>().FireRotationTurret(attackCount, direction);
		}
		PlayAnim(EnemyBaseBehavior.AnimationSet.Attack_ReadyBack);
	}
}
