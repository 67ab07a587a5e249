/*
 * Runs the hangar plane tutorial as an ordered chain of three missions: a short start delay, the
 * plane upgrade walkthrough, then an end step. Start builds the list, activates the first mission
 * and stores OnButtonEvent in the shared Global.m_TutorialButtonEvent slot, which
 * PlaneTutorial_EventHandler invokes on click. Update and button clicks go only to the current
 * mission. When a mission calls back OnMissionEnd, the next list entry is activated; after the
 * last one, the tutorial object is switched off. Missions reach the tooltip, buttons and hangar
 * scene through this object.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 
/// 튜토리얼 작동 관리
/// 
/// 
/// </summary>

public class PlaneTutorialMain : MonoBehaviour
{
    public TutorialShowTooltipScript m_TooltipScript;
    /// <summary>
    /// The order of entries is the play order; OnMissionEnd uses IndexOf on this list to find the
    /// successor.
    /// </summary>
    List<PlaneTutorialMissionBase>  m_listMission = new List<PlaneTutorialMissionBase>();

    PlaneTutorialMissionBase m_CurMissionObj;

    public UICheckbox            m_ButtonInvite;
    public UICheckbox            m_ButtonUpgrade;
    public GameObject            m_MessageBox;
    public GameObject            m_HangarScene;

    void Start()
    {
        AddMission(new PlaneTutorialMission_Start());
        AddMission(new PlaneTutorialMission_PlaneUpgrade());
        AddMission(new PlaneTutorialMission_End());
        ChangeMission(m_listMission[0]);

        // This is plain assignment, not +=, so it replaces whatever handler the slot held before.
        Global.m_TutorialButtonEvent    = OnButtonEvent;
    }

    void AddMission(PlaneTutorialMissionBase missionObj)
    {
        missionObj.Init(this);
        m_listMission.Add(missionObj);
    }

    void Update()
    {
        if(m_CurMissionObj != null)
        {
            m_CurMissionObj.Update();
        }
    }

    // 툴팁 보이기
    public void ShowTooltip(eUIText msgID, float showTime = 5.0f)
    {
        if(null != m_TooltipScript)
        {
            QDataUIText data = GaldeVioDataMgr.Get.FindUIText(msgID);
            if(data != null)
            {
                m_TooltipScript.ShowTooltip(data.Context, showTime);
            }
            else
            {
                // A missing text entry still shows a tooltip, with this fixed placeholder text
                // instead of nothing.
                m_TooltipScript.ShowTooltip("not find tooptip data!", showTime);
            }
        }
    }

    // 툴팁 감추기
    public void HideTooltip()
    {
        if(null != m_TooltipScript)
        {
            m_TooltipScript.Hide();
        }
    }

    // 미션 끗
    public void OnMissionEnd(PlaneTutorialMissionBase missionObj)
    {
        int idx = m_listMission.IndexOf(missionObj);
        if(idx == -1)
        {
            Debug.Log("tutorial mission find fail!");
            return;
        }

        // Example: End is at index 2, so idx becomes 3, which equals Count and finishes the
        // tutorial.
        ++idx;
        if(m_listMission.Count <= idx)
        {
            ChangeMission(null);
            NGUITools.SetActive(this.gameObject, false);
        }
        else
        {
            ChangeMission(m_listMission[idx]);
        }
    }

    // 미션 바꾸기
    public void ChangeMission(PlaneTutorialMissionBase missionObj)
    {
        m_CurMissionObj = missionObj;
        if(m_CurMissionObj != null)
        {
            m_CurMissionObj.Action();
        }
    }

    public void OnButtonEvent()
    {
        if(m_CurMissionObj != null)
        {
            m_CurMissionObj.OnButtonEvent();
        }
    }

    public void AllActive( bool isActive)
    {
        for (int i = 0; i < transform.childCount; ++i )
        {
            Transform child = transform.GetChild(i);

            NGUITools.SetActive(child.gameObject, isActive);
        }
    }
}
