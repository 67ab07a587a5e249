/*
 * Copies an enemy's ability data into the DamageInfo on the same object, scaling HP through the
 * spawn manager's leveling. This happens on Start and again each time m_enemyInfo is assigned.
 */
using UnityEngine;

public class EnemyInfo : MonoBehaviour
{
    public float            hp;
    public float            animationSpeed = 1.0f;     // 등장 애니메이션 재생 속도

    public QDataEnemyAbility m_enemyInfo
    {
        get { return m_enemyInfo_; }
        set { m_enemyInfo_ = value; Init(); }
    }
    public QDataEnemyAbility m_enemyInfo_ = null;

	// Use this for initialization
	void Start () 
    {
        Init();
	}

    public void Init()
    {
        // Without a DamageInfo nothing is set; when one exists, m_enemyInfo must already be
        // non-null.
        DamageInfo di = gameObject.GetComponent<DamageInfo>();
        if (di)
        {
            di.MaxHP        = SpawnEnemyMgr.Instance._YSpawnStageLeveling.AddEnemyLevelingHp(m_enemyInfo.HP);
            di.Damage   = m_enemyInfo.BodyDamage;
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
