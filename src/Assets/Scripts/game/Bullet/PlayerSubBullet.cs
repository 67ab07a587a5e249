/*
 * The base for player sub-weapon bullets. Start writes attackDamage and the player's power into
 * the DamageInfo, then runs Init. Update moves the bullet, then defers to BulletBase. A trigger
 * contact either ignores the other object or despawns the bullet. Subclasses override Move, Update
 * or OnTriggerEnter to change flight or hit behaviour.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerSubBullet : BulletBase
{
    public List<string> ignoreCollisionTags;

	//攻撃時に何かに当たっても消えずに貫通するかどうか
	public bool isDamagePenetration;

    //攻撃力
    public int hitDamage;

	//攻撃時のエフェクトタイプ
	public PLAYER_SUBWEAPON_TYPE effectType;

	//モデルマテリアル
	public int materialType;

	//攻撃力
	public int attackDamage;

	//攻撃範囲
	public float attackRange;

	//攻撃のヒット時のパーティクル
	public GameObject bulletHitParticle = null;

	//エフェクト用パーティクル
	public GameObject[] effectParticles = new GameObject[4];

    //スピード
    public float speed = 10.0f;

	//同時に発射される弾の数
	public int m_Count;

	//誘導時に狙う敵の順番
	public int m_iTargetIndex;

	protected override void Start()
	{
		DamageInfo dmgInfo = gameObject.GetComponent<DamageInfo>();
		if (dmgInfo != null)
		{
			dmgInfo.damage = attackDamage;
			// Damage is set even without game info; only physicsPower needs it.
			if (Global.Player.GameInfo != null)
			{
				dmgInfo.physicsPower = Global.Player.GameInfo.power;
				gameObject.GetComponent<DamageInfo>().damage = attackDamage;
			}
		}
		Init();
	}

    //更新
    protected override void Update()
    {
        Move();
        base.Update();
    }


    public virtual void Move()
    {
		Vector3 pos = transform.position;
		// The bullet travels in a straight line, and scaling by smoothDeltaTime keeps each step
		// independent of frame rate.
		pos += forwardVec * speed * Time.smoothDeltaTime;
		transform.position = pos;
    }


    protected override void OnTriggerEnter(Collider other)
    {
        // tagで判別
        foreach (var tag in ignoreCollisionTags)
        {
            if (other.gameObject.CompareTag(tag))
            {
                return;
            }
        }

        // Penetrating bullets skip both the hit effect and the despawn, so they pass straight
        // through.
        if (!isDamagePenetration)
        {
            if (bulletHitParticle != null)
            {
                var hitP = Global.PrefabMgr.EnemySpawn(bulletHitParticle.transform);
                hitP.transform.position = this.gameObject.transform.position;
                // 生成した,0.5秒後消す
                Destroy(hitP, 0.5f);
            }

			Global.PrefabMgr.EnemyDespawn(gameObject);
        }
    }
}
