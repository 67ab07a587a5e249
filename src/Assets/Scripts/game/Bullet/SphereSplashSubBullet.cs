/*
 * A one-shot area blast: Start schedules a single SplashDamage after fdelay and a despawn after 2
 * s. The blast damages every Enemy-tagged object whose distance, minus its SphereCollider radius,
 * is within fdistance. Unlike the PlayerSubBullet classes, it takes hitDamage from its own field.
 */
using UnityEngine;

public class SphereSplashSubBullet : MonoBehaviour
{
    private DamageInfo vDamageInfo;

    //範囲
    public float fdistance = 100.0f;
 
    //攻撃力
    public int hitDamage = 30;

    //ダメージ入れるまでの時間
    public float fdelay = 0.1f;
   
    void Start()
    {
        vDamageInfo = GetComponent<DamageInfo>();
        Invoke("SplashDamage", fdelay);
        Invoke("Despawn", 2);
    }

    // Update is called once per frame
    void Update()
    {
       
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
            enemyDamageInfo.OnDamage(vDamageInfo);
        }
    }

    //当たり判定の位置
    private bool CheckPosition(GameObject dst)
    {
        //sphereの場合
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
        if ((dst.transform.position - transform.position).magnitude - addaraRadius > fdistance)
        {
            // Example with fdistance 100 and an enemy radius of 30: a centre 125 units away gives
            // 95 and is hit; 140 away gives 110 and is not.
            return false;
        }
        return true;
    }

    private void Despawn()
    {
        Global.PrefabMgr.EnemyDespawn(gameObject);
    }
}
