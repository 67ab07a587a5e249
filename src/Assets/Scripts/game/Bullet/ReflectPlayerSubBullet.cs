/*
 * A sub-bullet that bounces between the left and right edges of the world bounds and damages
 * nearby enemies in pulses. Move clamps x to the bounds and mirrors the x direction. Update ticks
 * a timer and, every 0.05 s while the touching flag is set, hits every Enemy within radius. After
 * ten damaging hits it destroys itself.
 */
using UnityEngine;

public class ReflectPlayerSubBullet : PlayerSubBullet
{
	//攻撃判定の時間計測
	private float timer;

	//子弾カウント
	private int hitCount;

	private DamageInfo vDamageInfo;

	//エネミーに触れているかどうか
	private bool isTouchingEnemy;

	//攻撃判定入れる間隔(クールタイム)
	private float fCoolTime = 0.05f;

	//攻撃力
	public int hitDamage = 30;

	//半径
	public float radius = 100f;

	//跳ね返る範囲
	private Bounds WorldBound
	{
		get
		{
			return Global.Bound.worldBound;
		}
	}

	protected override void Start()
	{
		base.Start();
		vDamageInfo = GetComponent<DamageInfo>();
		radius = attackRange;
		hitDamage = attackDamage;
	}

	//更新
	protected override void Update()
	{
		base.Update();

		//一定間隔で当たり判定
		timer += Time.smoothDeltaTime;
		// At most one pulse fires per frame, so a frame longer than 0.05 s still yields a single
		// pulse.
		if (timer > fCoolTime)
		{
			if (isTouchingEnemy)
			{
				DamagedEnemy();
			}
			timer = 0.0f;
		}
	}

	//移動処理。範囲の端で横方向に跳ね返る
	public override void Move()
	{
		Vector3 pos = transform.position;
		pos += forwardVec * speed * Time.smoothDeltaTime;

		bool reflected = false;
		if (pos.x < WorldBound.min.x)
		{
			pos.x = WorldBound.min.x;
			reflected = true;
		}
		else if (pos.x > WorldBound.max.x)
		{
			pos.x = WorldBound.max.x;
			reflected = true;
		}

		if (reflected)
		{
			// Only the x component flips, so the bullet keeps advancing in z and zigzags across
			// the bounds.
			forwardVec.x = -forwardVec.x;
		}

		gameObject.transform.position = pos;
		gameObject.transform.rotation = Quaternion.LookRotation(forwardVec);
	}

	protected override void OnTriggerEnter(Collider other)
	{
		// tagで判別
		foreach (var tag in ignoreCollisionTags)
		{
			if (other.gameObject.CompareTag(tag))
			{
				isTouchingEnemy = false;
				return;
			}
		}

		if (other.gameObject.tag == "Enemy")
		{
			// Within this class only OnTriggerEnter changes the flag; it stays set until contact
			// with an ignored tag clears it.
			isTouchingEnemy = true;
		}
	}

	private bool CheckPosition(GameObject dst)
	{
		if (null == dst)
		{
			return false;
		}
		//エネミーの当たり判定があるかどうか
		SphereCollider enemyCollider = dst.GetComponentInChildren<SphereCollider>();
		float addaraRadius = 0.0f;
		if (null != enemyCollider)
		{
			addaraRadius = enemyCollider.radius;
		}

		//エネミーが攻撃判定の範囲にいるか調べてる
		if ((dst.transform.position - transform.position).magnitude - addaraRadius > radius)
		{
			return false;
		}
		// Example with radius 100 and an enemy collider radius of 20: a centre 115 units away
		// gives 95 and is in range; 125 away gives 105 and is out.
		return true;
	}

	//指定エネミー広範囲攻撃
	void DamagedEnemy()
	{
		//タグからエネミー検索
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		foreach (GameObject enemy in enemies)
		{
			if (false == CheckPosition(enemy))
			{
				continue;
			}

			DamageInfo enemyDamageInfo = enemy.GetComponent<DamageInfo>();
			if (null == enemyDamageInfo)
			{
				continue;
			}

			//攻撃食らわす
			vDamageInfo.damage = hitDamage;
			enemyDamageInfo.OnDamage(vDamageInfo);
			Global.Util.ReceiveDamageBossHPBar(vDamageInfo.damage, enemy);

			if (bulletHitParticle != null)
			{
				var hit = Global.PrefabMgr.EnemySpawn(bulletHitParticle.transform);
				hit.transform.position = this.gameObject.transform.position;
				// 生成した,0.5秒後に消す
				Object.Destroy(hit, 0.5f);
			}

			//子弾自壊
			hitCount++;
			// Destroy takes effect after the frame, so the loop still finishes hitting the
			// remaining enemies; counts above ten never call it again.
			if (hitCount == 10)
			{
				Destroy(this.gameObject);
			}
		}
	}
}
