/*
 * Final plane tutorial mission. Action sets the flag, so the first Update afterwards calls
 * MissionEnd and the tutorial closes.
 */
using UnityEngine;

public class PlaneTutorialMission_End : PlaneTutorialMissionBase
{
    bool m_bButton;

    public override void Action()
    {
        base.Action();

        m_bButton = true;
    }

    public void OnResultMsgBox(bool bYes)
    {
        m_bButton   = true;
    }

    public override void Update ()
    {
        if (true == m_bButton)
        {
            MissionEnd();
        }
    }
}
