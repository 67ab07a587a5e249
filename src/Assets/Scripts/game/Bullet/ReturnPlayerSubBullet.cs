/*
 * A sub-bullet that flies out, pauses, then homes back to the player, damaging every nearby enemy
 * every 0.05 s for its whole flight. Move drives three states. FORWARD travels along forwardVec
 * until fdelay1 runs out. LOAD holds still until fspeedTime runs out. ESCAPE doubles the speed and
 * steers at the player each frame. The bullet is removed when it comes within 30 units of the
 * player or touches it in ESCAPE, when no Player-tagged object exists, when it reaches a RiskArea
 * while returning in offline MainGameScene play, or after ten enemy hits.
 */
using UnityEngine;

public class ReturnPlayerSubBullet : PlayerSubBullet
{
    //前進する時間
    public  float fspeedTime = 0.3f;

	//振り向く時間
	public float fdelay1 = 0.7f;

	//攻撃判定入れるまでの時間
	private float delay;

	//攻撃判定入れる間隔(クールタイム)
	private float fCoolTime = 0.05f;

    //半径
    private float Radius = 100f;

    //攻撃力
    public int hitDamage = 30;

    //追跡するか調べるステート
	RETURNBULLET_STATE vState;

    //ダメージ情報
    private DamageInfo vDamageInfo;

    //子弾カウント
    int hitCount;
    //追跡するプレイヤー
    GameObject damagedTarget;


    protected override void Start()
	{
        base.Start();
        vDamageInfo = GetComponent<DamageInfo>();
        vState = RETURNBULLET_STATE.STATE_FORWARD;
        Radius = attackRange;
        hitDamage = attackDamage;
        // The target is cached once here; DespawnBullet looks it up again if it is lost.
        damagedTarget = GameObject.FindGameObjectWithTag("Player");



    }

    //プレイヤーがいなくなったら自爆する
	private void SelfDestroyBullet()
	{
		// This runs from Move every frame, and any object with the Player tag keeps the bullet
		// alive.
		if (GameObject.FindWithTag("Player") != null)
		{
			return;
		}

		//ビックリマークと爆発エフェクト
		GameObject bomb = Global.PrefabMgr.EnemySpawn(Global.PrefabMgr.preloader.particleExclamation.prefab.transform);
		Global.PrefabMgr.EnemyDespawn(this.gameObject);
	}

	//更新
    protected override void Update()
    {
        Move();
        // The return distance is checked after moving, so it uses this frame's new position.
        DespawnBullet();

        //一定間隔で当たり判定
        delay += Time.smoothDeltaTime;
        if (delay > fCoolTime)
        {
            
            // Damage pulses run in every state, including the pause and the return leg.
            DamagedEnemy();
            delay = 0.0f;
        }
    }

    //プレイヤーの元に戻ったら消す
    private void DespawnBullet()
    {
        if (vState == RETURNBULLET_STATE.STATE_ESCAPE) 
        {
            //対象が死んだ場合は標的見つける
            if (damagedTarget == null) 
            {
                //再照準する
                damagedTarget = GameObject.FindGameObjectWithTag("Player");
            }

            if (damagedTarget != null) 
            {
                //どれだけ近づいたかをはかる
                if (Vector3.Distance(damagedTarget.transform.position, this.transform.position) < 30) 
                {
                   // The catch radius is 30 units: for example, 25 units away despawns the bullet
                   // and 35 does not.
                   Global.PrefabMgr.EnemyDespawn(this.gameObject);
                }
            }
        }

    }

   //移動処理
    public override void Move()
    {
		SelfDestroyBullet();

        //ステートに併せて移動。
        switch (vState)
        {
            case RETURNBULLET_STATE.STATE_FORWARD:
                {
                    // Despite the field comments, fdelay1 times the outward leg and fspeedTime
                    // times the pause; both are consumed in place.
                    fdelay1 -= Time.smoothDeltaTime;

                    // The switch takes effect next frame; this frame still moves forward.
                    if (fdelay1 < 0)
                    {
                        //追従判定ONにしてあげる。
                        vState = RETURNBULLET_STATE.STATE_LOAD;
                    }

                    Vector3 pos = transform.position;
                    pos += forwardVec * speed * Time.smoothDeltaTime;
                    transform.position = pos;
                    break;
                }
            case RETURNBULLET_STATE.STATE_LOAD:
                {
                    // The bullet does not move in LOAD; it hovers for fspeedTime (0.3 s by
                    // default).
                    fspeedTime -= Time.smoothDeltaTime;

                    if (fspeedTime < 0)
                    {
                        vState = RETURNBULLET_STATE.STATE_ESCAPE;
                        // This happens once, because ESCAPE is never left; for example, a speed of
                        // 10 becomes 20.
                        speed *= 2f;
                    }
                    break;

                }
            case RETURNBULLET_STATE.STATE_ESCAPE:
                {
                    //playerを追い続ける。
                    if (damagedTarget != null)
                    {
                        // The direction is recomputed each frame, so the bullet follows a moving
                        // player; if the target is lost, it stops until DespawnBullet finds
                        // another.
                        forwardVec = (damagedTarget.transform.position - transform.position);

                        forwardVec.Normalize();
                        Vector3 pos = transform.position;
                        pos += forwardVec * speed * Time.smoothDeltaTime;
                        transform.position = pos;
                    }
                    break;
                }
        }
    }

    protected override void OnTriggerEnter(Collider other)
	{
	    // In offline main-game play, a returning bullet is also cleared when it reaches a
	    // RiskArea.
	    if (Application.loadedLevelName == "MainGameScene") {
            if (Global.Player.GameInfo.isNotOnline) {
                if (other.gameObject.tag == "RiskArea" && vState == RETURNBULLET_STATE.STATE_ESCAPE) {
                    Global.PrefabMgr.EnemyDespawn(this.gameObject);
                }
            }
		}
	    // Player contacts return before the ignore-tag check; before ESCAPE they have no effect.
	    if (other.gameObject.tag == "Player")
	    {

            if (vState == RETURNBULLET_STATE.STATE_ESCAPE)
            {
                //プレイヤーに戻ったら消す
                Global.PrefabMgr.EnemyDespawn(this.gameObject);
            }
		    return;
	    }

		// tagで判別
        foreach (var tag in ignoreCollisionTags)
        {
            if (other.gameObject.CompareTag(tag))
            {
                return;
            }
        }
    }

    //指定エネミー広範囲攻撃
    void DamagedEnemy()
    {

        //タグからエネミー検索
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject enemy in enemies)
        {

            //半径チェック
            if (false == CheckPosition(enemy))
            {
                continue;
            }
            //エネミーが.を持ってないヤツもあるので安全対策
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
            // Destroy is deferred to the end of the frame, so this pass still finishes; later
            // counts above ten do not trigger it again.
            if (hitCount == 10)
            {
                Destroy(this.gameObject);
            }
        }
    }

    private bool CheckPosition(GameObject dst)
    {
        if ( null == dst)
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
        if ((dst.transform.position - transform.position).magnitude - addaraRadius > Radius)
        {
            return false;
        }
        // Example with Radius 100 and an enemy collider radius of 20: a centre 110 units away
        // counts (90), while 130 away does not (110).
        return true;
    }

   
}
