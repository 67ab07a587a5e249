/*
 * A sub-bullet that starts as a harmless fast shot and turns into a slow laser that deals damage
 * over time. In the PlayerBullet state it moves at bulletZSpeed with zero damage. After laserTime
 * seconds, or on first contact with an enemy or enemy bullet, SetState switches to
 * PlayerBullet_Laser, which swaps the layer, collider radius and speed and attaches the laser
 * particle. As a laser, Update rescales the DamageInfo damage each frame, and contact destroys
 * non-laser enemy bullets with an explosion. After bulletTime seconds as a laser, or on meeting an
 * enemy laser, it destroys itself.
 */
using UnityEngine;

public class ShiningPlayerSubBullet : PlayerSubBullet
{
    private GameObject shiningObj;
    private DamageInfo damageInfo;
    //あたり判定
    private SphereCollider shiningCollider;

    //レーザー化までの待ち時間
    public float laserTime = 2;

    //射程内時間
    public float bulletTime = 3;

    //弾のスピード
    public float bulletZSpeed = 150.0f;

    //レーザー射程スピード
    public float BulletZSpeedMax = 10;

    //ダメージ補正の時間
    public float revisionTime = 0.5f;

    //現在のステートの保存
    [HideInInspector]
    public ShiningBulletState currentState;

    public GameObject playerLaser;
    public GameObject expolsion;

    private float timer = 0.0f;
    /// <summary>
    /// This holds the full damage per revisionTime. It is captured in Start after base.Start has
    /// written attackDamage into the DamageInfo.
    /// </summary>
    private int StockDamage;
	private float magnification;
	/// <summary>
	/// This is the fraction lost to int truncation, carried into the next frame's damage.
	/// </summary>
	private float damageCarry;


    public enum ShiningBulletState
    {
        None,			//ステートがない場合(何が起こったの?)
        PlayerBullet,	//プレイヤー弾
        PlayerBullet_Laser,	//プレイヤーレーザー
        Destroy,        //死亡
    }

    private void Start()
    {
        base.Start();

        //当たり判定取得
        shiningCollider = gameObject.GetComponent<SphereCollider>();

        // Both damageInfo and shiningCollider must be found before the first SetState, because it
        // writes to both.
        damageInfo = this.GetComponent<DamageInfo>();
        if (null != damageInfo) 
        {
            StockDamage = damageInfo.damage;
        }

        //初期ステート。プレイヤー弾にしとく。
        SetState(ShiningBulletState.PlayerBullet);
    }

    //ステート状態を設定する
    private void SetState(ShiningBulletState state)
    {
        switch (state)
        {
            case ShiningBulletState.PlayerBullet:
                {
                    currentState = ShiningBulletState.PlayerBullet;

                    gameObject.layer = 15;

                    // The shot deals no damage until it becomes a laser.
                    damageInfo.damage = 0;
                    shiningCollider.radius = 30;

                    speed = bulletZSpeed;
                    // Every state change resets the timer, so laserTime and bulletTime are each
                    // measured from entering their own state.
                    timer = 0;

                    break;
                }

            case ShiningBulletState.PlayerBullet_Laser:
                {
                    currentState = ShiningBulletState.PlayerBullet_Laser;

                    gameObject.layer = 21;

					// DamageRevision overwrites this value from the next laser frame on.
					damageInfo.damage = attackDamage;
                    shiningCollider.radius = attackRange;

                    speed = BulletZSpeedMax;
                    timer = 0;
                    SpawnStateParticle(playerLaser);
                    break;
                }
            case ShiningBulletState.Destroy:
                {
                    currentState = ShiningBulletState.Destroy;

                    SpawnDestroyParticle();

                    Destroy(this.gameObject);
                    break;
                }
        }
    }

    private void Update()
    {

        // This replaces the base loop: BulletBase.Update is not called, only base.Move. Destroy
        // and None have no case, so nothing moves or ticks in them.
        switch (currentState)
        {
            case ShiningBulletState.PlayerBullet:
                base.Move();
                CheckChangeStateTime();
                break;
            case ShiningBulletState.PlayerBullet_Laser:
                base.Move();
                DamageRevision();
                CheckChangeStateTime();
                break;
        }
    }

	private void DamageRevision()
	{
		// StockDamage is spread over revisionTime seconds. Example: StockDamage 30, revisionTime
		// 0.5 and a 0.02 s frame give 1.2, so damage 1 and carry 0.2; the next frame gives 1.4, so
		// damage 1 and carry 0.4. Over time the values add up to 60 per second.
		magnification = Time.smoothDeltaTime/revisionTime;
		if(null != damageInfo)
		{
			float damage = magnification * StockDamage + damageCarry;
			damageInfo.damage = (int)damage;
			damageCarry = damage - damageInfo.damage;
		}
	}

    //ステートを変える時間チェック
    private void CheckChangeStateTime()
    {
        //タイマー起動
        timer += Time.smoothDeltaTime;

        switch (currentState)
        {
            //ステートがプレイヤー弾(レーザー化するまでの時間)
            case ShiningBulletState.PlayerBullet:
                // With the defaults, the shot becomes a laser after 2 s of flight.
                if (timer > laserTime)
                {
                    SetState(ShiningBulletState.PlayerBullet_Laser);
                }
                break;

            //ステートがプレイヤー弾(レーザー化してからの射程時間)
            case ShiningBulletState.PlayerBullet_Laser:
                // With the defaults, the laser is destroyed 3 s after it forms.
                if (timer > bulletTime)
                {
                    SetState(ShiningBulletState.Destroy);
                }
                break;
        }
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

		//敵と当たったらレーザー化
		if(other.gameObject.tag=="Enemy" || other.gameObject.tag=="EnemyBullet")
		{
			// After switching here, the checks below see the laser state, so the same contact is
			// also handled as a laser hit.
			if(currentState== ShiningBulletState.PlayerBullet)
			{
                SetState(ShiningBulletState.PlayerBullet_Laser);
			}
		}

	    //レーザー化しているときは...
		if(other.gameObject.tag=="EnemyBullet" && currentState == ShiningBulletState.PlayerBullet_Laser)
		{
            //敵弾がレーザー弾かチェック
            if (IsLaserType(other.gameObject))
            {
                //消滅してあげることで重複ダメージを防ぐ
                SpawnDestroyParticle();

                Destroy(this.gameObject);
            }
            else
            {
                //エネミー弾に爆発処理と弾処理
                if (null != expolsion)
                {
                    // The explosion spawns at the enemy bullet when it is within 100 units,
                    // otherwise at this laser's own position.
                    if (Vector3.Distance(this.transform.position, other.transform.position) < 100)
                    {
                        var btlExplosion = Global.PrefabMgr.ParticleSpawn(expolsion.transform, other.transform.position, Quaternion.identity);
                    }
                    else
                    {
                        var btlExplosion = Global.PrefabMgr.ParticleSpawn(expolsion.transform, this.transform.position, Quaternion.identity);
                    }

                }
                // Non-laser enemy bullets are removed with Destroy, not through the prefab
                // manager.
                Destroy(other.gameObject);
            }
		}

        //レーザー化しているときはエネミーを貫通して倒すスキル
		if (other.gameObject.tag == "Enemy" && currentState == ShiningBulletState.PlayerBullet_Laser)
		{
            //攻撃エネミーか確かめる
            if (null != other.gameObject.GetComponent<BulletBase>())
            {
                //敵弾がレーザー弾かチェック
                if (IsLaserType(other.gameObject))
                {
                    //消滅してあげることで重複ダメージを防ぐ
                    SpawnDestroyParticle();

                    Destroy(this.gameObject);
                }
                else
                {
                    //エネミー弾に爆発処理と弾処理
                    if (null != expolsion)
                    {
                        if (Vector3.Distance(this.transform.position, other.transform.position) < 100)
                        {
                            var btlExplosion = Global.PrefabMgr.ParticleSpawn(expolsion.transform, other.transform.position, Quaternion.identity);
                        }
                        else
                        {
                            var btlExplosion = Global.PrefabMgr.ParticleSpawn(expolsion.transform, this.transform.position, Quaternion.identity);
                        }
                    }
                    // This branch is reached only for Enemy-tagged objects that carry a
                    // BulletBase; other enemies get no handling in this method.
                    Destroy(other.gameObject);
                }
            }
		}
    }

    //ステート用パーティクルの生成。
    void SpawnStateParticle(GameObject obj)
    {
        // The laser particle is placed at the bullet and parented, so it travels with it.
        shiningObj = Global.PrefabMgr.EnemySpawn(obj.transform);
        Vector3 pos = this.transform.position;
        shiningObj.transform.position = pos;
        shiningObj.transform.parent = this.gameObject.transform;
    }

    //レーザーの種類がなにかを判定する
    private bool IsLaserType(GameObject obj)
    {
        // This local shadows the field and inspects the other object: first the object itself,
        // then its first child that has a DamageInfo.
        DamageInfo damageInfo = obj.GetComponent<DamageInfo>();
        if (null == damageInfo)
        {
            for (int index = 0; index < obj.transform.GetChildCount(); ++index)
            {
                Transform target = obj.transform.GetChild(index);
                if (null == damageInfo)
                {
                   damageInfo = target.gameObject.GetComponent<DamageInfo>();
                }
            }
        }

		//damegeInfoがあって、レーザーのオブジェクトだったら処理
		if (damageInfo && damageInfo.objType == DAMAGE_OBJECT_TYPE.DAMAGE_OBJECT_TYPE_LASER)
        {
            // Unity's bool conversion on damageInfo makes a missing or destroyed component count
            // as not a laser.
            return true;
        }

        return false;
    }

    //消えるときにパーティクルだす
    private void SpawnDestroyParticle()
    {
        if (null != bulletHitParticle)
        {
            var hitP = Global.PrefabMgr.EnemySpawn(bulletHitParticle.transform);
            hitP.transform.position = this.gameObject.transform.position;
            // 生成した,0.5秒後消す
            Destroy(hitP, 0.5f);
        }
    }
}
