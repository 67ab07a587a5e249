/*
 * Opening plane tutorial mission that only waits. Update adds up frame time and, once more than
 * 0.5 seconds have passed, ends the mission.
 */
using UnityEngine;

public class PlaneTutorialMission_Start : PlaneTutorialMissionBase
{
    float m_fTime = 0.0f;
    float m_fTimeDelay  = 0.5f;

    public override void Action()
    {
        // Reset here so that calling Action again restarts the half-second wait.
        m_fTime = 0.0f;

        base.Action();
    }

    public override void Update()
    {
        m_fTime += Time.deltaTime;

        if (m_fTimeDelay < m_fTime)
        {
            m_fTime = 0.0f;
            // 퇴장
            MissionEnd();
        }
    }
}
