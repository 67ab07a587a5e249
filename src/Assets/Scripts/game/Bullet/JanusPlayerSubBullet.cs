/*
 * A player sub-bullet that flies like its base class while alternating between a white and a red
 * state. Start sets up two repeating timers. One turns the sphere collider on and off. The other
 * rerolls the state, which swaps the attached state particle and the object's layer. In the red
 * state, touching an enemy bullet despawns that bullet; contact spawns the hit particle but never
 * removes this bullet.
 */
using UnityEngine;

public class JanusPlayerSubBullet : PlayerSubBullet
{
	//あたり判定のONOFFを行うスパン
	float colliderSpan = 0.2f;

	//どっちの属性のまま飛ばすか
	//切り替わるスパン
	float stateChangeSpan = 2f;

	//あたり判定
	private SphereCollider janusCollider;

	//現在のステートの保存
	private JanusBulletState jState;

	public GameObject whiteParticle;
	public GameObject redParticle;
	private DamageInfo damageInfo;
	private GameObject currentParticle;//パーティクル管理用

    protected override void Start()
	{
		base.Start();

		// This speed overrides whatever base.Start set, because it is assigned after that call.
		speed = 70f;

		janusCollider = gameObject.GetComponent<SphereCollider>();

		damageInfo = GetComponent<DamageInfo>();

		// The collider flips every colliderSpan (0.2 s), so it is live only in alternate 0.2 s
		// windows and a target can be entered again after each re-enable.
		InvokeRepeating("colliderEnable", 0.0f, colliderSpan);

		// The first call happens at once, so a state and its particle exist from spawn; after that
		// the state is rerolled every 2 s.
		InvokeRepeating("ChangeJanusState", 0f, stateChangeSpan);
	}


	//更新
    protected override void Update()
	{
		if (Global.Player.GameInfo.isNotOnline == true)
		{
			Global.PrefabMgr.EnemyDespawn(currentParticle.gameObject);
		    Global.PrefabMgr.EnemyDespawn(this.gameObject);
		}
		base.Update();
    }


	void colliderEnable()
	{
		janusCollider.enabled = (!janusCollider.enabled) ? true : false;
	}

	//RED WHITE得ステートを交互に切り替える
	void ChangeJanusState()
	{
		DeSpawnCurrentParticle();
		// Red never lasts two periods, because it always goes back to white. From white or the
		// initial STATE_NONE, Range(0, 5) yields 0 to 4 and only 0 or 1 picks red, a 2 in 5
		// chance.
		if (jState == JanusBulletState.STATE_RED)
		{
			SetState(JanusBulletState.STATE_WHITE);
			return;
		}

		int ran_no;
		ran_no = UnityEngine.Random.Range(0, 5);
		if (ran_no < 2)
		{
			SetState(JanusBulletState.STATE_RED);
		}
		else
		{
			SetState(JanusBulletState.STATE_WHITE);
		}
	}

	void SetState(JanusBulletState state)
	{
		switch (state)
		{
			case JanusBulletState.STATE_WHITE:
				{

					jState = JanusBulletState.STATE_WHITE;
					SpawnStateParticle(whiteParticle);
                    // Layers 15 and 21 are the same pair ShiningPlayerSubBullet uses for its
                    // plain-bullet and laser states.
                    gameObject.layer = 15;
					break;
				}
			case JanusBulletState.STATE_RED:
				{
					jState = JanusBulletState.STATE_RED;
					SpawnStateParticle(redParticle);
                    gameObject.layer = 21;
					break;
				}
		}
	}

	void DeSpawnCurrentParticle()
	{
		Global.PrefabMgr.Despawn(currentParticle);
		currentParticle = null;
	}

	void SpawnStateParticle(GameObject obj)
	{
		currentParticle = Global.PrefabMgr.EnemySpawn(obj.transform);
		Vector3 pos = this.transform.position;
		// The particle sits 10 units above the bullet and follows it once it is parented.
		pos.y = pos.y + 10;
		currentParticle.transform.position = pos;
		currentParticle.transform.parent = this.gameObject.transform;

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

		if (other.gameObject.tag == "EnemyBullet")
		{
			// Only the red state cancels enemy bullets; in white they pass through.
			if (jState == JanusBulletState.STATE_RED)
			{
				Global.PrefabMgr.EnemyDespawn(other.gameObject);
			}
		}

        if (!isDamagePenetration)
        {
            if (bulletHitParticle != null)
            {
                var hitP = Global.PrefabMgr.EnemySpawn(bulletHitParticle.transform);
                hitP.transform.position = this.gameObject.transform.position;
                // 生成した,0.5秒後消す
                Destroy(hitP, 0.5f);
            }
        }
    }

	public enum JanusBulletState
	{
		STATE_NONE,
		STATE_WHITE,
		STATE_RED,
	}
}
