/*
 * Base class for plane tutorial missions. Init links each mission to its PlaneTutorialMain, and
 * the protected helpers forward tooltip and end-of-mission requests to it; they do nothing while
 * no parent is set. Subclasses override Action, Update and OnButtonEvent.
 */
using UnityEngine;
/// <summary>
/// 
/// 튜토리얼 미션 베이스
/// 
/// </summary>
public class PlaneTutorialMissionBase
{
    public PlaneTutorialMain m_UIParerntObj;

    public virtual void Action()
    {
        // Overrides call base.Action, so each mission begins with the tooltip hidden.
        HideTooltip();
    }

    public virtual void Update()
    {
    }

    public virtual void OnButtonEvent()
    {
    }

    public void Init(PlaneTutorialMain parentObj)
    {
        m_UIParerntObj = parentObj;
    }

    protected void ShowTooptip(eUIText msgID, float showTime = 5.0f)
    {
        if(null != m_UIParerntObj)
        {
            m_UIParerntObj.ShowTooltip(msgID, showTime);
        }
    }

    protected void HideTooltip()
    {
        if(null != m_UIParerntObj)
        {
            m_UIParerntObj.HideTooltip();
        }
    }

    // 미션 끝 
    protected void MissionEnd()
    {
        if(null != m_UIParerntObj)
        {
            m_UIParerntObj.OnMissionEnd(this);
        }
    }
}
