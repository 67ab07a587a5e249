using UnityEngine;
/// <summary>
/// 
/// 튜토리얼 보스 등장 / 제거
/// 
/// </summary>
public class BossTutorialSpawner : MonoBehaviour
{
    public GameObject   m_TutorialBossShip;     // 튜토리얼 보스

    GameObject          m_objBoss;              // 등장한 보스

    /// <summary>
    /// 보스 등장
    /// </summary>
    public void ApperaTutorialBoss()
    {
        m_objBoss   = Global.PrefabMgr.EnemySpawn(m_TutorialBossShip.transform);
        m_objBoss.transform.parent          = this.gameObject.transform;
        m_objBoss.transform.localPosition   = Vector3.zero;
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

        Global.PrefabMgr.EnemyDespawn(m_objBoss);
        m_objBoss   = null;
    }
}
