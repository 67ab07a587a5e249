using UnityEngine;
/// <summary>
/// 
/// 튜토리얼 미션 베이스
/// 
/// </summary>
public class TutorialMissionBase
{
    TutorialMain m_UIParerntObj;

    /// <summary>
    /// Overrides should call base so the previous tooltip is cleared.
    /// </summary>
    public virtual void Action()
    {
        HideTooltip();
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// 아이템을 획득 했을때 불림
    /// </summary>
    public virtual void OnGetItem()
    {
    }

    /// <summary>
    /// 유닛 파괴
    /// </summary>
    public virtual void OnEnemyDestroy()
    {
    }

    /// <summary>
    /// 보스 파괴
    /// </summary>
    public virtual void OnBossDestroy()
    {
    }

    /// <summary>
    /// 폭탄 사용
    /// </summary>
    public virtual void OnUseBoom()
    {
    }

    public virtual void OnBeginRiskShot()
    {
    }

    /// <summary>
    /// 미션 제작용
    /// 미션 딜레이를 조정함
    /// 일정시간 후에 넘어갈땐 이걸 사용하시오
    /// </summary>
    public virtual void OnDelayTime()
    {
    }

    public void Init(TutorialMain parentObj)
    {
        m_UIParerntObj  = parentObj;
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
            // Passing this lets the parent find the next mission by list index. A mission added
            // twice would always resolve to its first position.
            m_UIParerntObj.OnMissionEnd(this);
        }
    }
}
