using UnityEngine;
/// <summary>
/// 
/// 튜토리얼 보스 등장 / 제거
/// 
/// </summary>
public class BossTutorialSpawner : MonoBehaviour
{
    public GameObject   m_TutorialBossShip;     // 튜토리얼 보스
    public int          m_TutorialBossID;       // 튜토리얼 보스의 능력치 (eBossAbility: HP, 스킬, 파츠)

    GameObject          m_objBoss;              // 등장한 보스

    /// <summary>
    /// 보스 등장
    /// </summary>
    public void ApperaTutorialBoss()
    {
        m_objBoss   = Global.PrefabMgr.EnemySpawn(m_TutorialBossShip.transform);
        m_objBoss.transform.parent          = this.gameObject.transform;
        m_objBoss.transform.localPosition   = Vector3.zero;

        // 능력치를 준다 (BossSpawner.AppearBoss 처럼): HP 가 있어야 맞고, 스킬이 있어야 쏜다
        QDataBossAbility ability = GaldeVioDataMgr.Get.FindBossAbilityData(m_TutorialBossID);
        m_objBoss.GetComponent<DamageInfo>().MaxHP = ability.HP;
        m_objBoss.GetComponent<BossAttackBehavior>().BossData = ability;
    }

    /// <summary>
    /// 튜토리얼 보스는 맞아도 (폭탄 게이지는 차도) 죽지 않는다: 튜토리얼이 치운다 (DestoryTutorialBoss).
    /// 등장을 마치면 BossAttackBehavior 가 죽을 수 있게 돌려 놓으므로 매 프레임 지킨다.
    /// </summary>
    void Update()
    {
        if(null != m_objBoss)
        {
            m_objBoss.GetComponent<DamageInfo>().Unkillable = true;
        }
    }

    /// <summary>
    /// 보스 제거
    /// </summary>
    public void DestoryTutorialBoss()
    {
        if(null == m_objBoss)
        {
            return;
        }

        m_objBoss.GetComponent<BossSkillManager>().SkillDestroy();     // 쏘던 스킬도 같이 (보스가 부서질 때처럼)
        Global.PrefabMgr.EnemyDespawn(m_objBoss);
        m_objBoss   = null;
    }
}
