/*
 * A sub-weapon laser that deals damage by sweeping an area rather than by collision. Start sizes
 * the box collider and the damage from attackRange and attackDamage. OnSpawned then schedules
 * SplashDamage once or repeatedly, plus a despawn, and Update stops the repeat after fdelay2
 * seconds. Each sweep searches all Enemy-tagged objects and damages those inside an axis-aligned
 * strip ahead of the laser. Update never calls Move, so the laser does not travel by itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class LaserPlayerSubBullet : PlayerSubBullet
{
    //横幅
    private float fwidth = 50.0f;

    //最大距離
    private float fwidthMax = 1000.0f;

    //攻撃力
    public int hitDamage = 30;

    //ダメージエネミーのリスト
    private List<GameObject> damagedEnemyList = new List<GameObject>();

    private DamageInfo vDamageInfo;

	//判定長さ
	public float fdistance = 100f;

    //ダメージ入れるまでの時間
    public float fdelay = 0.1f;

    //ダメージ入れる間隔(クールタイム)
    public float fCoolTime = 0.1f;

    //レーザーが消えるまでの長さ
    public float fdelay2 = 0.2f;

    //消えるまで時間
    public float fdelay3 = 0.3f;

    private float delay;

    //ダメージの種類
    public SplashDamageCheckPatern splashDamageCheckPatern = SplashDamageCheckPatern.SPHERE;
    public SplashDamageType splashDamageType = SplashDamageType.LOOP;


	void Start()
    {
        base.Start();
        vDamageInfo = GetComponent<DamageInfo>();

        // Both fields take attackRange; fdistance is the half-width that CheckPosition tests
        // against.
        fwidth = attackRange;
        fdistance = attackRange;

        //player_Laserの当たり判定設定。
        GetComponent<BoxCollider>().size = new Vector3(fwidth, 100f, 1000f);
        hitDamage = attackDamage;
    }

	void OnSpawned()
	{
        // The component is fetched here too in case Start has not cached it yet.
        if (null == vDamageInfo)
        {
            vDamageInfo = this.GetComponent<DamageInfo>();
        }
        //攻撃一回
        if (SplashDamageType.ONCE == splashDamageType)
        {
            this.Invoke("SplashDamage", fdelay);
        }
        //ずっと攻撃(攻撃待ち時間あり)
        else
        {
            // With the defaults, the first sweep lands at 0.1 s and then every 0.1 s until Update
            // cancels it.
            this.InvokeRepeating("SplashDamage", fdelay, fCoolTime);
        }

        // Update counts this down and cancels the repeat once it drops below zero. With the
        // defaults (0.2 s countdown, despawn at 0.3 s), only about two sweeps land.
        delay = fdelay2;
		//消えるまでの時間待ち
		
        Invoke("Despawn", fdelay3);
	}

    //Update is called once per frame
   protected override void Update()
    {
        //ずっと攻撃しない場合はここで終了
        if (SplashDamageType.ONCE == splashDamageType)
        {
            return;
        }

        //ダメージ入れる時間待ち
        if (delay > 0)
        {
            delay -= Time.deltaTime;
            if (delay < 0.0f)
            {
                //時間きたら処理止める
                this.CancelInvoke("SplashDamage");
            }
        }
        
    }

	/// <summary>
	/// Ignored tags return early, and nothing else happens in either case: unlike the base class,
	/// contact never despawns the laser or damages anything.
	/// </summary>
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
    }

    //指定エネミー広範囲攻撃
    void SplashDamage()
    {
        //タグからエネミー検索
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject enemy in enemies)
        {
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
			vDamageInfo.physicsPower = Global.Player.GameInfo.power;
            enemyDamageInfo.OnDamage(vDamageInfo, enemy.transform.position);
            Global.Util.ReceiveDamageBossHPBar(vDamageInfo.damage, enemy);
        }
    }

    //当たり判定の位置
    private bool CheckPosition(GameObject dst)
    {
		//エネミーの当たり判定があるかどうか
		SphereCollider enemyCollider = dst.GetComponentInChildren<SphereCollider>();

        // This is the strip's half-width, widened by the enemy's SphereCollider radius (local,
        // unscaled) when one exists in its hierarchy.
        float addaraRadius = fdistance;
        if (null != enemyCollider)
        {
            addaraRadius += enemyCollider.radius;
        }

		//エネミーが攻撃判定の範囲にいるか調べてる
	    if (dst.transform.position.x < transform.position.x -  addaraRadius)
	    {
	        return false;
	    }
        if (dst.transform.position.x > transform.position.x + addaraRadius)
        {
            return false;
        }
		if (dst.transform.position.z < transform.position.z - addaraRadius)
	    {
	        return false;
	    }
		if (dst.transform.position.z > transform.position.z + fwidthMax + addaraRadius)
	    {
	        return false;
	    }
		
	    // The test uses x and z only and ignores y: x must lie within ±r, and z from r behind to
	    // fwidthMax + r ahead. Example with r = 100 + 20 = 120 and the laser at the origin: an
	    // enemy at (110, 900) passes, (130, 900) fails on x, and (0, 1130) fails because the z
	    // limit is 1120.
	    return true;
    }

    //消す
    private void Despawn()
    {
       Global.PrefabMgr.EnemyDespawn(gameObject);
    }
}
