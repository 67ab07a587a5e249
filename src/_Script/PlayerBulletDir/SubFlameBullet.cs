/*
 * Blinks a flame projectile's capsule collider on and off every m_ShotTime seconds, destroys the
 * projectile after m_Lifetime seconds, and tells the prefab manager from OnDestroy that it is
 * gone.
 */
using UnityEngine;

public class SubFlameBullet : MonoBehaviour {

    private float m_AccHitTime = 0;
    private CapsuleCollider m_CapsuleCollider;
    public float m_ShotTime = 0.1f;
    public float m_Lifetime = 2f;
    private int m_SoulCount;

    private float m_Accumulatetime;

    void Start()
    {
        m_CapsuleCollider = gameObject.GetComponent<CapsuleCollider>();
        m_AccHitTime = 0;
        DamageInfo damageInfo = gameObject.GetComponent<DamageInfo>();
        if (null != damageInfo)
        {
            m_SoulCount = damageInfo.Damage;
        }
       
        Invoke("Despawn", m_Lifetime);
    }

    // Update is called once per frame
    void Update()
    {
        m_AccHitTime += Time.smoothDeltaTime;
        if (m_AccHitTime > m_ShotTime)
        {
            if (m_CapsuleCollider != null)
            {
                // Each flip resets the timer, so at 0.1 s the collider is on for 0.1 s and then
                // off for 0.1 s. Without a collider nothing ever resets the timer.
                m_CapsuleCollider.enabled = (m_CapsuleCollider.enabled) ? false : true;
                m_AccHitTime = 0;
            }
        }
    }

    void Despawn()
    {
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        Global.PrefabMgr.EnemyDespawn(gameObject);
    }

}
